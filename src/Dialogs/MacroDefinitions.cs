/*
 * Edits a fixed grid of ten macro rows and loads or saves it as an Excel worksheet through
 * WorksheetControl. _filename is the document's state: Load opens it if the file exists, Open and
 * Save As replace it only after a successful read or write, and New and Save compare it against
 * the untitled name. Every file error is caught and shown in a message box, so the dialog stays
 * open with its previous contents and name. Column headers come from the MacroColumn enum, and row
 * headers are the numbers 1 to 10.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;

namespace FTRestore.Dialogs
{
    /// <summary>Edits the macros of the CAT command terminal: a label and CAT commands per row.</summary>
    public class MacroDefinitions : MetroForm
    {
        /// <summary>
        /// The fixed data row count. Opening a file fills only these rows and ignores any extra
        /// rows the file holds.
        /// </summary>
        private const int Macros = 10;
        private string _personalPath;
        private string _filename;

        private MenuStrip menuStripMacro;
        private ToolStripMenuItem menuItemFile;
        private ToolStripMenuItem menuItemNew;
        private ToolStripMenuItem menuItemOpen;
        private ToolStripMenuItem menuItemSave;
        private ToolStripMenuItem menuItemSaveAs;
        private ToolStripSeparator menuItemSeparator1;
        private ToolStripMenuItem menuItemExit;
        private GridControl gridMacros;

        /// <summary>Constructor.</summary>
        public MacroDefinitions()
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
            // The column count is the integer value of MacroColumn.Comments. Each member's name
            // becomes the header at its own integer value, so the grid's columns follow the enum's
            // numbering.
            gridMacros.ColCount = (int)Enums.MacroColumn.Comments;
            gridMacros.RowCount = Macros;
            foreach (Enums.MacroColumn col in Enum.GetValues(typeof(Enums.MacroColumn))) gridMacros[0, (int)col].Text = col.ToString();
            for (int row = 1; row <= Macros; row++) gridMacros[row, 0].Text = row.ToString();
        }

        /// <summary>Folder the file dialogs start in.</summary>
        public string PersonalPath { set { _personalPath = value; } }

        /// <summary>The macro definitions file; "Untitled" when none.</summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        private void MacroDefinitionsLoad(object sender, EventArgs e)
        {
            // File.Exists is false for a null or missing path and for the untitled name, so in
            // those cases the grid stays empty.
            if (File.Exists(_filename)) OpenFile(_filename);
        }

        private void NewClick(object sender, EventArgs e)
        {
            // Only the cell texts are blanked. The grid keeps its ten rows and its headers.
            for (int row = 1; row <= Macros; row++)
                for (int col = 1; col <= gridMacros.ColCount; col++) gridMacros[row, col].Text = "";
            _filename = Resources.UntitledFilename;
        }

        private void OpenClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = Resources.WorksheetFilter, InitialDirectory = _personalPath })
                if (dialog.ShowDialog() == DialogResult.OK) OpenFile(dialog.FileName);
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // An untitled document is routed to Save As so that the user chooses a name first.
            if (_filename == Resources.UntitledFilename) SaveAsClick(sender, e);
            else SaveFile(_filename);
        }

        private void SaveAsClick(object sender, EventArgs e)
        {
            // The dialog is prefilled with the current file name, without its folder.
            using (var dialog = new SaveFileDialog { Filter = Resources.WorksheetFilter, InitialDirectory = _personalPath, FileName = Path.GetFileName(_filename) })
                if (dialog.ShowDialog() == DialogResult.OK) SaveFile(dialog.FileName);
        }

        private void ExitClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Reads the macros of a file into the grid.</summary>
        private void OpenFile(string filename)
        {
            try
            {
                var rows = WorksheetControl.ReadRows(filename, gridMacros.ColCount);
                for (int row = 1; row <= Macros; row++)
                    for (int col = 1; col <= gridMacros.ColCount; col++) gridMacros[row, col].Text = row <= rows.Count ? rows[row - 1][col - 1] : "";
                // This runs only after the grid has been filled, so a failed read keeps the
                // previous name.
                _filename = filename;
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Writes the grid to a file; .xls as Excel 97-2003, else .xlsx.</summary>
        private void SaveFile(string filename)
        {
            try
            {
                // Only the exact extension ".xls" selects the 97-2003 format. Any other extension,
                // including ".xlsx", is written as Excel 2013.
                WorksheetControl.WriteGrid(gridMacros, filename, Path.GetExtension(filename) == ".xls" ? ExcelVersion.Excel97to2003 : ExcelVersion.Excel2013);
                _filename = filename;
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The grid is added before the menu strip. WinForms docks controls in reverse order of
        /// addition, so the menu docks first and the filled grid takes the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            menuStripMacro = new MenuStrip();
            menuItemFile = new ToolStripMenuItem();
            menuItemNew = new ToolStripMenuItem();
            menuItemOpen = new ToolStripMenuItem();
            menuItemSave = new ToolStripMenuItem();
            menuItemSaveAs = new ToolStripMenuItem();
            menuItemSeparator1 = new ToolStripSeparator();
            menuItemExit = new ToolStripMenuItem();
            gridMacros = new GridControl();
            menuStripMacro.SuspendLayout();
            SuspendLayout();
            // menuStripMacro
            menuStripMacro.Items.AddRange(new ToolStripItem[] { menuItemFile });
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
            // gridMacros
            gridMacros.DefaultColWidth = 180;
            gridMacros.Dock = DockStyle.Fill;
            // MacroDefinitions
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(620, 300);
            Controls.Add(gridMacros);
            Controls.Add(menuStripMacro);
            Font = new Font("Segoe UI", 9F);
            MainMenuStrip = menuStripMacro;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Macro Definitions";
            Load += MacroDefinitionsLoad;
            menuStripMacro.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
