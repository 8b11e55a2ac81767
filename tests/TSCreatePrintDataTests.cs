/*
 * Exercises clsCreatePrintData from reading preview options and layouts, through turning XML data
 * into table cells, to writing a page file plus an index that is read back, with fixtures taken
 * from data\PrintData next to the test assembly. A shared app-data folder holding
 * Master\PrintMaster.ini is created once, when the class's static fields initialise, and its path
 * is written to the test registry under the estimating app code. Each test that writes files gets
 * its own fresh temporary folder, so no output is shared. Tables come from one helper that gives
 * each a single 30-row, 7-column set under key 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using CallaRen;
using SelvoTro;
using TSCreatePrintData;
using Xunit;

namespace Tests
{
    public class TSCreatePrintDataTests
    {
        /// <summary>
        /// Resolved against the AppDomain base directory, so the fixture files must be copied into
        /// the build output beside the test assembly.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PrintData");
        /// <summary>The estimating program's data folder (app code 10), with its Master\PrintMaster.ini.</summary>
        static readonly string AppData = SeedAppData();

        /// <summary>
        /// Runs once, through the static initializer of AppData. Its ini sets ページ番号=2 under 内訳明細設定,
        /// and the page-number assertion on the 内訳明細 table depends on that value.
        /// </summary>
        static string SeedAppData()
        {
            // A GUID in the folder name keeps parallel or repeated runs from writing into the same
            // app-data folder.
            string appData = Path.Combine(Path.GetTempPath(), "appdata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(appData, "Master"));
            File.WriteAllText(Path.Combine(appData, "Master", "PrintMaster.ini"),
                "[印刷設定]\n単価印刷=1\n[内訳明細設定]\n備考印刷=1\nページ切替え=1\nページ番号=2\n");
            // Calling SeedFiles first runs TestRegistry's static constructor, so
            // MONO_REGISTRY_PATH is set before this registry write. The install directory is a
            // fixed path that is never created here.
            TestRegistry.SeedFiles((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM, "/opt/eigyou", appData);
            return appData;
        }

        /// <summary>
        /// Each call returns a new uniquely named folder that already has a Temp subfolder, where
        /// the layout test puts LayoutData.ini.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tscreate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Temp"));
            return dir;
        }

        /// <summary>
        /// The set is stored under key 0, which later tests read back as m_TableDic[0]. Its seven
        /// widths add up to 170.
        /// </summary>
        static clsTable Table(string type)
        {
            clsTable table = new clsTable();
            table.m_ZukeiType = "表";
            table.m_TableType = type;
            clsTableSet set = new clsTableSet();
            set.m_RowCount = 30;
            set.m_ColumnCount = 7;
            set.m_ColumnWidth = new float[] { 10, 40, 40, 15, 10, 25, 30 };
            table.m_TableDic.Add(0, set);
            return table;
        }

        /// <summary>
        /// Returns the value of the first cell in sequence order whose row and column both match,
        /// or null when there is no such cell.
        /// </summary>
        static string CellText(IEnumerable<clsTableDataCell> cells, int row, int col)
        {
            clsTableDataCell cell = cells.FirstOrDefault(c => c.m_Row == row && c.m_Col == col);
            return cell == null ? null : cell.m_Value;
        }

        [Fact]
        public void PreviewOptionsSetThePrintFlags()
        {
            clsCreatePrintData create = new clsCreatePrintData();
            // The fixture must turn on the cover, construction breakdown and area table flags and
            // leave the others off.
            create.ReadPreviewDisp(Path.Combine(Data, "PreviewDisp.xml"));
            Assert.True(create.m_PrintHyoshi1);
            Assert.True(create.m_PrintKoujiUtiwake);
            Assert.False(create.m_PrintUtiwakeMeisai);
            Assert.True(create.m_MensekiTable);
            Assert.False(create.m_TokkiTable);
            Assert.False(create.m_HCDispSum);
        }

        [Fact]
        public void ConvertedLayoutIsLoadedWithLinkedItemsFilledIn()
        {
            string product = NewFolder();
            // LayoutData.ini goes under Temp because the linked item 工事名称 is checked against the
            // value from that file below.
            File.Copy(Path.Combine(Data, "LayoutData.ini"), Path.Combine(product, "Temp", "LayoutData.ini"));
            string layout = Path.Combine(product, "TEM2_REPORT.EMP");
            File.Copy(Path.Combine(Data, "TEM2_REPORT_VB.csv.EMP"), layout);
            Directory.CreateDirectory(Path.Combine(product, "Runtime"));
            File.Copy(Path.Combine(Data, "TableData.dat"), Path.Combine(product, "Runtime", "TableData.dat"));
            clsLayoutConvert convert = new clsLayoutConvert();
            // The VB-format layout is converted and saved back to the same path before
            // ReadLayoutData opens it, so the read sees the converted file.
            convert.LayoutConvert_VB(layout, AppData, product, 0);
            convert.SaveData(layout);

            clsCreatePrintData create = new clsCreatePrintData();
            create.ReadLayoutData(layout, product, Path.Combine(Data, "Teian.xml"), 0);

            // Figures must come out in file order. Both free-text items sit at indexes 2 and 3,
            // which the next two assertions tell apart.
            Assert.Equal(new[] { "直線", "四角形", "任意文字", "任意文字", "表", "画像" }, create.lstFigure.Select(f => f.m_ZukeiType).ToArray());
            Assert.Equal("御見積書", create.lstFigure[2].m_SelectChar);
            // The linked item 工事名称 takes its value from Temp\LayoutData.ini.
            Assert.Equal("テスト邸新築工事", create.lstFigure[3].m_SelectChar);
            Assert.Equal(3, create.lstFigure[4].m_TableDic.Count);
        }

        [Fact]
        public void MalformedLayoutShowsItsErrorAndGivesNoTable()
        {
            string folder = NewFolder();
            string layout = Path.Combine(folder, "TEM2_REPORT.EMP");
            // The XML is cut off with unclosed elements, so every read of this layout fails to
            // parse.
            File.WriteAllText(layout, "<Report><ZukeiItem Type=\"表\">");
            clsCreatePrintData create = new clsCreatePrintData();
            // Starts as null. Assert.Empty throws on null, so the read must hand back an empty
            // list rather than leave the reference unset.
            List<clsFigure> cover = null;
            // ModalBoxes captures the message texts instead of showing them. Five calls are made
            // inside, and exactly five texts are expected.
            using (ModalBoxes boxes = new ModalBoxes())
            {
                // All three count methods must return 0 for the broken layout rather than throw.
                Assert.Equal(0, create.GetUtiwakeTableCnt(folder, folder, 0));
                Assert.Equal(0, create.GetHacyuTableCnt(folder, folder, 0));
                Assert.Equal(0, create.GetKoujiTableRowCnt(folder, folder, 0));
                create.ReadLayoutData(layout, folder, "", 0);
                create.ReadHyousi2LayoutData(layout, folder, "", 0, ref cover);
                Assert.Empty(create.lstFigure);
                Assert.Empty(cover);
                Assert.Equal(5, boxes.Texts.Count);
            }
        }

        [Fact]
        public void EachTableKindTurnsItsDataIntoCells()
        {
            string folder = NewFolder();
            clsCreatePrintData create = new clsCreatePrintData();

            create.ReadMensekihyouRendoData(Path.Combine(Data, "Menseki.xml"));
            Assert.Contains(create.lstTableData, c => c.m_Value == "1階床面積");
            Assert.Contains(create.lstTableData, c => c.m_Value == "120.00");

            create.ReadToltukijikouRendoData(Path.Combine(Data, "Tokki.xml"));
            Assert.Contains(create.lstTableData, c => c.m_Value == "支払条件");
            Assert.Contains(create.lstTableData, c => c.m_Value == "契約時30%");

            clsTable kouji = Table("工事内訳");
            // Each table kind is made the only figure before its read, so the read sees only that
            // table.
            create.lstFigure = new List<clsFigure> { kouji };
            List<clsTableDataCell> cells = new List<clsTableDataCell>();
            create.ReadKoujiUtiwakeRendoData(Path.Combine(Data, "KoujiUtiwake.xml"), kouji, folder, folder, 0, ref cells);
            Assert.Contains(cells, c => c.m_Value == "基礎工事");
            Assert.Contains(cells, c => c.m_Value == "970,000");

            clsTable utiwake = Table("内訳明細");
            create.lstFigure = new List<clsFigure> { utiwake };
            cells = new List<clsTableDataCell>();
            create.ReadUtiwakeMeisaiRendoData(Path.Combine(Data, "Utiwake.xml"), utiwake, folder, 0, ref cells);
            Assert.Contains(cells, c => c.m_Value == "足場");
            Assert.Contains(cells, c => c.m_Value == "90,000");
            // PrintMaster.ini's ページ番号=2 sets the page number with the total.
            Assert.Equal(clsFigure.PAGENUM.centerpagenumandallnum, utiwake.m_SetPageNumDisp);

            clsTable hacyu = Table("発注明細");
            create.lstFigure = new List<clsFigure> { hacyu };
            cells = new List<clsTableDataCell>();
            create.ReadHaccyuMeisaiRendoData(Path.Combine(Data, "Hacyu.xml"), hacyu, folder, 2, ref cells, 0);
            Assert.Contains(cells, c => c.m_Value == "枠組");
            Assert.Contains(cells, c => c.m_Value == "90,000");

            clsTable jikkou = Table("実行予算書");
            create.lstFigure = new List<clsFigure> { jikkou };
            create.ReadJiltukoyosanRendoData(Path.Combine(Data, "Jikkou.xml"), jikkou);
            Assert.Contains(create.lstTableData, c => c.m_Value == "仮設工事");
            Assert.Equal("テスト邸新築工事", create.m_JKKoujimeisyou);
            Assert.Equal("2024/01/31", create.m_JKSyuturyokubi);

            clsTable teian = Table("提案資料");
            create.lstFigure = new List<clsFigure> { teian };
            create.ReadGTateguRendoData(Path.Combine(Data, "Teian.xml"), teian, false);
            Assert.Contains(create.lstTeianData, t => t.m_NinniTitle == "外観" && t.m_NinniImage == "img1.bmp");
            // The numbers attached to the 外観 entry must keep the order 1 then 2.
            Assert.Equal(new[] { "1", "2" }, create.lstTeianData.Find(t => t.m_NinniTitle == "外観").lstNum.ConvertAll(n => n.m_Num).ToArray());
        }

        /// <summary>
        /// Reading the same file twice must leave the same special-row count, so the count is reset
        /// for each report and does not build up.
        /// </summary>
        [Fact]
        public void BudgetSummaryRowsAreCountedAfreshForEachReport()
        {
            clsCreatePrintData create = new clsCreatePrintData();
            clsTable jikkou = Table("実行予算書");
            create.lstFigure = new List<clsFigure> { jikkou };
            create.ReadJiltukoyosanRendoData(Path.Combine(Data, "Jikkou.xml"), jikkou);
            int first = create.m_SpecialRowCount;
            create.ReadJiltukoyosanRendoData(Path.Combine(Data, "Jikkou.xml"), jikkou);
            Assert.Equal(first, create.m_SpecialRowCount);
        }

        [Fact]
        public void OrderDetailTableGetsItsPageNumbersWhenCoverTwoTakesRows()
        {
            string folder = NewFolder();
            clsTable cover = Table("発注明細");
            cover.m_ZukeiType = "表";
            cover.m_TableDic[0].m_ColumnWidth = new float[] { 10, 40, 40, 15, 10, 25, 30 };
            // Writes a layout whose only figure is an order-detail table into the folder that the
            // order-detail read is given.
            CallaRenTests.WriteLayout(Path.Combine(folder, "TEM2_REPORT.EMP"), new clsFigure[] { cover });
            clsCreatePrintData create = new clsCreatePrintData();
            clsTable hacyu = Table("発注明細");
            create.lstFigure = new List<clsFigure> { hacyu };

            // The last argument, 30, matches the 30 rows of the table built by Table.
            create.ReadHaccyuMeisaiRendoData(Path.Combine(Data, "Hacyu.xml"), hacyu, folder, false, 0, 30);

            Assert.Equal(clsFigure.PAGENUM.centerpagenumandallnum, hacyu.m_SetPageNumDisp);
        }

        /// <summary>
        /// Round trip: cells are filled, the page is written, an index entry is added, and then
        /// both files are read back.
        /// </summary>
        [Fact]
        public void PageAndIndexAreWrittenAndReadBack()
        {
            string folder = NewFolder();
            clsCreatePrintData create = new clsCreatePrintData();
            clsTable kouji = Table("工事内訳");
            clsLine line = new clsLine();
            line.m_ZukeiType = "直線";
            line.m_ptStart = new PointF(10, 10);
            line.m_ptEnd = new PointF(100, 10);
            create.lstFigure = new List<clsFigure> { line, kouji };
            List<clsTableDataCell> cells = new List<clsTableDataCell>();
            create.ReadKoujiUtiwakeRendoData(Path.Combine(Data, "KoujiUtiwake.xml"), kouji, folder, folder, 0, ref cells);
            // The cells are attached to the set for the current table mode before the page is
            // written, so the written table contains them.
            kouji.m_TableDic[kouji.m_CurrentTableMode].lstCell = cells;

            string page = Path.Combine(folder, "Page1.xml");
            create.CreatePrintData(page);
            XmlDocument index = new XmlDocument();
            XmlElement root = null;
            // Both start as null and are filled in through ref before CreateLargePrintData uses
            // them.
            create.Write_XMLDocument(ref index, ref root);
            string indexPath = Path.Combine(folder, "PrintData.xml");
            // Adds a page entry with its name, file path and sheet kind to the index, then saves
            // it to indexPath.
            create.CreateLargePrintData(index, root, indexPath, "工事内訳", page, 0, "A4-横");

            clsReportData report = new clsReportData();
            report.ReadLayout(page);
            // Figures must come back in the order they were added, line before table.
            Assert.Equal(new[] { "直線", "表" }, report.lstFigure.Select(f => f.m_ZukeiType).ToArray());
            Assert.Contains(report.lstFigure[1].m_TableDic[0].lstCell, c => c.m_Value == "基礎工事");
            XmlDocument saved = new XmlDocument();
            saved.Load(indexPath);
            // The index must have the layout /PrintData/PrintPage, with PageName as an attribute
            // and FilePath and SheetKind as child elements.
            Assert.Equal("工事内訳", ((XmlElement)saved.SelectSingleNode("/PrintData/PrintPage")).GetAttribute("PageName"));
            Assert.Equal(page, saved.SelectSingleNode("/PrintData/PrintPage/FilePath").InnerText);
            Assert.Equal("A4-横", saved.SelectSingleNode("/PrintData/PrintPage/SheetKind").InnerText);
        }
    }
}
