/*
 * Loads, saves and synchronises a variable-length grid of Function, Setting and Comments rows with
 * the radio over the CAT port. Every radio action runs through RadioJob, which opens a new port,
 * checks that the radio answers ID;, runs the job, and turns any exception into a message box.
 * ReadRadio walks EX001; upward until the radio answers ?;. Get replaces the grid with the radio's
 * values, Compare shows a table of the differences, and Set sends each worksheet row back. File
 * handling mirrors the macro editor, except that the saved format also depends on the Version
 * property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;

namespace FTRestore.Dialogs
{
    /// <summary>
    /// The radio's menu settings in a worksheet: one row per menu (Function = menu number), read
    /// from and written to the radio with EX commands.
    /// </summary>
    public class MenuSettings : MetroForm
    {
        #region Data Members

        /// <summary>
        /// Each radio job opens a new CatPort from these settings. PortName also appears in the
        /// no-answer messages.
        /// </summary>
        private readonly PortSettings _portSettings;
        private string _personalPath;
        private string _filename;

        private MenuStrip menuStripMenu;
        private ToolStripMenuItem menuItemFile;
        private ToolStripMenuItem menuItemNew;
        private ToolStripMenuItem menuItemOpen;
        private ToolStripMenuItem menuItemSave;
        private ToolStripMenuItem menuItemSaveAs;
        private ToolStripSeparator menuItemSeparator1;
        private ToolStripMenuItem menuItemExit;
        private ToolStripMenuItem menuItemRadio;
        private ToolStripMenuItem menuItemGet;
        private ToolStripMenuItem menuItemSet;
        private ToolStripMenuItem menuItemCompare;
        private GridControl gridMenu;

        #endregion

        #region Constructor and Properties

        /// <summary>Constructor: the settings of the program and the port of the radio.</summary>
        public MenuSettings(AppSettings settings, PortSettings portSettings)
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
            _portSettings = portSettings;
            // The header loop labels the columns from the enum. Rows and SetRows, however, address
            // columns 1 to 3 directly.
            gridMenu.ColCount = (int)Enums.MenuColumn.Comments;
            foreach (Enums.MenuColumn col in Enum.GetValues(typeof(Enums.MenuColumn))) gridMenu[0, (int)col].Text = col.ToString();
        }

        /// <summary>Folder the file dialogs start in.</summary>
        public string PersonalPath { set { _personalPath = value; } }

        /// <summary>The menu settings file; "Untitled" when none.</summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>Excel version offered when saving.</summary>
        public ExcelVersion Version { get; set; }

        /// <summary>Model of the radio.</summary>
        public Enums.Model Model { get; set; }

        #endregion

        #region Event Handlers

        private void MenuSettingsLoad(object sender, EventArgs e)
        {
            // The title is set at load time, so Model must be assigned before the form is shown.
            Text = "Menu Settings - " + Model;
            if (File.Exists(_filename)) OpenFile(_filename);
        }

        private void NewClick(object sender, EventArgs e)
        {
            // An empty list sets RowCount to 0, leaving only the headers.
            SetRows(new List<string[]>());
            _filename = Resources.UntitledFilename;
        }

        private void OpenClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = Resources.WorksheetFilter, InitialDirectory = _personalPath })
                if (dialog.ShowDialog() == DialogResult.OK) OpenFile(dialog.FileName);
        }

        private void SaveClick(object sender, EventArgs e)
        {
            if (_filename == Resources.UntitledFilename) SaveAsClick(sender, e);
            else SaveFile(_filename);
        }

        private void SaveAsClick(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog
            {
                Filter = Resources.WorksheetFilter,
                FilterIndex = Version == ExcelVersion.Excel97to2003 ? 4 : 1,
                InitialDirectory = _personalPath,
                FileName = Path.GetFileName(_filename)
            })
                if (dialog.ShowDialog() == DialogResult.OK) SaveFile(dialog.FileName);
        }

        private void ExitClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Reads every menu from the radio into the grid, keeping the comments.</summary>
        private void GetClick(object sender, EventArgs e)
        {
            var radio = ReadRadio();
            if (radio == null) return;
            // Maps Function to Comments for the current grid. ToDictionary throws
            // ArgumentException on a repeated Function, including two blank ones, and this runs
            // outside RadioJob.
            var comments = Rows().ToDictionary(o => o[0], o => o[2]);
            // The grid is rebuilt from the radio's answers alone. Worksheet rows whose Function
            // the radio did not report are dropped, together with their comments.
            SetRows(radio.Select(o => new[] { o.Key, o.Value, comments.ContainsKey(o.Key) ? comments[o.Key] : "" }).ToList());
        }

        /// <summary>Writes each menu that has a setting to the radio.</summary>
        private void SetClick(object sender, EventArgs e)
        {
            RadioJob(port =>
            {
                // For example, the row {"005", "1", ""} sends "EX0051;". Rows with a blank
                // Function or a blank Setting are skipped.
                foreach (var row in Rows().Where(o => o[0] != "" && o[1] != "")) port.Send("EX" + row[0] + row[1] + ";");
                // One more ID; query is made after the last setting is sent and before the port is
                // closed.
                port.Query("ID;");
            });
        }

        /// <summary>Lists each menu whose setting differs from the radio's.</summary>
        private void CompareClick(object sender, EventArgs e)
        {
            var radio = ReadRadio();
            if (radio == null) return;
            // A row differs when the radio lacks its Function or reports another setting. A blank
            // worksheet setting therefore differs whenever the radio has a value. Rows with a
            // blank Function are ignored.
            var differences = Rows().Where(o => o[0] != "" && (!radio.ContainsKey(o[0]) || radio[o[0]] != o[1])).ToList();
            if (differences.Count == 0)
            {
                FlexibleMessageBox.Show(Resources.MessageNoDifferences, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var results = new CompareMenuResults { Model = Model.ToString(), DocumentName = Path.GetFileName(_filename) })
            {
                var grid = results.ResultsGrid;
                // Column 0 is the row header and holds the Function. Columns 1 and 2 compare the
                // worksheet value with the radio value.
                grid.ColCount = 2;
                grid.RowCount = differences.Count;
                grid[0, 1].Text = "Worksheet Setting";
                grid[0, 2].Text = "Radio Setting";
                for (int row = 1; row <= differences.Count; row++)
                {
                    var function = differences[row - 1][0];
                    grid[row, 0].Text = function;
                    grid[row, 1].Text = differences[row - 1][1];
                    // The radio cell stays blank for a Function the radio did not report.
                    grid[row, 2].Text = radio.ContainsKey(function) ? radio[function] : "";
                }
                // Errors raised inside the results dialog are shown in the same way as this form's
                // own errors.
                results.ExceptionRaised += (s, args) => FlexibleMessageBox.Show(args.Exception.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
                results.ShowDialog(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>The rows of the grid: Function, Setting, Comments.</summary>
        private IEnumerable<string[]> Rows()
        {
            // The result is lazy: each enumeration reads the grid again, and each cell is trimmed.
            // Index 0 is Function, 1 is Setting and 2 is Comments.
            return Enumerable.Range(1, gridMenu.RowCount).Select(row => Enumerable.Range(1, 3).Select(col => gridMenu[row, col].Text.Trim()).ToArray());
        }

        private void SetRows(List<string[]> rows)
        {
            // RowCount is set first so that the cells exist before they are written. Each row must
            // hold at least three strings.
            gridMenu.RowCount = rows.Count;
            for (int row = 1; row <= rows.Count; row++)
            {
                gridMenu[row, 0].Text = row.ToString();
                for (int col = 1; col <= 3; col++) gridMenu[row, col].Text = rows[row - 1][col - 1];
            }
        }

        /// <summary>Reads EX001; EX002; ... until the radio answers ?;. Null when it does not answer.</summary>
        private Dictionary<string, string> ReadRadio()
        {
            var settings = new Dictionary<string, string>();
            RadioJob(port =>
            {
                // Menus are queried as three-digit numbers from 001 to 999. The loop stops at the
                // first ?; answer.
                for (int menu = 1; menu < 1000; menu++)
                {
                    var function = menu.ToString("000");
                    var answer = port.Query("EX" + function + ";");
                    // This exception is caught by RadioJob. Entries read before it stay in
                    // settings and are still returned.
                    if (answer == null) throw new IOException(string.Format(Resources.MessageNoAnswer, _portSettings.PortName));
                    if (answer == "?;") break;
                    // Strips the 5-character "EX" plus function prefix and the trailing ";". For
                    // example, "EX0053;" has length 7, and Substring(5, 1) gives "3".
                    settings[function] = answer.Substring(5, answer.Length - 6);
                }
            });
            // Null covers both a radio that answers nothing and any error that RadioJob swallowed,
            // so callers test only for null.
            return settings.Count > 0 ? settings : null;
        }

        /// <summary>Runs a job on the radio's port; errors show as messages.</summary>
        private void RadioJob(Action<CatPort> job)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                using (var port = new CatPort(_portSettings))
                {
                    // The job never runs unless the radio answers this first ID; query.
                    if (port.Query("ID;") == null) throw new IOException(string.Format(Resources.MessageNoAnswer, _portSettings.PortName));
                    job(port);
                }
            }
            catch (Exception ex)
            {
                // Every failure, from the port or from the job, ends here. No exception reaches
                // the caller, and the finally block restores the cursor in every case.
                FlexibleMessageBox.Show(ex.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void OpenFile(string filename)
        {
            try
            {
                // Three columns are read, matching Function, Setting and Comments.
                SetRows(WorksheetControl.ReadRows(filename, 3));
                // This runs only after a successful read, so a failure keeps the previous name and
                // grid.
                _filename = filename;
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Writes the grid to a file; .xls as Excel 97-2003, else in the given version.</summary>
        private void SaveFile(string filename)
        {
            try
            {
                // ".xls" forces Excel 97-2003. Any other extension uses Version, except that a
                // Version of 97-2003 becomes Excel 2013. For example, "menus.xlsx" with Version
                // Excel97to2003 is written as 2013.
                var version = Path.GetExtension(filename) == ".xls" ? ExcelVersion.Excel97to2003 : Version == ExcelVersion.Excel97to2003 ? ExcelVersion.Excel2013 : Version;
                WorksheetControl.WriteGrid(gridMenu, filename, version);
                _filename = filename;
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// As in the other editors, the grid is added before the menu strip so that the menu docks
        /// first and the grid fills the space below it. The caption is set in the Load handler
        /// instead.
        /// </summary>
        private void InitializeComponent()
        {
            menuStripMenu = new MenuStrip();
            menuItemFile = new ToolStripMenuItem();
            menuItemNew = new ToolStripMenuItem();
            menuItemOpen = new ToolStripMenuItem();
            menuItemSave = new ToolStripMenuItem();
            menuItemSaveAs = new ToolStripMenuItem();
            menuItemSeparator1 = new ToolStripSeparator();
            menuItemExit = new ToolStripMenuItem();
            menuItemRadio = new ToolStripMenuItem();
            menuItemGet = new ToolStripMenuItem();
            menuItemSet = new ToolStripMenuItem();
            menuItemCompare = new ToolStripMenuItem();
            gridMenu = new GridControl();
            menuStripMenu.SuspendLayout();
            SuspendLayout();
            // menuStripMenu
            menuStripMenu.Items.AddRange(new ToolStripItem[] { menuItemFile, menuItemRadio });
            // menuItemFile
            menuItemFile.DropDownItems.AddRange(new ToolStripItem[] { menuItemNew, menuItemOpen, menuItemSave, menuItemSaveAs, menuItemSeparator1, menuItemExit });
            menuItemFile.Text = "&File";
            // menuItemNew
            menuItemNew.Text = "&New";
            menuItemNew.Click += NewClick;
            // menuItemOpen
            menuItemOpen.Text = "&Open...";
            menuItemOpen.Click += OpenClick;
            // menuItemSave
            menuItemSave.Text = "&Save";
            menuItemSave.Click += SaveClick;
            // menuItemSaveAs
            menuItemSaveAs.Text = "Save &As...";
            menuItemSaveAs.Click += SaveAsClick;
            // menuItemExit
            menuItemExit.Text = "E&xit";
            menuItemExit.Click += ExitClick;
            // menuItemRadio
            menuItemRadio.DropDownItems.AddRange(new ToolStripItem[] { menuItemGet, menuItemSet, menuItemCompare });
            menuItemRadio.Text = "&Radio";
            // menuItemGet
            menuItemGet.Text = "&Get Menu Settings";
            menuItemGet.Click += GetClick;
            // menuItemSet
            menuItemSet.Text = "&Set Menu Settings";
            menuItemSet.Click += SetClick;
            // menuItemCompare
            menuItemCompare.Text = "&Compare Menu Settings";
            menuItemCompare.Click += CompareClick;
            // gridMenu
            gridMenu.DefaultColWidth = 140;
            gridMenu.Dock = DockStyle.Fill;
            // MenuSettings
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(520, 480);
            Controls.Add(gridMenu);
            Controls.Add(menuStripMenu);
            Font = new Font("Segoe UI", 9F);
            MainMenuStrip = menuStripMenu;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Load += MenuSettingsLoad;
            menuStripMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
