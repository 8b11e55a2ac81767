/*
 * Tests of ZentaTra's print data on the paths that load without WPF. The tests write and read back
 * the page index used for the preview, and write figures and a linked table into the PDF sheet
 * XML, then render it with SheetPdfWriter. They also check how linked table lines are spread over
 * pages, and that the print dialog offers "all pages" only when there is more than one page. Table
 * builds tables with one seven-column set, and Data writes sample line files with a final total
 * line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CallaRen;
using TSCreatePrintData;
using Xunit;
using ZentaTra;

namespace Tests
{
    /// <summary>ZentaTra's classes on the modes' paths that load without WPF.</summary>
    public class ZentaTraTests
    {
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zentatra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PageIndexWrittenForThePreviewIsReadPageByPage()
        {
            string folder = NewFolder();
            clsCreatePrintData create = new clsCreatePrintData();
            XmlDocument index = null;
            XmlElement root = null;
            // Both the document and its root are created through the ref arguments, and each
            // CreateLargePrintData call adds one page entry under that root.
            create.Write_XMLDocument(ref index, ref root);
            string indexPath = Path.Combine(folder, "PrintData.xml");
            create.CreateLargePrintData(index, root, indexPath, "TEM1", Path.Combine(folder, "PrintPage1.EMP"), 0, "A4-横");
            // As the assertions show, the argument 0 reads back as landscape and 1 as not.
            create.CreateLargePrintData(index, root, indexPath, "TEM3 (1/2)", Path.Combine(folder, "PrintPage2.EMP"), 1, "A4-縦");

            clsSetPrintData pages = new clsSetPrintData();
            pages.ReadPrintData(indexPath);

            Assert.Equal(2, pages.lstPrintData.Count);
            Assert.Equal("TEM3 (1/2)", pages.lstPrintData[1].m_PageName);
            Assert.Equal(Path.Combine(folder, "PrintPage2.EMP"), pages.lstPrintData[1].m_FilePath);
            Assert.True(pages.lstPrintData[0].m_Landscape);
            Assert.False(pages.lstPrintData[1].m_Landscape);
            Assert.Equal("A4-縦", pages.lstPrintData[1].m_SheetKind);
        }

        [Fact]
        public void SheetAndPdfHoldEachFigureOfAPageWithItsTable()
        {
            string folder = NewFolder();
            clsCreatePrintData create = new clsCreatePrintData();
            XmlDocument sheet = null;
            XmlElement root = null;
            // This creates a document whose root element is "sheet". The page element and its
            // landscape attribute are added by hand, as the page the figures write into.
            create.WritePDF_XMLDocument(ref sheet, ref root);
            XmlElement page = sheet.CreateElement("page");
            page.SetAttribute("landscape", "0");
            root.AppendChild(page);
            clsLine line = new clsLine { m_ZukeiType = "直線", m_ptStart = new PointF(10, 10), m_ptEnd = new PointF(100, 10), m_PenWidth = 0.5f, m_PenColor = Color.Red };
            clsRectangle rect = new clsRectangle { m_ZukeiType = "四角形", m_ptStart = new PointF(10, 20), m_ptEnd = new PointF(60, 40), m_FillFlag = true, m_FillColor = Color.Blue };
            clsArryChar text = new clsArryChar { m_ZukeiType = "任意文字", m_ptStart = new PointF(10, 50), m_ptEnd = new PointF(100, 60), m_SelectChar = "御見積書", m_FontKind = "DejaVu Sans", m_FontSize = 5 };
            clsEllipse ellipse = new clsEllipse { m_ZukeiType = "楕円", m_ptStart = new PointF(120, 10), m_ptEnd = new PointF(160, 30) };
            // The table is 72 high, from y 70 to 142: an 8-high title row plus 8 rows of 8. Its
            // seven columns total 170, matching its width from x 10 to 180.
            clsTable kouji = Table("工事内訳", 8);
            kouji.m_ptStart = new PointF(10, 70);
            kouji.m_ptEnd = new PointF(180, 142);
            kouji.m_TableDic[0].m_TitleRowheight = 8;
            kouji.m_TableDic[0].m_Rowheight = 8;
            create.lstFigure = new List<clsFigure> { kouji };
            // The sample KoujiUtiwake.xml is read straight into the cells of the table's first
            // set.
            create.ReadKoujiUtiwakeRendoData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PrintData", "KoujiUtiwake.xml"), kouji, folder, folder, 0, ref kouji.m_TableDic[0].lstCell);
            // The 1×1 bitmap exists only to supply a Graphics object for WritePDF_XML.
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (clsFigure figure in new clsFigure[] { line, rect, text, ellipse, kouji })
                {
                    // Each figure writes itself into the page in this order: line, rectangle,
                    // text, ellipse, table.
                    figure.WritePDF_XML(figure, sheet, root, page, figure.m_ZukeiType, 0, "", "", "", g, "", true);
                }
            }

            Assert.Equal("sheet", sheet.DocumentElement.Name);
            XmlElement[] items = page.SelectNodes("item").Cast<XmlElement>().ToArray();
            // The ellipse is written with type "circle".
            Assert.Equal(new[] { "line", "rect", "text", "circle" }, items.Take(4).Select(i => i.GetAttribute("type")).ToArray());
            Assert.Equal("100", items[0]["position"].GetAttribute("ex"));
            Assert.Equal("1", items[1]["backcolor"].GetAttribute("fill"));
            Assert.Equal("御見積書", items[2]["data"].InnerText);
            // The table: its rules (under the title, between its 8 rows and its 7 columns) and its cells by row.
            Assert.Equal(1 + 7 + 6, items.Skip(4).Count(i => i.GetAttribute("type") == "line"));
            // Rows start below the title at y 78 and are 8 high, so sy 78 gives row 1 and sy 102
            // gives row 4. Cells whose text starts with a digit, such as amounts, are left out.
            Assert.Equal(new[] { "1:仮設工事", "1:式", "2:基礎工事", "2:式", "4:合計" }, items.Skip(4).Where(i => i["data"] != null && !char.IsDigit(i["data"].InnerText[0]))
                .Select(i => ((int)(float.Parse(i["position"].GetAttribute("sy")) - 78) / 8 + 1) + ":" + i["data"].InnerText).ToArray());

            string sheetPath = Path.Combine(folder, "PDFData.xml");
            string pdfPath = Path.Combine(folder, "page.pdf");
            sheet.Save(sheetPath);
            // The saved sheet XML is rendered to the PDF; the sheet's single page becomes the
            // PDF's only page.
            SheetPdf.SheetPdfWriter.Write(sheetPath, pdfPath);
            PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(pdfPath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            // In the decoded content stream, lines ending in " l" are line-to operators and lines
            // ending in "Tj" draw text. The stream is passed as the assertion message to help when
            // a count fails.
            string content = System.Text.Encoding.ASCII.GetString(pdf.Pages[0].Contents.CreateSingleContent().Stream.UnfilteredValue);
            Assert.True(content.Split('\n').Count(l => l.EndsWith(" l")) >= 11, content);
            Assert.True(content.Split('\n').Count(l => l.EndsWith("Tj")) >= 6, content);
        }

        static clsTable Table(string type, int rows)
        {
            clsTable table = new clsTable { m_ZukeiType = "表", m_TableType = type };
            // One set, under key 0, with the given row count and seven column widths totalling
            // 170.
            table.m_TableDic.Add(0, new clsTableSet { m_RowCount = rows, m_ColumnCount = 7, m_ColumnWidth = new float[] { 10, 40, 40, 15, 10, 25, 30 } });
            return table;
        }

        /// <summary>Estimate data with the lines 明細1..明細n in order, then one total line.</summary>
        static string Data(string folder, string root, string line, string name, int lines, int totalAttr)
        {
            // For lines = 7 this writes 8 elements: 明細1 to 明細7 with attr 0, then 合計 with
            // totalAttr.
            StringBuilder xml = new StringBuilder("<" + root + ">");
            for (int i = 1; i <= lines + 1; i++)
            {
                xml.AppendFormat("<{0} attr=\"{1}\"><{2}>{3}</{2}></{0}>", line, i > lines ? totalAttr : 0, name, i > lines ? "合計" : "明細" + i);
            }
            string path = Path.Combine(folder, root + ".xml");
            File.WriteAllText(path, xml.Append("</" + root + ">").ToString());
            return path;
        }

        static string[] Texts(List<clsTableDataCell> cells)
        {
            // Cells are sorted by row and shown as "row:value", so the pages compare as plain
            // string arrays.
            return cells.OrderBy(c => c.m_Row).Select(c => c.m_Row + ":" + c.m_Value).ToArray();
        }

        [Fact]
        public void TableLinesPastItsRowsGoOnTheNextPageWithTheTotalsLast()
        {
            string folder = NewFolder();
            clsCreatePrintData create = new clsCreatePrintData();
            clsTable kouji = Table("工事内訳", 5);
            create.lstFigure = new List<clsFigure> { kouji };
            create.ReadKoujiUtiwakeRendoData(Data(folder, "KoujiUtiwake", "KwData", "KwName", 7, 15), kouji, folder, folder, 0, ref create.lstTableData);

            Assert.Equal(new[] { "1:明細1", "2:明細2", "3:明細3", "4:明細4", "5:明細5" }, Texts(clsPageCells.CellsOfPage(create.lstTableData, 11, 0, 2)));
            Assert.Equal(new[] { "1:明細6", "2:明細7", "5:合計" }, Texts(clsPageCells.CellsOfPage(create.lstTableData, 11, 1, 2)));
        }

        [Fact]
        public void DetailPagesCarryOnAfterTheRowsOfCoverTwo()
        {
            string folder = NewFolder();
            CallaRenTests.WriteLayout(Path.Combine(folder, "TEM2_REPORT.EMP"), new clsFigure[] { Table("発注明細", 2) });
            clsCreatePrintData create = new clsCreatePrintData();
            clsTable hacyu = Table("発注明細", 10);
            create.lstFigure = new List<clsFigure> { hacyu };
            create.ReadHaccyuMeisaiRendoData(Data(folder, "Hacyu", "UtData", "UtName", 4, 8), hacyu, folder, false, 0, 10);

            Assert.Equal(new[] { "1:明細3", "2:明細4", "6:合計" }, Texts(clsPageCells.CellsOfPage(create.lstTableData, 8, 0, 1)));
        }

        [Fact]
        public void PrintCheckOffersAllPagesOnlyForSeveralPages()
        {
            using (frmPrintCheck one = new frmPrintCheck(1))
            using (frmPrintCheck three = new frmPrintCheck(3))
            {
                // With a single page the "all pages" button is disabled; with three pages it is
                // enabled.
                Assert.False(one.Controls.Find("btnAllPage", true)[0].Enabled);
                Assert.True(three.Controls.Find("btnAllPage", true)[0].Enabled);
            }
        }
    }
}
