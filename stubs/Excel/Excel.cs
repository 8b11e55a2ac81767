// Stand-in for Excel (Microsoft.Office.Interop.Excel, Microsoft.Office.Core, Microsoft.Vbe.Interop): Excel is a host
// program, and no interop package is served. It holds only the types, members and enum values that SollaVex and
// LorraTia use. A workbook is held in memory: Workbooks.Open loads a template in the stand-in's plain XML form
//   <Workbook><Sheet name="..."><Row index="3" height="20"/><Cell ref="B2" value="..." formula="..." format="..."/></Sheet></Workbook>
// and SaveAs writes the whole workbook in the same form, with its pictures and text boxes, at the given path.
// Paths have '\' turned into '/' before they reach System.Drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
}

namespace Microsoft.Vbe.Interop
{
    public class VBComponent
    {
        public string Name;
    }

    public class VBComponents
    {
        readonly List<VBComponent> mComponents = new List<VBComponent>();

        public VBComponent Item(object index)
        {
            // No component is ever added in this stub, so Item always throws; in Excel the project
            // lists the workbook's modules.
            VBComponent component = mComponents.Find(c => c.Name == (string)index);
            if (component == null)
            {
                throw new COMException("no module " + index);
            }
            return component;
        }

        public void Remove(VBComponent component)
        {
            mComponents.Remove(component);
        }
    }

    public class VBProject
    {
        public VBComponents VBComponents = new VBComponents();
    }

    public class VBE
    {
        public VBProject ActiveVBProject = new VBProject();
    }
}

