using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTRestore.Tests
{
    /// <summary>Drives forms as a user does: answers the dialogs that open, calls private handlers.</summary>
    internal static class Ui
    {
        /// <summary>Runs an action and answers each dialog that opens meanwhile, in turn; answers left are not used. Returns the count answered.</summary>
        public static int Answer(Action action, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && o.Modal && !seen.Contains(o));
                if (form == null || queue.Count == 0) return;
                seen.Add(form);
                queue.Dequeue()(form);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return answers.Length - queue.Count;
        }

        /// <summary>Closes the dialog with a result.</summary>
        public static Action<Form> Result(DialogResult result)
        {
            return form => form.DialogResult = result;
        }

        /// <summary>Types a file path into a file dialog and presses its Open or Save button.</summary>
        public static Action<Form> File(string path, int filterIndex = 0)
        {
            return form =>
            {
                if (filterIndex > 0) All<ComboBox>(form).First(o => o.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = filterIndex - 1;
                All<ComboBox>(form).First(o => o.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All<Button>(form).First(o => o.Text.Contains("Open") || o.Text.Contains("Save")).PerformClick();
            };
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T) yield return (T)control;
                foreach (var child in All<T>(control)) yield return child;
            }
        }

        /// <summary>Calls a private method of an object.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Reads a private field of an object.</summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static string TempFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The folder of the repository.</summary>
        public static string Root
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..")); }
        }
    }

    /// <summary>The radio stand-in on a socat pseudo-terminal pair; Port is the program's end.</summary>
    internal sealed class RadioStub : IDisposable
    {
        private readonly Process _socat;
        private readonly Process _radio;

        public RadioStub(string model, int menus = 153)
        {
            var folder = Ui.TempFolder();
            Port = Path.Combine(folder, "B");
            _socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0}/A pty,raw,echo=0,link={0}/B", folder)) { UseShellExecute = false });
            for (int i = 0; i < 50 && !System.IO.File.Exists(Port); i++) Thread.Sleep(100);
            Log = Path.Combine(folder, "radio.log");
            _radio = Process.Start(new ProcessStartInfo("python3", string.Format("-u {0}/stubs/radio/radio.py {1}/A {2} {3}", Ui.Root, folder, model, menus))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _radio.OutputDataReceived += (s, e) => System.IO.File.AppendAllText(Log, e.Data + "\n");
            _radio.BeginOutputReadLine();
            for (int i = 0; i < 50 && !System.IO.File.Exists(Log); i++) Thread.Sleep(100);
        }

        /// <summary>The commands and answers the radio printed.</summary>
        public string Log { get; private set; }

        public string Port { get; private set; }

        /// <summary>Stops the radio; the port stays.</summary>
        public void Stop()
        {
            if (!_radio.HasExited) _radio.Kill();
        }

        public void Dispose()
        {
            Stop();
            _socat.Kill();
        }
    }
}
