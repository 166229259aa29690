// Stand-in for Microsoft Excel and its interop assembly (Microsoft.Office.Interop.Excel), which
// drive an installed Excel through COM. Neither exists here, so this library holds only the types
// and members that DefineWorkbookUpdater.cs calls, and hands the real reading and writing of the
// .xlsx file on to ClosedXML. Only .xlsx workbooks can be opened through it.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Data validation types. Only the list type is used by the program.
    /// </summary>
    public enum XlDVType
    {
        xlValidateList
    }

    /// <summary>
    /// The Excel application. There is no window and no process behind it.
    /// </summary>
    public class ApplicationClass
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Boolean Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public void Quit()
        {
            // Each workbook lets go of its file in Close, so there is nothing left to end.
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Loads the .xlsx file at Filename. The other arguments (read-only, passwords, format and
        /// the like) are accepted and not used: the file is always opened for writing.
        /// </summary>
        public Workbook Open(String Filename, params object[] options)
        {
            return new Workbook(new XLWorkbook(Filename));
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook book;

        internal Workbook(XLWorkbook book)
        {
            this.book = book;
        }

        public Sheets Worksheets
        {
            get { return new Sheets(book); }
        }

        /// <summary>
        /// Writes the workbook back to the file it came from.
        /// </summary>
        public void Save()
        {
            book.Save();
        }

        /// <summary>
        /// Lets the workbook go without saving it; the program saves with Save before this.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        public int Count
        {
            get { return book.Worksheets.Count; }
        }

        /// <summary>
        /// The worksheet at a 1-based position.
        /// </summary>
        public object this[object Index]
        {
            get { return new Worksheet(book.Worksheet(Convert.ToInt32(Index))); }
        }

        /// <summary>
        /// Inserts Count new sheets (one when Count is Missing) right after the sheet After, and
        /// returns the first of them. Each gets the first free name of the form "SheetN".
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            int number = Count is System.Reflection.Missing ? 1 : Convert.ToInt32(Count);
            int position = ((Worksheet)After).Sheet.Position;
            for (int i = 1; i <= number; i++)
            {
                int suffix = book.Worksheets.Count + 1;
                while (book.Worksheets.Contains("Sheet" + suffix))
                    suffix++;
                book.Worksheets.Add("Sheet" + suffix, position + i);
            }
            return new Worksheet(book.Worksheet(position + 1));
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        public String Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        /// <summary>
        /// Makes this the workbook's active sheet.
        /// </summary>
        public void Activate()
        {
            Sheet.SetTabActive();
        }

        /// <summary>
        /// All cells of the sheet; Cells[row, column] gives one of them.
        /// </summary>
        public Range Cells
        {
            get { return new Range(Sheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber)); }
        }

        /// <summary>
        /// All rows of the sheet; Rows.Count is their number.
        /// </summary>
        public Range Rows
        {
            get { return Cells; }
        }

        /// <summary>
        /// The block from the first cell of Cell1 to the last cell of Cell2, both given as Range.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(Sheet.Range(((Range)Cell1).Block.FirstCell(), ((Range)Cell2).Block.LastCell()));
        }
    }

    public class Range
    {
        internal readonly IXLRange Block;

        internal Range(IXLRange block)
        {
            Block = block;
        }

        /// <summary>
        /// The cell at a 1-based row and column of this range.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(Block.Cell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex)).AsRange()); }
        }

        /// <summary>
        /// The number of rows, which is what the program asks of Worksheet.Rows.
        /// </summary>
        public int Count
        {
            get { return Block.RowCount(); }
        }

        public object Value2
        {
            set { Block.Value = XLCellValue.FromObject(value); }
        }

        /// <summary>
        /// Defines a workbook-level name for this range. A name of the same text that is already
        /// defined is moved here.
        /// </summary>
        public object Name
        {
            set
            {
                IXLDefinedNames names = Block.Worksheet.Workbook.DefinedNames;
                String name = value.ToString();
                if (names.Contains(name))
                    names.Delete(name);
                names.Add(name, Block);
            }
        }

        public Validation Validation
        {
            get { return new Validation(Block); }
        }

        public Font Font
        {
            get { return new Font(Block.Style.Font); }
        }

        /// <summary>
        /// The whole columns that this range spans.
        /// </summary>
        public Range EntireColumn
        {
            get { return new Range(Block.Worksheet.Range(1, Block.RangeAddress.FirstAddress.ColumnNumber, XLHelper.MaxRowNumber, Block.RangeAddress.LastAddress.ColumnNumber)); }
        }

        /// <summary>
        /// Fits the width of this range's columns to their contents.
        /// </summary>
        public void AutoFit()
        {
            Block.Worksheet.Columns(Block.RangeAddress.FirstAddress.ColumnNumber, Block.RangeAddress.LastAddress.ColumnNumber).AdjustToContents();
        }
    }

    public class Validation
    {
        private readonly IXLRange block;

        internal Validation(IXLRange block)
        {
            this.block = block;
        }

        /// <summary>
        /// Gives the range a list validation whose source is Formula1, such as "=Ori". Like Excel,
        /// it refuses a range where any cell already has a validation; Delete removes that first.
        /// Alert style, operator and Formula2 don't apply to a list.
        /// </summary>
        public void Add(XlDVType Type, object AlertStyle, object Operator, object Formula1, object Formula2)
        {
            if (block.Worksheet.DataValidations.GetAllInRange(block.RangeAddress).Any())
                throw new COMException("The range already has a data validation.");
            block.CreateDataValidation().List(Formula1.ToString().TrimStart('='));
        }

        /// <summary>
        /// Removes the validation from the cells of the range.
        /// </summary>
        public void Delete()
        {
            block.Clear(XLClearOptions.DataValidation);
        }

        /// <summary>
        /// Turns the error alert of the range's validation on or off.
        /// </summary>
        public Boolean ShowError
        {
            set { block.GetDataValidation().ShowErrorMessage = value; }
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        public object Bold
        {
            set { font.Bold = Convert.ToBoolean(value); }
        }

        public object Name
        {
            set { font.FontName = value.ToString(); }
        }

        public object Size
        {
            set { font.FontSize = Convert.ToDouble(value); }
        }
    }
}
