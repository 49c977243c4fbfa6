// Stand-in for Syncfusion.GridHelperClasses: prints a GridControl page by page with header and
// footer events, written on System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.GridHelperClasses
{
    /// <summary>Arguments of the header and footer drawing events.</summary>
    public class GridPrintHeaderFooterTemplateArgs : EventArgs
    {
        public GridPrintHeaderFooterTemplateArgs(Graphics graphics, Rectangle drawRectangle, int pageNumber, int pageCount)
        {
            Graphics = graphics;
            DrawRectangle = drawRectangle;
            PageNumber = pageNumber;
            PageCount = pageCount;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle DrawRectangle { get; private set; }
        public int PageNumber { get; private set; }
        public int PageCount { get; private set; }
    }

    /// <summary>
    /// Prints the cells of a grid with its title row and title column on every page; rows that do
    /// not fit go on the next page, and so do columns unless ScaleColumnsToFitPage is set.
    /// </summary>
    public class GridPrintDocumentAdv : PrintDocument
    {
        private readonly GridControl _grid;
        private List<int[]> _columnPages;
        private int _rowsPerPage;
        private int _rowPages;
        private float _scale;
        private int _page;

        public GridPrintDocumentAdv(GridControl grid)
        {
            _grid = grid;
        }

        public int HeaderHeight { get; set; }
        public int FooterHeight { get; set; }
        public bool ScaleColumnsToFitPage { get; set; }
        public event EventHandler<GridPrintHeaderFooterTemplateArgs> DrawGridPrintHeader;
        public event EventHandler<GridPrintHeaderFooterTemplateArgs> DrawGridPrintFooter;

        /// <summary>Splits the rows and columns over pages of the given size.</summary>
        private void Layout(Rectangle bounds, Margins margins)
        {
            int width = bounds.Width - margins.Left - margins.Right;
            int height = bounds.Height - margins.Top - margins.Bottom - HeaderHeight - FooterHeight;
            int all = Enumerable.Range(0, _grid.ColCount + 1).Sum(c => _grid.ColWidth(c));
            _scale = ScaleColumnsToFitPage && all > width ? (float)width / all : 1f;
            _columnPages = new List<int[]>();
            var page = new List<int>();
            float used = _grid.ColWidth(0) * _scale;
            for (int col = 1; col <= _grid.ColCount; col++)
            {
                float w = _grid.ColWidth(col) * _scale;
                if (page.Count > 0 && used + w > width)
                {
                    _columnPages.Add(page.ToArray());
                    page.Clear();
                    used = _grid.ColWidth(0) * _scale;
                }
                page.Add(col);
                used += w;
            }
            _columnPages.Add(page.ToArray());
            _rowsPerPage = Math.Max(1, height / _grid.RowHeight - 1);
            _rowPages = Math.Max(1, (_grid.RowCount + _rowsPerPage - 1) / _rowsPerPage);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            Layout(DefaultPageSettings.Bounds, DefaultPageSettings.Margins);
            _page = 0;
        }

        /// <summary>
        /// Draws the page on a bitmap of twice its resolution and prints that, since text drawn
        /// straight on a printer's graphics lands out of place under Mono.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            var page = e.PageBounds;
            using (var image = new Bitmap(page.Width * 2, page.Height * 2))
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                graphics.ScaleTransform(2, 2);
                DrawPage(graphics, e.MarginBounds);
                e.Graphics.DrawImage(image, 0, 0, page.Width, page.Height);
            }
            e.HasMorePages = _page < _rowPages * _columnPages.Count;
        }

        /// <summary>Draws the next page: header, title row, rows and footer.</summary>
        private void DrawPage(Graphics graphics, Rectangle m)
        {
            int pageCount = _rowPages * _columnPages.Count;
            var columns = _columnPages[_page % _columnPages.Count];
            int firstRow = _page / _columnPages.Count * _rowsPerPage + 1;
            var rows = new[] { 0 }.Concat(Enumerable.Range(firstRow, Math.Min(_rowsPerPage, _grid.RowCount - firstRow + 1)));
            _page++;

            if (DrawGridPrintHeader != null)
                DrawGridPrintHeader(this, new GridPrintHeaderFooterTemplateArgs(graphics, new Rectangle(m.Left, m.Top, m.Width, HeaderHeight), _page, pageCount));

            int y = m.Top + HeaderHeight, h = _grid.RowHeight;
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            using (var bold = new Font(_grid.Font, FontStyle.Bold))
            {
                foreach (int row in rows)
                {
                    float x = m.Left;
                    foreach (int col in new[] { 0 }.Concat(columns))
                    {
                        var cell = new RectangleF(x, y, _grid.ColWidth(col) * _scale, h);
                        if (row == 0 || col == 0) graphics.FillRectangle(Brushes.Gainsboro, cell);
                        else if (!_grid[row, col].BackColor.IsEmpty)
                            using (var back = new SolidBrush(_grid[row, col].BackColor)) graphics.FillRectangle(back, cell);
                        graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                        // Only the cell text and back color print in this stub, with fixed gray
                        // borders and gray title cells, whereas Syncfusion's print document draws
                        // the cells through the grid's own rendering, so other cell styles shown
                        // on screen do not appear on paper here.
                        graphics.DrawString(_grid[row, col].Text, row == 0 || col == 0 ? bold : _grid.Font, Brushes.Black, cell, format);
                        x += cell.Width;
                    }
                    y += h;
                }
            }

            if (DrawGridPrintFooter != null)
                DrawGridPrintFooter(this, new GridPrintHeaderFooterTemplateArgs(graphics, new Rectangle(m.Left, m.Bottom - FooterHeight, m.Width, FooterHeight), _page, pageCount));
        }
    }
}
