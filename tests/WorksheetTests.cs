/*
 * These tests drive the main window's private menu and tab handlers by name to check memory
 * worksheets: creating, editing, verifying, saving, opening and closing them, and reopening them
 * on the next start. MainFormFixture shows one MainForm per test and reaches its private fields
 * through Ui. Each dialog a handler raises is answered by an Action<Form> passed to Ui.Answer, in
 * the order they are listed. New subscribes to the active worksheet's messages, so the tests can
 * check the text of a refusal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Entities;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Xunit;

namespace FTRestore.Tests
{
    /// <summary>A main window shown for a test, with helpers to use its menu handlers.</summary>
    public abstract class MainFormFixture : IDisposable
    {
        protected readonly MainForm Form = new MainForm();
        protected readonly string Folder = Ui.TempFolder();
        protected readonly List<string> Messages = new List<string>();

        protected MainFormFixture()
        {
            // Field initializers have already built Form by now, so the settings file is deleted
            // after the form is constructed but before Show runs.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FTRestore/FTRestore/settings.config"));
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        /// <summary>Answers the port settings dialog with a port name and OK.</summary>
        protected static Action<Form> Port(string name)
        {
            return form =>
            {
                Ui.Field<ComboBox>(form, "comboPort").Text = name;
                Ui.All<Button>(form).First(o => o.Text == "OK").PerformClick();
            };
        }

        /// <summary>
        /// The handler is called with a null sender and EventArgs.Empty. Any answers go to
        /// Ui.Answer in the order given, for example a file dialog first and then the message box
        /// that follows it.
        /// </summary>
        protected void Click(string handler, params Action<Form>[] answers)
        {
            Ui.Answer(() => Ui.Call(Form, handler, null, EventArgs.Empty), answers);
        }

        protected TabControlAdv Tabs
        {
            get { return Ui.Field<TabControlAdv>(Form, "tabControlMain"); }
        }

        protected WorksheetControl Active
        {
            get
            {
                var page = Tabs.SelectedTab;
                // This maps the selected tab page back to its worksheet. First throws
                // InvalidOperationException when no open worksheet owns that page, for example
                // after the last page is closed.
                return Ui.Field<Dictionary<WorksheetControl, TabPageAdv>>(Form, "_openedWorksheets").First(o => o.Value == page).Key;
            }
        }

        protected GridControl Grid
        {
            // This relies on the worksheet's grid being its first child control.
            get { return (GridControl)Active.Controls[0]; }
        }

        /// <summary>File > New on the given port; the messages of the worksheet are kept.</summary>
        protected WorksheetControl New(string port = "nowhere")
        {
            Click("FileNewClick", Port(port));
            // The handler is attached after the click returns, so only messages raised after
            // creation are collected.
            Active.MessageRaised += (s, e) => Messages.Add(e.Message);
            return Active;
        }

        protected void SetRow(int row, params string[] cells)
        {
            // Column 0 holds row headers and row 0 holds column names, so cells[0] goes to column
            // 1. Columns past cells.Length are left unchanged.
            for (int col = 1; col <= cells.Length; col++) Grid[row, col].Text = cells[col - 1];
        }

        protected string[] Row(int row)
        {
            // This always reads seven columns, matching the seven channel fields checked in the
            // first test.
            return Enumerable.Range(1, 7).Select(col => Grid[row, col].Text).ToArray();
        }

        protected static readonly string[] Channel1 = { "14.195000", "Simplex", "USB", "IPO", "OFF", "2", "Net" };
        protected static readonly string[] Channel3 = { "7.050000", "Minus", "CW", "AMP2", "CTCSS ENC", "3", "" };
    }

    /// <summary>File jobs on memory worksheets, through MainForm's handlers.</summary>
    public class WorksheetTests : MainFormFixture
    {
        [Fact]
        public void NewGivesAnEmptyChannelWorksheetAndTheCaptionFollowsChanges()
        {
            New();
            Assert.Equal("Unsupported on nowhere", Tabs.SelectedTab.Text);
            Assert.Equal("FTRestore - Untitled (Excel 2013)", Form.Text);
            Assert.Equal(new[] { "RxFrequency", "Offset", "Mode", "PreAmp", "ToneMode", "Antenna", "Comments" }, Enumerable.Range(1, 7).Select(c => Grid[0, c].Text));
            Assert.Equal(99, Grid.RowCount);
            // Row numbers run from 1 to 99, and the header column shows each channel's number.
            Assert.Equal("99", Grid[99, 0].Text);
            Grid[1, 1].Text = "14.2";
            // An edit marks the worksheet dirty, which adds the asterisk to the caption and
            // enables Save.
            Assert.Equal("FTRestore - Untitled* (Excel 2013)", Form.Text);
            Assert.True(Ui.Field<ToolStripMenuItem>(Form, "menuItemSave").Enabled);
        }

        [Theory]
        [InlineData(1, ".xlsx", ExcelVersion.Excel2013, "PK")]
        [InlineData(4, ".xls", ExcelVersion.Excel97to2003, "\xD0\xCF")]
        public void SaveAsThenOpenReadsTheSameCells(int filterIndex, string extension, ExcelVersion version, string magic)
        {
            New();
            SetRow(1, Channel1);
            SetRow(3, Channel3);
            var file = Path.Combine(Folder, "memories" + extension);
            Click("FileSaveAsClick", Ui.File(file, filterIndex));
            // Each byte is cast to a char so the first two bytes of the file can be compared with
            // the expected signature for that format.
            Assert.Equal(magic, new string(File.ReadAllBytes(file).Take(2).Select(b => (char)b).ToArray()));
            Assert.Equal("FTRestore - memories" + extension + " (" + (filterIndex == 1 ? "Excel 2013" : "Excel 97-2003") + ")", Form.Text);

            // The file dialog comes first, then the port dialog for the opened worksheet. The
            // unsaved worksheet from New stays open, which gives two tabs.
            Click("FileOpenClick", Ui.File(file, filterIndex), Port("nowhere"));
            Assert.Equal(2, Tabs.TabPages.Count);
            Assert.Equal(version, Active.Version);
            Assert.Equal(Channel1, Row(1));
            Assert.Equal(Channel3, Row(3));
            Assert.All(Row(2), Assert.Empty);
            Assert.False(Active.IsDirty);
        }

        [Fact]
        public void SaveRefusesABadFrequencyWithItsMessage()
        {
            New();
            SetRow(4, Channel1);
            Grid[4, 1].Text = "144.5";
            var file = Path.Combine(Folder, "bad.xlsx");
            Click("FileSaveAsClick", Ui.File(file), Ui.Result(DialogResult.OK));
            Assert.False(File.Exists(file));
            // The message names channel 4 because grid rows count from 1, the same as channel
            // numbers.
            Assert.Equal("Channel 4: \"144.5\" is not a valid RxFrequency.", Messages.Single());
            // After a failed save, the current cell is moved to the row that failed.
            Assert.Equal(4, Grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void VerifyChecksEachColumnOfTheChannelsThatHoldValues()
        {
            var worksheet = New();
            // Each call overwrites all seven cells of row 9 and clears earlier messages. It
            // returns null when verification passes, and otherwise the single message raised. The
            // OK answer closes that message.
            Func<string[], string> verify = cells =>
            {
                Messages.Clear();
                SetRow(9, cells);
                bool valid = true;
                Ui.Answer(() => valid = worksheet.VerifyWorksheet(), Ui.Result(DialogResult.OK));
                return valid ? null : Messages.Single();
            };
            Assert.Null(verify(Channel1));
            // A lowercase mode is accepted, and so are blank PreAmp and Antenna fields.
            Assert.Null(verify(new[] { "0.030", "Plus", "fm-n", "", "DCS ENC", "", "" }));
            Assert.Contains("not a valid RxFrequency", verify(new[] { "56.1", "Plus", "FM", "", "OFF", "", "" }));
            // A comma as the decimal separator is rejected, even though "14.2" with a dot passes.
            Assert.Contains("not a valid RxFrequency", verify(new[] { "14,2", "Plus", "FM", "", "OFF", "", "" }));
            Assert.Contains("not a valid Offset", verify(new[] { "14.2", "Up", "FM", "", "OFF", "", "" }));
            Assert.Contains("not a valid Mode", verify(new[] { "14.2", "Plus", "C4FM", "", "OFF", "", "" }));
            Assert.Contains("not a valid PreAmp", verify(new[] { "14.2", "Plus", "FM", "AMP3", "OFF", "", "" }));
            Assert.Contains("not a valid ToneMode", verify(new[] { "14.2", "Plus", "FM", "", "", "", "" }));
            Assert.Contains("not a valid Antenna", verify(new[] { "14.2", "Plus", "FM", "", "OFF", "88.5", "" }));
            // "Thirteen char" is 13 characters long, and this length is refused for Comments.
            Assert.Contains("not a valid Comments", verify(new[] { "14.2", "Plus", "FM", "", "OFF", "1", "Thirteen char" }));
            // Once row 9 is blank, the worksheet verifies again, because rows without values are
            // not checked.
            SetRow(9, "", "", "", "", "", "", "");
            Assert.True(worksheet.VerifyWorksheet());

            // Switching the model relabels column 6 and changes which frequencies and modes are
            // valid: 439.0 and C4FM pass here, while 470.1 does not.
            worksheet.SetSettings(new WorksheetSettings { Filename = "Untitled", Model = Enums.Model.Ft991, SerialPortSettings = worksheet.PortSettings });
            Assert.Equal("ToneFrequency", Grid[0, 6].Text);
            Assert.Null(verify(new[] { "439.0", "Minus", "C4FM", "", "CTCSS ENC", "88.5", "" }));
            Assert.Contains("not a valid RxFrequency", verify(new[] { "470.1", "Minus", "FM", "", "OFF", "", "" }));
            Assert.Contains("not a valid ToneFrequency", verify(new[] { "439.0", "Minus", "FM", "", "OFF", "88", "" }));
        }

        [Fact]
        public void CloseAsksAboutChangesAndSavesAnUntitledWorksheetUnderANewName()
        {
            New();
            SetRow(1, Channel1);
            // Cancel at the changes prompt leaves the page open.
            Click("FileCloseClick", Ui.Result(DialogResult.Cancel));
            Assert.Equal(1, Tabs.TabPages.Count);
            // Yes, followed by Cancel in the save dialog, also keeps the page.
            Click("FileCloseClick", Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.Cancel));
            Assert.Equal(1, Tabs.TabPages.Count);

            // The page's close box keeps a page whose changes are neither saved nor dropped.
            Func<Action<Form>[], bool> closeBox = answers =>
            {
                var closing = new TabPageAdvClosingEventArgs(Tabs.SelectedTab);
                Ui.Answer(() => Ui.Call(Form, "TabPageClosing", null, closing), answers);
                return closing.Cancel;
            };
            Assert.True(closeBox(new[] { Ui.Result(DialogResult.Cancel) }));
            Assert.True(closeBox(new[] { Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.Cancel) }));
            Grid[2, 1].Text = "144.5";
            // The save fails on the bad frequency. The OK answer closes its message, and the page
            // still stays open.
            Assert.True(closeBox(new[] { Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.OK) }));
            Grid[2, 1].Text = "";

            var file = Path.Combine(Folder, "closed.xlsx");
            Click("FileCloseClick", Ui.Result(DialogResult.Yes), Ui.File(file));
            Assert.Equal(Channel1, WorksheetControl.ReadRows(file, 7)[0]);
            Assert.False(File.Exists("Untitled"));
            Assert.Equal(0, Tabs.TabPages.Count);
            Assert.Equal("FTRestore", Form.Text);

            New();
            SetRow(1, Channel1);
            // No drops the changes and closes the page without saving.
            Click("FileCloseClick", Ui.Result(DialogResult.No));
            Assert.Equal(0, Tabs.TabPages.Count);
        }

        [Fact]
        public void ExitAsksAboutChangesAndTheNextStartReopensTheWorksheets()
        {
            Ui.Field<AppSettings>(Form, "_settings").SaveWorksheets = true;
            New();
            var file = Path.Combine(Folder, "kept.xls");
            // Filter index 4 saves this first worksheet as an .xls file, which gives it a filename
            // that can be reopened.
            Click("FileSaveAsClick", Ui.File(file, 4));
            New("other");
            SetRow(2, Channel3);
            // Both worksheets now have unsaved changes: row 2 on the second and row 1 on the
            // first.
            Tabs.SelectedIndex = 0;
            SetRow(1, Channel1);

            Ui.Answer(Form.Close, Ui.Result(DialogResult.Cancel));
            Assert.True(Form.Visible);
            // Of these three answers, the last one, a Cancel, still keeps the form open.
            Ui.Answer(Form.Close, Ui.Result(DialogResult.No), Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.Cancel));
            Assert.True(Form.Visible);
            Ui.Answer(Form.Close, Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.No));
            Assert.False(Form.Visible);

            using (var again = new MainForm())
            {
                again.Show();
                var tabs = Ui.Field<TabControlAdv>(again, "tabControlMain");
                // Only the saved file is reopened, and the untitled worksheet is not.
                Assert.Equal(1, tabs.TabPages.Count);
                var worksheet = Ui.Field<Dictionary<WorksheetControl, TabPageAdv>>(again, "_openedWorksheets").Keys.Single();
                Assert.Equal(file, worksheet.Filename);
                Assert.Equal(ExcelVersion.Excel97to2003, worksheet.Version);
                Assert.Equal("nowhere", worksheet.PortSettings.PortName);
                Assert.Equal(Channel1, Enumerable.Range(1, 7).Select(c => ((GridControl)worksheet.Controls[0])[1, c].Text));
            }
        }
    }
}
