using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using CallaRen;

namespace ZentaTra
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The layout pages of a form, in print order, each with its page-output flag in LAYOUTSETTING.INI.
        /// </summary>
        private static readonly string[] LAYOUT_PAGES = { "TEM1", "TEM2", "TEM3", "TEM4", "TEM5", "TEM6", "TEM7", "TEM8", "TEM9", "HCS1" };

        /// <summary>
        /// 印刷データ作成: 出力するレイアウトの各ページに見積データを流し込み、表の行をページに分けて
        /// ページごとのレイアウト(Temp\PrintPageN.EMP)とページ一覧(Temp\PrintData.xml)を書き、プレビューと印刷に渡す。
        /// 見積データは Temp の PreviewDisp.xml, KoujiUtiwake.xml, Utiwake.xml, Hacyu.xml, Jikkou.xml, Menseki.xml,
        /// Tokki.xml, Teian.xml と LayoutData.ini。
        /// </summary>
        public void CreatePrintData(string ProductFolder, string LayoutDataFolder, string Hacyusaki, int FormSize)
        {
            m_FormSize = FormSize;
            m_strHacyusaki = Hacyusaki;
            m_TempFolderPath = ProductFolder + "\\Temp";
            m_LayoutDataFolderPath = LayoutDataFolder;

            List<string> lstPageName = new List<string>();
            string strPrintData = CreatePages(ProductFolder, LayoutDataFolder, FormSize, lstPageName);

            cSetPrintData.ReadPrintData(strPrintData);
            // The page count comes from the index just read, not from lstPageName.
            m_PageCount = cSetPrintData.lstPrintData.Count;
            m_uc.SetmainWin = this;
            m_uc.SetPrintData = cSetPrintData;
            m_uc.SetPageCount = m_PageCount;
            // FormSize 0 is landscape, as in LAYOUTSETTING.INI.
            m_uc.SetLanscape(FormSize == 0);
            cmbSelPage.Items.Clear();
            foreach (string strName in lstPageName)
            {
                cmbSelPage.Items.Add(strName);
            }
            // An empty page list leaves no selection.
            if (cmbSelPage.Items.Count > 0)
            {
                cmbSelPage.SelectedIndex = 0;
            }
            // The host is laid out, and gets its first size change, only once the pages are ready.
            windowsFormsHost1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// PDF作成: 印刷と同じページを作り、シート XML(Temp\PDFData.xml)に書いて PDF にする。open が 0 でなければ開く。
        /// </summary>
        public void CreatePDFData(string ProductFolder, string OutPath, string LayoutDataFolder, string Hacyusaki, int OpenPDF,
                                  string ProgramFolder, int FormKind)
        {
            m_ProductFolder = ProductFolder;
            m_ProgramFolder = ProgramFolder;
            m_LayoutDataFolder = LayoutDataFolder;
            m_FormKind = FormKind;
            m_strHacyusaki = Hacyusaki;
            m_TempFolderPath = ProductFolder + "\\Temp";
            // The PDF path reads its orientation from LAYOUTSETTING.INI instead of taking it as a
            // parameter.
            int intFormSize = ReadLayoutSize(LayoutDataFolder);
            m_FormSize = intFormSize;

            List<string> lstPageName = new List<string>();
            string strPrintData = CreatePages(ProductFolder, LayoutDataFolder, intFormSize, lstPageName);
            cSetPrintData.ReadPrintData(strPrintData);

            XmlDocument xmlSheet = null;
            XmlElement elemSheet = null;
            cCreatePrintdata.WritePDF_XMLDocument(ref xmlSheet, ref elemSheet);
            // Gives WritePDF_XML a Graphics object not tied to any window. One object is shared by
            // every figure on every page and disposed after the loop.
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                for (int i = 0; i < cSetPrintData.lstPrintData.Count; i++)
                {
                    PageName_elem = xmlSheet.CreateElement("page");
                    PageName_elem.SetAttribute("name", cSetPrintData.lstPrintData[i].m_PageName);
                    // This holds the SIZE value itself, so "0" here means landscape and "1"
                    // portrait.
                    PageName_elem.SetAttribute("landscape", intFormSize.ToString());
                    elemSheet.AppendChild(PageName_elem);
                    clsReportData report = new clsReportData();
                    report.ReadLayout(cSetPrintData.lstPrintData[i].m_FilePath);
                    foreach (clsFigure figure in report.lstFigure)
                    {
                        figure.WritePDF_XML(figure, xmlSheet, elemSheet, PageName_elem, figure.m_ZukeiType, intFormSize, LayoutDataFolder,
                                            ProductFolder + "\\Report", ProgramFolder, g, ProductFolder, m_ColorDisp);
                    }
                }
            }
            string strSheet = m_TempFolderPath + "\\PDFData.xml";
            xmlSheet.Save(strSheet);
            SheetPdf.SheetPdfWriter.Write(strSheet, OutPath);
            if (OpenPDF != 0)
            {
                System.Diagnostics.Process.Start(OutPath);
            }
        }

        /// <summary>表紙2 のページか(TEM2, TEM6, TEM8)。</summary>
        private static bool IsCover2Page(string strObj)
        {
            return strObj == "TEM2" || strObj == "TEM6" || strObj == "TEM8";
        }

        /// <summary>LAYOUTSETTING.INI の SIZE: 0 横、1 縦。</summary>
        private int ReadLayoutSize(string LayoutDataFolder)
        {
            StringBuilder sbRet = new StringBuilder(1024);
            GetPrivateProfileString("SETTINGS", "SIZE", "0", sbRet, (uint)sbRet.Capacity, LayoutDataFolder + "\\LAYOUTSETTING.INI");
            int intSize = 0;
            // A value that does not parse leaves 0, which means landscape.
            int.TryParse(sbRet.ToString(), out intSize);
            return intSize;
        }

        /// <summary>
        /// 出力するページを作り、ページ一覧のファイル名を返す。lstPageName にページ名を入れる。
        /// </summary>
        private string CreatePages(string ProductFolder, string LayoutDataFolder, int FormSize, List<string> lstPageName)
        {
            string strTemp = ProductFolder + "\\Temp";
            string strPreview = strTemp + "\\PreviewDisp.xml";
            bool blnPreviewDisp = File.Exists(strPreview);
            if (blnPreviewDisp)
            {
                cCreatePrintdata.ReadPreviewDisp(strPreview);
            }
            string strSheetKind = (FormSize == 0) ? "A4-横" : "A4-縦";
            string strPrintData = strTemp + "\\PrintData.xml";
            XmlDocument xmlIndex = null;
            XmlElement elemIndex = null;
            cCreatePrintdata.Write_XMLDocument(ref xmlIndex, ref elemIndex);
            // Saved before any page is added, so the index file exists even when no page is
            // output.
            xmlIndex.Save(strPrintData);

            int intPageNo = 0;
            foreach (string strObj in LAYOUT_PAGES)
            {
                string strLayout = LayoutDataFolder + "\\" + strObj + "_REPORT.EMP";
                StringBuilder sbObj = new StringBuilder(1024);
                GetPrivateProfileString("SETTINGS", strObj + "OBJ", "1", sbObj, (uint)sbObj.Capacity, LayoutDataFolder + "\\LAYOUTSETTING.INI");
                // The OBJ flag defaults to "1", so a missing key prints the page. Only an explicit
                // "0" or a missing layout file skips it.
                if (!File.Exists(strLayout) || sbObj.ToString() == "0")
                {
                    continue;
                }
                // This must run before IsPagePrinted, which looks at the figures of the layout
                // just loaded into cCreatePrintdata.lstFigure.
                cCreatePrintdata.ReadLayoutData(strLayout, ProductFolder, strTemp + "\\Teian.xml", m_FormKind);
                // Without PreviewDisp.xml, every layout page that passed the check above is
                // printed.
                if (blnPreviewDisp && !IsPagePrinted(strObj))
                {
                    continue;
                }
                bool blnHyousi2 = IsCover2Page(strObj);

                // 表ごとにセルを読み、ページ数を数える。表紙2 に同じ種類の表があれば、表紙2 の表はその 1 ページ、
                // 明細の表は表紙2 に出した行の後から続ける(TSCreatePrintData の表紙2 用の読み込み)。
                List<clsTable> lstTable = new List<clsTable>();
                List<List<clsTableDataCell>> lstCells = new List<List<clsTableDataCell>>();
                List<List<clsTeianSiryouData>> lstTeian = new List<List<clsTeianSiryouData>>();
                List<int> lstTablePages = new List<int>();
                List<int> lstFirstTotal = new List<int>();
                // This starts at 1 so a layout without tables still outputs one page. The loop
                // below raises it to the largest table page count.
                int intPages = 1;
                foreach (clsFigure figure in cCreatePrintdata.lstFigure)
                {
                    clsTable table = figure as clsTable;
                    // Skipping these here means the m_TableDic lookups further down always find
                    // the current mode.
                    if (table == null || !table.m_TableDic.ContainsKey(table.m_CurrentTableMode))
                    {
                        continue;
                    }
                    int intRows = table.m_TableDic[table.m_CurrentTableMode].m_RowCount;
                    int intTablePages = 1;
                    int intFirstTotal = 0;
                    bool blnCover2 = false;
                    clsFigure refTable = table;
                    // This resets for each table, so cells read for one table never carry into the
                    // next.
                    cCreatePrintdata.lstTableData = new List<clsTableDataCell>();
                    List<clsTableDataCell> cells;
                    if (table.m_TableType == "工事内訳")
                    {
                        string strData = strTemp + "\\KoujiUtiwake.xml";
                        intFirstTotal = 11;
                        int intCover2Cnt = GetHyousi2KoujiTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        blnCover2 = intCover2Cnt > 0;
                        if (blnCover2)
                        {
                            cCreatePrintdata.ReadKoujiUtiwakeRendoData(strData, ref refTable, LayoutDataFolder, ProductFolder, blnHyousi2, m_FormKind);
                        }
                        else
                        {
                            cCreatePrintdata.ReadKoujiUtiwakeRendoData(strData, table, LayoutDataFolder, ProductFolder, m_FormKind, ref cCreatePrintdata.lstTableData);
                        }
                        int intCnt = blnHyousi2 ? intCover2Cnt : GetKoujiTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        // A count of 0 from the settings falls back to the row count of the
                        // layout's table.
                        intRows = (intCnt > 0) ? intCnt : intRows;
                        intTablePages = GetKoujiAllPageCnt(intRows, intRows, table, GetKoujiUtiwakeDataRowCnt(strData, table), cCreatePrintdata.lstTableData);
                        // With several tables of this type, the last one's page count is kept.
                        m_KoujiTablePageCnt = intTablePages;
                    }
                    else if (table.m_TableType == "内訳明細")
                    {
                        string strData = strTemp + "\\Utiwake.xml";
                        intFirstTotal = 11;
                        int intCover2Cnt = GetHyousi2UtiwakeTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        blnCover2 = intCover2Cnt > 0;
                        if (blnCover2)
                        {
                            cCreatePrintdata.ReadUtiwakeMeisaiRendoData(strData, ref refTable, LayoutDataFolder, blnHyousi2, m_FormKind, ProductFolder);
                        }
                        else
                        {
                            cCreatePrintdata.ReadUtiwakeMeisaiRendoData(strData, table, LayoutDataFolder, m_FormKind, ref cCreatePrintdata.lstTableData);
                        }
                        int intCnt = blnHyousi2 ? intCover2Cnt : GetUtiwakeTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        intRows = (intCnt > 0) ? intCnt : intRows;
                        int intDataRow = GetUtiwakeDataRowCnt(strData, table, table.m_KoujiGoukeiDisp, intRows, table.m_blnPageChange, table.m_GoukeiDisp);
                        intTablePages = GetUtiwakeAllPageCnt(intRows, intRows, table, intDataRow, cCreatePrintdata.lstTableData);
                        m_UtiwakeTablePageCnt = intTablePages;
                    }
                    else if (table.m_TableType == "発注明細")
                    {
                        string strData = strTemp + "\\Hacyu.xml";
                        intFirstTotal = 8;
                        int intCover2Cnt = GetHyousi2HacyuTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        blnCover2 = intCover2Cnt > 0;
                        // Unlike the other two detail tables, the row count is settled before
                        // reading, because the cover 2 read takes intRows.
                        int intCnt = blnHyousi2 ? intCover2Cnt : GetHacyuTableCnt(LayoutDataFolder, ProductFolder, m_FormKind);
                        intRows = (intCnt > 0) ? intCnt : intRows;
                        if (blnCover2)
                        {
                            cCreatePrintdata.ReadHaccyuMeisaiRendoData(strData, table, LayoutDataFolder, blnHyousi2, m_FormKind, intRows);
                        }
                        else
                        {
                            cCreatePrintdata.ReadHaccyuMeisaiRendoData(strData, table, LayoutDataFolder, m_FormKind, ref cCreatePrintdata.lstTableData, 0);
                        }
                        int intDataRow = GetHaccyuMeisaiDataRowCnt(strData, table, table.m_KoujiGoukeiDisp, table.m_blnPageChange, cCreatePrintdata.m_HCHacyugaku, intRows, table.m_GoukeiDisp);
                        intTablePages = GetHacyuAllPageCnt(intRows, intRows, table, intDataRow, cCreatePrintdata.lstTableData);
                        m_HacyuTablePageCnt = intTablePages;
                    }
                    else if (table.m_TableType == "実行予算書")
                    {
                        cCreatePrintdata.ReadJiltukoyosanRendoData(strTemp + "\\Jikkou.xml", table);
                    }
                    else if (table.m_TableType == "面積表")
                    {
                        cCreatePrintdata.ReadMensekihyouRendoData(strTemp + "\\Menseki.xml");
                    }
                    else if (table.m_TableType == "特記事項")
                    {
                        cCreatePrintdata.ReadToltukijikouRendoData(strTemp + "\\Tokki.xml");
                    }
                    else if (table.m_TableType == "提案資料")
                    {
                        cCreatePrintdata.ReadGTateguRendoData(strTemp + "\\Teian.xml", table, false);
                        foreach (clsTeianSiryouData data in cCreatePrintdata.lstTeianData)
                        {
                            intTablePages = Math.Max(intTablePages, data.m_PageNum);
                        }
                        table.m_NinniCount = cCreatePrintdata.lstTeianData.FindAll(data => data.m_TeianDataMode == 0).Count;
                        table.m_TableDic[table.m_CurrentTableMode].lstTeianData = new List<clsTeianSiryouData>(cCreatePrintdata.lstTeianData);
                    }
                    // On a cover 2 page, a table that also has cover 2 rows is always one page,
                    // whatever the count above gave.
                    if (blnHyousi2 && blnCover2)
                    {
                        intTablePages = 1;
                    }
                    // The proposal table is filled from lstTeian, not from cells. The other tables
                    // take a copy, so later reads into lstTableData leave it unchanged.
                    cells = (table.m_TableType == "提案資料") ? new List<clsTableDataCell>() : new List<clsTableDataCell>(cCreatePrintdata.lstTableData);
                    lstTable.Add(table);
                    lstCells.Add(cells);
                    lstTeian.Add(table.m_TableDic[table.m_CurrentTableMode].lstTeianData);
                    lstTablePages.Add(intTablePages);
                    lstFirstTotal.Add(intFirstTotal);
                    intPages = Math.Max(intPages, intTablePages);
                }

                // ページごとに表へその行を入れて書く
                for (int intPage = 0; intPage < intPages; intPage++)
                {
                    for (int t = 0; t < lstTable.Count; t++)
                    {
                        clsTableSet set = lstTable[t].m_TableDic[lstTable[t].m_CurrentTableMode];
                        // 明細の表(合計の属性のある表)は行でページに分け、ほかの表(面積表など)は 1 ページ目に出す
                        set.lstCell = (lstFirstTotal[t] > 0) ? clsPageCells.CellsOfPage(lstCells[t], lstFirstTotal[t], intPage, lstTablePages[t])
                                    : (intPage == 0) ? lstCells[t] : new List<clsTableDataCell>();
                        // Proposal data with page number 0 is shown on the first page along with
                        // page 1.
                        set.lstTeianData = lstTeian[t].FindAll(data => data.m_PageNum == intPage + 1 || (intPage == 0 && data.m_PageNum == 0));
                        // Page numbers count the pages of the whole layout page (intPages), not of
                        // this table.
                        lstTable[t].m_strPageNum = (intPage + 1).ToString();
                        lstTable[t].m_strAllPageNum = intPages.ToString();
                    }
                    // This keeps counting across all layout pages, so each PrintPageN.EMP file
                    // name is unique within one run.
                    intPageNo++;
                    string strPageFile = strTemp + "\\PrintPage" + intPageNo + ".EMP";
                    cCreatePrintdata.CreatePrintData(strPageFile);
                    // The "(n/m)" suffix appears only when the layout page spans more than one
                    // page.
                    string strPageName = strObj + ((intPages > 1) ? " (" + (intPage + 1) + "/" + intPages + ")" : "");
                    cCreatePrintdata.CreateLargePrintData(xmlIndex, elemIndex, strPrintData, strPageName, strPageFile, FormSize, strSheetKind);
                    lstPageName.Add(strPageName);
                }
            }
            return strPrintData;
        }

        /// <summary>
        /// 表のあるページの印刷フラグ(PreviewDisp.xml)。表の種類で決まらないページは表紙の設定に従う。
        /// </summary>
        private bool IsPagePrinted(string strObj)
        {
            // The first figure with a known table type decides the result; figures after it are
            // not looked at.
            foreach (clsFigure figure in cCreatePrintdata.lstFigure)
            {
                switch (figure.m_TableType)
                {
                    case "工事内訳": return cCreatePrintdata.m_PrintKoujiUtiwake;
                    case "内訳明細": return cCreatePrintdata.m_PrintUtiwakeMeisai;
                    case "発注明細": return cCreatePrintdata.m_PrintHacyumeisai;
                    case "実行予算書": return cCreatePrintdata.m_PrintJiltukoyosan;
                }
            }
            if (IsCover2Page(strObj))
            {
                return cCreatePrintdata.m_PrintHyoshi2;
            }
            return cCreatePrintdata.m_PrintHyoshi1;
        }
    }

    /// <summary>表のセルをページに分ける(WPF によらない)。</summary>
    public static class clsPageCells
    {
        /// <summary>
        /// 1 ページ分のセル: 読み込みは明細行を表の行数で行 1 へ折り返し、折り返すごとに次のページになる。
        /// 合計の行(属性 intFirstTotal からの 5 つ)は表の最後のページ(intPages 目)へ。
        /// </summary>
        public static List<clsTableDataCell> CellsOfPage(List<clsTableDataCell> cells, int intFirstTotal, int intPage, int intPages)
        {
            List<clsTableDataCell> lstPage = new List<clsTableDataCell>();
            int intCellPage = 0;
            int intLastRow = 0;
            foreach (clsTableDataCell cell in cells)
            {
                // Cells whose attribute lies in intFirstTotal..intFirstTotal+4 are the five total
                // rows. They go only to the table's last page and are skipped before the wrap
                // check, so they neither advance the page nor reset intLastRow. With intPages of 1
                // they land on page 0.
                if (cell.m_Attr >= intFirstTotal && cell.m_Attr <= intFirstTotal + 4)
                {
                    if (intPage == intPages - 1)
                    {
                        lstPage.Add(cell);
                    }
                    continue;
                }
                // A row number lower than the previous one means the reader wrapped back to row 1,
                // so a new page starts. Equal rows stay on the same page. For rows 1,2,3,1,2 the
                // pages are 0,0,0,1,1. This relies on the cells being in read order.
                if (cell.m_Row < intLastRow)
                {
                    intCellPage++;
                }
                intLastRow = cell.m_Row;
                if (intCellPage == intPage)
                {
                    lstPage.Add(cell);
                }
            }
            return lstPage;
        }
    }
}
