/*
 * Shows comparison results in a grid on a Metro-style dialog and lets the user preview or print
 * that grid from a File menu. Callers fill the grid through ResultsGrid and set Model and
 * DocumentName before printing, because the header handler reads those two fields to build each
 * page title. Preview and print each build their own grid print document with the same margins and
 * header and footer heights, and attach the same header and footer drawing handlers. Exceptions
 * thrown while printing are caught and passed to ExceptionRaised subscribers rather than rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using FTRestore.Properties;
using Syncfusion.GridHelperClasses;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;


namespace FTRestore.Dialogs
{
    public class CompareMenuResults : MetroForm
    {
        #region Class Fields
        /// <summary>
        /// Set only through the write-only properties and read only when a page header is drawn; if
        /// never set, string.Format renders them as empty text.
        /// </summary>
        private string _model;
        private string _documentName; 
        #endregion
        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStripCompare;
        private GridControl gridCompareResults;
        private ToolStripMenuItem menuItemFile;
        private ToolStripMenuItem menuItemPreview;
        private ToolStripMenuItem menuItemPrint;
        private ToolStripSeparator menuItemSeparator1;
        private ToolStripMenuItem menuItemExit;
        #endregion
        #region Constructor

        
        public CompareMenuResults()
        {
            InitializeComponent();

            // Called after InitializeComponent, so the form's controls already exist when it runs.
            Entities.Accessibility.SetHighContrastColors(this);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Exposes the grid itself, so callers fill it directly, and printing uses whatever the
        /// grid holds at that moment.
        /// </summary>
        public GridControl ResultsGrid
        {
            get
            {
                return gridCompareResults;
            }
        }

        public string Model
        {
            set
            {
                _model = value;
            }
        }

        public string DocumentName
        {
            set
            {
                _documentName = value;
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// With no subscriber, the null checks in the print methods mean a printing exception is
        /// silently dropped.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ExceptionRaised;
        #endregion

        #region Event Handler
        private void CompareResultsLoad(object sender, EventArgs e)
        {

        }

        private void MenuItemPreviewClick(object sender, EventArgs e)
        {
            PrintPreviewResults();
        }

        private void MenuItemPrintClick(object sender, EventArgs e)
        {
            PrintResults();
        }

        private void MenuItemExitClick(object sender, EventArgs e)
        {
            // Disposes the form directly instead of closing it; the Dispose override below
            // releases components and then the base form.
            Dispose();
        }

        #endregion
        #region Print Methods
        private void PrintPreviewResults()
        {
            try
            {
                // Margins are in hundredths of an inch, in the order left, right, top, bottom.
                // With ScaleColumnsToFitPage off, columns keep their grid widths rather than being
                // shrunk to the page.
                var print = new GridPrintDocumentAdv(gridCompareResults)
                {
                    DefaultPageSettings = { Margins = new Margins(15, 
                        15, 25, 25)},
                    HeaderHeight = 50,
                    FooterHeight = 30,
                    ScaleColumnsToFitPage = false
                };

                print.DrawGridPrintHeader += DrawGridPrintHeader;
                print.DrawGridPrintFooter += DrawGridPrintFooter; 

                // The using blocks dispose the document after the preview closes. The next lines
                // hide and disable the first toolbar button, found by position at Controls[1] and
                // Items[0], so they depend on the dialog's internal control order.
                using (print)
                using (var dialog = new PrintPreviewDialog { Document = print })
                {
                    (((dialog.Controls[1] as ToolStrip).Items[0]) as ToolStripButton).Enabled = false;
                    (((dialog.Controls[1] as ToolStrip).Items[0]) as ToolStripButton).Visible = false;

                    dialog.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                if (ExceptionRaised != null)
                    ExceptionRaised(this, new ExceptionEventArgs(ex));
            }
        }

        private void PrintResults()
        {
            try
            {

                var print = new GridPrintDocumentAdv(gridCompareResults)
                {
                        DefaultPageSettings = { Margins = new Margins(15,
                        15, 25, 25)},
                        HeaderHeight = 50,
                        FooterHeight = 30,
                        ScaleColumnsToFitPage = false
                };

                print.DrawGridPrintHeader += DrawGridPrintHeader;
                print.DrawGridPrintFooter += DrawGridPrintFooter;

                using (print)
                using (var dialog = new PrintDialog { Document = print })
                {
                    // Printing happens only on OK; because the dialog's Document is this print
                    // document, the printer chosen in the dialog applies to it.
                    if (dialog.ShowDialog() == DialogResult.OK)
                        print.Print();
                }

            }
            catch (Exception ex)
            {
                if (ExceptionRaised != null)
                    ExceptionRaised(this, new ExceptionEventArgs(ex));
            }
        }

        private void DrawGridPrintHeader(object sender, GridPrintHeaderFooterTemplateArgs e)
        {
            Rectangle r = e.DrawRectangle;
            SizeF bitmapSize = new SizeF(72, 72);
            // Places the 72×72 logo against the right edge. For example, with a width of 800 it
            // goes at x = 728, 10 units above the top of the rectangle.
            PointF logoPosition = new PointF(e.DrawRectangle.Width - bitmapSize.Width, r.Y - 10);
            // Copies the resource image so this handler can dispose its own bitmap at the end.
            var bitmap = new Bitmap(Resources.Header);
            e.Graphics.DrawImage(bitmap, new RectangleF(logoPosition, bitmapSize));

            SolidBrush brush = new SolidBrush(Color.DarkGray);
            Font font = new Font("Segoe UI", 16, FontStyle.Bold);
            StringFormat format = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near
            };

            var title = string.Format("FTRestore Comparsion - {0} - {1}",_model, _documentName);
            // The title starts 30 units right of and 10 units below the header rectangle's
            // top-left corner.
            e.Graphics.DrawString(title, font, brush, 
                new RectangleF(r.Location.X + 30, r.Location.Y + 10, e.DrawRectangle.Width, e.DrawRectangle.Height),
                format);

            // This handler runs for every printed page, so its fonts, brushes and bitmaps are
            // created and disposed per page.
            font.Dispose();
            format.Dispose();
            brush.Dispose();
            bitmap.Dispose();
        }

        private void DrawGridPrintFooter(object sender, GridPrintHeaderFooterTemplateArgs e)
        {
            System.Drawing.Rectangle r = e.DrawRectangle;
            StringFormat style = new StringFormat()
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };

            Font font = new Font("Segoe UI", 8);
            SolidBrush brush = new SolidBrush(Color.Gray);

            e.Graphics.DrawString(Resources.CopyrightFooter, font, brush, GridUtil.CenterPoint(r), style);

            // Far alignment makes the given point the text's bottom-right corner, so "page 2 of 5"
            // ends 80 units left of the right edge and 6 above the bottom.
            style.LineAlignment = StringAlignment.Far;
            style.Alignment = StringAlignment.Far;
            e.Graphics.DrawString("page " + e.PageNumber + " of " + e.PageCount,
                font, brush, new System.Drawing.Point(r.Right - 80, r.Bottom - 6), style);
            style.Dispose();
            font.Dispose();
            brush.Dispose();
        }


        #endregion

        #region IContainer Disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not from the finalizer path.
            if (disposing)
            {
                // Dispose of Components
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion       

        #region Component Initialization

        /// <summary>
        /// Layout is suspended until the end so all settings apply in one pass. Column 0 is 31 wide
        /// and row 0 is 25 high.
        /// </summary>
        private void InitializeComponent()
        {
            GridBaseStyle headerStyle = new GridBaseStyle();
            GridBaseStyle standardStyle = new GridBaseStyle();
            GridBaseStyle columnHeaderStyle = new GridBaseStyle();
            GridBaseStyle rowHeaderStyle = new GridBaseStyle();
            GridRangeStyle rangeStyle1 = new GridRangeStyle();
            GridRangeStyle rangeStyle2 = new GridRangeStyle();
            GridRangeStyle rangeStyle3 = new GridRangeStyle();
            GridRangeStyle rangeStyle4 = new GridRangeStyle();
            GridRangeStyle rangeStyle5 = new GridRangeStyle();
            GridRangeStyle rangeStyle6 = new GridRangeStyle();
            GridRangeStyle rangeStyle7 = new GridRangeStyle();
            GridRangeStyle rangeStyle8 = new GridRangeStyle();
            GridRangeStyle rangeStyle9 = new GridRangeStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareMenuResults));
            menuStripCompare = new MenuStrip();
            menuItemFile = new ToolStripMenuItem();
            menuItemPreview = new ToolStripMenuItem();
            menuItemPrint = new ToolStripMenuItem();
            menuItemSeparator1 = new ToolStripSeparator();
            menuItemExit = new ToolStripMenuItem();
            gridCompareResults = new GridControl();
            menuStripCompare.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridCompareResults).BeginInit();
            SuspendLayout();
            // 
            // menuStripCompare
            // 
            menuStripCompare.Items.AddRange(new ToolStripItem[] { menuItemFile });
            menuStripCompare.Location = new Point(0, 0);
            menuStripCompare.Name = "menuStripCompare";
            menuStripCompare.Padding = new Padding(7, 2, 0, 2);
            menuStripCompare.Size = new Size(432, 24);
            menuStripCompare.TabIndex = 0;
            menuStripCompare.Text = "menuStrip1";
            // 
            // menuItemFile
            // 
            menuItemFile.DropDownItems.AddRange(new ToolStripItem[] { menuItemPreview, menuItemPrint, menuItemSeparator1, menuItemExit });
            menuItemFile.Name = "menuItemFile";
            menuItemFile.Size = new Size(37, 20);
            menuItemFile.Text = "&File";
            // 
            // menuItemPreview
            // 
            menuItemPreview.Name = "menuItemPreview";
            menuItemPreview.Size = new Size(152, 22);
            menuItemPreview.Text = "Print Pre&view...";
            menuItemPreview.Click += MenuItemPreviewClick;
            // 
            // menuItemPrint
            // 
            menuItemPrint.Name = "menuItemPrint";
            menuItemPrint.Size = new Size(152, 22);
            menuItemPrint.Text = "&Print...";
            menuItemPrint.Click += MenuItemPrintClick;
            // 
            // menuItemSeparator1
            // 
            menuItemSeparator1.Name = "menuItemSeparator1";
            menuItemSeparator1.Size = new Size(149, 6);
            // 
            // menuItemExit
            // 
            menuItemExit.Name = "menuItemExit";
            menuItemExit.Size = new Size(152, 22);
            menuItemExit.Text = "E&xit";
            menuItemExit.Click += MenuItemExitClick;
            // 
            // gridCompareResults
            // 
            gridCompareResults.BackColor = Color.WhiteSmoke;
            headerStyle.Name = "Header";
            headerStyle.StyleInfo.Borders.Bottom = new GridBorder(GridBorderStyle.None);
            headerStyle.StyleInfo.Borders.Left = new GridBorder(GridBorderStyle.None);
            headerStyle.StyleInfo.Borders.Right = new GridBorder(GridBorderStyle.None);
            headerStyle.StyleInfo.Borders.Top = new GridBorder(GridBorderStyle.None);
            headerStyle.StyleInfo.CellType = "Header";
            headerStyle.StyleInfo.Font.Bold = true;
            headerStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
            headerStyle.StyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
            standardStyle.Name = "Standard";
            standardStyle.StyleInfo.Font.Facename = "Tahoma";
            standardStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
            columnHeaderStyle.Name = "Column Header";
            columnHeaderStyle.StyleInfo.BaseStyle = "Header";
            columnHeaderStyle.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            rowHeaderStyle.Name = "Row Header";
            rowHeaderStyle.StyleInfo.BaseStyle = "Header";
            rowHeaderStyle.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Left;
            rowHeaderStyle.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, Color.FromArgb(203, 199, 184), Color.FromArgb(238, 234, 216));
            gridCompareResults.BaseStylesMap.AddRange(new GridBaseStyle[] { headerStyle, standardStyle, columnHeaderStyle, rowHeaderStyle });
            gridCompareResults.ColWidthEntries.AddRange(new GridColWidth[] { new GridColWidth(0, 31) });
            gridCompareResults.DefaultColWidth = 80;
            gridCompareResults.Dock = DockStyle.Fill;
            gridCompareResults.ExcelLikeSelectionFrame = true;
            gridCompareResults.Font = new Font("Segoe UI", 8.25F);
            gridCompareResults.ForeColor = SystemColors.ControlText;
            gridCompareResults.GridOfficeScrollBars = OfficeScrollBars.Metro;
            gridCompareResults.GridVisualStyles = GridVisualStyles.Metro;
            gridCompareResults.Location = new Point(0, 24);
            gridCompareResults.MetroScrollBars = true;
            gridCompareResults.Name = "gridCompareResults";
            ApplyTableFont(rangeStyle1);
            ApplyTableFont(rangeStyle2);
            ApplyTableFont(rangeStyle3);
            ApplyTableFont(rangeStyle4);
            ApplyTableFont(rangeStyle5);
            ApplyTableFont(rangeStyle6);
            ApplyTableFont(rangeStyle7);
            ApplyTableFont(rangeStyle8);
            ApplyTableFont(rangeStyle9);
            gridCompareResults.RangeStyles.AddRange(new GridRangeStyle[] { rangeStyle1, rangeStyle2, rangeStyle3, rangeStyle4, rangeStyle5, rangeStyle6, rangeStyle7, rangeStyle8, rangeStyle9 });
            gridCompareResults.RightToLeft = RightToLeft.No;
            gridCompareResults.RowHeightEntries.AddRange(new GridRowHeight[] { new GridRowHeight(0, 25) });
            gridCompareResults.SerializeCellsBehavior = GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
            gridCompareResults.Size = new Size(432, 218);
            gridCompareResults.SmartSizeBox = false;
            gridCompareResults.TabIndex = 1;
            gridCompareResults.ThemesEnabled = true;
            gridCompareResults.UseRightToLeftCompatibleTextBox = true;
            // 
            // CompareMenuResults
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CaptionAlign = HorizontalAlignment.Right;
            CaptionBarColor = Color.LightSteelBlue;
            CaptionFont = new Font("Segoe UI", 11.25F);
            ClientSize = new Size(432, 242);
            Controls.Add(gridCompareResults);
            Controls.Add(menuStripCompare);
            DropShadow = true;
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStripCompare;
            MetroColor = Color.LightSteelBlue;
            Name = "CompareMenuResults";
            ShowMaximizeBox = false;
            ShowMinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Worksheet Setting                           ||  Radio Setting";
            Load += CompareResultsLoad;
            menuStripCompare.ResumeLayout(false);
            menuStripCompare.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gridCompareResults).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Every call gives its style the whole-table range, so the nine range styles carry
        /// identical plain 8.25-point Segoe UI settings.
        /// </summary>
        private static void ApplyTableFont(GridRangeStyle rangeStyle)
        {
            rangeStyle.Range = GridRangeInfo.Table();
            rangeStyle.StyleInfo.Font.Bold = false;
            rangeStyle.StyleInfo.Font.Facename = "Segoe UI";
            rangeStyle.StyleInfo.Font.Italic = false;
            rangeStyle.StyleInfo.Font.Size = 8.25F;
            rangeStyle.StyleInfo.Font.Strikeout = false;
            rangeStyle.StyleInfo.Font.Underline = false;
            rangeStyle.StyleInfo.Font.Unit = GraphicsUnit.Point;
        }

        #endregion
    }
}
