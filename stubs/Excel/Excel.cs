// Stand-in for the Excel application, which can't be had here: the plain members that BriroLin
// reaches through late binding. Cells are kept in memory; a workbook is saved and opened as a
// plain text file (one line a sheet name or a cell), so a saved workbook reads back the same.
// Making the application visible, which shows the workbooks to the user, saves each workbook: one
// opened from a file back to it, a new one into the user's documents folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace ExcelStandIn
{
    [ComVisible(true)]
    [ProgId("Excel.Application")]
    public class Application
    {
        private Workbooks workbooks;
        private bool visible;

        public Application()
        {
            workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get { return workbooks; } }
        public bool DisplayAlerts { get; set; }
        public int AutomationSecurity { get; set; }

        /// <summary>
        /// Shown, each workbook is saved: to its file, or a new one as the next free BookN.xls in
        /// the user's documents folder.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!value)
                    return;
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                foreach (Workbook book in workbooks.Books)
                {
                    int n = 1;
                    while (book.FullName == null && File.Exists(Path.Combine(folder, "Book" + n + ".xls")))
                        n++;
                    book.SaveAs(book.FullName ?? Path.Combine(folder, "Book" + n + ".xls"));
                }
            }
        }

        public void Quit()
        {
            workbooks.Books.Clear();
        }
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> Books = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public int Count { get { return Books.Count; } }

        /// <summary>
        /// A new workbook with one sheet, Sheet1.
        /// </summary>
        public Workbook Add(object template = null)
        {
            Workbook book = new Workbook(this);
            book.Worksheets.Sheets.Add(new Worksheet("Sheet1"));
            Books.Add(book);
            return book;
        }

        public Workbook Open(string fileName)
        {
            Workbook book = Workbook.Load(this, fileName);
            Books.Add(book);
            return book;
        }

        /// <summary>
        /// Numbered from 1.
        /// </summary>
        [IndexerName("Item")]
        public Workbook this[object index]
        {
            get { return Books[Convert.ToInt32(index) - 1]; }
        }
    }

    public class Workbook
    {
        private readonly Workbooks workbooks;
        private readonly Worksheets worksheets = new Worksheets();

        internal Workbook(Workbooks workbooks)
        {
            this.workbooks = workbooks;
        }

        public Worksheets Worksheets { get { return worksheets; } }

        /// <summary>
        /// The file the workbook was opened from or saved to; null for a new one.
        /// </summary>
        public string FullName { get; private set; }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next);
                }
                else
                    result.Append(text[i]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Writes "sheet", tab and the name for each sheet, then row, tab, column, tab and the
        /// value for each of its cells.
        /// </summary>
        public void SaveAs(object fileName, object a2 = null, object a3 = null, object a4 = null, object a5 = null, object a6 = null,
            object a7 = null, object a8 = null, object a9 = null, object a10 = null, object a11 = null, object a12 = null)
        {
            using (StreamWriter file = new StreamWriter((string)fileName, false, Encoding.UTF8))
            {
                foreach (Worksheet sheet in worksheets.Sheets)
                {
                    file.WriteLine("sheet\t" + Escape(sheet.Name));
                    foreach (KeyValuePair<Tuple<int, int>, string> cell in sheet.CellValues.OrderBy(c => c.Key.Item1).ThenBy(c => c.Key.Item2))
                        file.WriteLine(cell.Key.Item1 + "\t" + cell.Key.Item2 + "\t" + Escape(cell.Value));
                }
            }
            FullName = (string)fileName;
        }

        internal static Workbook Load(Workbooks workbooks, string fileName)
        {
            Workbook book = new Workbook(workbooks);
            Worksheet sheet = null;
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && parts[0] == "sheet")
                    book.worksheets.Sheets.Add(sheet = new Worksheet(Unescape(parts[1])));
                else if (parts.Length == 3 && sheet != null)
                    sheet.CellValues[Tuple.Create(int.Parse(parts[0]), int.Parse(parts[1]))] = Unescape(parts[2]);
                else
                    throw new IOException("'" + fileName + "' is not a workbook.");
            }
            book.FullName = fileName;
            return book;
        }

        public void Close(object saveChanges = null, object fileName = null, object routeWorkbook = null)
        {
            workbooks.Books.Remove(this);
        }
    }

    public class Worksheets
    {
        internal readonly List<Worksheet> Sheets = new List<Worksheet>();

        public int Count { get { return Sheets.Count; } }

        /// <summary>
        /// By name, or by number from 1.
        /// </summary>
        [IndexerName("Item")]
        public Worksheet this[object index]
        {
            get
            {
                if (index is string)
                {
                    Worksheet sheet = Sheets.Find(s => s.Name == (string)index);
                    if (sheet == null)
                        throw new ArgumentException("There is no sheet named " + index + ".");
                    return sheet;
                }
                return Sheets[Convert.ToInt32(index) - 1];
            }
        }

        /// <summary>
        /// A new sheet, first in the workbook, named after the number of sheets.
        /// </summary>
        public Worksheet Add(object before = null, object after = null, object count = null, object type = null)
        {
            Worksheet sheet = new Worksheet("Sheet" + (Sheets.Count + 1));
            Sheets.Insert(0, sheet);
            return sheet;
        }
    }

    /// <summary>
    /// The cells of a sheet, by row and column from 1. Cells is on this base class because a
    /// class has one indexer name, and the sheet's is Range.
    /// </summary>
    public class SheetCells
    {
        internal readonly Dictionary<Tuple<int, int>, string> CellValues = new Dictionary<Tuple<int, int>, string>();

        [IndexerName("Cells")]
        public Range this[object row, object column]
        {
            get { return new Range((Worksheet)this, Convert.ToInt32(row), Convert.ToInt32(column), Convert.ToInt32(row), Convert.ToInt32(column)); }
        }
    }

    public class Worksheet : SheetCells
    {
        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// A cell ("B3") or a block of cells ("A1:C4").
        /// </summary>
        [IndexerName("Range")]
        public Range this[object address]
        {
            get
            {
                string[] corners = ((string)address).Split(':');
                int row1, column1, row2, column2;
                Parse(corners[0], out row1, out column1);
                Parse(corners[corners.Length - 1], out row2, out column2);
                return new Range(this, row1, column1, row2, column2);
            }
        }

        static void Parse(string cell, out int row, out int column)
        {
            int i = 0;
            column = 0;
            cell = cell.Replace("$", "").ToUpperInvariant();
            while (i < cell.Length && char.IsLetter(cell[i]))
                column = column * 26 + (cell[i++] - 'A' + 1);
            row = int.Parse(cell.Substring(i));
        }

        /// <summary>
        /// The block from A1 to the last row and column that hold a value.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int rows = CellValues.Count == 0 ? 1 : CellValues.Keys.Max(k => k.Item1);
                int columns = CellValues.Count == 0 ? 1 : CellValues.Keys.Max(k => k.Item2);
                return new Range(this, 1, 1, rows, columns);
            }
        }

        public void Activate()
        {
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row1, column1, row2, column2;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
        }

        /// <summary>
        /// The first cell's value (null when it is empty); set, every cell of the range takes the
        /// value, and a text that starts with an apostrophe is kept without it, as typed text.
        /// </summary>
        public object Value
        {
            get
            {
                string value;
                return sheet.CellValues.TryGetValue(Tuple.Create(row1, column1), out value) ? value : null;
            }
            set
            {
                string text = value == null ? "" : Convert.ToString(value);
                if (text.StartsWith("'"))
                    text = text.Substring(1);
                for (int row = row1; row <= row2; row++)
                    for (int column = column1; column <= column2; column++)
                    {
                        if (text.Length == 0)
                            sheet.CellValues.Remove(Tuple.Create(row, column));
                        else
                            sheet.CellValues[Tuple.Create(row, column)] = text;
                    }
            }
        }

        /// <summary>
        /// The first cell's value as shown.
        /// </summary>
        public string Text
        {
            get { return Convert.ToString(Value); }
        }

        public Columns Columns
        {
            get { return new Columns(); }
        }
    }

    public class Columns
    {
        /// <summary>
        /// The stand-in shows no columns, so there is no width to fit.
        /// </summary>
        public void AutoFit()
        {
        }
    }
}
