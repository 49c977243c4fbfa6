/*
 * Exercises the main form's dialogs end to end. Each test opens a dialog through one of the form's
 * private click handlers and drives the dialog's private controls and handlers by reflection
 * through Ui. It then checks what the dialog shows and what it leaves behind in the form's
 * settings. Any dialog that opens during a handler is answered, in order, by the actions passed to
 * Click or Ui.Answer. The radio dialogs talk to a RadioStub over a socat pseudo-terminal, and the
 * update check downloads from a local python3 HTTP server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Dialogs;
using FTRestore.Entities;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.XlsIO;
using Xunit;

namespace FTRestore.Tests
{
    /// <summary>Menu settings, CAT terminal, preferences, About and the update check.</summary>
    public class DialogTests : MainFormFixture
    {
        /// <summary>
        /// Invokes a private event handler by name with a null sender and empty arguments, in place
        /// of a real click.
        /// </summary>
        private static void Call(Form form, string handler)
        {
            Ui.Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Read by reflection on every access, so it always gives the settings object the form
        /// holds at that moment.
        /// </summary>
        private AppSettings Settings
        {
            get { return Ui.Field<AppSettings>(Form, "_settings"); }
        }

        /// <summary>The text of a message box.</summary>
        private static string Text(Form box)
        {
            // Joins every non-public instance string field of the box's runtime type with "|".
            // This lets assertions look for a phrase without knowing which field holds the
            // message; null fields become empty parts.
            return string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
        }

        [Fact]
        public void MenuSettingsGetsSetsAndComparesTheRadiosMenus()
        {
            // This radio offers 12 menus instead of the default 153, so Get fills exactly 12 rows.
            using (var radio = new RadioStub("FT-991", 12))
            {
                New(radio.Port);
                Click("MenuSettingsClick", dialog =>
                {
                    var grid = Ui.Field<GridControl>(dialog, "gridMenu");
                    // Get reads each menu from the radio; row 12 shows the menu number zero-padded
                    // to three digits, 012, with value 0.
                    Call(dialog, "GetClick");
                    Assert.Equal(12, grid.RowCount);
                    Assert.Equal(new[] { "012", "0" }, new[] { grid[12, 1].Text, grid[12, 2].Text });
                    grid[3, 2].Text = "5";
                    grid[3, 3].Text = "Note";
                    Call(dialog, "SetClick");
                    // Column 2 holds the value sent to the radio and column 3 a note. After Set
                    // the value is spoiled to 1, so the next Get proves that the 5 came back from
                    // the radio while the note survived.
                    grid[3, 2].Text = "1";
                    Call(dialog, "GetClick");
                    Assert.Equal(new[] { "003", "5", "Note" }, new[] { grid[3, 1].Text, grid[3, 2].Text, grid[3, 3].Text });

                    // With row 7 at 9 while the radio still holds 0, Compare opens a results
                    // window listing only that menu, as number, worksheet value and radio value.
                    grid[7, 2].Text = "9";
                    Ui.Answer(() => Call(dialog, "CompareClick"), results =>
                    {
                        var differences = ((CompareMenuResults)results).ResultsGrid;
                        Assert.Equal(1, differences.RowCount);
                        Assert.Equal(new[] { "007", "9", "0" }, Enumerable.Range(0, 3).Select(c => differences[1, c].Text));
                        Call(results, "MenuItemExitClick");
                    });
                    // Once the grid agrees with the radio again, Compare shows a message box
                    // instead of the results window.
                    grid[7, 2].Text = "0";
                    Ui.Answer(() => Call(dialog, "CompareClick"), box =>
                    {
                        Assert.Contains("match", Text(box));
                        box.DialogResult = DialogResult.OK;
                    });

                    // With the radio process killed the port stays open but nothing replies. Get
                    // then reports that the radio did not answer and leaves the grid unchanged,
                    // still 5 in row 3.
                    radio.Stop();
                    Ui.Answer(() => Call(dialog, "GetClick"), box =>
                    {
                        Assert.Contains("did not answer", Text(box));
                        box.DialogResult = DialogResult.OK;
                    });
                    Assert.Equal("5", grid[3, 2].Text);
                    dialog.Close();
                });
            }
        }

        [Fact]
        public void MenuSettingsSaveAndOpenRoundTripAndTheFileIsOfferedAgainForTheModel()
        {
            var worksheet = New();
            // The worksheet has no port but is given the FtDx3000 model; after the save, the file
            // path lands in that model's setting, FtDx3000Filename.
            worksheet.SetSettings(new WorksheetSettings { Filename = "Untitled", Model = Enums.Model.FtDx3000, SerialPortSettings = worksheet.PortSettings });
            var file = Path.Combine(Folder, "menus.xls");
            Click("MenuSettingsClick", dialog =>
            {
                Assert.Equal("Untitled", ((MenuSettings)dialog).Filename);
                var grid = Ui.Field<GridControl>(dialog, "gridMenu");
                grid.RowCount = 2;
                grid[2, 1].Text = "002";
                grid[2, 2].Text = "38400";
                // Ui.File picks the fourth entry of the dialog's file type list before typing the
                // path and pressing Save.
                Ui.Answer(() => Call(dialog, "SaveClick"), Ui.File(file, 4));
                // New empties the grid to zero rows, so the value seen after Open can only have
                // come from the file.
                Call(dialog, "NewClick");
                Assert.Equal(0, grid.RowCount);
                Ui.Answer(() => Call(dialog, "OpenClick"), Ui.File(file));
                Assert.Equal("38400", grid[2, 2].Text);
                dialog.Close();
            });
            Assert.Equal(file, Settings.FtDx3000Filename);
            Assert.Equal(new byte[] { 0xD0, 0xCF }, File.ReadAllBytes(file).Take(2));
            // Reopening the dialog loads the remembered file for the worksheet's model without
            // showing a file dialog.
            Click("MenuSettingsClick", dialog =>
            {
                Assert.Equal("38400", Ui.Field<GridControl>(dialog, "gridMenu")[2, 2].Text);
                dialog.Close();
            });
        }

        [Fact]
        public void TerminalSendsCommandsAndMacrosAndKeepsTheMacroFile()
        {
            using (var radio = new RadioStub("FT-991"))
            {
                New(radio.Port);
                var macros = Path.Combine(Folder, "macros.xlsx");
                Click("CatCommandClick", terminal =>
                {
                    var control = Ui.Field<SerialPortControl>(terminal, "serialPortControl");
                    var output = Ui.Field<RichTextBox>(control, "textOutput");
                    // Typing a command and pressing Enter sends it. The output marks sent lines
                    // with "> " and replies with "< ", here the radio's ID answer.
                    Ui.Field<TextBox>(control, "textCommand").Text = "ID;";
                    Ui.Call(control, "CommandKeyDown", null, new KeyEventArgs(Keys.Enter));
                    // Carriage returns are stripped so the check does not depend on how the text
                    // box stores line ends.
                    Assert.Contains("> ID;\n< ID0570;", output.Text.Replace("\r", ""));

                    Ui.Answer(() => Call(terminal, "MacroDefinitionsClick"), definitions =>
                    {
                        var grid = Ui.Field<GridControl>(definitions, "gridMacros");
                        // Row 1 gets a name and two commands in one cell, while row 2 has a
                        // command but no name; the toolbar afterwards shows a button only for the
                        // named row.
                        grid[1, 1].Text = "Channel";
                        grid[1, 2].Text = "MC012; MC;";
                        grid[2, 2].Text = "ID;";
                        Ui.Answer(() => Call(definitions, "SaveClick"), Ui.File(macros));
                        definitions.Close();
                    });
                    var bar = Ui.Field<XPToolBar>(control, "toolBarMacros");
                    Assert.Equal(new[] { "Channel" }, bar.Items.Cast<ToolStripItem>().Select(o => o.Text));
                    // The macro sends its commands one by one in the written order; no reply
                    // appears after MC012;, and MC; is answered with MC012;.
                    bar.Items[0].PerformClick();
                    Assert.EndsWith("> MC012;\n> MC;\n< MC012;\n", output.Text.Replace("\r", ""));
                    Call(terminal, "ExitClick");
                });
                // Saving through the definitions dialog records the macro file's path in the
                // settings, and the next terminal builds the same single button from it.
                Assert.Equal(macros, Settings.MacroFilename);
                Click("CatCommandClick", terminal =>
                {
                    Assert.Equal(1, Ui.Field<XPToolBar>(Ui.Field<SerialPortControl>(terminal, "serialPortControl"), "toolBarMacros").Items.Count);
                    Call(terminal, "ExitClick");
                });
            }
        }

        [Fact]
        public void TerminalWithoutAPortSaysSoInItsOutput()
        {
            // Points the macro setting at a file that does not exist, so both passes expect an
            // empty toolbar.
            Settings.MacroFilename = Path.Combine(Folder, "none.xlsx");
            // The first pass runs with no worksheet open, the second with a worksheet whose port
            // path does not exist; only the second must name that path, in the first output line.
            foreach (var worksheet in new[] { false, true })
            {
                if (worksheet) New(Path.Combine(Folder, "missing-port"));
                Click("CatCommandClick", terminal =>
                {
                    var control = Ui.Field<SerialPortControl>(terminal, "serialPortControl");
                    Ui.Field<TextBox>(control, "textCommand").Text = "ID;";
                    Ui.Call(control, "CommandKeyDown", null, new KeyEventArgs(Keys.Enter));
                    var output = Ui.Field<RichTextBox>(control, "textOutput").Text;
                    Assert.Contains("No serial port", output);
                    if (worksheet) Assert.Contains("missing-port", output.Split('\n')[0]);
                    Assert.Equal(0, Ui.Field<XPToolBar>(control, "toolBarMacros").Items.Count);
                    Call(terminal, "ExitClick");
                });
            }
        }

        [Fact]
        public void PreferencesShowTheSettingsOkKeepsThemAndCancelDoesNot()
        {
            // Set beforehand so the dialog is seen to start from the current settings.
            Settings.NoiseBlanker = true;
            Click("PreferencesClick", dialog =>
            {
                var preferences = (AppSettingsDialog)dialog;
                Assert.True(preferences.NoiseBlanker);
                // The other preferences start at their defaults: version combo index 0 and
                // percentage progress text.
                Assert.Equal(new object[] { false, false, false, 0, ProgressBarTextStyles.Percentage },
                    new object[] { preferences.SaveWorksheets, preferences.NoiseReduction, preferences.EnableTags, preferences.DefaultVersion, preferences.TextStyle });
                Ui.Field<CheckBox>(dialog, "checkEnableTags").Checked = true;
                // As the assertion after OK shows, version index 3 maps to Excel97to2003 and text
                // style index 1 maps to Value.
                Ui.Field<ComboBox>(dialog, "comboVersion").SelectedIndex = 3;
                Ui.Field<ComboBox>(dialog, "comboTextStyle").SelectedIndex = 1;
                Ui.All<Button>(dialog).First(o => o.Text == "OK").PerformClick();
            });
            Assert.Equal(new object[] { true, ExcelVersion.Excel97to2003, ProgressBarTextStyles.Value }, new object[] { Settings.EnableTags, Settings.DefaultVersion, Settings.TextStyle });

            // Cancel must discard the unticked box, leaving EnableTags true.
            Click("PreferencesClick", dialog =>
            {
                Ui.Field<CheckBox>(dialog, "checkEnableTags").Checked = false;
                Ui.All<Button>(dialog).First(o => o.Text == "Cancel").PerformClick();
            });
            Assert.True(Settings.EnableTags);

            // Closing the form stores the settings, so a second MainForm started afterwards reads
            // back the values chosen with OK.
            Form.Close();
            using (var again = new MainForm())
            {
                again.Show();
                Assert.True(Ui.Field<AppSettings>(again, "_settings").EnableTags);
                Assert.Equal(ExcelVersion.Excel97to2003, Ui.Field<AppSettings>(again, "_settings").DefaultVersion);
            }
        }

        [Fact]
        public void AboutShowsTheProductVersionAndCopyright()
        {
            Click("AboutClick", about =>
            {
                Assert.Equal(new[] { "FTRestore", "Version 1.0.0.0", "FTRestore contributors" },
                    new[] { "labelProduct", "labelVersion", "labelCopyright" }.Select(o => Ui.Field<Label>(about, o).Text));
                about.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Runs the update check against a site serving the given version file, answering its questions.</summary>
        private void CheckForUpdates(string version, params Action<Form>[] answers)
        {
            // Builds a temporary site folder. It holds version.txt, with the offered version, a
            // release date and the installer's file name one per line, next to a copy of the built
            // installer from the repository.
            var site = Ui.TempFolder();
            File.WriteAllText(Path.Combine(site, "version.txt"), version + "\n2026-12-01\nFTRestoreSetup.exe\n");
            File.Copy(Path.Combine(Ui.Root, "stubs/update-site/bin/FTRestoreSetup.exe"), Path.Combine(site, "FTRestoreSetup.exe"));
            using (var server = Process.Start(new ProcessStartInfo("python3", "-u -m http.server --bind 127.0.0.1 8732 --directory " + site) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Blocks until the server prints its first line, so the check does not start
                // before the server is up.
                server.StandardOutput.ReadLine();
                // A null version stands for an unreachable site: the server is killed before the
                // check, so version.txt is never fetched.
                if (version == null) server.Kill();
                Thread.Sleep(300);
                // The number of boxes answered must equal the number of answers given, so a
                // question that never appears fails the test.
                Assert.Equal(answers.Length, Ui.Answer(() =>
                {
                    Click("CheckUpdateClick");
                    // The check runs on its own thread. The loop pumps messages for up to 300
                    // rounds of 20 ms, about six seconds, so the answering timer can close boxes
                    // shown meanwhile; it stops as soon as the thread ends.
                    var thread = Ui.Field<Thread>(Ui.Field<CheckForUpdate>(Form, "_checkForUpdate"), "_thread");
                    for (int i = 0; i < 300 && thread.IsAlive; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }, answers));
                // Kills the server unless it has already exited, as it has in the unreachable
                // case.
                if (!server.HasExited) server.Kill();
            }
        }

        /// <summary>
        /// Builds an answer that asserts the box's text contains a phrase and then closes the box
        /// with the given result.
        /// </summary>
        private static Action<Form> Says(string text, DialogResult result)
        {
            return box =>
            {
                Assert.Contains(text, Text(box));
                box.DialogResult = result;
            };
        }

        [Fact]
        public void CheckForUpdatesTellsWhenTheVersionIsCurrentOrUnreadable()
        {
            CheckForUpdates("1.0.0.0", Says("latest version", DialogResult.OK));
            CheckForUpdates(null, Says("could not be read", DialogResult.OK));
        }

        [Fact]
        public void CheckForUpdatesDownloadsANewerVersionAndStartsItsInstaller()
        {
            var log = Path.Combine(Path.GetTempPath(), "FTRestoreSetup.log");
            // The installer appends to this log, so deleting it first ensures the text found was
            // written by this run.
            File.Delete(log);
            CheckForUpdates("9.0.0.0", Says("Version 9.0.0.0, released 2026-12-01", DialogResult.Yes), Says("start the setup", DialogResult.Yes));
            // The installer runs as a separate process, so the log is polled for up to 100 rounds
            // of 100 ms.
            for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Contains("Stand-in installer ran", File.ReadAllText(log));
        }
    }
}
