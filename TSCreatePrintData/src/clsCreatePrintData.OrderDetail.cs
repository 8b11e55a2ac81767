/*
 * Reads an order-detail XML file and turns each UtData row element into clsTableDataCell entries
 * for a seven-column printed table. ReadHaccyuMeisaiRendoData first reads a unit-price print
 * switch from PrintMaster.ini into m_TankaVisible. It then takes the order-detail table from
 * lstFigure to get its page-change and display flags, and walks the UtData elements twice. The
 * first pass lays body rows down the page, wrapping back to row 1 when a page fills and leaving
 * blank rows after some rows; the second pass pins other attr values at fixed offsets up from the
 * last table row. Both passes advance m_RowMax, and the cells reach the caller through the ref
 * list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using CallaRen;
using BribeRio;

namespace TSCreatePrintData
{
    /// <summary>
    /// 図面印刷で利用しているライブラリ
    /// </summary>
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// 発注明細連動データを設定する
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="cFigure"></param>
        public void ReadHaccyuMeisaiRendoData(string FilePath, clsFigure cFigure, string LayoutDataFolder, int FormKind, ref List<clsTableDataCell> lstTableDataWork, int Hyousi2TableCnt)
        {
            // The caller's list is replaced before anything else, so whatever it held is dropped.
            // It comes back empty when the file does not exist or fails to load.
            lstTableDataWork = new List<clsTableDataCell>(); //2010/09/06 センター追加

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the file,
            // so parsing depends only on the file's own content.
            xmlDoc.XmlResolver = null;

            // A missing file returns at once and leaves m_RowMax, m_TankaVisible and the table
            // figures exactly as they were before the call.
            if (System.IO.File.Exists(FilePath) == true)
            {
                try
                {
                    // Malformed XML makes Load throw XmlException, which the handler at the end of
                    // the method catches before any cell or counter has been touched.
                    xmlDoc.Load(FilePath);
                    // GetElementsByTagName on the root searches all descendants in document order.
                    // Every UtData element counts, however deeply it is nested, and the order in
                    // the file is the order in which rows are laid out.
                    System.Xml.XmlElement rootElement = xmlDoc.DocumentElement;

                    //行が追加した場合に発注明細のタグを以下のように定義しているため
                    //UtDataタグで列を設定すれば表示として表示される
                    ///UtData Attr=0:工事毎計
                    ///UtData Attr=1:工種毎計
                    ///UtData Attr=2:工種区分毎計
                    ///UtData Attr=3:機械毎計
                    ///UtData Attr=4:当月合計 税込
                    ///UtData Attr=5:機械保険料
                    ///UtData Attr=6:運賃通行料非課税
                    ///UtData Attr=7:水道光熱費利用量
                    ///UtData Attr=8:品名（３行ある場合の２行目、備考欄の１行目を除いて利用）
                    ///UtData Attr=9:品名（３行ある場合の３行目、備考欄の１行目を除いて利用）
                    ///UtData Attr=10:品名（３行ある場合の備考欄の２行目をの利用する場合）
                    ///UtData Attr=11:品名（１行の場合）
                    ///UtData Attr=12:品名（１行で備考欄がある場合）
                    ///新・旧運賃行ごとの原価率と運賃
                    XmlNodeList lstUtData = rootElement.GetElementsByTagName("UtData");

                    // m_RowMax counts every row used across both passes, blank spacer rows
                    // included, and never drops back when a page wraps. nRow counts the rows used
                    // on the current page, so the next row goes to nRow + 1. nHeaderSet records
                    // whether the first page's own row limit has already been used up.
                    this.m_RowMax = 0;
                    int nRow = 0;
                    bool nHeaderSet = false;

                    // Set for a row whose successor is a freight row (attr 6), so that one blank
                    // row is left after it. The row logic further down reads this flag.
                    bool blnIsOverPage = false;

                    // 20130819↓
                    clsDirectory cDir = new clsDirectory();
                    // The settings file sits under the application's data install directory in
                    // Master\PrintMaster.ini and is read through the Win32 profile API.
                    string strDirectory = cDir.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM) + @"\Master\PrintMaster.ini";
                    // The 1024-character buffer holds the value read, and its capacity is passed
                    // as the buffer size so longer values are cut off rather than overrun.
                    StringBuilder FilenameString = new StringBuilder(1024);

                    // When the section or key is absent, the default "0" is copied into the
                    // buffer, so unit prices are hidden unless the file turns them on.
                    GetPrivateProfileString("印刷設定", "単価印刷", "0", FilenameString, (uint)FilenameString.Capacity, strDirectory);

                    // Only the exact text "1" enables unit-price printing; any other value,
                    // including "true" or " 1", leaves it off.
                    if (FilenameString.ToString() == "1")
                    {
                        this.m_TankaVisible = true;
                    }
                    else
                    {
                        this.m_TankaVisible = false;
                    }
                    // 20130819↑
                    // 2013/09/04 シート番号を編集情報から印刷設定画面にて変更されるように対応
                    clsTable DtclsFigure = new clsTable();
                    // Every figure is checked, so when several tables are of order-detail type the
                    // last one in lstFigure wins. If none matches, DtclsFigure stays the fresh
                    // clsTable made above, and its page-change and display flags are whatever a
                    // new clsTable starts with.
                    for (int i = 0; i < lstFigure.Count; i++)
                    {
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "発注明細")
                        {
                            // A figure that matches both strings must really be a clsTable, or the
                            // cast throws InvalidCastException, which the XmlException handler
                            // does not catch.
                            DtclsFigure = (clsTable)lstFigure[i];
                            cDir = new clsDirectory();
                            strDirectory = cDir.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                            // The page number style is set on each matching table as it is found,
                            // before any rows are read.
                            DtclsFigure.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;
                        }
                    }
                    // データから設定した行の最大数分ループし、行を設定する。
                    for (int i = 0; i < lstUtData.Count; i++)
                    {
                        //こちらは行毎で１行のデータがあります
                        XmlNode nodeTableData = lstUtData[i];

                        // The attr attribute read below must exist and hold an integer string;
                        // without it, .Value or Int32.Parse throws an exception the handler does
                        // not catch. This first pass skips attr 8 to 12, which the second pass
                        // places at the bottom of the table instead.
                        blnIsOverPage = false;

                        //属性値は上記のブランク
                        XmlAttribute xmlAttributeTable = nodeTableData.Attributes["attr"];

                        // 2013/06/19 部内控除行が印字されなかったため修正。
                        if (xmlAttributeTable.Value != "8" && xmlAttributeTable.Value != "9" && xmlAttributeTable.Value != "10" && xmlAttributeTable.Value != "11" && xmlAttributeTable.Value != "12")
                        {

                            if (DtclsFigure.m_KoujiGoukeiDisp == false && xmlAttributeTable.Value == "9")
                            { }
                            else
                            {
                                // 2013/08/30 印刷設定より出力シートの範囲を見て、シート分の時はテーブルの行数で判断しないように対応
                                if (Hyousi2TableCnt >= 1)
                                {
                                    // With Hyousi2TableCnt set, the first page holds only that
                                    // many rows, and the table's m_RowCount applies to every later
                                    // page. For example, with Hyousi2TableCnt = 3 and m_RowCount =
                                    // 20, rows 1 to 3 fill page one, the fourth body row goes to
                                    // row 1 of page two, and rows wrap every 20 after that.
                                    if (nHeaderSet == false)
                                    {
                                        // The check runs before the row is written, so nRow equal
                                        // to the limit means the page is already full. The reset
                                        // sends the current row to row 1, and the flag switches
                                        // all later pages to the table's own row count.
                                        if (Hyousi2TableCnt <= nRow)
                                        {
                                            nRow = 0;
                                            nHeaderSet = true;
                                        }
                                        // When the table has page change enabled, a freight row
                                        // (attr 6) always starts at row 1, whether or not the page
                                        // is full.
                                        if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "6")
                                        {
                                            nRow = 0;
                                        }
                                    }
                                    else
                                    {
                                        // Later pages wrap when nRow reaches the row count of
                                        // cFigure's current table mode. With m_RowCount = 20, the
                                        // 21st row on a page becomes row 1 again.
                                        if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= nRow)
                                        {
                                            nRow = 0;
                                        }
                                        if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "6")
                                        {
                                            nRow = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no first-page limit (zero or negative), every page uses
                                    // cFigure's current table row count, and freight rows still
                                    // restart at row 1 when page change is on.
                                    if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= nRow)
                                    {
                                        nRow = 0;
                                    }
                                    if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "6")
                                    {
                                        nRow = 0;
                                    }
                                }

                                // 2013/09/04 次行が運賃行の場合、Excelに書き出しを行わない 
                                XmlAttribute xmlAttributeTableNext = null;
                                // The last UtData has no successor, so the look-ahead is skipped
                                // for it and blnIsOverPage stays false.
                                if (i + 1 < lstUtData.Count)
                                {
                                    XmlNode nodeTableDataNext = lstUtData[i + 1];
                                    xmlAttributeTableNext = nodeTableDataNext.Attributes["attr"];
                                    // A blank row is added only when the next row is freight and
                                    // the current row is not the last row of the page. With
                                    // m_RowCount = 20 and nRow = 19, the current row lands on row
                                    // 20, so no spacer is needed.
                                    if (xmlAttributeTableNext.Value == "6" && cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != nRow + 1)
                                        if (m_HCHacyugaku == false)
                                        {
                                            // m_HCHacyugaku being true suppresses the spacer row
                                            // entirely, even when the next row is freight.
                                            blnIsOverPage = true;
                                        }
                                }

                                // Each child element of the row becomes at most one cell, and its
                                // element name alone selects the column.
                                for (int j = 0; j < nodeTableData.ChildNodes.Count; j++)
                                {
                                    XmlNode nodeChild = nodeTableData.ChildNodes[j];

                                    // A cell is created for every child node, but only the seven
                                    // element names below add it to the list. Other elements,
                                    // comments or text nodes produce nothing and do not shift any
                                    // column.
                                    clsTableDataCell cTableDataCell = new clsTableDataCell();
                                    switch (nodeChild.Name)
                                    {
                                        //2010/02/11 以下のデータは行を直線的に結ぶので、そのままの行に設定する
                                        case ("UtNum"): //2010/07/14　センター修正済み
                                            // UtNum goes to column 1, centered. The value is
                                            // stored as raw text, with no trimming or formatting.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                // Cell rows are 1-based while nRow counts rows
                                                // already used, so the first row on a page is row 1.
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 1;
                                            // The attr text is stored on the cell as an integer. A
                                            // value such as "A" or an empty string throws
                                            // FormatException here.
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtName"):
                                            // UtName goes to column 2 and is aligned near, except
                                            // for attr 7 rows, which are centered below.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 2;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.near;

                                            //「部内控除○」の場合、中央
                                            if ("7" == xmlAttributeTable.Value) //"中央";
                                            {
                                                cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            }

                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtSiyouString"):
                                            // UtSiyouString goes to column 3 and is aligned near,
                                            // like the name column.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 3;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.near;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtOrderVolume"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // A non-empty volume must parse as a float in the
                                            // current culture, or float.Parse throws
                                            // FormatException, which the handler does not catch.
                                            // The parsed number is not kept; the cell still stores
                                            // the original text.
                                            if (cTableDataCell.m_Value != "")
                                            {
                                                float f = float.Parse(cTableDataCell.m_Value);
                                            }
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            // The order volume is placed in column 4 with far
                                            // alignment. The unit price and amount columns below
                                            // use far alignment too.
                                            cTableDataCell.m_Col = 4;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtVolumeUnit"):
                                            // UtVolumeUnit goes to column 5 and is centered.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 5;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtTanka_Order"):
                                            // UtTanka_Order goes to column 6. It is added whatever
                                            // m_TankaVisible holds, since that setting is not
                                            // checked here.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 6;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtMitumori_Order"):
                                            // UtMitumori_Order goes to column 7, the last column
                                            // that either pass fills.
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            if (DtclsFigure.m_blnPageChange == true && xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = DtclsFigure.m_TableDic[DtclsFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTableDataCell.m_Row = nRow + 1;
                                            }
                                            cTableDataCell.m_Col = 7;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                    }
                                }

                                // A UtData with no child nodes takes no row at all. Any row that
                                // produced children advances both counters, even if none of its
                                // element names were recognized.
                                if (nodeTableData.ChildNodes.Count > 0)
                                {
                                    this.m_RowMax++;
                                    nRow++;
                                }
                                // && binds tighter than ||, so a spacer row follows either an attr
                                // 7 row that did not just fill the page, or a row flagged by the
                                // freight look-ahead. With m_RowCount = 20 and an attr 7 row
                                // written at row 5, nRow becomes 5, which is not 20, so it moves
                                // to 6 and row 6 stays blank.
                                if (xmlAttributeTable.Value == "7" && cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != nRow || blnIsOverPage == true)
                                {
                                    this.m_RowMax++;
                                    nRow++;
                                }

                            }
                        }
                    }

                    // The flag is forced true here, so the total-row pass below always runs,
                    // whatever the table was set to before.
                    DtclsFigure.m_GoukeiDisp = true;


                    // 合計行印字
                    if (DtclsFigure.m_GoukeiDisp == true)
                    {
                        // The second pass walks the same UtData list from the start. nRow and
                        // m_RowMax carry on from where the first pass left them.
                        for (int i = 0; i < lstUtData.Count; i++)
                        {
                            //こちらは行毎で１行のデータがあります
                            XmlNode nodeTableData = lstUtData[i];

                            //属性値は上記のブランク
                            XmlAttribute xmlAttributeTable = nodeTableData.Attributes["attr"];

                            // Only attr values outside 0 to 7 are handled here: the 8 to 12 rows
                            // skipped by the first pass, plus any other value such as 13 to 15.
                            if (xmlAttributeTable.Value != "0" && xmlAttributeTable.Value != "1" && xmlAttributeTable.Value != "7" && xmlAttributeTable.Value != "4" && xmlAttributeTable.Value != "5" && xmlAttributeTable.Value != "3" && xmlAttributeTable.Value != "2" && xmlAttributeTable.Value != "6")
                            {
                                // Rows in this pass are placed at fixed offsets from the table's
                                // last row, not at nRow. nRow still wraps and advances so that
                                // m_RowMax counts these rows.
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= nRow)
                                {
                                    nRow = 0;
                                }
                                for (int j = 0; j < nodeTableData.ChildNodes.Count; j++)
                                {
                                    XmlNode nodeChild = nodeTableData.ChildNodes[j];

                                    clsTableDataCell cTableDataCell = new clsTableDataCell();
                                    switch (nodeChild.Name)
                                    {
                                        //2010/02/11 以下のデータは行を直線的に結ぶので、そのままの行に設定する
                                        case ("UtNum")://2010/07/14 センター修正済み
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // UtNum uses its own offsets: attr 11 goes four rows
                                            // above the last row, 12 three above, 14 one above,
                                            // and 15 on the last row. Attr 8, 9 and 10 set no row
                                            // here, so the cell keeps the row value a new
                                            // clsTableDataCell starts with.
                                            if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "13")
                                            {
                                                // For attr 13, the row depends on the breakdown
                                                // table settings. Type 0 with the remarks flag at 0
                                                // or 1 places it two rows above the last row. Types
                                                // 1 and 2 with the flag at 0 or 1 place it on the
                                                // last row. Any other combination leaves the row at
                                                // its initial value.
                                                if (this.m_UtiwakeTableType == 0 && this.m_UtiwakeBikouVisible == 1 || this.m_UtiwakeTableType == 0 && this.m_UtiwakeBikouVisible == 0)
                                                {
                                                    cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (this.m_UtiwakeTableType == 1 && this.m_UtiwakeBikouVisible == 1 || this.m_UtiwakeTableType == 1 && this.m_UtiwakeBikouVisible == 0)
                                                {
                                                    cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (this.m_UtiwakeTableType == 2 && this.m_UtiwakeBikouVisible == 1 || this.m_UtiwakeTableType == 2 && this.m_UtiwakeBikouVisible == 0)
                                                {
                                                    cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                            }
                                            else if (xmlAttributeTable.Value == "14")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "15")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            // The bottom-row number cell still goes to column 1,
                                            // centered, and keeps its integer attr, like the body
                                            // rows.
                                            cTableDataCell.m_Col = 1;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtName"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // Bottom rows stack in the order 8, 10, 9, 11, 12.
                                            // With m_RowCount = 25, attr 8 lands on row 21, 10 on
                                            // row 22, 9 on row 23, 11 on row 24 and 12 on row 25.
                                            // Any other attr sets no row.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            // In this pass the name column is centered rather than
                                            // aligned near as in the body rows.
                                            cTableDataCell.m_Col = 2;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;//2010/12/20 サイトにより変更
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtSiyouString"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // The specification text uses the same bottom offsets
                                            // as the name column, so each bottom row keeps its
                                            // text on one line.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            // Unlike the name column, the specification column
                                            // here keeps the near alignment it has in the body
                                            // rows.
                                            cTableDataCell.m_Col = 3;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.near;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtOrderVolume"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // The volume uses the same bottom offsets. Unlike the
                                            // first pass, it is not checked with float.Parse, so
                                            // any text is accepted.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            // In bottom rows the volume column is centered, while
                                            // body rows align it far.
                                            cTableDataCell.m_Col = 4;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtVolumeUnit"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // The unit column uses the same attr-to-row offsets as
                                            // the name column, so the bottom rows stay aligned
                                            // across columns.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTableDataCell.m_Col = 5;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtTanka_Order"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // The unit price uses the same offsets and is added
                                            // regardless of m_TankaVisible.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTableDataCell.m_Col = 6;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            // Unit price and amount keep far alignment in bottom
                                            // rows as well as in body rows.
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                        case ("UtMitumori_Order"):
                                            cTableDataCell.m_Value = nodeChild.InnerText;
                                            // The amount column follows the same offsets, so a row
                                            // with attr 12 puts its amount on the table's last
                                            // row.
                                            if (xmlAttributeTable.Value == "8")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (xmlAttributeTable.Value == "9")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (xmlAttributeTable.Value == "10")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (xmlAttributeTable.Value == "11")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (xmlAttributeTable.Value == "12")
                                            {
                                                cTableDataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTableDataCell.m_Col = 7;
                                            cTableDataCell.m_Attr = Int32.Parse(xmlAttributeTable.Value);
                                            cTableDataCell.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableDataWork.Add(cTableDataCell);
                                            break;
                                    }
                                }

                                // As in the first pass, only a UtData with child nodes is counted.
                                // No spacer rows are added in this pass.
                                if (nodeTableData.ChildNodes.Count > 0)
                                {
                                    this.m_RowMax++;
                                    nRow++;

                                }
                            }
                        }
                    }

                }
                catch (XmlException e)
                {
                    // Only XML parse errors reach this handler, and they happen during Load. The
                    // list therefore stays empty, and m_RowMax and m_TankaVisible keep their
                    // earlier values.
                    MessageBox.Show(e.Message);
                }

            }
        }
    }
}
