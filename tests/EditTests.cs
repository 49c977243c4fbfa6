/*
 * Checks the worksheet's editing commands, CSV import and printing on a fresh worksheet. Each test
 * selects cells in the grid's underlying DataGridView, invokes the main form's private menu
 * handlers, and reads back grid cells, menu states, the clipboard or printed pages. Grid
 * coordinates here are one-based, while the DataGridView is zero-based.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.GridHelperClasses;
using Xunit;

namespace FTRestore.Tests
{
    /// <summary>Edit, Import and Print jobs on the active worksheet.</summary>
    public class EditTests : MainFormFixture
    {
        /// <summary>
        /// Converts the one-based grid block to zero-based cells of the DataGridView, the grid's
        /// first child control, and selects exactly that block.
        /// </summary>
        private void Select(int top, int left, int bottom, int right)
        {
            var view = (DataGridView)Grid.Controls[0];
            view.ClearSelection();
            for (int row = top; row <= bottom; row++)
                for (int col = left; col <= right; col++) view[col - 1, row - 1].Selected = true;
        }

        /// <summary>
        /// Reads a private menu item of the form to see whether the current selection enables it.
        /// </summary>
        private bool Enabled(string item)
        {
            return Ui.Field<ToolStripMenuItem>(Form, item).Enabled;
        }

        [Fact]
        public void ABlockCopiedPastesElsewhereAndUndoRedoAndCutFollow()
        {
            New();
            SetRow(1, Channel1);
            SetRow(2, Channel3);
            Select(1, 1, 2, 3);
            Click("EditCopyClick");
            // Copy gives tab-separated cells with CRLF-ended rows, so the 2 by 3 block yields two
            // lines of frequency, offset and mode.
            Assert.Equal("14.195000\tSimplex\tUSB\r\n7.050000\tMinus\tCW\r\n", Clipboard.GetText());
            Active.MoveTo(10, 2);
            // The paste starts at row 10, column 2, so each row shifts one column to the right and
            // column 1 stays empty.
            Click("EditPasteClick");
            Assert.Equal(new[] { "", "14.195000", "Simplex", "USB", "", "", "" }, Row(10));
            Assert.Equal(new[] { "", "7.050000", "Minus", "CW", "", "", "" }, Row(11));
            Assert.True(Enabled("menuItemUndo"));
            Assert.False(Enabled("menuItemRedo"));

            // Undo reverts the whole paste in one step, clearing both rows, and enables Redo.
            Click("EditUndoClick");
            Assert.All(Row(10).Concat(Row(11)), Assert.Empty);
            Assert.True(Enabled("menuItemRedo"));
            Click("EditRedoClick");
            Assert.Equal("Simplex", Grid[10, 3].Text);
            Assert.Equal("CW", Grid[11, 4].Text);

            Select(2, 1, 2, 7);
            // Cutting all seven columns of row 2 copies the row, empties it and marks the
            // worksheet changed.
            Click("EditCutClick");
            Assert.All(Row(2), Assert.Empty);
            Assert.StartsWith("7.050000\tMinus\tCW\tAMP2", Clipboard.GetText());
            Assert.True(Active.IsDirty);
            Assert.True(Enabled("menuItemCut"));
            var view = (DataGridView)Grid.Controls[0];
            view.ClearSelection();
            // Raises the DataGridView's protected selection-changed method directly, so the menus
            // update for the now empty selection and Cut and Copy become disabled.
            Ui.Call(view, "OnSelectionChanged", System.EventArgs.Empty);
            Assert.False(Enabled("menuItemCut"));
            Assert.False(Enabled("menuItemCopy"));
        }

        [Fact]
        public void PasteSystemPutsTheClipboardTextIntoEverySelectedCell()
        {
            New();
            // The trailing line break is not pasted: the text fills each of rows 5 to 7 in column
            // 3 and stops at the selection's edge.
            Clipboard.SetText("FM\r\n");
            Select(5, 3, 7, 3);
            Click("EditPasteSystemClick");
            Assert.Equal(new[] { "FM", "FM", "FM" }, new[] { Grid[5, 3].Text, Grid[6, 3].Text, Grid[7, 3].Text });
            Assert.Equal("", Grid[8, 3].Text);
        }

        [Fact]
        public void SortOrdersTheChannelsByFrequencyBothWaysWithEmptyChannelsLast()
        {
            New();
            SetRow(2, Channel1);
            SetRow(5, Channel3);
            SetRow(9, "145.500000", "Minus", "FM");
            var sort = Ui.Field<ToolStripMenuItem>(Form, "menuItemSort");
            // The sort is numeric: 7.050000 comes before 14.195000 even though it sorts higher as
            // text. Each whole row moves with its frequency, so Channel1 ends up in row 2, empty
            // rows go last, and the menu then offers the other direction.
            Click("EditSortClick");
            Assert.Equal(new[] { "7.050000", "14.195000", "145.500000", "" }, Enumerable.Range(1, 4).Select(r => Grid[r, 1].Text));
            Assert.Equal(Channel1, Row(2));
            Assert.Equal("S&ort Descending", sort.Text);
            Click("EditSortClick");
            Assert.Equal(new[] { "145.500000", "14.195000", "7.050000", "" }, Enumerable.Range(1, 4).Select(r => Grid[r, 1].Text));
            Assert.Equal("S&ort Ascending", sort.Text);
        }

        /// <summary>
        /// Each case is one import format, chosen by its file-type index. The case gives the record
        /// width and, in at, the positions of channel, frequency, offset, mode, preamp, tone mode,
        /// tone and name; -1 means the format has no such field.
        /// </summary>
        [Theory]
        [InlineData(1, 23, new[] { 0, 1, 2, 3, 9, 5, 22, 4 }, "-RPT", "FM", "ANT2", "2")]
        [InlineData(2, 23, new[] { 0, 1, 2, 3, 9, 5, 22, 4 }, "-RPT", "FM", "2", "2")]
        [InlineData(3, 31, new[] { 0, 1, 4, 5, 15, 7, 8, 6 }, "-RPT", "FM", "88.5 Hz", "88.5")]
        [InlineData(6, 31, new[] { 0, 1, 4, 5, 15, 7, 8, 6 }, "-RPT", "FM", "88.5 Hz", "88.5")]
        [InlineData(4, 19, new[] { 0, 1, 4, 5, 18, 8, 9, 6 }, "-RPT", "FM", "88.5", "88.5")]
        [InlineData(5, 18, new[] { 0, 2, 3, 10, -1, 5, 7, 1 }, "-", "NFM", "100.0", "100.0")]
        public void ImportPutsEachRecordIntoTheRowOfItsChannel(int filterIndex, int fields, int[] at, string offset, string mode, string tone, string column6)
        {
            New();
            var record = new string[fields];
            var values = new[] { "7", "145.5", offset, mode, "AMP 1", filterIndex == 5 ? "TSQL" : "TONE SQL", tone, "Repeater" };
            for (int i = 0; i < at.Length; i++)
                if (at[i] >= 0) record[at[i]] = values[i];
            // Format 5 also gets 88.5 in field 6, yet the expected column 6 is the 100.0 from
            // field 7.
            if (filterIndex == 5) record[6] = "88.5";
            // A second record for channel 120, outside rows 1 to 99, must leave every other row
            // empty.
            var far = (string[])record.Clone();
            far[at[0]] = "120";
            var file = Path.Combine(Folder, "import.csv");
            File.WriteAllLines(file, new[] { string.Join(",", Enumerable.Range(1, fields).Select(i => "F" + i)), string.Join(",", record), string.Join(",", far) });

            Click("FileImportClick", Ui.File(file, filterIndex));
            var preAmp = filterIndex == 5 ? "" : "AMP1";
            // Values are normalised on import. 145.5 gets six decimals, -RPT or - becomes Minus,
            // NFM becomes FM-N and AMP 1 becomes AMP1. The tone mode becomes CTCSS ENC/DEC, and
            // column 6 gets the bare number, such as 2 from ANT2.
            Assert.Equal(new[] { "145.500000", "Minus", mode == "NFM" ? "FM-N" : "FM", preAmp, "CTCSS ENC/DEC", column6, "Repeater" }, Row(7));
            Assert.All(Enumerable.Range(1, 99).Where(r => r != 7).SelectMany(Row), Assert.Empty);
            Assert.True(Active.IsDirty);
        }

        [Fact]
        public void ImportOfAMalformedFileShowsAndLogsItsError()
        {
            New();
            var file = Path.Combine(Folder, "bad.csv");
            File.WriteAllLines(file, new[] { "Location,Name", "1,Only two fields" });
            // Two dialogs must open: the file dialog choosing format 5, whose records have 18
            // fields, and the error box, closed with OK.
            Assert.Equal(2, Ui.Answer(() => Ui.Call(Form, "FileImportClick", null, System.EventArgs.Empty), Ui.File(file, 5), Ui.Result(DialogResult.OK)));
            Assert.All(Row(1), Assert.Empty);
            // The error is also written to exception.log in the settings folder.
            Assert.True(File.Exists(Path.Combine(Ui.Field<string>(Form, "_settingsPath"), "exception.log")));
        }

        [Fact]
        public void PrintingAFullWorksheetPaginatesWithHeaderAndFooterOnEachPage()
        {
            New();
            for (int row = 1; row <= 99; row++) SetRow(row, Channel1);
            // CreatePrintDocument is private on the worksheet, so it is called by reflection; the
            // preview controller renders the pages in memory without a printer.
            var print = (GridPrintDocumentAdv)Ui.Call(Active, "CreatePrintDocument");
            var drawn = new List<string>();
            print.DrawGridPrintHeader += (s, e) => drawn.Add("header " + e.PageNumber + " of " + e.PageCount);
            print.DrawGridPrintFooter += (s, e) => drawn.Add("footer " + e.PageNumber + " of " + e.PageCount);
            var controller = new PreviewPrintController();
            print.PrintController = controller;
            print.Print();
            int pages = controller.GetPreviewPageInfo().Length;
            Assert.True(pages > 1);
            // Each page must draw its header and then its footer, in page order, and each must
            // carry the final page count.
            Assert.Equal(Enumerable.Range(1, pages).SelectMany(p => new[] { "header " + p + " of " + pages, "footer " + p + " of " + pages }), drawn);
        }
    }
}