namespace Microsoft.Office.Interop.Excel
{
    using Microsoft.Office.Core;

    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlPasteType { xlPasteAll = -4104 }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }
    public enum XlHAlign { xlHAlignLeft = -4131 }
    public enum XlVAlign { xlVAlignBottom = -4107 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105 }
    public enum XlCutCopyMode { }
    public enum XlDeleteShiftDirection { }
    public enum XlLineStyle { }
    public enum XlBordersIndex { }
    public enum XlPattern { }

    [ProgId("Excel.Application")]
    public class ApplicationClass : Application
    {
    }

    public class Application
    {
        internal Range Clipboard;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; private set; }
        public XlCutCopyMode CutCopyMode { get; set; }
        public Microsoft.Vbe.Interop.VBE VBE = new Microsoft.Vbe.Interop.VBE();

        /// <summary>
        /// Quit does nothing in this stub, unlike Excel, which closes the application.
        /// </summary>
        public void Quit()
        {
        }

        public object Run(object macro, params object[] args)
        {
            // Every macro call throws here, unlike Excel, which runs the named macro.
            throw new COMException("the stand-in runs no macros: " + macro);
        }

        internal static string LocalPath(string path)
        {
            return path.Replace('\\', '/');
        }
    }

    public class Workbooks
    {
        readonly Application mApplication;

        internal Workbooks(Application application)
        {
            mApplication = application;
        }

        public Workbook Open(string fileName, object updateLinks)
        {
            Workbook workbook = new Workbook(mApplication, Path.GetFileName(Application.LocalPath(fileName)));
            XmlDocument doc = new XmlDocument();
            doc.Load(Application.LocalPath(fileName));
            foreach (XmlElement sheetElement in doc.DocumentElement.SelectNodes("Sheet"))
            {
                Worksheet sheet = new Worksheet(workbook, sheetElement.GetAttribute("name"));
                foreach (XmlElement row in sheetElement.SelectNodes("Row"))
                {
                    sheet.RowHeights[int.Parse(row.GetAttribute("index"))] = double.Parse(row.GetAttribute("height"), CultureInfo.InvariantCulture);
                }
                foreach (XmlElement cellElement in sheetElement.SelectNodes("Cell"))
                {
                    int r, c;
                    Cell.Parse(cellElement.GetAttribute("ref"), out r, out c);
                    Cell cell = sheet.GetCell(r, c, true);
                    cell.Value = cellElement.HasAttribute("value") ? cellElement.GetAttribute("value") : null;
                    cell.Formula = cellElement.HasAttribute("formula") ? cellElement.GetAttribute("formula") : null;
                    cell.NumberFormat = cellElement.HasAttribute("format") ? cellElement.GetAttribute("format") : null;
                }
                workbook.SheetList.Add(sheet);
            }
            if (workbook.SheetList.Count > 0)
            {
                workbook.Active = workbook.SheetList[0];
            }
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly Application Application;
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        internal Worksheet Active;

        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Sheets = new Sheets(this);
        }

        public string Name { get; private set; }
        public Sheets Sheets { get; private set; }
        public object ActiveSheet { get { return Active; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
                           object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru,
                           object TextCodepage, object TextVisualLayout)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Workbook");
            root.SetAttribute("format", Convert.ToString(FileFormat, CultureInfo.InvariantCulture));
            doc.AppendChild(root);
            foreach (Worksheet sheet in SheetList)
            {
                root.AppendChild(sheet.ToXml(doc));
            }
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(Application.LocalPath((string)Filename), settings))
            {
                doc.Save(writer);
            }
        }
    }

    public class Sheets
    {
        readonly Workbook mWorkbook;

        internal Sheets(Workbook workbook)
        {
            mWorkbook = workbook;
        }

        public int Count { get { return mWorkbook.SheetList.Count; } }

        public object this[object index]
        {
            get
            {
                if (index is int)
                {
                    return mWorkbook.SheetList[(int)index - 1];
                }
                Worksheet sheet = mWorkbook.SheetList.Find(s => s.Name == (string)index);
                if (sheet == null)
                {
                    throw new COMException("no sheet named " + index);
                }
                return sheet;
            }
        }
    }

    internal class Cell
    {
        public object Value;
        public string Formula;
        public string NumberFormat;

        public Cell Clone()
        {
            return (Cell)MemberwiseClone();
        }

        public static string Ref(int row, int col)
        {
            string letters = "";
            for (int c = col; c > 0; c = (c - 1) / 26)
            {
                letters = (char)('A' + (c - 1) % 26) + letters;
            }
            return letters + row;
        }

        public static void Parse(string reference, out int row, out int col)
        {
            int i = 0;
            col = 0;
            while (i < reference.Length && char.IsLetter(reference[i]))
            {
                col = col * 26 + (char.ToUpperInvariant(reference[i]) - 'A' + 1);
                i++;
            }
            row = int.Parse(reference.Substring(i));
        }
    }

    public class Worksheet
    {
        internal const double DefaultRowHeight = 13.5;
        internal const double ColumnWidthPoints = 54;
        internal readonly Workbook Workbook;
        internal readonly SortedDictionary<long, Cell> CellMap = new SortedDictionary<long, Cell>();
        internal readonly SortedDictionary<int, double> RowHeights = new SortedDictionary<int, double>();
        internal readonly List<Shape> ShapeList = new List<Shape>();
        string mName;

        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            mName = name;
            Shapes = new Shapes(this);
        }

        public string Name
        {
            get { return mName; }
            set
            {
                if (Workbook.SheetList.Exists(s => s != this && s.mName == value))
                {
                    throw new COMException("a sheet named " + value + " exists");
                }
                mName = value;
            }
        }

        public Shapes Shapes { get; private set; }
        public Range Cells { get { return new Range(this, 1, 1, 1048576, 16384); } }
        public Range Rows { get { return Cells; } }
        public Range Columns { get { return Cells; } }

        public object Pictures(object index)
        {
            return new Pictures(this);
        }

        public void Delete()
        {
            // The last sheet is removed too, unlike Excel, which refuses to delete the only
            // visible sheet.
            Workbook.SheetList.Remove(this);
            if (Workbook.Active == this)
            {
                Workbook.Active = Workbook.SheetList.Count > 0 ? Workbook.SheetList[0] : null;
            }
        }

        /// <summary>Copies the sheet before Before or after After; the copy becomes the active sheet.</summary>
        public void Copy(object Before, object After)
        {
            string name = mName;
            for (int n = 2; Workbook.SheetList.Exists(s => s.mName == name); n++)
            {
                name = mName + " (" + n + ")";
            }
            Worksheet copy = new Worksheet(Workbook, name);
            foreach (KeyValuePair<long, Cell> cell in CellMap)
            {
                copy.CellMap.Add(cell.Key, cell.Value.Clone());
            }
            foreach (KeyValuePair<int, double> row in RowHeights)
            {
                copy.RowHeights.Add(row.Key, row.Value);
            }
            Worksheet before = Before as Worksheet;
            // With neither Before nor After, IndexOf(null) gives -1 and the copy goes first; Excel
            // would put it in a new workbook.
            int index = before != null ? Workbook.SheetList.IndexOf(before) : Workbook.SheetList.IndexOf((Worksheet)After) + 1;
            Workbook.SheetList.Insert(index, copy);
            Workbook.Active = copy;
        }

        internal Cell GetCell(int row, int col, bool create)
        {
            long key = (long)row * 100000 + col;
            Cell cell;
            if (!CellMap.TryGetValue(key, out cell) && create)
            {
                cell = new Cell();
                CellMap.Add(key, cell);
            }
            return cell;
        }

        internal double RowTop(int row)
        {
            double top = 0;
            for (int r = 1; r < row; r++)
            {
                top += RowHeight(r);
            }
            return top;
        }

        internal double RowHeight(int row)
        {
            double height;
            return RowHeights.TryGetValue(row, out height) ? height : DefaultRowHeight;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement sheet = doc.CreateElement("Sheet");
            sheet.SetAttribute("name", mName);
            foreach (KeyValuePair<int, double> row in RowHeights)
            {
                XmlElement e = doc.CreateElement("Row");
                e.SetAttribute("index", row.Key.ToString());
                e.SetAttribute("height", row.Value.ToString(CultureInfo.InvariantCulture));
                sheet.AppendChild(e);
            }
            foreach (KeyValuePair<long, Cell> cell in CellMap)
            {
                XmlElement e = doc.CreateElement("Cell");
                e.SetAttribute("ref", Cell.Ref((int)(cell.Key / 100000), (int)(cell.Key % 100000)));
                if (cell.Value.Value != null)
                {
                    e.SetAttribute("value", Convert.ToString(cell.Value.Value, CultureInfo.InvariantCulture));
                }
                if (cell.Value.Formula != null)
                {
                    e.SetAttribute("formula", cell.Value.Formula);
                }
                if (cell.Value.NumberFormat != null)
                {
                    e.SetAttribute("format", cell.Value.NumberFormat);
                }
                sheet.AppendChild(e);
            }
            foreach (Shape shape in ShapeList)
            {
                sheet.AppendChild(shape.ToXml(doc));
            }
            return sheet;
        }
    }

    /// <summary>A rectangle of cells, rows and columns from 1.</summary>
    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int Row, Col, LastRow, LastCol;

        internal Range(Worksheet sheet, int row, int col, int lastRow, int lastCol)
        {
            Sheet = sheet;
            Row = row;
            Col = col;
            LastRow = lastRow;
            LastCol = lastCol;
        }

        [IndexerName("_Default")]
        public object this[object rowIndex, object columnIndex]
        {
            get { return get_Item(rowIndex, columnIndex); }
        }

        public object get_Item(object rowIndex, object columnIndex)
        {
            int r = rowIndex is int ? (int)rowIndex : 1;
            int c = columnIndex is int ? (int)columnIndex : 1;
            int lastRow = rowIndex is int ? Row + r - 1 : LastRow;
            int lastCol = columnIndex is int ? Col + c - 1 : LastCol;
            return new Range(Sheet, Row + r - 1, Col + c - 1, lastRow, lastCol);
        }

        public Range get_Range(object cell1, object cell2)
        {
            Range a = (Range)cell1;
            Range b = (Range)cell2;
            return new Range(Sheet, Math.Min(a.Row, b.Row), Math.Min(a.Col, b.Col), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastCol, b.LastCol));
        }

        public Range get_Resize(object rowSize, object columnSize)
        {
            return new Range(Sheet, Row, Col, Row + (int)rowSize - 1, Col + (int)columnSize - 1);
        }

        public object Copy(object destination)
        {
            // The destination is ignored and the range only goes to the clipboard, unlike Excel,
            // which copies straight to a given destination.
            Sheet.Workbook.Application.Clipboard = new Range(Sheet, Row, Col, LastRow, LastCol);
            return true;
        }

        /// <summary>Pastes the copied cells, with their row heights, at this range's top left cell.</summary>
        public object PasteSpecial(XlPasteType paste, XlPasteSpecialOperation operation, object skipBlanks, object transpose)
        {
            // Paste type, operation, skipBlanks and transpose are ignored; Excel applies them.
            Range source = Sheet.Workbook.Application.Clipboard;
            List<KeyValuePair<long, Cell>> cells = new List<KeyValuePair<long, Cell>>(source.Sheet.CellMap);
            foreach (KeyValuePair<long, Cell> cell in cells)
            {
                int r = (int)(cell.Key / 100000), c = (int)(cell.Key % 100000);
                if (r >= source.Row && r <= source.LastRow && c >= source.Col && c <= source.LastCol)
                {
                    Cell target = Sheet.GetCell(Row + r - source.Row, Col + c - source.Col, true);
                    target.Value = cell.Value.Value;
                    target.Formula = cell.Value.Formula;
                    target.NumberFormat = cell.Value.NumberFormat;
                }
            }
            for (int r = source.Row; r <= source.LastRow; r++)
            {
                if (source.Sheet.RowHeights.ContainsKey(r))
                {
                    Sheet.RowHeights[Row + r - source.Row] = source.Sheet.RowHeights[r];
                }
            }
            return true;
        }

        public object Select()
        {
            return true;
        }

        public object Delete(object shift)
        {
            // Cells are only cleared and the shift argument is ignored; the remaining cells never
            // move up or left as they do in Excel.
            foreach (long key in new List<long>(Sheet.CellMap.Keys))
            {
                int r = (int)(key / 100000), c = (int)(key % 100000);
                if (r >= Row && r <= LastRow && c >= Col && c <= LastCol)
                {
                    Sheet.CellMap.Remove(key);
                }
            }
            return true;
        }

        public object NumberFormat
        {
            get { Cell cell = Sheet.GetCell(Row, Col, false); return cell == null ? null : cell.NumberFormat; }
            set { ForEachCell(cell => cell.NumberFormat = (string)value); }
        }

        public object Value
        {
            get { Cell cell = Sheet.GetCell(Row, Col, false); return cell == null ? null : cell.Value; }
            set { ForEachCell(cell => { cell.Value = value; cell.Formula = null; }); }
        }

        public object Formula
        {
            get { Cell cell = Sheet.GetCell(Row, Col, false); return cell == null ? null : cell.Formula ?? Convert.ToString(cell.Value); }
            set
            {
                string formula = Convert.ToString(value, CultureInfo.InvariantCulture);
                ForEachCell(cell =>
                {
                    if (formula.StartsWith("="))
                    {
                        cell.Formula = formula;
                        cell.Value = null;
                    }
                    else
                    {
                        cell.Value = formula;
                        cell.Formula = null;
                    }
                });
            }
        }

        public object RowHeight
        {
            get { return Sheet.RowHeight(Row); }
            set
            {
                // At most 100000 rows get the height, so on the whole sheet the rows past that
                // keep the default, unlike Excel.
                for (int r = Row; r <= LastRow && r < Row + 100000; r++)
                {
                    Sheet.RowHeights[r] = Convert.ToDouble(value);
                }
            }
        }

        /// <summary>
        /// The width is stored but never read: Left and Width always count 54 points per column,
        /// unlike Excel.
        /// </summary>
        public object ColumnWidth { get; set; }
        /// <summary>
        /// Font, Interior and Borders are new objects on each call, so formatting set through them
        /// is lost, unlike Excel.
        /// </summary>
        public Font Font { get { return new Font(); } }
        public Interior Interior { get { return new Interior(); } }
        public Borders Borders { get { return new Borders(); } }
        public object Left { get { return (Col - 1) * Worksheet.ColumnWidthPoints; } }
        public object Top { get { return Sheet.RowTop(Row); } }
        public object Width { get { return (LastCol - Col + 1) * Worksheet.ColumnWidthPoints; } }
        public object Height { get { return Sheet.RowTop(LastRow + 1) - Sheet.RowTop(Row); } }

        void ForEachCell(Action<Cell> set)
        {
            for (int r = Row; r <= LastRow; r++)
            {
                for (int c = Col; c <= LastCol; c++)
                {
                    set(Sheet.GetCell(r, c, true));
                }
            }
        }
    }

    public class Borders
    {
        public object LineStyle { get; set; }
        public Border this[XlBordersIndex index] { get { return new Border(); } }
    }

    public class Border
    {
        public object LineStyle { get; set; }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
        public object Pattern { get; set; }
    }

    public class Font
    {
        public object Name { get; set; }
        public object FontStyle { get; set; }
        public object Size { get; set; }
        public object Strikethrough { get; set; }
        public object Superscript { get; set; }
        public object Subscript { get; set; }
        public object OutlineFont { get; set; }
        public object Shadow { get; set; }
        public object Underline { get; set; }
        public object ColorIndex { get; set; }
        public object Bold { get; set; }
    }

    public class Shapes
    {
        readonly Worksheet mSheet;

        internal Shapes(Worksheet sheet)
        {
            mSheet = sheet;
        }

        /// <summary>A picture; its original size in points is read from the image at 96 dpi.</summary>
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            Shape shape = new Shape { Picture = Filename, Left = Left, Top = Top, Width = Width, Height = Height };
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(Application.LocalPath(Filename)))
            {
                shape.OriginalWidth = image.Width * 72f / 96f;
                shape.OriginalHeight = image.Height * 72f / 96f;
            }
            mSheet.ShapeList.Add(shape);
            return shape;
        }

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            Shape shape = new Shape { TextFrame = new TextFrame(), Left = Left, Top = Top, Width = Width, Height = Height };
            shape.TextFrame.Orientation = Orientation;
            mSheet.ShapeList.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        internal string Picture;
        internal float OriginalWidth, OriginalHeight;

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public TextFrame TextFrame { get; internal set; }
        public FillFormat Fill = new FillFormat();
        public LineFormat Line = new LineFormat();
        public MsoTriState LockAspectRatio { get; set; }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale)
        {
            // LockAspectRatio is not applied, so the width stays put, unlike Excel, which scales
            // both sides when it is on.
            Height = (RelativeToOriginalSize == MsoTriState.msoTrue ? OriginalHeight : Height) * Factor;
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, object Scale)
        {
            Width = (RelativeToOriginalSize == MsoTriState.msoTrue ? OriginalWidth : Width) * Factor;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement(Picture != null ? "Picture" : "TextBox");
            if (Picture != null)
            {
                e.SetAttribute("file", Picture);
            }
            e.SetAttribute("left", Left.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("top", Top.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("width", Width.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("height", Height.ToString(CultureInfo.InvariantCulture));
            if (TextFrame != null)
            {
                e.SetAttribute("font", Convert.ToString(TextFrame.Font.Name));
                e.SetAttribute("size", Convert.ToString(TextFrame.Font.Size, CultureInfo.InvariantCulture));
                e.InnerText = TextFrame.Text;
            }
            return e;
        }
    }

    public class TextFrame
    {
        internal string Text = "";
        internal readonly Font Font = new Font();

        public XlHAlign HorizontalAlignment { get; set; }
        public XlVAlign VerticalAlignment { get; set; }
        public MsoTextOrientation Orientation { get; set; }
        public bool AutoSize { get; set; }

        public Characters Characters(object Start, object Length)
        {
            // Start and Length are ignored and the whole text is used, unlike Excel, which gives
            // only the part asked for.
            return new Characters(this);
        }
    }

    public class Characters
    {
        readonly TextFrame mFrame;

        internal Characters(TextFrame frame)
        {
            mFrame = frame;
        }

        public string Text
        {
            get { return mFrame.Text; }
            set { mFrame.Text = value; }
        }

        public Font Font { get { return mFrame.Font; } }
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class Pictures
    {
        readonly Worksheet mSheet;

        internal Pictures(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Picture Insert(string Filename, object Converter)
        {
            Shape shape = mSheet.Shapes.AddPicture(Filename, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 0, 0, 0);
            shape.ScaleHeight(1, MsoTriState.msoTrue, null);
            shape.ScaleWidth(1, MsoTriState.msoTrue, null);
            return new Picture(shape);
        }
    }

    public class Picture
    {
        readonly Shape mShape;

        internal Picture(Shape shape)
        {
            mShape = shape;
        }

        public object Left { get { return (double)mShape.Left; } set { mShape.Left = Convert.ToSingle(value); } }
        public object Top { get { return (double)mShape.Top; } set { mShape.Top = Convert.ToSingle(value); } }
        public object Width { get { return (double)mShape.Width; } set { mShape.Width = Convert.ToSingle(value); } }
        public object Height { get { return (double)mShape.Height; } set { mShape.Height = Convert.ToSingle(value); } }
    }
}
