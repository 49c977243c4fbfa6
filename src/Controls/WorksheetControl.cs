/*
 * Holds one memory worksheet as a grid with one row per channel and one column per Enums.Column,
 * and moves it between the grid, Excel files, imported CSV files and the radio. Every radio
 * operation goes through RadioJob, which opens a CatPort on the worksheet's PortSettings, reads
 * the model with ID; and only then runs the job. This way the model-dependent column 6 (antenna or
 * CTCSS tone) and the validation limits follow the connected radio. Bulk grid edits run inside
 * CommandStack transactions so each one undoes in one step. Cell changes set IsDirty and clear
 * compare highlighting, and results and failures reach the host only through the events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileHelpers;
using FTRestore.Dialogs;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.GridHelperClasses;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;
using Model = FTRestore.Enums.Model;

namespace FTRestore.Controls
{
    /// <summary>
    /// One memory channel worksheet: channels 1-99 as rows, the columns of Enums.Column, and the
    /// radio on its serial port.
    /// </summary>
    public class WorksheetControl : UserControl
    {
        #region Constants and Data Members

        /// <summary>Modes in the order of their CAT codes 1-9, A-E.</summary>
        private static readonly string[] Modes = { "LSB", "USB", "CW", "FM", "AM", "RTTY-LSB", "CW-R", "DATA-LSB", "RTTY-USB", "DATA-FM", "FM-N", "DATA-USB", "AM-N", "C4FM" };
        /// <summary>
        /// Character i is the CAT mode code of Modes[i]. Writing maps USB to ModeCodes[1] = '2',
        /// and reading maps back with ModeCodes.IndexOf.
        /// </summary>
        private const string ModeCodes = "123456789ABCDE";
        /// <summary>
        /// The array index is the offset digit of a memory record: Simplex 0, Plus 1, Minus 2. It
        /// is converted with IndexOf when writing and with char minus '0' when reading.
        /// </summary>
        private static readonly string[] Offsets = { "Simplex", "Plus", "Minus" };
        /// <summary>
        /// The array index is the digit that follows PA0.
        /// </summary>
        private static readonly string[] PreAmps = { "IPO", "AMP1", "AMP2" };
        /// <summary>
        /// The array index is the tone-mode digit of a memory record.
        /// </summary>
        private static readonly string[] ToneModes = { "OFF", "CTCSS ENC/DEC", "CTCSS ENC", "DCS ENC/DEC", "DCS ENC" };
        /// <summary>
        /// Choices for column 6 on the models where it is the antenna. IsValid compares them as
        /// exact text.
        /// </summary>
        private static readonly string[] Antennas = { "1", "2", "3" };

        /// <summary>The 50 CTCSS tones in the order of their CAT index 000-049.</summary>
        private static readonly string[] Tones =
        {
            "67.0", "69.3", "71.9", "74.4", "77.0", "79.7", "82.5", "85.4", "88.5", "91.5", "94.8", "97.4", "100.0",
            "103.5", "107.2", "110.9", "114.8", "118.8", "123.0", "127.3", "131.8", "136.5", "141.3", "146.2", "151.4",
            "156.7", "159.8", "162.2", "165.5", "167.9", "171.3", "173.8", "177.3", "179.9", "183.5", "186.2", "189.9",
            "192.8", "196.6", "199.5", "203.5", "206.5", "210.7", "218.1", "225.7", "229.1", "233.6", "241.8", "250.3", "254.1"
        };

        /// <summary>
        /// Both counts are taken from enum values. Rows and columns are used 1-based: row n is
        /// channel n, and column c is Enums.Column value c.
        /// </summary>
        private const int Channels = (int)Enums.MemoryGroup.End5;
        private const int Columns = (int)Enums.Column.Comments;

        private readonly GridControl _grid;
        private PortSettings _portSettings;
        private string _filename;
        /// <summary>
        /// Set through the settings or the Version property, and used only when saving.
        /// </summary>
        private ExcelVersion _version;
        private bool _isDirty;
        /// <summary>
        /// Set when CompareMemoryChannels colours cells, so that the next edit clears every
        /// highlight once.
        /// </summary>
        private bool _marked;

        #endregion

        #region Constructors

        /// <summary>Creates an empty worksheet; SetSettings gives its file, port and model.</summary>
        public WorksheetControl()
        {
            _grid = new GridControl { Dock = DockStyle.Fill, DefaultColWidth = 100 };
            _grid.ColCount = Columns;
            _grid.RowCount = Channels;
            // Column 0 holds the channel numbers as row headers, and row 0 holds the column
            // titles.
            for (int row = 1; row <= Channels; row++) _grid[row, 0].Text = row.ToString();
            _grid.CellsChanged += GridCellsChanged;
            _grid.SelectionChanged += (s, e) => UpdateClipboardState();
            Controls.Add(_grid);
            _portSettings = new PortSettings();
            _filename = Resources.UntitledFilename;
            // Titles depend on Model, so they are set again wherever the model changes.
            SetColumnTitles();
        }

        /// <summary>Creates an empty worksheet for the radio on the given port, asking it for its model.</summary>
        public WorksheetControl(PortSettings portSettings) : this()
        {
            _portSettings = portSettings;
            try
            {
                // The port stays open only for the ID; query and is closed before the worksheet is
                // used.
                using (var port = new CatPort(portSettings)) ReadModel(port);
            }
            catch (Exception)
            {
                // No radio answers on the port: the model stays Unsupported.
            }
        }

        #endregion

        #region Properties and Events

        /// <summary>
        /// Errors and messages are not shown by this control. They are raised to the host through
        /// ExceptionRaised and MessageRaised.
        /// </summary>
        public event EventHandler WorksheetNameChanged;
        public event EventHandler PortSettingsChanged;
        public event EventHandler<ClipboardEventArgs> ClipboardStateChanged;
        public event EventHandler SortDirectionChanged;
        public event EventHandler<ExceptionEventArgs> ExceptionRaised;
        public event EventHandler<MessageEventArgs> MessageRaised;

        /// <summary>Full path of the worksheet file, or "Untitled".</summary>
        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>File name of the worksheet without its folder.</summary>
        public string DocumentName
        {
            get { return Path.GetFileName(_filename); }
        }

        /// <summary>Excel version the worksheet is saved in.</summary>
        public ExcelVersion Version
        {
            get { return _version; }
            set
            {
                // WorksheetNameChanged is raised on every assignment, even when the value is the
                // same.
                _version = value;
                OnWorksheetNameChanged();
            }
        }

        /// <summary>Model of the radio, from its answer to ID;.</summary>
        public Model Model { get; private set; }

        /// <summary>Serial port of the radio.</summary>
        public PortSettings PortSettings
        {
            get { return _portSettings; }
            set
            {
                _portSettings = value;
                // Fires on every assignment, including the one in SetSettings.
                if (PortSettingsChanged != null) PortSettingsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>True when the worksheet changed since it was opened or saved.</summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            private set
            {
                // Only a real change raises the event, so a run of edits raises it once.
                if (_isDirty == value) return;
                _isDirty = value;
                OnWorksheetNameChanged();
            }
        }

        /// <summary>Direction of the last sort; null until sorted.</summary>
        public ListSortDirection? ListSortDirection { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>Returns the file, version, model and port of the worksheet.</summary>
        public WorksheetSettings GetSettings()
        {
            // The same PortSettings object is handed out, so changes made to it later apply to
            // this worksheet.
            return new WorksheetSettings { Filename = _filename, Version = _version, Model = Model, SerialPortSettings = _portSettings };
        }

        /// <summary>Sets the file, version, model and port of the worksheet.</summary>
        public void SetSettings(WorksheetSettings settings)
        {
            // A null filename becomes Untitled. SetColumnTitles runs last because column 6's title
            // depends on the Model set just above.
            _filename = settings.Filename ?? Resources.UntitledFilename;
            _version = settings.Version;
            Model = settings.Model;
            // Assigned through the property so that PortSettingsChanged fires.
            PortSettings = settings.SerialPortSettings;
            SetColumnTitles();
        }

        /// <summary>Makes the cell at row, col the current cell.</summary>
        public void MoveTo(int row, int col)
        {
            _grid.CurrentCell.MoveTo(row, col);
            _grid.Focus();
        }

        /// <summary>Reads the worksheet file into the grid.</summary>
        public void OpenWorksheet(string filename)
        {
            try
            {
                // All rows are read before the grid is touched, so a file that fails to open
                // leaves the grid as it was.
                var rows = ReadRows(filename, Columns);
                // Loading stays out of the undo history, so Undo cannot step back into the
                // previous file's cells.
                _grid.CommandStack.Enabled = false;
                for (int row = 1; row <= Channels; row++)
                    for (int col = 1; col <= Columns; col++)
                        _grid[row, col].Text = row <= rows.Count ? rows[row - 1][col - 1] : "";
                _grid.CommandStack.Enabled = true;
                _filename = filename;
                // The cell writes above may have set IsDirty through GridCellsChanged. The field
                // is reset directly, and the name event is then raised once explicitly.
                _isDirty = false;
                OnWorksheetNameChanged();
            }
            catch (Exception ex)
            {
                // Re-enabled here as well, so a failure part way through does not leave undo
                // switched off.
                _grid.CommandStack.Enabled = true;
                OnExceptionRaised(ex);
            }
        }

        /// <summary>Writes the grid to the file in the worksheet's Excel version.</summary>
        public void SaveWorksheet(string filename)
        {
            try
            {
                // _filename and the dirty flag change only after the write succeeds.
                WriteGrid(_grid, filename, _version);
                _filename = filename;
                _isDirty = false;
                OnWorksheetNameChanged();
            }
            catch (Exception ex)
            {
                OnExceptionRaised(ex);
            }
        }

        /// <summary>
        /// Checks each channel that holds a value; on the first bad cell moves there, tells which
        /// and returns false.
        /// </summary>
        public bool VerifyWorksheet()
        {
            for (int row = 1; row <= Channels; row++)
            {
                var cells = GetRow(row);
                // Empty channels are skipped entirely. A channel with any value must pass every
                // column, so a lone comment still needs a frequency, offset, mode and tone mode.
                if (cells.All(string.IsNullOrEmpty)) continue;
                for (int col = 1; col <= Columns; col++)
                {
                    if (IsValid(col, cells[col - 1])) continue;
                    MoveTo(row, col);
                    // The column name comes from header row 0, so the message uses the title shown
                    // for the current model.
                    OnMessageRaised(string.Format(Resources.MessageInvalidCell, row, _grid[0, col].Text, cells[col - 1]), MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>Reads a CSV file of the given format into the rows of its channels.</summary>
        public void ImportWorksheet(string filename, Enums.CsvFormat format)
        {
            try
            {
                // All means the format is chosen from the number of header fields by GetFormat.
                if (format == Enums.CsvFormat.All) format = GetFormat(filename);
                IEnumerable<string[]> records;
                switch (format)
                {
                    case Enums.CsvFormat.AdmsDx1200:
                        // Each record is reshaped into the worksheet layout: element 0 is the
                        // channel number, and element c feeds column c.
                        records = new FileHelperEngine<AdmsDx1200>().ReadFile(filename).Select(o => new[] { o.ChannelNumber, o.ReceiveFrequency, o.OffsetDirection, o.OperatingMode, o.IPO, o.ToneMode, o.AntennaSelection, o.Name });
                        break;
                    case Enums.CsvFormat.AdmsDx3000:
                        records = new FileHelperEngine<AdmsDx3000>().ReadFile(filename).Select(o => new[] { o.ChannelNumber, o.ReceiveFrequency, o.OffsetDirection, o.OperatingMode, o.IPO, o.ToneMode, o.AntennaSelection, o.Name });
                        break;
                    case Enums.CsvFormat.Adms991:
                        records = new FileHelperEngine<Adms991>().ReadFile(filename).Select(o => new[] { o.ChannelNumber, o.ReceiveFrequency, o.OffsetDirection, o.OperatingMode, o.IPO, o.ToneMode, o.CTCSS, o.Name });
                        break;
                    case Enums.CsvFormat.Adms4B:
                        records = new FileHelperEngine<Adms4B>().ReadFile(filename).Select(o => new[] { o.ChannelNumber, o.ReceiveFrequency, o.OffsetDirection, o.OperatingMode, o.IPO, o.ToneMode, o.CTCSS, o.Name });
                        break;
                    default:
                        // This layout has no pre-amp field, so column 4 stays empty. Column 6
                        // takes cToneFreq when Tone is TSQL and rToneFreq otherwise.
                        records = new FileHelperEngine<Chirp>().ReadFile(filename).Select(o => new[] { o.Location, o.Frequency, o.Duplex, o.Mode, "", o.Tone, o.Tone == "TSQL" ? o.cToneFreq : o.rToneFreq, o.Name });
                        break;
                }

                // One transaction makes the whole import a single undo step.
                _grid.CommandStack.BeginTrans("Import");
                foreach (var record in records)
                {
                    int channel;
                    // Records whose first field is not a channel number from 1 to Channels are
                    // skipped, such as a header line. A later record for the same channel
                    // overwrites an earlier one.
                    if (!int.TryParse(record[0], out channel) || channel < 1 || channel > Channels) continue;
                    // Null fields count as empty. ToWorksheetValue only normalizes the spelling;
                    // nothing is validated until VerifyWorksheet runs.
                    for (int col = 1; col <= Columns; col++) _grid[channel, col].Text = ToWorksheetValue(col, (record[col] ?? "").Trim());
                }
                _grid.CommandStack.CommitTrans();
                IsDirty = true;
            }
            catch (Exception ex)
            {
                OnExceptionRaised(ex);
            }
        }

        /// <summary>Prints the worksheet through the print dialog.</summary>
        public void PrintWorksheet()
        {
            try
            {
                // The same document object goes to the dialog, so Print uses the printer chosen
                // there.
                var print = CreatePrintDocument();
                using (var dialog = new PrintDialog { Document = print })
                    if (dialog.ShowDialog() == DialogResult.OK) print.Print();
            }
            catch (Exception ex)
            {
                OnExceptionRaised(ex);
            }
        }

        /// <summary>Shows the printed pages of the worksheet.</summary>
        public void PrintPreviewWorksheet()
        {
            try
            {
                using (var dialog = new PrintPreviewDialog { Document = CreatePrintDocument() }) dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                OnExceptionRaised(ex);
            }
        }

        /// <summary>
        /// Cut and copy change what can be pasted, so the state is sent again. Paste, undo and redo
        /// change cells, and GridCellsChanged then sends it.
        /// </summary>
        public void EditCut() { _grid.CutPaste.Cut(); UpdateClipboardState(); }
        public void EditCopy() { _grid.CutPaste.Copy(); UpdateClipboardState(); }
        public void EditPaste() { _grid.CutPaste.Paste(); }
        public void EditUndo() { _grid.CommandStack.Undo(); }
        public void EditRedo() { _grid.CommandStack.Redo(); }

        /// <summary>Puts the clipboard's text into every selected cell.</summary>
        public void EditPasteSystem()
        {
            var range = _grid.Selections.Ranges.ActiveRange;
            if (range.IsEmpty || !Clipboard.ContainsText()) return;
            // The whole clipboard text, minus trailing line breaks, goes into every cell of the
            // active range unsplit. For example, copying '7.074' with rows 1 to 3 of column 1
            // selected fills all three cells.
            var text = Clipboard.GetText().TrimEnd('\r', '\n');
            _grid.CommandStack.BeginTrans("Paste System");
            for (int row = range.Top; row <= range.Bottom; row++)
                for (int col = range.Left; col <= range.Right; col++) _grid[row, col].Text = text;
            _grid.CommandStack.CommitTrans();
        }

        /// <summary>
        /// Sorts the channels by receive frequency, empty channels last; ascending first, then the
        /// other way each time.
        /// </summary>
        public void EditSort()
        {
            // Ascending unless the last sort was ascending. The first sort, with a null direction,
            // is therefore ascending, and later sorts alternate.
            var direction = ListSortDirection == System.ComponentModel.ListSortDirection.Ascending
                ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
            var rows = Enumerable.Range(1, Channels).Select(GetRow).ToList();
            var full = rows.Where(o => !o.All(string.IsNullOrEmpty));
            // Filled channels without a readable frequency sort as MaxValue. They come last when
            // ascending and first when descending.
            Func<string[], double> frequency = o => { var f = ToNumber(o[0]); return double.IsNaN(f) ? double.MaxValue : f; };
            full = direction == System.ComponentModel.ListSortDirection.Ascending ? full.OrderBy(frequency) : full.OrderByDescending(frequency);
            // Empty channels go after the sorted ones in both directions. Rows are rewritten in
            // this order, so channel numbers change to follow frequency.
            rows = full.Concat(rows.Where(o => o.All(string.IsNullOrEmpty))).ToList();
            _grid.CommandStack.BeginTrans("Sort");
            for (int row = 1; row <= Channels; row++)
                for (int col = 1; col <= Columns; col++) _grid[row, col].Text = rows[row - 1][col - 1];
            _grid.CommandStack.CommitTrans();
            ListSortDirection = direction;
            if (SortDirectionChanged != null) SortDirectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Reads channels 1-99 from the radio into the grid; an empty channel clears its row.</summary>
        public void GetMemoryChannels(AppSettings settings)
        {
            RadioJob(port =>
            {
                // A cancelled read returns null and leaves the grid untouched.
                var channels = ReadChannels(port, settings);
                if (channels == null) return;
                _grid.CommandStack.BeginTrans("Get");
                for (int row = 1; row <= Channels; row++)
                    for (int col = 1; col <= Columns; col++)
                        if (channels[row - 1] == null) _grid[row, col].Text = "";
                        else if (col < Columns || settings.EnableTags) _grid[row, col].Text = channels[row - 1][col - 1];
                _grid.CommandStack.CommitTrans();
                IsDirty = true;
            });
        }

        /// <summary>Writes each channel that holds a value to the radio.</summary>
        public void SetMemoryChannels(AppSettings settings)
        {
            RadioJob(port =>
            {
                using (var progress = ShowProgress(settings))
                {
                    // Cancel stops before the next channel, and channels already sent stay written
                    // in the radio.
                    for (int row = 1; row <= Channels && !progress.Cancelled; row++)
                    {
                        var cells = GetRow(row);
                        progress.Value = row;
                        // Lets the progress window repaint and take a cancel click while this loop
                        // holds the UI thread.
                        Application.DoEvents();
                        // Empty rows send nothing, so the radio's channel keeps what it holds.
                        if (cells.All(string.IsNullOrEmpty)) continue;
                        var channel = row.ToString("000");
                        // Column 1 is in MHz with a '.'. For example, '7.074' gives 7074000 Hz,
                        // written below as 007074000. Text that is not a number throws, and
                        // RadioJob then shows the error.
                        var hz = (long)Math.Round(double.Parse(cells[0], CultureInfo.InvariantCulture) * 1000000);
                        // The record is a 3-digit channel, 9-digit Hz, the fixed '+000000', the
                        // mode character, a fixed '1', the tone-mode digit, a fixed '00' and the
                        // offset digit. Channel 5 at 7.074, USB, OFF, Simplex gives
                        // 005007074000+000000210000, with mode at 21, tone mode at 23 and offset
                        // at 26 once the 2-letter command is prefixed, as ReadChannel reads it.
                        var memory = channel + hz.ToString("000000000") + "+000000" + ModeCodes[IndexOf(Modes, cells[2])] + "1" +
                            IndexOf(ToneModes, cells[4]) + "00" + IndexOf(Offsets, cells[1]);
                        // With tags, the comment is padded to 12 characters and sent with MT.
                        // PadRight never shortens, so VerifyWorksheet's 12-character check is what
                        // keeps the comment at that length.
                        port.Send(settings.EnableTags ? "MT" + memory + cells[6].PadRight(12) + ";" : "MW" + memory + ";");
                        // MC is sent before the pre-amp and column 6 settings, in the same order
                        // ReadChannel uses before reading them.
                        port.Send("MC" + channel + ";");
                        if (cells[3] != "") port.Send("PA0" + IndexOf(PreAmps, cells[3]) + ";");
                        // For tone models, column 6 is sent as a 3-digit Tones index; for example,
                        // 88.5 is index 8 and gives CN00008;. Other models get the text itself as
                        // the antenna digit.
                        if (cells[5] != "") port.Send(IsToneModel ? "CN00" + Array.IndexOf(Tones, cells[5]).ToString("000") + ";" : "AN0" + cells[5] + ";");
                        // Noise blanker and noise reduction come from the application settings and
                        // are the same for every channel written.
                        port.Send("NB0" + (settings.NoiseBlanker ? 1 : 0) + ";");
                        port.Send("NR0" + (settings.NoiseReduction ? 1 : 0) + ";");
                    }
                }
            });
        }

        /// <summary>Reads the radio and marks each cell that differs from it; tells how many.</summary>
        public void CompareMemoryChannels(AppSettings settings)
        {
            RadioJob(port =>
            {
                var channels = ReadChannels(port, settings);
                if (channels == null) return;
                int count = 0;
                for (int row = 1; row <= Channels; row++)
                {
                    var cells = GetRow(row);
                    if (cells.All(string.IsNullOrEmpty)) continue;
                    var radio = channels[row - 1];
                    for (int col = 1; col <= Columns; col++)
                    {
                        // Blank worksheet cells are not compared, and Comments is compared only
                        // when tags were read.
                        if (cells[col - 1] == "" || (col == Columns && !settings.EnableTags)) continue;
                        // Khaki marks a value on a channel the radio has empty, and LightSalmon
                        // marks a value that differs.
                        var difference = radio == null ? Enums.Difference.LeftOnly
                            : SameValue(col, cells[col - 1], radio[col - 1]) ? Enums.Difference.None : Enums.Difference.LeftAndRight;
                        if (difference == Enums.Difference.None) continue;
                        _grid[row, col].BackColor = difference == Enums.Difference.LeftOnly ? Color.Khaki : Color.LightSalmon;
                        // Lets the next cell edit clear all highlights, which happens in
                        // GridCellsChanged.
                        _marked = true;
                        count++;
                    }
                }
                OnMessageRaised(string.Format(Resources.MessageCompareResult, count), MessageBoxIcon.Information);
            });
        }

        /// <summary>Sets the radio's clock to the computer's date and time and tells what the radio reads back.</summary>
        public void SetTimeAndDate()
        {
            RadioJob(port =>
            {
                var now = DateTime.Now;
                // The date is sent as yyyyMMdd after DT0 and the time as HHmmss after DT1. Both
                // are then read back.
                port.Send("DT0" + now.ToString("yyyyMMdd") + ";");
                port.Send("DT1" + now.ToString("HHmmss") + ";");
                var date = port.Query("DT0;");
                var time = port.Query("DT1;");
                // No answer to either query is reported the same way as a missing radio.
                if (date == null || time == null) throw new IOException(string.Format(Resources.MessageNoRadio, _portSettings.PortName));
                // Each answer is cut after its 3-character command prefix: 8 date digits and 6
                // time digits.
                OnMessageRaised(string.Format(Resources.MessageRadioTimeDate, date.Substring(3, 8), time.Substring(3, 6)), MessageBoxIcon.Information);
            });
        }

        #endregion

        #region Internal Methods

        /// <summary>Reads the rows below the title row of the first sheet of an Excel file.</summary>
        internal static List<string[]> ReadRows(string filename, int columns)
        {
            using (var engine = new ExcelEngine())
            {
                var book = engine.Excel.Workbooks.Open(filename);
                var sheet = book.Worksheets[0];
                var rows = new List<string[]>();
                // Sheet row 1 is the title row, so reading starts at row 2 and runs to the last
                // used row. Each row yields exactly the given number of column texts.
                for (int row = 2; row <= sheet.UsedRange.LastRow; row++)
                    rows.Add(Enumerable.Range(1, columns).Select(col => sheet.Range[row, col].Text).ToArray());
                book.Close();
                return rows;
            }
        }

        /// <summary>Writes the title row and the rows of a grid to the first sheet of an Excel file.</summary>
        internal static void WriteGrid(GridControl grid, string filename, ExcelVersion version)
        {
            using (var engine = new ExcelEngine())
            {
                // Set before Create so that the new workbook is made in the requested version.
                engine.Excel.DefaultVersion = version;
                var book = engine.Excel.Workbooks.Create(1);
                var sheet = book.Worksheets[0];
                // Grid row 0, the titles, becomes sheet row 1, and channel n becomes sheet row
                // n+1. This matches the title row that ReadRows skips.
                for (int row = 0; row <= grid.RowCount; row++)
                    for (int col = 1; col <= grid.ColCount; col++) sheet.Range[row + 1, col].Text = grid[row, col].Text;
                book.SaveAs(filename);
                book.Close();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>True for the models whose column 6 is the CTCSS tone frequency.</summary>
        private bool IsToneModel
        {
            // Decides both what column 6 holds, tone or antenna, and its title.
            get { return Model == Model.Ft991 || Model == Model.Ft891; }
        }

        private string[] GetRow(int row)
        {
            // Values are trimmed, so a cell of spaces counts as empty in every All(IsNullOrEmpty)
            // check.
            return Enumerable.Range(1, Columns).Select(col => _grid[row, col].Text.Trim()).ToArray();
        }

        private void SetColumnTitles()
        {
            // titles[c-1] heads column c, and column 6's title follows IsToneModel.
            var titles = new[] { "RxFrequency", "Offset", "Mode", "PreAmp", "ToneMode", IsToneModel ? "ToneFrequency" : "Antenna", "Comments" };
            for (int col = 1; col <= Columns; col++) _grid[0, col].Text = titles[col - 1];
        }

        private static int IndexOf(string[] values, string value)
        {
            // Case-insensitive, returning -1 when the text is not in the list.
            return Array.FindIndex(values, o => o.Equals(value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>True when the text is a valid value of the column (design of the worksheet).</summary>
        private bool IsValid(int col, string text)
        {
            switch ((Enums.Column)col)
            {
                case Enums.Column.RxFrequency:
                    var mhz = ToNumber(text);
                    // 145.5 passes for Ft991, whose limit is 470, but fails on other models, whose
                    // limit is 56. Text that is not a number gives NaN, which fails both
                    // comparisons.
                    return mhz >= 0.03 && mhz <= (Model == Model.Ft991 ? 470 : 56);
                case Enums.Column.Offset:
                    return IndexOf(Offsets, text) >= 0;
                case Enums.Column.Mode:
                    int mode = IndexOf(Modes, text);
                    // C4FM is accepted only on Ft991.
                    return mode >= 0 && (Modes[mode] != "C4FM" || Model == Model.Ft991);
                case Enums.Column.PreAmp:
                    // PreAmp and column 6 may be left empty. Offset, Mode and ToneMode must hold a
                    // known value.
                    return text == "" || IndexOf(PreAmps, text) >= 0;
                case Enums.Column.ToneMode:
                    return IndexOf(ToneModes, text) >= 0;
                case Enums.Column.Antenna:
                    // For tone models the text must match a Tones entry exactly, so '88.5' passes
                    // but '88.50' does not.
                    return text == "" || (IsToneModel ? Tones : Antennas).Contains(text);
            }
            // Comments, and any column not listed above, passes when it has at most 12 characters.
            return text.Length <= 12;
        }

        /// <summary>Brings an imported value to the worksheet's spelling of the same thing.</summary>
        private string ToWorksheetValue(int col, string text)
        {
            // Spaces are dropped for matching, so 'Tone Sql' and 'TONESQL' compare equal. The
            // number uses only the text before the first space, so '146.520 MHz' gives 146.52.
            var upper = text.ToUpperInvariant().Replace(" ", "");
            var number = ToNumber(text.Split(' ')[0]);
            bool isNumber = !double.IsNaN(number);
            switch ((Enums.Column)col)
            {
                case Enums.Column.RxFrequency:
                    // Numbers get six decimals with a '.', so '7.074' becomes '7.074000'. Other
                    // text passes through unchanged.
                    return isNumber ? number.ToString("0.000000", CultureInfo.InvariantCulture) : text;
                case Enums.Column.Offset:
                    if (upper == "" || upper == "OFF" || upper == "SIMPLEX") return "Simplex";
                    // Any text starting with '+' or '-', such as '+0.600', maps to Plus or Minus.
                    if (upper.StartsWith("+") || upper == "PLUS") return "Plus";
                    if (upper.StartsWith("-") || upper == "MINUS") return "Minus";
                    break;
                case Enums.Column.Mode:
                    if (upper == "NFM") return "FM-N";
                    if (upper == "NAM") return "AM-N";
                    if (upper == "CWR") return "CW-R";
                    break;
                case Enums.Column.ToneMode:
                    if (upper == "" || upper == "NONE") return "OFF";
                    if (upper == "TONE") return "CTCSS ENC";
                    if (upper == "TONESQL" || upper == "TSQL") return "CTCSS ENC/DEC";
                    if (upper == "DCS" || upper == "DTCS") return "DCS ENC/DEC";
                    break;
                case Enums.Column.Antenna:
                    // 'ANT2' becomes '2'. A number with a '.' becomes a one-decimal tone, so
                    // '88.50' becomes '88.5' and matches the Tones spelling.
                    if (upper.StartsWith("ANT")) return upper.Substring(3);
                    if (isNumber && text.Contains(".")) return number.ToString("0.0", CultureInfo.InvariantCulture);
                    break;
                case Enums.Column.Comments:
                    return text;
            }
            // Unmatched text is looked up among the known values with their spaces removed,
            // compared against the uppercased text. So 'usb' becomes 'USB' and 'ctcss enc' becomes
            // 'CTCSS ENC'. Anything else stays as typed.
            var known = new[] { Offsets, Modes, PreAmps, ToneModes }.SelectMany(o => o).FirstOrDefault(o => o.Replace(" ", "") == upper);
            return known ?? text;
        }

        /// <summary>Takes the format of an "All files" import from the number of fields in its header line.</summary>
        private Enums.CsvFormat GetFormat(string filename)
        {
            // Trailing commas are dropped before counting, so empty last header fields do not
            // change the count. An empty file counts as one field and falls through to Chirp.
            var fields = (File.ReadLines(filename).FirstOrDefault() ?? "").TrimEnd(',').Split(',').Length;
            switch (fields)
            {
                case 31: return Enums.CsvFormat.Adms991;
                case 19: return Enums.CsvFormat.Adms4B;
                // 23 fields fits two layouts, so the worksheet's current model picks FtDx3000's;
                // any other model gets FtDx1200's.
                case 23: return Model == Model.FtDx3000 ? Enums.CsvFormat.AdmsDx3000 : Enums.CsvFormat.AdmsDx1200;
            }
            return Enums.CsvFormat.Chirp;
        }

        /// <summary>Reads a number written with a decimal point; NaN when the text is none.</summary>
        private static double ToNumber(string text)
        {
            double number;
            // The invariant culture makes '7.074' parse the same under any system locale. NaN lets
            // callers test with IsNaN.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.NaN;
        }

        /// <summary>Asks the radio for its model; the tab text and the title of column 6 follow.</summary>
        private void ReadModel(CatPort port)
        {
            // Set on every radio job, so column titles and the tab name follow whichever radio is
            // connected now.
            Model = port.GetModel();
            SetColumnTitles();
            OnWorksheetNameChanged();
        }

        /// <summary>True when a worksheet value and a radio value mean the same.</summary>
        private static bool SameValue(int col, string left, string right)
        {
            if (col == (int)Enums.Column.RxFrequency)
            {
                double a = ToNumber(left), b = ToNumber(right);
                // Frequencies match when they differ by less than 0.0000005 MHz, so '7.074' equals
                // '7.074000'. Text that is not a number falls back to a case-insensitive text
                // comparison.
                if (!double.IsNaN(a) && !double.IsNaN(b)) return Math.Abs(a - b) < 0.0000005;
            }
            return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens the radio, asks its model and runs the job when it is an FTDX1200, FTDX3000 or
        /// FT-991; otherwise, or when the radio stops answering, tells so.
        /// </summary>
        private void RadioJob(Action<CatPort> job)
        {
            try
            {
                using (var port = new CatPort(_portSettings))
                {
                    ReadModel(port);
                    // Unsupported, from no answer or an unknown ID, throws here and ends up in the
                    // message below.
                    if (Model != Model.FtDx1200 && Model != Model.FtDx3000 && Model != Model.Ft991)
                        throw new IOException(string.Format(Resources.MessageNoRadio, _portSettings.PortName));
                    job(port);
                }
            }
            catch (Exception ex)
            {
                // Every job failure ends as an error message, including a radio that stops
                // answering during a read. Commands already sent to the radio stay in effect.
                OnMessageRaised(ex.Message, MessageBoxIcon.Error);
            }
        }

        private Progress ShowProgress(AppSettings settings)
        {
            var progress = new Progress
            {
                CancelVisible = true,
                Label = Resources.MessageProgressChannels,
                Moveable = false,
                Maximum = Channels,
                Text = Resources.CaptionRadio,
                TextStyle = settings.TextStyle,
                Value = 0
            };
            // The caller owns the returned window and closes it through its using block.
            progress.Show(FindForm());
            return progress;
        }

        /// <summary>Reads channels 1-99 from the radio; null for an empty channel, and null in all when cancelled.</summary>
        private string[][] ReadChannels(CatPort port, AppSettings settings)
        {
            var channels = new string[Channels][];
            using (var progress = ShowProgress(settings))
            {
                for (int row = 1; row <= Channels; row++)
                {
                    // Cancel is checked before each channel, and a cancel discards every channel
                    // read so far.
                    if (progress.Cancelled) return null;
                    channels[row - 1] = ReadChannel(port, row, settings.EnableTags);
                    progress.Value = row;
                    Application.DoEvents();
                }
            }
            return channels;
        }

        /// <summary>Reads one channel: MR or MT, then MC and PA, and AN or CN for column 6.</summary>
        private string[] ReadChannel(CatPort port, int row, bool tags)
        {
            var channel = row.ToString("000");
            var answer = Ask(port, (tags ? "MT" : "MR") + channel + ";");
            // '?;' is the answer for an empty channel, which becomes null.
            if (answer == "?;") return null;
            var cells = new string[Columns];
            // Characters 5 to 13 hold the frequency in Hz, after the 2-letter command and the
            // 3-digit channel. For example, '007074000' becomes '7.074000'.
            cells[0] = (long.Parse(answer.Substring(5, 9)) / 1000000.0).ToString("0.000000", CultureInfo.InvariantCulture);
            // Offset, mode and tone mode are read from characters 26, 21 and 23, the positions
            // SetMemoryChannels writes them at.
            cells[1] = Offsets[answer[26] - '0'];
            cells[2] = Modes[ModeCodes.IndexOf(answer[21])];
            cells[4] = ToneModes[answer[23] - '0'];
            // With MT, the 12-character tag starts at character 27, and its padding is trimmed.
            cells[6] = tags ? answer.Substring(27, 12).TrimEnd() : "";
            // MC selects the channel before PA and AN or CN are asked, since those queries carry
            // no channel number.
            port.Send("MC" + channel + ";");
            // The fourth character of the PA0 answer is the PreAmps index.
            cells[3] = PreAmps[Ask(port, "PA0;")[3] - '0'];
            // Tone models answer CN00 with a 3-digit Tones index at character 4. Other models
            // answer AN0 with the antenna digit at character 3.
            cells[5] = IsToneModel ? Tones[int.Parse(Ask(port, "CN00;").Substring(4, 3))] : Ask(port, "AN0;").Substring(3, 1);
            return cells;
        }

        /// <summary>Queries the radio; a missing answer ends the job.</summary>
        private string Ask(CatPort port, string command)
        {
            var answer = port.Query(command);
            // Turning null into an exception ends ReadChannels and the whole job through
            // RadioJob's catch.
            if (answer == null) throw new IOException(string.Format(Resources.MessageNoRadio, _portSettings.PortName));
            return answer;
        }

        private GridPrintDocumentAdv CreatePrintDocument()
        {
            // Margins are in hundredths of an inch, and the columns are scaled to fit the page
            // width.
            var print = new GridPrintDocumentAdv(_grid)
            {
                DefaultPageSettings = { Margins = new Margins(15, 15, 25, 25) },
                HeaderHeight = 50,
                FooterHeight = 30,
                ScaleColumnsToFitPage = true
            };
            print.DrawGridPrintHeader += (s, e) =>
            {
                using (var font = new Font("Segoe UI", 16, FontStyle.Bold))
                    e.Graphics.DrawString("FTRestore - " + Model + " - " + DocumentName, font, Brushes.DarkGray, e.DrawRectangle.X + 30, e.DrawRectangle.Y + 10);
            };
            print.DrawGridPrintFooter += (s, e) =>
            {
                using (var font = new Font("Segoe UI", 8))
                using (var style = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center })
                {
                    e.Graphics.DrawString(Resources.CopyrightFooter, font, Brushes.Gray, GridUtil.CenterPoint(e.DrawRectangle), style);
                    style.Alignment = StringAlignment.Far;
                    style.LineAlignment = StringAlignment.Far;
                    // The page count is right-aligned, 80 units in from the right edge and 6 up
                    // from the bottom of the footer area.
                    e.Graphics.DrawString("page " + e.PageNumber + " of " + e.PageCount, font, Brushes.Gray, new Point(e.DrawRectangle.Right - 80, e.DrawRectangle.Bottom - 6), style);
                }
            };
            return print;
        }

        private void GridCellsChanged(object sender, EventArgs e)
        {
            // The first edit after a compare clears every highlight once. Resetting _marked then
            // stops this loop from running on later edits.
            if (_marked)
            {
                for (int row = 1; row <= Channels; row++)
                    for (int col = 1; col <= Columns; col++) _grid[row, col].BackColor = Color.Empty;
                _marked = false;
            }
            IsDirty = true;
            UpdateClipboardState();
        }

        /// <summary>Tells which of cut, copy, paste, undo and redo can be done now.</summary>
        private void UpdateClipboardState()
        {
            if (ClipboardStateChanged == null) return;
            ClipboardStateChanged(this, new ClipboardEventArgs(Enums.Clipboard.CanCut, _grid.CutPaste.CanCut()));
            ClipboardStateChanged(this, new ClipboardEventArgs(Enums.Clipboard.CanCopy, _grid.CutPaste.CanCopy()));
            ClipboardStateChanged(this, new ClipboardEventArgs(Enums.Clipboard.CanPaste, _grid.CutPaste.CanPaste()));
            // Undo and redo availability follow the command stack's counts.
            ClipboardStateChanged(this, new ClipboardEventArgs(Enums.Clipboard.CanUndo, _grid.CommandStack.UndoStack.Count > 0));
            ClipboardStateChanged(this, new ClipboardEventArgs(Enums.Clipboard.CanRedo, _grid.CommandStack.RedoStack.Count > 0));
        }

        private void OnWorksheetNameChanged()
        {
            if (WorksheetNameChanged != null) WorksheetNameChanged(this, EventArgs.Empty);
        }

        private void OnExceptionRaised(Exception ex)
        {
            if (ExceptionRaised != null) ExceptionRaised(this, new ExceptionEventArgs(ex));
        }

        private void OnMessageRaised(string message, MessageBoxIcon icon)
        {
            // Every message uses the main form's caption and an OK button; only the icon varies.
            if (MessageRaised != null) MessageRaised(this, new MessageEventArgs(message, Resources.CaptionMainForm, MessageBoxButtons.OK, icon));
        }

        #endregion
    }
}
