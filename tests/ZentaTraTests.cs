using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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
            create.Write_XMLDocument(ref index, ref root);
            string indexPath = Path.Combine(folder, "PrintData.xml");
            create.CreateLargePrintData(index, root, indexPath, "TEM1", Path.Combine(folder, "PrintPage1.EMP"), 0, "A4-横");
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
        public void SheetForThePdfHoldsEachFigureOfAPage()
        {
            clsCreatePrintData create = new clsCreatePrintData();
            XmlDocument sheet = null;
            XmlElement root = null;
            create.WritePDF_XMLDocument(ref sheet, ref root);
            XmlElement page = sheet.CreateElement("page");
            root.AppendChild(page);
            clsLine line = new clsLine { m_ZukeiType = "直線", m_ptStart = new PointF(10, 10), m_ptEnd = new PointF(100, 10), m_PenWidth = 0.5f, m_PenColor = Color.Red };
            clsRectangle rect = new clsRectangle { m_ZukeiType = "四角形", m_ptStart = new PointF(10, 20), m_ptEnd = new PointF(60, 40), m_FillFlag = true, m_FillColor = Color.Blue };
            clsArryChar text = new clsArryChar { m_ZukeiType = "任意文字", m_ptStart = new PointF(10, 50), m_ptEnd = new PointF(100, 60), m_SelectChar = "御見積書", m_FontKind = "DejaVu Sans", m_FontSize = 5 };
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (clsFigure figure in new clsFigure[] { line, rect, text })
                {
                    figure.WritePDF_XML(figure, sheet, root, page, figure.m_ZukeiType, 0, "", "", "", g, "", true);
                }
            }

            Assert.Equal("sheet", sheet.DocumentElement.Name);
            XmlNodeList items = page.SelectNodes("item");
            Assert.Equal(new[] { "line", "rect", "text" }, new[] { ((XmlElement)items[0]).GetAttribute("type"), ((XmlElement)items[1]).GetAttribute("type"), ((XmlElement)items[2]).GetAttribute("type") });
            Assert.Equal("100", ((XmlElement)items[0]["position"]).GetAttribute("ex"));
            Assert.Equal("1", ((XmlElement)items[1]["backcolor"]).GetAttribute("fill"));
            Assert.Equal("御見積書", items[2]["data"].InnerText);
        }

        [Fact]
        public void PrintCheckOffersAllPagesOnlyForSeveralPages()
        {
            using (frmPrintCheck one = new frmPrintCheck(1))
            using (frmPrintCheck three = new frmPrintCheck(3))
            {
                Assert.False(one.Controls.Find("btnAllPage", true)[0].Enabled);
                Assert.True(three.Controls.Find("btnAllPage", true)[0].Enabled);
            }
        }
    }
}
