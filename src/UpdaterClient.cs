using System;

namespace FTRestore
{
    /// <summary>Information about the latest available release.</summary>
    public struct AppVersionInfo
    {
        /// <summary>If error retrieving info from site then true.</summary>
        public bool Error;

        /// <summary>Version number for the latest release.</summary>
        public Version LatestVersion;

        /// <summary>Url for the latest installer.</summary>
        public string InstallerUrl;

        /// <summary>Release date of the latest version.</summary>
        public string ReleaseDate;
    }

    /// <summary>Information about the downloaded installer.</summary>
    public struct InstallerInfo
    {
        /// <summary>One or more files failed to download.</summary>
        public bool Error;

        /// <summary>Full path to the downloaded installer.</summary>
        public string Path;
    }

    /// <summary>Delegate for release check after completion.</summary>
    public delegate bool DelegateCheckForUpdateFinished(AppVersionInfo versionInfo);

    /// <summary>Delegate for installer progress when downloading.</summary>
    public delegate void DelegateDownloadInstallerProgress(int length, int position);

    /// <summary>Delegate for installer download complete event.</summary>
    public delegate void DelegateDownloadInstallerFinished(InstallerInfo info);
}
