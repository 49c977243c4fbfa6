using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;

namespace FTRestore
{
    /// <summary>
    /// Checks the update site for a newer version on a background thread and downloads its
    /// installer, calling the main window back on its own thread.
    /// </summary>
    public class CheckForUpdate
    {
        private readonly MainForm _form;
        private Thread _thread;
        private volatile bool _stop;

        /// <summary>Constructor.</summary>
        public CheckForUpdate(MainForm form)
        {
            _form = form;
        }

        /// <summary>Starts a check unless one is running.</summary>
        public void OnCheckForUpdate()
        {
            if (_thread != null && _thread.IsAlive) return;
            _stop = false;
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>Ends a running check.</summary>
        public void StopThread()
        {
            _stop = true;
        }

        /// <summary>
        /// Reads the version file (version, release date and installer address, one a line), and
        /// downloads the installer into the temporary folder when the form asks for it.
        /// </summary>
        private void Run()
        {
            var versionInfo = new AppVersionInfo { InstallerUrl = "" };
            try
            {
                var url = new Uri(ConfigurationManager.AppSettings["UpdateUrl"]);
                using (var client = new WebClient())
                {
                    var lines = client.DownloadString(url).Split('\n');
                    versionInfo.LatestVersion = new Version(lines[0].Trim());
                    versionInfo.ReleaseDate = lines[1].Trim();
                    versionInfo.InstallerUrl = new Uri(url, lines[2].Trim()).ToString();
                }
            }
            catch (Exception)
            {
                versionInfo.Error = true;
            }

            try
            {
                if (_stop || !(bool)_form.Invoke(new DelegateCheckForUpdateFinished(_form.OnCheckForUpdateFinished), versionInfo)) return;
                var installerInfo = new InstallerInfo { Path = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(versionInfo.InstallerUrl).LocalPath)) };
                try
                {
                    using (var response = WebRequest.Create(versionInfo.InstallerUrl).GetResponse())
                    using (var input = response.GetResponseStream())
                    using (var output = File.Create(installerInfo.Path))
                    {
                        var buffer = new byte[8192];
                        int read, position = 0;
                        while (!_stop && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            position += read;
                            _form.Invoke(new DelegateDownloadInstallerProgress(_form.OnDownloadInstallerProgress), (int)response.ContentLength, position);
                        }
                    }
                }
                catch (Exception)
                {
                    installerInfo.Error = true;
                }
                if (!_stop) _form.Invoke(new DelegateDownloadInstallerFinished(_form.OnDownloadInstallerFinished), installerInfo);
            }
            catch (Exception)
            {
                // The main window closed during the check.
            }
        }
    }
}
