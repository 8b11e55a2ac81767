/*
 * Turns an exported breakdown-detail XML file into lstTableData, a flat list of table cells with
 * row, column, alignment and font style, for printing a 内訳明細 table. ReadUtiwakeMeisaiRendoData
 * first reads print options from PrintMaster.ini and applies the page-change and page-number
 * settings to the 内訳明細 table found in lstFigure. When Hyousi2 is false, it also reads the cover-2
 * layout and starts this pass at the UtData index that GetUtiwakeTableDataRowCnt returns for that
 * layout's table. A first loop places every row except attr 11–15 one after another, opening a new
 * page when the page fills or an attr 6 row arrives, and pins attr 7, 8 and 9 rows to the bottom
 * rows. A second loop places rows whose attr is outside 0–9 at fixed offsets from the page bottom.
 * Results are shared with the rest of the class through m_intUtiwakeTableStartIndex, m_RowMax,
 * m_SpecialRowCount, m_TankaVisible and m_UtiwakeBikouVisible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

using CallaRen;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        #region メソッド
        #region  チェック/データの加工
        #region 内訳明細エクスポート追加帳票関連
        /// <summary>
        /// 内訳明細(連動データ)のデータを読み込み、表テーブルデータにセットする
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="cFigure"></param>
        /// <param name="LayoutDataFolder"></param>
        /// <param name="Hyousi2"></param>
        /// <param name="FormKind"></param>
        /// <param name="ProductFolderPath"></param>
        public void ReadUtiwakeMeisaiRendoData(string FilePath, ref clsFigure cFigure, string LayoutDataFolder, bool Hyousi2, int FormKind, string ProductFolderPath)
        {
            // lstTableData is rebuilt on every call, so cells from an earlier call never mix with
            // this file's cells. When the file is missing, the method ends with this empty list
            // while m_RowMax and m_SpecialRowCount keep their earlier values, because both are
            // reset only after a successful load.
            lstTableData = new List<CallaRen.clsTableDataCell>();
            XmlDocument xDoc = new XmlDocument();
            // With XmlResolver set to null, the document loads without fetching any external DTD
            // or entity it refers to, so only the file's own content is parsed.
            xDoc.XmlResolver = null;

            // A missing file is not treated as an error: nothing is read, no message is shown, and
            // the caller simply gets an empty lstTableData.
            if (System.IO.File.Exists(FilePath))
            {
                // Load sits inside the try, so a malformed file's XmlException is shown by the
                // message box in the catch below.
                try
                {
                    xDoc.Load(FilePath);
                    // Every later step reads from this root element. A file whose root holds no
                    // UtData elements yields no cells, and both passes below run zero times.
                    XmlElement xRoot = xDoc.DocumentElement;

                    // The search covers all descendants of the root, so UtData elements are found
                    // at any depth. They come back in document order, and that order is the order
                    // in which rows are printed.
                    XmlNodeList UtData = xRoot.GetElementsByTagName("UtData");

                    // Both counters start from zero for this file. m_RowMax counts every row
                    // emitted by either pass, while m_SpecialRowCount counts only the rows of the
                    // second pass.
                    m_RowMax = 0;
                    m_SpecialRowCount = 0;

                    // RowCount is the number of rows already placed on the current page. A normal
                    // cell goes to row RowCount + 1, so rows are 1-based. AttrCount is reset at
                    // the same page breaks and is used only by the ditto-mark rule in UtName.
                    int RowCount = 0;
                    int AttrCount = 0;

                    BribeRio.clsDirectory cDir = new BribeRio.clsDirectory();
                    // The install directory for the eTSAPP_EIGYOUM application code locates
                    // Master\PrintMaster.ini, which supplies every print option read in this
                    // method.
                    string strDir = cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                    //単価のデフォルト値
                    StringBuilder sbIniValue = new StringBuilder(1024);
                    // GetPrivateProfileString returns the supplied default "0" when the file,
                    // section or key is absent. Unit prices are therefore hidden unless the key
                    // holds exactly "1"; any other text, such as "2", also hides them.
                    GetPrivateProfileString("印刷設定", "単価印刷", "0", sbIniValue, (uint)sbIniValue.Capacity, strDir + "\\Master\\PrintMaster.ini");
                    if (sbIniValue.ToString() == "1")
                    {
                        m_TankaVisible = true;
                    }
                    else
                    {
                        m_TankaVisible = false;
                    }

                    //内訳明細の備考表示 (0:非表示 非0:表示)
                    sbIniValue = new StringBuilder(1024);
                    // The value must be integer text, or int.Parse throws FormatException, which
                    // the XmlException handler at the end does not catch. Later code drops UtNote
                    // cells only when the value is 0. It picks estimate-amount columns from
                    // branches written for the values 0 and 1.
                    GetPrivateProfileString("内訳明細設定", "備考印刷", "0", sbIniValue, (uint)sbIniValue.Capacity, strDir + "\\Master\\PrintMaster.ini");
                    m_UtiwakeBikouVisible = int.Parse(sbIniValue.ToString());

                    //Flag:初めて非空白行出現
                    bool blnZeroFlag = true;

                    string UtiwakeName = "";
                    //表１
                    //内訳明細表データ列取得

                    CallaRen.clsTable cTable = new clsTable();
                    // The layout figures in lstFigure are scanned for a table whose shape type is
                    // 表 and whose table type is 内訳明細. If several match, each one is configured,
                    // but cTable ends up as the last match. If none match, cTable stays the fresh
                    // clsTable created just above.
                    for (int i = 0; i < lstFigure.Count; i++)
                    {
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "内訳明細")
                        {
                            // The cast succeeds only because a figure with shape type 表 and table
                            // type 内訳明細 is stored as a clsTable. Settings written to cTable below
                            // change that figure in lstFigure itself.
                            cTable = (clsTable)lstFigure[i];

                            // The directory and ini path are looked up again for each matching
                            // table. The result is the same path as before, so the settings read
                            // here are the same for every match.
                            cDir = new BribeRio.clsDirectory();
                            strDir = cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                            sbIniValue = new StringBuilder(1024);
                            // The sense of this setting is inverted: "0" turns page change on and
                            // any other value turns it off. Because the default is "0", a missing
                            // key means page change is on.
                            GetPrivateProfileString("内訳明細設定", "ページ切替え", "0", sbIniValue, (uint)sbIniValue.Capacity, strDir + "\\Master\\PrintMaster.ini");
                            if (sbIniValue.ToString() == "0")
                            {
                                cTable.m_blnPageChange = true;
                            }
                            else
                            {
                                cTable.m_blnPageChange = false;
                            }

                            sbIniValue = new StringBuilder(1024);
                            GetPrivateProfileString("内訳明細設定", "ページ番号", "0", sbIniValue, (uint)sbIniValue.Capacity, strDir + "\\Master\\PrintMaster.ini");
                            // Page-number style codes 0 to 6 map to the PAGENUM values noted
                            // beside each branch. A code outside 0–6 matches no branch and leaves
                            // m_SetPageNumDisp as the table already had it.
                            if (sbIniValue.ToString() == "0")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.nothing;//0:非表示
                            }
                            else if (sbIniValue.ToString() == "1")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumonly;//1:頁
                            }
                            else if (sbIniValue.ToString() == "2")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;//2:頁/総頁
                            }
                            else if (sbIniValue.ToString() == "3")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumonly;//3:-頁-
                            }
                            else if (sbIniValue.ToString() == "4")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumandallnum;//4:頁-
                            }
                            else if (sbIniValue.ToString() == "5")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumonly;//5:空ページ考慮(p.)
                            }
                            else if (sbIniValue.ToString() == "6")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumandallnum;//6:空ページ考慮(頁)
                            }
                        }
                    }

                    // Without the second cover, this pass starts after the rows that the cover-2
                    // layout already prints. The two branches below differ only in the page-change
                    // flag forced onto the cover-2 table before its rows are counted. That makes
                    // the count follow this table's own page-change setting.
                    if (!Hyousi2)
                    {
                        #region  表紙2無し展開時
                        // The start index defaults to 0. It stays 0 when the cover-2 layout has no
                        // 内訳明細 table or when FormKind is not 0, 1 or 2. With Hyousi2 true this
                        // line is skipped, so the main loop starts at whatever index the field
                        // already holds.
                        m_intUtiwakeTableStartIndex = 0;
                        if (cTable.m_blnPageChange)
                        {
                            #region  ページ切替え有り

                            //表紙2以降に内訳明細表（ページ切替あり）が配置されているか
                            bool blnPageChangeArea = false;
                            // lstFigure2 is a local list filled only by ReadHyousi2LayoutData. The
                            // cover-2 figures are looked at here only to find the 内訳明細 table, and
                            // are not added to lstFigure.
                            List<clsFigure> lstFigure2 = new List<clsFigure>();

                            //表ファイルのデータ取得処理
                            switch (FormKind)
                            {
                                // FormKind selects the cover-2 layout file: 0 reads
                                // TEM2_REPORT.EMP, 1 reads TEM6_REPORT.EMP and 2 reads
                                // TEM8_REPORT.EMP. Any other value reads nothing, leaves
                                // lstFigure2 empty and keeps the start index at 0.
                                case 0://Tekkin
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM2_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                case 1://Confirm
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM6_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                case 2://Nyuuraku
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM8_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                default:
                                    break;
                            }
                            // cTable2 starts as an empty clsFigure placeholder and becomes the
                            // last 内訳明細 table found in the cover-2 layout. A start index is
                            // computed only when such a table was found, so the placeholder itself
                            // is never counted.
                            CallaRen.clsFigure cTable2 = new clsFigure();
                            for (int i = 0; i < lstFigure2.Count; i++)
                            {
                                if (lstFigure2[i].m_ZukeiType == "表" && lstFigure2[i].m_TableType == "内訳明細")
                                {
                                    // Forcing page change on makes the cover-2 count break pages
                                    // the same way this table does, because in this branch
                                    // cTable.m_blnPageChange is true.
                                    cTable2 = lstFigure2[i];
                                    //表紙２の内訳明細をページ切替えありにしておく
                                    cTable2.m_blnPageChange = true;

                                    // blnPageChangeArea records only that a 内訳明細 table exists on
                                    // cover 2. Without one, the start index and RowCount both stay
                                    // 0 and this table prints every row from the first.
                                    blnPageChangeArea = true;
                                }
                            }

                            if (blnPageChangeArea)
                            {
                                bool blnWorkPerform = true;

                                // LAYOUTSETTING.INI in the layout folder can turn cover-2 row
                                // counting off. SETTINGS/TEM2 equal to "0", or a missing key,
                                // keeps counting on, and any other value turns it off. The key is
                                // TEM2 for every FormKind. When the file itself is absent,
                                // counting stays on.
                                if (System.IO.File.Exists(LayoutDataFolder + @"\" + "LAYOUTSETTING.INI"))
                                {
                                    StringBuilder sbUtiwakeTMP = new StringBuilder(1024);
                                    string cFormSetini = "TEM2";
                                    // The buffer size passed is sbIniValue's capacity. Both
                                    // builders were created with a capacity of 1024, so the size
                                    // matches sbUtiwakeTMP.
                                    GetPrivateProfileString("SETTINGS", cFormSetini, "0", sbUtiwakeTMP, (uint)sbIniValue.Capacity, LayoutDataFolder + @"\" + "LAYOUTSETTING.INI");

                                    if (sbUtiwakeTMP.ToString() == "0")
                                    {
                                        blnWorkPerform = true;
                                    }
                                    else
                                    {
                                        blnWorkPerform = false;
                                    }
                                }

                                // With counting off, the main loop starts at UtData index 0 on an
                                // empty page, so this table prints every row itself.
                                if (!blnWorkPerform)
                                {
                                    RowCount = 0;
                                    m_intUtiwakeTableStartIndex = RowCount;
                                }
                                else
                                {
                                    //初回頁総数の把握
                                    RowCount = GetUtiwakeTableDataRowCnt(UtData, blnZeroFlag, cTable2);
                                    // The single number returned by GetUtiwakeTableDataRowCnt is
                                    // used twice: as the UtData index the main loop starts from,
                                    // and as the number of rows already on the current page.
                                    // Example: a return of 12 starts at UtData[12] with RowCount
                                    // 12. The next normal row then lands on row 13, unless a
                                    // capacity of 12 or less forces a page reset first.
                                    m_intUtiwakeTableStartIndex = RowCount;
                                }
                            }
                            #endregion  表紙2ページ切替え有り
                        }
                        else
                        {
                            #region  ページ切替え無し

                            //表紙2以降に内訳明細表が配置されているか
                            bool blnPageChangeArea = false;
                            // This is the same lookup as in the page-change branch. The only
                            // difference is that the cover-2 table is forced to page change off,
                            // matching this table, before its rows are counted.
                            List<clsFigure> lstFigure2 = new List<clsFigure>();

                            //表ファイルのデータ取得処理
                            switch (FormKind)
                            {
                                case 0://Tekkin
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM2_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                case 1://Confirm
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM6_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                case 2://Nyuuraku
                                    ReadHyousi2LayoutData(LayoutDataFolder + @"\" + "TEM8_REPORT.EMP", strDir, "", FormKind, ref lstFigure2);
                                    break;
                                default:
                                    break;
                            }
                            CallaRen.clsFigure cTable2 = new clsFigure();
                            for (int i = 0; i < lstFigure2.Count; i++)
                            {
                                if (lstFigure2[i].m_ZukeiType == "表" && lstFigure2[i].m_TableType == "内訳明細")
                                {
                                    // Setting page change off here lets the cover-2 count run
                                    // without the attr 6 page breaks, just as the main loop below
                                    // will run with cTable.m_blnPageChange false.
                                    cTable2 = lstFigure2[i];
                                    //表紙２の内訳明細をページ切替えなしにしておく
                                    cTable2.m_blnPageChange = false;

                                    blnPageChangeArea = true;
                                }
                            }

                            if (blnPageChangeArea)
                            {
                                //「表紙２」のページ切替え無しの場合
                                bool blnWorkPerform = true;

                                if (System.IO.File.Exists(LayoutDataFolder + @"\" + "LAYOUTSETTING.INI"))
                                {
                                    StringBuilder sbUtiwakeTMP = new StringBuilder(1024);
                                    string cFormSetini = "TEM2";
                                    // As in the other branch, the key read is TEM2 regardless of
                                    // FormKind. Any value other than "0" disables counting.
                                    GetPrivateProfileString("SETTINGS", cFormSetini, "0", sbUtiwakeTMP, (uint)sbIniValue.Capacity, LayoutDataFolder + @"\" + "LAYOUTSETTING.INI");

                                    if (sbUtiwakeTMP.ToString() == "0")
                                    {
                                        blnWorkPerform = true;
                                    }
                                    else
                                    {
                                        blnWorkPerform = false;
                                    }
                                }

                                if (!blnWorkPerform)
                                {
                                    RowCount = 0;
                                    m_intUtiwakeTableStartIndex = RowCount;
                                }
                                else
                                {
                                    //初回頁総数の把握
                                    RowCount = GetUtiwakeTableDataRowCnt(UtData, blnZeroFlag, cTable2);
                                    // As in the page-change branch, the returned count becomes
                                    // both the first UtData index and the starting RowCount of the
                                    // main loop.
                                    m_intUtiwakeTableStartIndex = RowCount;
                                }
                            }
                            #endregion  ページ切替え無し
                        }
                        #endregion
                    }

                    // blnIndexSet ensures that, when Hyousi2 is true, only the first page break
                    // met in this pass is written to m_intUtiwakeTableStartIndex. Later breaks
                    // leave the field alone.
                    bool blnIndexSet = false;
                    // UtData is walked from the start index to the end. Each element that has
                    // child nodes becomes one printed row, and each of its child elements becomes
                    // a cell in a fixed column.
                    for (int nUt = m_intUtiwakeTableStartIndex; nUt < UtData.Count; nUt++)
                    {
                        XmlNode UtData1 = UtData[nUt];

                        // The flag is reset before any skip test, so whether a row's unit price is
                        // blanked depends only on that row's own UtVolume.
                        blnZeroFlag = true;

                        // Every UtData element must carry an attr attribute. Its text decides
                        // skipping, row placement, alignment and bold style for the whole row.
                        XmlAttribute UtDataAttr1 = UtData1.Attributes["attr"];

                        //公共補正作成願い項目
                        if (
                            UtDataAttr1.Value == "11" ||
                            UtDataAttr1.Value == "12" ||
                            UtDataAttr1.Value == "13" ||
                            UtDataAttr1.Value == "14" ||
                            UtDataAttr1.Value == "15"
                            )
                        {
                            // Rows with attr 11 to 15 are left out here. The second pass further
                            // down places them at fixed rows near the page bottom.
                            continue;
                        }

                        //工事合計
                        if (!cTable.m_KoujiGoukeiDisp && UtDataAttr1.Value == "9")
                        {
                            // With m_KoujiGoukeiDisp off, rows with attr 9, 7 and 8 are dropped
                            // entirely. They are then neither printed nor pinned to the bottom
                            // rows.
                            continue;
                        }
                        //小計(大工など)
                        if (!cTable.m_KoujiGoukeiDisp && UtDataAttr1.Value == "7")
                        {
                            continue;

                        }
                        //小計(大工など（単価編集可）)
                        if (!cTable.m_KoujiGoukeiDisp && UtDataAttr1.Value == "8")
                        {
                            continue;
                        }

                        //仕様明細２データ出力制限 === v１→v２表示行数 ================
                        if (cTable.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= RowCount)
                        {
                            // The test just above compares the rows already on this page with the
                            // capacity in cTable.m_TableDic, keyed by cFigure's current table
                            // mode. Example: with capacity 20 and RowCount 20 the page is full, so
                            // this row starts a new page at row 1.
                            if (Hyousi2)
                            {
                                if (!blnIndexSet)
                                {
                                    // The index of the row that opens the first new page is stored
                                    // in m_intUtiwakeTableStartIndex; when Hyousi2 is false the
                                    // field keeps the index computed above.
                                    m_intUtiwakeTableStartIndex = nUt;
                                    blnIndexSet = true;
                                }
                            }

                            // Resetting both counters starts a new page. The current row gets
                            // m_Row 1, and the ditto-mark rule treats it as the first row of the
                            // page.
                            RowCount = 0;
                            AttrCount = 0;
                        }

                        //工事合計行以降はページ切替えありで出力
                        if (cTable.m_blnPageChange == true && UtDataAttr1.Value == "6")
                        {
                            // With page change on, an attr 6 row always starts a new page, even in
                            // the middle of a page. With Hyousi2, its index is recorded like a
                            // full-page break when no break has been recorded yet.
                            if (Hyousi2)
                            {
                                if (!blnIndexSet)
                                {
                                    m_intUtiwakeTableStartIndex = nUt;
                                    blnIndexSet = true;
                                }
                            }

                            // If the page was already full, the capacity test has reset the
                            // counters too. This second reset then changes nothing, so no empty
                            // row is left between the two tests.
                            RowCount = 0;
                            AttrCount = 0;
                        }

                        #region  次が大工さん名称で行数が１の場合はその行は空白行

                        // The look-ahead needs a following element. The last UtData has no
                        // successor and skips the test that depends on the next row.
                        XmlAttribute UtDataAttr2 = null;
                        if (nUt + 1 < UtData.Count)
                        {
                            XmlNode UtData2 = UtData[nUt + 1];
                            UtDataAttr2 = UtData2.Attributes["attr"];
                            // A row with attr 1 that is followed by an attr 11 or attr 13 row is
                            // dropped when its first child is empty. The first child is taken by
                            // position, not by name, so it is whichever element the exporter wrote
                            // first.
                            if ((UtDataAttr1.Value == "1" && UtDataAttr2.Value == "11") || (UtDataAttr1.Value == "1" && UtDataAttr2.Value == "13"))
                            {
                                // A row with attr 1 whose first child has text is kept and printed
                                // normally, even when the next row is a summary row.
                                XmlNode UtDataC = UtData1.ChildNodes[0];
                                if (UtDataC.InnerText == "")
                                {
                                    continue;
                                }
                            }
                        }
                        //大工名称
                        if (UtDataAttr1.Value == "1" && (RowCount + 1) == 1)
                        {
                            // An attr 1 row with an empty first child is also dropped when it
                            // would be the first row on a page (RowCount 0), so a page never opens
                            // with a blank name row. The same row further down a page is kept.
                            XmlNode UtDataC = UtData1.ChildNodes[0];
                            if (UtDataC.InnerText == "")
                            {
                                continue;
                            }
                        }
                        #endregion

                        //行(列)設定
                        for (int i2 = 0; i2 < UtData1.ChildNodes.Count; i2++)
                        {
                            //各項目
                            XmlNode UtDataSub = UtData1.ChildNodes[i2];

                            // A new cell is created for every child element, but it is added only
                            // in the matching cases below. A child with any other name produces no
                            // cell, yet its row still counts.
                            CallaRen.clsTableDataCell cLTableDt = new clsTableDataCell();

                            // Every case below uses the same row rule. With page change on, attr 9
                            // goes to the last row of the page (the capacity), attr 7 to capacity
                            // − 2 and attr 8 to capacity − 1, whatever RowCount is. All other rows
                            // go to RowCount + 1. Example: capacity 30 puts attr 7 on row 28, attr
                            // 8 on 29 and attr 9 on 30.
                            switch (UtDataSub.Name)
                            {
                                //NUM項目
                                case "UtNum":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        // The capacity used for pinning comes from cTable's own
                                        // current table mode, while the page-full test above keys
                                        // the same dictionary with cFigure's mode.
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        // A normal row is placed one past the rows already on the
                                        // page. After a page reset RowCount is 0, so the row
                                        // becomes row 1.
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    // Column 1 holds the row number, centred. Its attr is stored
                                    // on the cell so the printing code can tell summary rows
                                    // apart.
                                    cLTableDt.m_Col = 1;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //工事名
                                case "UtName":
                                    cLTableDt.m_Value = UtDataSub.InnerText;

                                    //改行対応
                                    if (UtDataAttr1.Value == "1" && (AttrCount + 1) == 1 && (cLTableDt.m_Value == "　〃"))
                                    {
                                        cLTableDt.m_Value = UtiwakeName;
                                    }
                                    else if (cLTableDt.m_Value != "　〃")
                                    {
                                        // Any value that is not the ditto mark becomes the
                                        // remembered name. This includes empty text and names from
                                        // rows with other attr values.
                                        UtiwakeName = cLTableDt.m_Value;
                                    }

                                    // The name cell uses the same bottom-row pinning as the other
                                    // columns, so a pinned total keeps all its cells on one row.
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    cLTableDt.m_Col = 2;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.near;
                                    // Total and subtotal rows (attr 9, 7 and 8) are centred in the
                                    // name column, and other rows are left-aligned. Names of attr
                                    // 6, 7, 8 and 9 rows are bold, and all others are regular.
                                    if (UtDataAttr1.Value == "9" || UtDataAttr1.Value == "7" || UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                    }
                                    if (UtDataAttr1.Value == "6" || UtDataAttr1.Value == "9" || UtDataAttr1.Value == "7" || UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_FntStyle = FontStyle.Bold;
                                    }
                                    else
                                    {
                                        cLTableDt.m_FntStyle = FontStyle.Regular;
                                    }
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //仕様欄
                                case "UtSiyou":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    // The specification text goes in column 3, left-aligned.
                                    cLTableDt.m_Col = 3;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.near;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //数量
                                case "UtVolume":
                                    cLTableDt.m_Value = UtDataSub.InnerText;

                                    // An empty volume leaves the flag unchanged. A non-empty
                                    // volume must parse as a float in the current culture, or
                                    // float.Parse throws FormatException, which the XmlException
                                    // handler does not catch.
                                    if (cLTableDt.m_Value != "")
                                    {
                                        // A volume of exactly 1 clears blnZeroFlag. Example: "1"
                                        // and "1.0" clear it, while "1.5" and "2" do not.
                                        if (float.Parse(cLTableDt.m_Value) == 1)
                                        {
                                            //数量が１の場合｜大工てま等 → 金額表示のみ(金額のみ追加の場合)
                                            blnZeroFlag = false;
                                        }
                                    }

                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    cLTableDt.m_Col = 4;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    // The quantity goes in column 4, right-aligned.
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //単位
                                case "UtUnit":
                                    cLTableDt.m_Value = UtDataSub.InnerText;

                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    // The unit goes in column 5, centred.
                                    cLTableDt.m_Col = 5;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //単価(標準)
                                case "UtTanka_B":
                                    // The standard and gold unit prices and the margin rate all
                                    // write to column 6, so whichever of them a row contains share
                                    // that column.
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    // Blanking example: with volume 1 and 単価印刷 not "1", m_Value
                                    // becomes "". With 単価印刷 equal to "1", or any volume other than
                                    // 1, the value is kept. Because children are read in document
                                    // order, only cells that come after UtVolume in the element
                                    // see the cleared flag.
                                    if (blnZeroFlag == false && !m_TankaVisible)
                                    {
                                        cLTableDt.m_Value = "";
                                    }

                                    cLTableDt.m_Col = 6;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //単価(金入り)
                                case "UtTanka_G":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    // The gold unit price uses the same blanking rule as the
                                    // standard unit price, so a volume of 1 hides both when prices
                                    // are not printed.
                                    if (blnZeroFlag == false && !m_TankaVisible)
                                    {
                                        cLTableDt.m_Value = "";
                                    }

                                    cLTableDt.m_Col = 6;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //粗利率
                                case "UtArariRitu":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    // The margin rate is blanked under the same condition as the
                                    // unit prices, which keeps column 6 empty for rows with volume
                                    // 1 when prices are not printed.
                                    if (blnZeroFlag == false && !m_TankaVisible)
                                    {
                                        cLTableDt.m_Value = "";
                                    }

                                    cLTableDt.m_Col = 6;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //見積金額(標準)
                                case "UtMitumori_B":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }

                                    // The column depends only on m_UtiwakeTableType: type 0 puts
                                    // the standard estimate in column 7 and type 2 puts it in
                                    // column 5. The note-visibility value only selects between
                                    // branches that give the same column. For type 1, or a note
                                    // value other than 0 and 1, no column is set and the cell
                                    // keeps its initial m_Col.
                                    if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1)
                                    {
                                        cLTableDt.m_Col = 7;
                                    }
                                    else if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0)
                                    {
                                        cLTableDt.m_Col = 7;
                                    }

                                    else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1)
                                    {
                                        cLTableDt.m_Col = 5;
                                    }
                                    else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0)
                                    {
                                        cLTableDt.m_Col = 5;
                                    }
                                    // The attr is converted to an int for the cell. Like every
                                    // Convert.ToInt32 in this method, it needs numeric attr text.
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //見積金額(金入り)
                                case "UtMitumori_G":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    // Type 1 puts the gold estimate in column 7 and type 2 puts it
                                    // in column 4; other type values leave m_Col unset here.
                                    // Together with the standard-estimate rule, type 0 prints the
                                    // standard estimate in 7, type 1 the gold estimate in 7, and
                                    // type 2 the gold estimate in 4 and the standard estimate in
                                    // 5.
                                    if (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 1)
                                    {
                                        cLTableDt.m_Col = 7;
                                    }
                                    else if (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 0)
                                    {
                                        cLTableDt.m_Col = 7;
                                    }

                                    else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1)
                                    {
                                        cLTableDt.m_Col = 4;
                                    }
                                    else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0)
                                    {
                                        cLTableDt.m_Col = 4;
                                    }

                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //差額或いは純益
                                case "UtSagaku":
                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    // The difference or profit value always goes to column 7, the
                                    // same column an estimate amount may take for the table type
                                    // in use.
                                    cLTableDt.m_Col = 7;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;

                                //備考
                                case "UtNote":
                                    //非表示の場合は省略
                                    if (m_UtiwakeBikouVisible == 0)
                                    {
                                        // This continue belongs to the loop over child nodes. It
                                        // drops only this note cell and moves on to the next
                                        // child, and the row is still counted.
                                        continue;
                                    }

                                    cLTableDt.m_Value = UtDataSub.InnerText;
                                    //工事原価のページ切替え対応
                                    if (cTable.m_blnPageChange && UtDataAttr1.Value == "9")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "7")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                    }
                                    else if (cTable.m_blnPageChange && UtDataAttr1.Value == "8")
                                    {
                                        cLTableDt.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else
                                    {
                                        cLTableDt.m_Row = RowCount + 1;
                                    }
                                    // Notes go in column 8, left-aligned, and only when the note
                                    // setting is not 0.
                                    cLTableDt.m_Col = 8;
                                    cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                    cLTableDt.m_Alignmet = FONTPOSITIONMODE.near;
                                    cLTableDt.m_FntStyle = FontStyle.Regular;
                                    lstTableData.Add(cLTableDt);

                                    break;
                            }
                        }

                        // A row counts only if its UtData element has child nodes; an empty
                        // element adds no row, and rows skipped above never get here. Pinned attr
                        // 7, 8 and 9 rows also advance RowCount here, even though they are printed
                        // at fixed rows.
                        if (UtData1.ChildNodes.Count > 0)
                        {
                            // m_RowMax keeps growing across page resets, so after both passes it
                            // holds the total number of rows emitted.
                            m_RowMax++;
                            RowCount++;
                            AttrCount++;
                        }
                    }

                    //表２
                    //内訳明細表データ列取得
                    if (cTable.m_GoukeiDisp)
                    {
                        // The second pass runs only when cTable.m_GoukeiDisp is on. It scans all
                        // UtData from index 0 and ignores the start index, so summary rows are
                        // placed whichever part of the list the first pass printed.
                        for (int nUt = 0; nUt < UtData.Count; nUt++)
                        {
                            XmlNode UtData1 = UtData[nUt];
                            // Only rows whose attr is outside 0–9 are handled here. That covers
                            // the 11–15 rows the first pass skipped. Any other value outside 0–9
                            // also enters, but the rules below give it no row.
                            XmlAttribute UtDataAttr1 = UtData1.Attributes["attr"];
                            if (
                                    UtDataAttr1.Value != "0" &&
                                    UtDataAttr1.Value != "1" &&
                                    UtDataAttr1.Value != "4" &&
                                    UtDataAttr1.Value != "5" &&
                                    UtDataAttr1.Value != "3" &&
                                    UtDataAttr1.Value != "2" &&
                                    UtDataAttr1.Value != "6" &&
                                    UtDataAttr1.Value != "7" &&
                                    UtDataAttr1.Value != "8" &&
                                    UtDataAttr1.Value != "9"
                                )
                            {
                                //課題2-1　表を２テーブルに分ける時
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= RowCount)
                                {
                                    // RowCount carries over from the first pass and is reset when
                                    // it reaches cFigure's page capacity. In this loop it only
                                    // counts rows and does not decide where a cell goes.
                                    RowCount = 0;
                                }
                                //行(列)設定
                                for (int i2 = 0; i2 < UtData1.ChildNodes.Count; i2++)
                                {
                                    //各項目
                                    XmlNode UtDataSub = UtData1.ChildNodes[i2];

                                    // As in the first pass, a cell is created for every child, but
                                    // only recognised element names add it to the list.
                                    CallaRen.clsTableDataCell cLTableDt = new clsTableDataCell();

                                    switch (UtDataSub.Name)
                                    {
                                        //NUM項目
                                        case "UtNum":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            // Summary rows are placed relative to the bottom of
                                            // the page using cFigure's capacity: attr 11 at
                                            // capacity − 4, 12 at capacity − 3, 14 at capacity − 1
                                            // and 15 on the last row. Attr 13 depends on the table
                                            // type. Example: capacity 25 gives rows 21, 22, 24 and
                                            // 25, and row 23 or 25 for attr 13.
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                // In the number column, the row for attr 13 follows
                                                // m_UtiwakeTableType: types 0 and 2 put it at
                                                // capacity − 2, and type 1 puts it on the last row,
                                                // the same row as attr 15. The note-visibility value
                                                // does not change the result. The other columns of
                                                // the same row follow m_KoujiTableType instead.
                                                if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }

                                                else if (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }

                                                else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The row number is centred in column 1, as in the
                                            // first pass.
                                            cLTableDt.m_Col = 1;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //工事名
                                        case "UtName":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                // Here the row for attr 13 follows m_KoujiTableType:
                                                // types 0 and 2 give capacity − 2 and type 1 gives
                                                // the last row. A type outside 0–2 leaves m_Row
                                                // unset for this cell.
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // Summary names are centred and bold in column 2 for
                                            // every attr handled in this pass.
                                            cLTableDt.m_Col = 2;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                            cLTableDt.m_FntStyle = FontStyle.Bold;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //仕様欄
                                        case "UtSiyou":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The specification text goes in column 3,
                                            // left-aligned, at the same bottom-relative row as the
                                            // name.
                                            cLTableDt.m_Col = 3;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.near;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //数量
                                        case "UtVolume":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // In this pass the quantity is centred in column 4,
                                            // unlike the right-aligned quantity of the first pass.
                                            cLTableDt.m_Col = 4;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //単位
                                        case "UtUnit":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The unit goes in column 5, centred, the same as in
                                            // the first pass.
                                            cLTableDt.m_Col = 5;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.center;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //単価(標準)項目
                                        case "UtTanka_B":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The standard unit price goes in column 6 here. The
                                            // gold unit price below takes column 7, not column 6
                                            // as it does in the first pass.
                                            cLTableDt.m_Col = 6;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //単価(金入り)項目
                                        case "UtTanka_G":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The gold unit price is right-aligned in column 7,
                                            // which it shares with the gold estimate and UtSagaku
                                            // in this pass.
                                            cLTableDt.m_Col = 7;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //粗利率項目
                                        case "UtArariRitu":
                                            cLTableDt.m_Value = UtDataSub.InnerText;

                                            // blnZeroFlag is not reset in this loop. It holds
                                            // whatever the last row handled by the first loop left
                                            // (false only if that row's volume was 1), or true if
                                            // the first loop handled no row. With m_TankaVisible
                                            // off, that single value decides whether every
                                            // margin-rate cell here is blanked.
                                            if (blnZeroFlag == false && !m_TankaVisible)
                                            {
                                                cLTableDt.m_Value = "";
                                            }

                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The margin rate goes in column 6, the same column as
                                            // the standard unit price in this pass.
                                            cLTableDt.m_Col = 6;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //見積金額項目(標準)
                                        case "UtMitumori_B":
                                            cLTableDt.m_Value = UtDataSub.InnerText;

                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The same column rule applies as in the first pass:
                                            // the standard estimate goes in column 7 for type 0
                                            // and column 5 for type 2. Other type values leave
                                            // m_Col unset.
                                            if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1)
                                            {
                                                cLTableDt.m_Col = 7;
                                            }
                                            else if (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0)
                                            {
                                                cLTableDt.m_Col = 7;
                                            }

                                            else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1)
                                            {
                                                cLTableDt.m_Col = 5;
                                            }
                                            else if (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0)
                                            {
                                                cLTableDt.m_Col = 5;
                                            }


                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;
                                        //見積金額項目(金入り)
                                        case "UtMitumori_G":
                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // Unlike the first pass, the gold estimate always goes
                                            // to column 7 here, whatever the table type.
                                            cLTableDt.m_Col = 7;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //差額或いは純益
                                        case "UtSagaku":
                                            cLTableDt.m_Value = UtDataSub.InnerText;

                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            // The difference or profit value goes in column 7,
                                            // right-aligned, the same as in the first pass.
                                            cLTableDt.m_Col = 7;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.far;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;

                                        //備考
                                        case "UtNote":
                                            //非表示の場合は省略
                                            if (m_UtiwakeBikouVisible == 0)
                                            {
                                                // As in the first pass, this continue skips only the
                                                // note cell, and the summary row is still counted.
                                                continue;
                                            }

                                            cLTableDt.m_Value = UtDataSub.InnerText;
                                            if (UtDataAttr1.Value == "11")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (UtDataAttr1.Value == "12")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (UtDataAttr1.Value == "13")
                                            {
                                                if (m_KoujiTableType == 0)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            else if (UtDataAttr1.Value == "14")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (UtDataAttr1.Value == "15")
                                            {
                                                cLTableDt.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            // Summary notes go in column 8, left-aligned, when
                                            // notes are shown.
                                            cLTableDt.m_Col = 8;
                                            cLTableDt.m_Attr = Convert.ToInt32(UtDataAttr1.Value);
                                            cLTableDt.m_Alignmet = FONTPOSITIONMODE.near;
                                            cLTableDt.m_FntStyle = FontStyle.Regular;
                                            lstTableData.Add(cLTableDt);

                                            break;
                                    }
                                }

                                // Each summary row that has children adds to m_RowMax and
                                // m_SpecialRowCount. m_SpecialRowCount therefore ends as the
                                // number of rows this second pass emitted, and m_RowMax as the
                                // total of both passes.
                                if (UtData1.ChildNodes.Count > 0)
                                {
                                    m_RowMax++;
                                    RowCount++;
                                    m_SpecialRowCount++;
                                }
                            }
                        }
                    }
                }
                catch (XmlException e)
                {
                    // Only XmlException is handled: the parser message is shown in a message box
                    // and the method returns normally. If Load fails, no cell has been added and
                    // the counters have not been reset. Other exceptions, such as FormatException
                    // from the ini value or volume parsing, leave the method.
                    MessageBox.Show(e.Message);
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
