// Stand-in for Syncfusion.XlsIO: reads and writes the cell texts of workbooks through NPOI
// (.xls for Excel97to2003, .xlsx for the later versions).
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2007, Excel2010, Excel2013 }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Create(int worksheets);
        IWorkbook Open(string filename);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        void SaveAs(string filename);
        void Close();
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        /// <summary>The cells; Range[row, column] is one cell, 1-based.</summary>
        IRange Range { get; }

        /// <summary>The block from A1 to the last row that holds a cell.</summary>
        IRange UsedRange { get; }
    }

    public interface IRange
    {
        IRange this[int row, int column] { get; }
        string Text { get; set; }
        int LastRow { get; }
    }

    /// <summary>Holds the application that creates and opens workbooks.</summary>
    public class ExcelEngine : IDisposable
    {
        public ExcelEngine() { Excel = new Application(); }

        public IApplication Excel { get; private set; }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Syncfusion, where disposing the engine
        /// releases the application and its workbooks; here only Workbook.Close frees the
        /// underlying NPOI workbook.
        /// </summary>
        public void Dispose() { }

        private class Application : IApplication, IWorkbooks
        {
            public ExcelVersion DefaultVersion { get; set; }
            public IWorkbooks Workbooks { get { return this; } }

            public IWorkbook Create(int worksheets)
            {
                NPOI.SS.UserModel.IWorkbook book = DefaultVersion == ExcelVersion.Excel97to2003 ? (NPOI.SS.UserModel.IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                for (int i = 0; i < worksheets; i++) book.CreateSheet("Sheet" + (i + 1));
                return new Workbook(book);
            }

            public IWorkbook Open(string filename)
            {
                using (var stream = File.OpenRead(filename)) return new Workbook(WorkbookFactory.Create(stream));
            }
        }

        private class Workbook : IWorkbook, IWorksheets
        {
            private readonly NPOI.SS.UserModel.IWorkbook _book;

            public Workbook(NPOI.SS.UserModel.IWorkbook book) { _book = book; }

            public IWorksheets Worksheets { get { return this; } }
            public IWorksheet this[int index] { get { return new Worksheet(_book.GetSheetAt(index)); } }

            public void SaveAs(string filename)
            {
                using (var stream = File.Create(filename)) _book.Write(stream, true);
            }

            public void Close() { _book.Close(); }
        }

        private class Worksheet : IWorksheet, IRange
        {
            private static readonly DataFormatter Formatter = new DataFormatter();
            private readonly ISheet _sheet;
            private readonly int _row;
            private readonly int _column;

            public Worksheet(ISheet sheet, int row = 0, int column = 0)
            {
                _sheet = sheet;
                _row = row;
                _column = column;
            }

            public IRange Range { get { return this; } }
            public IRange UsedRange { get { return this; } }
            public IRange this[int row, int column] { get { return new Worksheet(_sheet, row, column); } }
            public int LastRow { get { return _sheet.PhysicalNumberOfRows == 0 ? 0 : _sheet.LastRowNum + 1; } }

            public string Text
            {
                get
                {
                    var cells = _sheet.GetRow(_row - 1);
                    var cell = cells == null ? null : cells.GetCell(_column - 1);
                    return cell == null ? "" : Formatter.FormatCellValue(cell);
                }
                set
                {
                    var cells = _sheet.GetRow(_row - 1) ?? _sheet.CreateRow(_row - 1);
                    (cells.GetCell(_column - 1) ?? cells.CreateCell(_column - 1)).SetCellValue(value);
                }
            }
        }
    }
}
