// Stand-in for Syncfusion.Windows.Forms.Grid: a cell grid on a DataGridView, with row 0 and column 0
// as the headers, selections, clipboard and an undo stack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridVisualStyles { SystemTheme, Metro, Office2007Blue, Office2010Blue, Office2010Black }
    public enum GridBorderStyle { None, Solid }
    public enum GridVerticalAlignment { Top, Middle, Bottom }
    public enum GridHorizontalAlignment { Left, Center, Right }
    public enum GridSerializeCellsBehavior { SerializeIntoCode, SerializeAsRangeStylesIntoCode }

    /// <summary>A cell grid; row 0 holds the column titles and column 0 the row titles.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private readonly DataGridView _view;
        private int _rowCount;
        private int _defaultColWidth = 80;
        private GridVisualStyles _visualStyles;
        private string _editText;
        private bool _changedInTransaction;

        public GridControl()
        {
            _view = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersWidth = 50,
                BackgroundColor = SystemColors.Window,
                ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable
            };
            _view.CellBeginEdit += (s, e) => _editText = this[e.RowIndex + 1, e.ColumnIndex + 1].Text;
            _view.CellEndEdit += (s, e) =>
            {
                var text = Convert.ToString(_view[e.ColumnIndex, e.RowIndex].Value);
                if (text != _editText) CellChanged(e.RowIndex + 1, e.ColumnIndex + 1, _editText, text);
            };
            _view.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
            Controls.Add(_view);
            CommandStack = new GridCommandStack(this);
            CutPaste = new GridCutPaste(this);
            Selections = new GridSelections(this);
            CurrentCell = new GridCurrentCell(_view);
            BaseStylesMap = new List<GridBaseStyle>();
            ColWidthEntries = new List<GridColWidth>();
            RowHeightEntries = new List<GridRowHeight>();
            RangeStyles = new List<GridRangeStyle>();
        }

        /// <summary>Raised after cell texts change (once for a transaction).</summary>
        public event EventHandler CellsChanged;

        /// <summary>Raised when the selected cells change.</summary>
        public event EventHandler SelectionChanged;

        public GridCommandStack CommandStack { get; private set; }
        public GridCutPaste CutPaste { get; private set; }
        public GridSelections Selections { get; private set; }
        public GridCurrentCell CurrentCell { get; private set; }
        public List<GridBaseStyle> BaseStylesMap { get; private set; }
        public List<GridColWidth> ColWidthEntries { get; private set; }
        public List<GridRowHeight> RowHeightEntries { get; private set; }
        public List<GridRangeStyle> RangeStyles { get; private set; }
        /// <summary>
        /// In this stub these options are only stored and change nothing on screen, whereas in
        /// Syncfusion's grid they change its look or behaviour.
        /// </summary>
        public bool ExcelLikeSelectionFrame { get; set; }
        public OfficeScrollBars GridOfficeScrollBars { get; set; }
        public bool MetroScrollBars { get; set; }
        public GridSerializeCellsBehavior SerializeCellsBehavior { get; set; }
        public bool SmartSizeBox { get; set; }
        public bool ThemesEnabled { get; set; }
        public bool UseRightToLeftCompatibleTextBox { get; set; }

        /// <summary>Number of rows below the title row.</summary>
        public int RowCount
        {
            get { return _rowCount; }
            set
            {
                _rowCount = value;
                if (_view.ColumnCount > 0) _view.RowCount = value;
            }
        }

        /// <summary>Number of columns right of the title column.</summary>
        public int ColCount
        {
            get { return _view.ColumnCount; }
            set
            {
                _view.ColumnCount = value;
                foreach (DataGridViewColumn column in _view.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.Width = _defaultColWidth;
                }
                _view.RowCount = _rowCount;
            }
        }

        /// <summary>Width of every column.</summary>
        public int DefaultColWidth
        {
            get { return _defaultColWidth; }
            set
            {
                _defaultColWidth = value;
                foreach (DataGridViewColumn column in _view.Columns) column.Width = value;
            }
        }

        /// <summary>Office2010Black shows the cells white on black.</summary>
        public GridVisualStyles GridVisualStyles
        {
            get { return _visualStyles; }
            // Every value but Office2010Black gives the plain window colours in this stub, whereas
            // Syncfusion's grid draws a distinct theme for each visual style.
            set
            {
                _visualStyles = value;
                var dark = value == GridVisualStyles.Office2010Black;
                _view.DefaultCellStyle.BackColor = dark ? Color.Black : SystemColors.Window;
                _view.DefaultCellStyle.ForeColor = dark ? Color.White : SystemColors.WindowText;
            }
        }

        /// <summary>The cell at row, col; row 0 and col 0 are the titles.</summary>
        public GridStyleInfo this[int row, int col]
        {
            get { return new GridStyleInfo(this, row, col); }
        }

        /// <summary>Width of a column in pixels; column 0 is the title column.</summary>
        internal int ColWidth(int col)
        {
            return col == 0 ? _view.RowHeadersWidth : _view.Columns[col - 1].Width;
        }

        /// <summary>Height of a row in pixels.</summary>
        internal int RowHeight
        {
            get { return _view.RowTemplate.Height; }
        }

        internal DataGridView View
        {
            get { return _view; }
        }

        internal string GetText(int row, int col)
        {
            if (row == 0 && col == 0) return Convert.ToString(_view.TopLeftHeaderCell.Value);
            if (row == 0) return _view.Columns[col - 1].HeaderText;
            if (col == 0) return Convert.ToString(_view.Rows[row - 1].HeaderCell.Value);
            return Convert.ToString(_view[col - 1, row - 1].Value);
        }

        /// <summary>
        /// Only body-cell text changes reach the undo stack and CellsChanged in this stub; header
        /// text and style changes are not recorded, whereas Syncfusion's command stack also records
        /// style changes.
        /// </summary>
        internal void SetText(int row, int col, string text)
        {
            if (row == 0 && col == 0) _view.TopLeftHeaderCell.Value = text;
            else if (row == 0) _view.Columns[col - 1].HeaderText = text;
            else if (col == 0) _view.Rows[row - 1].HeaderCell.Value = text;
            else
            {
                var old = GetText(row, col);
                if (old == (text ?? "")) return;
                if (_view.IsCurrentCellInEditMode && _view.CurrentCellAddress == new Point(col - 1, row - 1)) _view.CancelEdit();
                _view[col - 1, row - 1].Value = text;
                CellChanged(row, col, old, text ?? "");
            }
        }

        /// <summary>Records a changed cell on the undo stack and raises CellsChanged.</summary>
        private void CellChanged(int row, int col, string old, string text)
        {
            CommandStack.Record(new object[] { row, col, old, text });
            if (CommandStack.InTransaction) _changedInTransaction = true;
            else if (CellsChanged != null) CellsChanged(this, EventArgs.Empty);
        }

        internal void EndTransaction()
        {
            if (_changedInTransaction && CellsChanged != null) CellsChanged(this, EventArgs.Empty);
            _changedInTransaction = false;
        }

        /// <summary>Passes the focus on to the cells.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _view.Focus();
        }

        /// <summary>Applies the column widths and the title row height.</summary>
        public void EndInit()
        {
            foreach (var entry in ColWidthEntries)
                if (entry.Index == 0) _view.RowHeadersWidth = entry.Width;
                else if (entry.Index <= ColCount) _view.Columns[entry.Index - 1].Width = entry.Width;
            foreach (var entry in RowHeightEntries.Where(o => o.Index == 0))
                _view.ColumnHeadersHeight = entry.Height;
        }

        public void BeginInit() { }
    }

    /// <summary>A cell of the grid, or a style when it belongs to no grid.</summary>
    public class GridStyleInfo
    {
        private readonly GridControl _grid;
        private readonly int _row;
        private readonly int _col;
        private string _text;
        private Color _backColor;

        public GridStyleInfo()
        {
            Borders = new GridBorders();
            Font = new GridFontInfo();
        }

        internal GridStyleInfo(GridControl grid, int row, int col) : this()
        {
            _grid = grid;
            _row = row;
            _col = col;
        }

        /// <summary>
        /// Borders, Font, CellType, BaseStyle, Interior and the alignments are only stored on this
        /// object and never reach the DataGridView, and the indexer makes a new object on each
        /// call, so a value set through grid[row, col] is lost; in Syncfusion these settings are
        /// kept and change how the cell is drawn.
        /// </summary>
        public GridBorders Borders { get; private set; }
        public GridFontInfo Font { get; private set; }
        public string CellType { get; set; }
        public string BaseStyle { get; set; }
        public BrushInfo Interior { get; set; }
        public GridVerticalAlignment VerticalAlignment { get; set; }
        public GridHorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>The text of the cell.</summary>
        public string Text
        {
            get { return _grid != null ? _grid.GetText(_row, _col) : _text ?? ""; }
            set { if (_grid != null) _grid.SetText(_row, _col, value); else _text = value; }
        }

        /// <summary>The value of the cell, kept as text.</summary>
        public object CellValue
        {
            // This stub keeps only the text form, so a number that is set comes back as a string;
            // Syncfusion keeps the object itself.
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        /// <summary>The background of the cell; Color.Empty is the grid's own.</summary>
        public Color BackColor
        {
            get { return _grid != null && _row > 0 && _col > 0 ? _grid.View[_col - 1, _row - 1].Style.BackColor : _backColor; }
            set
            {
                if (_grid != null && _row > 0 && _col > 0) _grid.View[_col - 1, _row - 1].Style.BackColor = value;
                else _backColor = value;
            }
        }
    }

    public class GridBorder
    {
        public GridBorder(GridBorderStyle style) { Style = style; }

        public GridBorderStyle Style { get; private set; }
    }

    public class GridBorders
    {
        public GridBorder Bottom { get; set; }
        public GridBorder Left { get; set; }
        public GridBorder Right { get; set; }
        public GridBorder Top { get; set; }
    }

    public class GridFontInfo
    {
        public bool Bold { get; set; }
        public string Facename { get; set; }
        public bool Italic { get; set; }
        public float Size { get; set; }
        public bool Strikeout { get; set; }
        public bool Underline { get; set; }
        public GraphicsUnit Unit { get; set; }
    }

    /// <summary>A named style that other styles build on.</summary>
    public class GridBaseStyle
    {
        public GridBaseStyle() { StyleInfo = new GridStyleInfo(); }

        public string Name { get; set; }
        public GridStyleInfo StyleInfo { get; private set; }
    }

    /// <summary>A style for a range of cells.</summary>
    public class GridRangeStyle
    {
        public GridRangeStyle() { StyleInfo = new GridStyleInfo(); }

        public GridRangeInfo Range { get; set; }
        public GridStyleInfo StyleInfo { get; private set; }
    }

    public class GridColWidth
    {
        public GridColWidth(int index, int width) { Index = index; Width = width; }

        public int Index { get; private set; }
        public int Width { get; private set; }
    }

    public class GridRowHeight
    {
        public GridRowHeight(int index, int height) { Index = index; Height = height; }

        public int Index { get; private set; }
        public int Height { get; private set; }
    }

    /// <summary>A block of cells from Top, Left to Bottom, Right.</summary>
    public class GridRangeInfo
    {
        public int Top { get; private set; }
        public int Left { get; private set; }
        public int Bottom { get; private set; }
        public int Right { get; private set; }
        public bool IsEmpty { get { return Bottom < Top || Right < Left; } }

        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo { Top = top, Left = left, Bottom = bottom, Right = right };
        }

        /// <summary>Every cell of the grid.</summary>
        public static GridRangeInfo Table()
        {
            return Cells(0, 0, int.MaxValue, int.MaxValue);
        }
    }

    /// <summary>The selected ranges; the stand-in keeps one block around all selected cells.</summary>
    public class GridRangeInfoList : List<GridRangeInfo>
    {
        public GridRangeInfo ActiveRange
        {
            get { return Count > 0 ? this[0] : GridRangeInfo.Cells(1, 1, 0, 0); }
        }
    }

    public class GridSelections
    {
        private readonly GridControl _grid;

        internal GridSelections(GridControl grid) { _grid = grid; }

        /// <summary>The block that holds every selected cell.</summary>
        public GridRangeInfoList Ranges
        {
            get
            {
                var list = new GridRangeInfoList();
                var cells = _grid.View.SelectedCells.Cast<DataGridViewCell>().ToList();
                if (cells.Count > 0)
                    list.Add(GridRangeInfo.Cells(cells.Min(o => o.RowIndex) + 1, cells.Min(o => o.ColumnIndex) + 1,
                        cells.Max(o => o.RowIndex) + 1, cells.Max(o => o.ColumnIndex) + 1));
                return list;
            }
        }
    }

    public class GridCurrentCell
    {
        private readonly DataGridView _view;

        internal GridCurrentCell(DataGridView view) { _view = view; }

        public int RowIndex { get { return _view.CurrentCellAddress.Y + 1; } }
        public int ColIndex { get { return _view.CurrentCellAddress.X + 1; } }

        /// <summary>Makes the cell current and selects it.</summary>
        public void MoveTo(int row, int col)
        {
            if (row >= 1 && row <= _view.RowCount && col >= 1 && col <= _view.ColumnCount)
                _view.CurrentCell = _view[col - 1, row - 1];
        }
    }

    /// <summary>Undo and redo of cell changes; a transaction undoes as one step.</summary>
    public class GridCommandStack
    {
        private readonly GridControl _grid;
        private List<object[]> _transaction;
        private bool _replaying;

        internal GridCommandStack(GridControl grid)
        {
            _grid = grid;
            Enabled = true;
            UndoStack = new Stack();
            RedoStack = new Stack();
        }

        public bool Enabled { get; set; }
        public Stack UndoStack { get; private set; }
        public Stack RedoStack { get; private set; }

        internal bool InTransaction { get { return _transaction != null; } }

        /// <summary>
        /// The description is ignored by this stub; Syncfusion keeps it as the name of the undo
        /// step.
        /// </summary>
        public void BeginTrans(string description)
        {
            _transaction = new List<object[]>();
        }

        public void CommitTrans()
        {
            if (_transaction.Count > 0) UndoStack.Push(_transaction);
            _transaction = null;
            _grid.EndTransaction();
        }

        internal void Record(object[] change)
        {
            if (_replaying || !Enabled) return;
            if (_transaction != null) _transaction.Add(change);
            else UndoStack.Push(new List<object[]> { change });
            RedoStack.Clear();
        }

        public void Undo() { Replay(UndoStack, RedoStack, 2); }
        public void Redo() { Replay(RedoStack, UndoStack, 3); }

        /// <summary>Sets the cells of the top step of one stack to their old or new text and moves it.</summary>
        private void Replay(Stack from, Stack to, int textIndex)
        {
            if (from.Count == 0) return;
            var step = (List<object[]>)from.Pop();
            _replaying = true;
            _transaction = new List<object[]>();
            IEnumerable<object[]> order = textIndex == 2 ? Enumerable.Reverse(step) : step;
            foreach (var change in order) _grid.SetText((int)change[0], (int)change[1], (string)change[textIndex]);
            _transaction = null;
            _replaying = false;
            to.Push(step);
            _grid.EndTransaction();
        }
    }

    /// <summary>Cut, copy and paste of the selected block as tab-separated text.</summary>
    public class GridCutPaste
    {
        private readonly GridControl _grid;

        internal GridCutPaste(GridControl grid) { _grid = grid; }

        public bool CanCopy() { return !_grid.Selections.Ranges.ActiveRange.IsEmpty; }
        public bool CanCut() { return CanCopy(); }
        public bool CanPaste() { return Clipboard.ContainsText(); }

        public void Copy()
        {
            var r = _grid.Selections.Ranges.ActiveRange;
            if (r.IsEmpty) return;
            var lines = Enumerable.Range(r.Top, r.Bottom - r.Top + 1).Select(row =>
                string.Join("\t", Enumerable.Range(r.Left, r.Right - r.Left + 1).Select(col => _grid[row, col].Text)));
            Clipboard.SetText(string.Join("\r\n", lines) + "\r\n");
        }

        public void Cut()
        {
            var r = _grid.Selections.Ranges.ActiveRange;
            if (r.IsEmpty) return;
            Copy();
            _grid.CommandStack.BeginTrans("Cut");
            for (int row = r.Top; row <= r.Bottom; row++)
                for (int col = r.Left; col <= r.Right; col++) _grid[row, col].Text = "";
            _grid.CommandStack.CommitTrans();
        }

        /// <summary>Pastes the clipboard's rows and tab-separated cells from the current cell on.</summary>
        public void Paste()
        {
            if (!CanPaste()) return;
            var text = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n');
            int top = _grid.CurrentCell.RowIndex, left = _grid.CurrentCell.ColIndex;
            if (top < 1 || left < 1) return;
            _grid.CommandStack.BeginTrans("Paste");
            var lines = text.Split('\n');
            for (int i = 0; i < lines.Length && top + i <= _grid.RowCount; i++)
            {
                var cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length && left + j <= _grid.ColCount; j++) _grid[top + i, left + j].Text = cells[j];
            }
            _grid.CommandStack.CommitTrans();
        }
    }

    public static class GridUtil
    {
        /// <summary>The centre of a rectangle.</summary>
        public static Point CenterPoint(Rectangle r)
        {
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }
    }
}
