/*
 * Tests for converting old layouts in SelvoTro. NewLayoutFolder builds a temporary tree with a
 * layout folder and a program folder, and copies the old layout, its INI, an image and
 * TableData.dat into them. The conversion test then checks that the file changes from version "VB"
 * to "1.0", and reads the result back through clsReportData from CallaRen. A second test converts
 * a custom colour file to an XML list and runs the conversion again on the result.
 */
using System;
using System.IO;
using System.Xml;
using CallaRen;
using SelvoTro;
using Xunit;

namespace Tests
{
    public class SelvoTroTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PrintData");

        /// <summary>A layout folder and a program folder (with Runtime\TableData.dat), as TEMCONV finds them.</summary>
        static string NewLayoutFolder(out string appDir)
        {
            // Every test gets a root folder of its own, holding Layout/Mitumorisyo/FORM_1 and
            // Program/Runtime.
            string root = Path.Combine(Path.GetTempPath(), "selvotro-" + Guid.NewGuid().ToString("N"));
            string layout = Path.Combine(root, "Layout", "Mitumorisyo", "FORM_1");
            appDir = Path.Combine(root, "Program");
            Directory.CreateDirectory(layout);
            Directory.CreateDirectory(Path.Combine(appDir, "Runtime"));
            File.Copy(Path.Combine(Data, "TableData.dat"), Path.Combine(appDir, "Runtime", "TableData.dat"));
            File.Copy(Path.Combine(Data, "LAYOUTSETTING.INI"), Path.Combine(layout, "LAYOUTSETTING.INI"));
            File.Copy(Path.Combine(Data, "IMAGE000001.img"), Path.Combine(layout, "IMAGE000001.img"));
            // The sample is copied under the name TEM2_REPORT.EMP. The page output check at the
            // end depends on reading TEM2's entry in the INI.
            File.Copy(Path.Combine(Data, "TEM2_REPORT_VB.csv.EMP"), Path.Combine(layout, "TEM2_REPORT.EMP"));
            return layout;
        }

        [Fact]
        public void OldLayoutIsConvertedToAnXmlLayoutThatReadsBack()
        {
            string appDir;
            string layout = NewLayoutFolder(out appDir);
            string emp = Path.Combine(layout, "TEM2_REPORT.EMP");
            clsLayoutConvert convert = new clsLayoutConvert();
            Assert.Equal("VB", convert.IsLayoutVersion(emp));

            // The second argument is the parent of the program folder, which is the temporary
            // root.
            Assert.True(convert.LayoutConvert_VB(emp, Path.GetDirectoryName(appDir), appDir, 0));
            // SaveData writes the converted layout back over the same path, which is why the
            // version check below sees "1.0".
            convert.SaveData(emp);

            Assert.Equal("1.0", convert.IsLayoutVersion(emp));
            clsReportData report = new clsReportData();
            report.ReadLayout(emp);
            // Six figures come back in this order: line, rectangle, free text, linked item, table
            // and image.
            Assert.Equal(new[] { "直線", "四角形", "任意文字", "連動項目", "表", "画像" }, report.lstFigure.ConvertAll(f => f.m_ZukeiType).ToArray());
            Assert.Equal(new System.Drawing.PointF(10, 10), report.lstFigure[0].m_ptStart);
            Assert.Equal(new System.Drawing.PointF(200, 10), report.lstFigure[0].m_ptEnd);
            Assert.Equal("御見積書", report.lstFigure[2].m_SelectChar);
            Assert.Equal(FONTSTYLEMODE.bold, report.lstFigure[2].m_FontStyle);
            // The .img file beside the layout is converted to a .bmp, and the image figure now
            // refers to it.
            Assert.Equal("IMAGE000001.bmp", report.lstFigure[5].m_FileName);
            Assert.True(File.Exists(Path.Combine(layout, "IMAGE000001.bmp")));
            Assert.Equal("工事内訳", report.lstFigure[4].m_TableType);
            // The table has three entries, and the first has seven columns.
            Assert.Equal(3, report.lstFigure[4].m_TableDic.Count);
            Assert.Equal(7, report.lstFigure[4].m_TableDic[0].m_ColumnCount);
            // The page output flag is TEM2's value in LAYOUTSETTING.INI.
            XmlDocument doc = new XmlDocument();
            doc.Load(emp);
            Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("/Report/ページ出力設定")).GetAttribute("ページ出力"));
        }

        [Fact]
        public void NewLayoutIsNotTakenForAnOldOne()
        {
            string path = Path.Combine(Path.GetTempPath(), "selvotro-" + Guid.NewGuid().ToString("N") + ".EMP");
            // A layout with no figures, written in the new format, is recognised as "1.0" straight
            // away.
            CallaRenTests.WriteLayout(path, new clsFigure[0]);
            Assert.Equal("1.0", new clsLayoutConvert().IsLayoutVersion(path));
        }

        [Fact]
        public void CustomColoursBecomeAnXmlList()
        {
            string appDir;
            string layout = NewLayoutFolder(out appDir);
            string old = Path.Combine(layout, "CustomColor.dat");
            File.Copy(Path.Combine(Data, "CustomColor.dat"), old);

            // The same path is passed as source and destination, so the converted list replaces
            // the old file.
            new clsLayoutConvert().LayoutConvert_VB_CustomColor(old, old, layout, 0);

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(layout, "CustomColor.dat"));
            Assert.Equal("1.0", doc.DocumentElement.GetAttribute("Ver"));
            XmlNodeList colours = doc.SelectNodes("/ArrayOfInt/int");
            // The three colours are kept as ints, in their original order.
            Assert.Equal(new[] { "255", "65280", "16777215" }, new[] { colours[0].InnerText, colours[1].InnerText, colours[2].InnerText });

            // A later run meets the converted file, which has no colour section, and leaves it as it is.
            new clsLayoutConvert().LayoutConvert_VB_CustomColor(old, old, layout, 0);
            doc.Load(Path.Combine(layout, "CustomColor.dat"));
            // The second run must leave the three entries as they were.
            Assert.Equal(3, doc.SelectNodes("/ArrayOfInt/int").Count);
        }
    }
}
