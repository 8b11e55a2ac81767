/*
 * Turns an order-detail XML file of UtData rows into positioned table cells in lstTableData, for
 * printing either the first or the second table of an order form. ReadHaccyuMeisaiRendoData first
 * works out how many lines the second table can take, then calls GetHyousi2HaccyuMeisaiRendoData.
 * That method builds no cells; it only counts how many UtData rows fit and returns the count by
 * reference. The caller lays out body rows starting at that count, wrapping its page row counter
 * at page capacities, and then places total-type rows at fixed offsets from the bottom of the
 * template table. The attr attribute of each UtData decides its handling: body passes take every
 * value except 8 to 12, and footer passes take every value except 0 to 7.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CallaRen;
using System.IO;
using System.Drawing.Imaging;
using System.Xml;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// 発注書第２表の明細査定データのみ作成
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="Hyousi2RowCnt"></param>
        /// <param name="Hyousi2DataRowCnt"></param>
        public void GetHyousi2HaccyuMeisaiRendoData(string FilePath, int Hyousi2RowCnt,ref int Hyousi2DataRowCnt)
        {
            // Counts how many UtData rows fit into a table of Hyousi2RowCnt lines and adds that
            // count onto Hyousi2DataRowCnt, continuing from whatever value the caller passes in.
            // No cell is ever added to lstTableData here; it is only replaced with an empty list.
            // If Hyousi2RowCnt is zero and the count starts at zero, the first stop check returns
            // at once, so the count comes back unchanged.
            lstTableData = new List<clsTableDataCell>();

            XmlDocument xml = new XmlDocument();
            // With the resolver set to null, Load does not fetch any external DTD or entity that
            // the file refers to.
            xml.XmlResolver = null;
            // A missing file leaves the count and m_TankaVisible untouched. Only XmlException is
            // caught. Other exceptions reach the caller, such as the NullReferenceException from a
            // UtData that has no attr attribute.
            if (System.IO.File.Exists(FilePath) == true)
            {
                try
                {
                    xml.Load(FilePath);
                    XmlElement root = xml.DocumentElement;
                    // GetElementsByTagName returns every UtData under the root at any depth, in
                    // document order. The caller later uses the returned count as an index into
                    // this same list.
                    XmlNodeList nodeList = root.GetElementsByTagName("UtData");

                    //行カウント
                    int RowCnt = 0;

                    //単価表示
                    BribeRio.clsDirectory subDirectory = new BribeRio.clsDirectory();
                    string subPath = subDirectory.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                    StringBuilder key = new StringBuilder(1024);
                    // GetPrivateProfileString copies the 単価印刷 value of the 印刷設定 section into key.
                    // If the key or the file is absent, it copies the default "0" instead, so only
                    // an explicit "1" turns m_TankaVisible on. Values are read up to the
                    // 1024-character buffer capacity.
                    GetPrivateProfileString("印刷設定", "単価印刷", "0", key, (uint)key.Capacity, subPath + @"\Master\PrintMaster.ini");
                    if (key.ToString() == "1")
                    {
                        m_TankaVisible = true;
                    }
                    else
                    {
                        m_TankaVisible = false;
                    }

                    // Reset for every row, so a page-break request from the look-ahead below
                    // applies only to the row that raised it.
                    bool blnPageChange = false;

                    // This is a freshly constructed clsTable, not the one found in lstFigure, so
                    // m_KoujiGoukeiDisp and m_blnPageChange below hold whatever values clsTable's
                    // constructor gives them.
                    clsTable Table = new clsTable();

                    // Body pass. It walks the rows in order and stops at the first row that no
                    // longer fits, so the rows counted are always a leading run of the list.
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        XmlNode node = nodeList[i] as XmlNode;

                        blnPageChange = false;

                        
                        XmlAttribute attr = node.Attributes["attr"];
                        // The comparisons use the non-short-circuit & operator. All of them are
                        // evaluated, and the result is the same as with &&.
                        if (attr.Value != "8" & attr.Value != "9" & attr.Value != "10" & attr.Value != "11" & attr.Value != "12")
                        {
                            if (!Table.m_KoujiGoukeiDisp && attr.Value == "9")
                            {
                                //工事計行を表示するのみの特殊な行であるため改行しない
                                continue;
                            }

                            // Stops when either the data count or the line counter reaches the
                            // capacity. RowCnt also includes blank separator lines, so it can
                            // reach the capacity first. Example: with Hyousi2RowCnt 3 and four
                            // attr 0 rows that have children, the count goes 1, 2, 3, and on the
                            // fourth row 3 <= 3 returns, so the caller receives 3.
                            if (Hyousi2RowCnt <= Hyousi2DataRowCnt)
                            {
                                return;
                            }
                            if (Hyousi2RowCnt <= RowCnt)
                            {
                                return;
                            }


                            //表ページ跨ぎ用判定フラグがonでデータがある場合は改行で終了
                            if (Table.m_blnPageChange && attr.Value == "6")
                            {
                                // Counting stops at the first attr 6 row when the table is flagged
                                // for page crossing. That row and every row after it are left for
                                // the caller's body loop to lay out.
                                return;
                            }

                            XmlAttribute nextattr = null;
                            //最終行でない場合
                            if (i + 1 < nodeList.Count)
                            {
                                // Looks one row ahead. If the next row is attr 6, the table is not
                                // exactly one line short of full, and m_HCHacyugaku is off, then
                                // this row reserves a blank line after itself in the step below. A
                                // missing attr on the next row throws here.
                                XmlNode nextnode = nodeList[i + 1] as XmlNode;
                                nextattr = nextnode.Attributes["attr"];

                                //次の行が明細でHCH配管表の場合は表改ページ
                                if (nextattr.Value == "6" && Hyousi2RowCnt != Hyousi2DataRowCnt + 1)
                                {
                                    if (!m_HCHacyugaku)
                                    {
                                        blnPageChange = true;
                                    }
                                }
                            }


                            for (int j = 0; j < node.ChildNodes.Count; j++)
                            {
                                new clsTableDataCell();
                            }

                            // Only rows with child elements take a line. An empty UtData is passed
                            // over without being counted, even though its list index still
                            // advances.
                            if (node.ChildNodes.Count > 0)
                            {
                                Hyousi2DataRowCnt = Hyousi2DataRowCnt + 1;
                                RowCnt++;
                            }

                            //見積の場合は改ページ
                            if ((attr.Value == "7" && Hyousi2RowCnt != Hyousi2DataRowCnt) || blnPageChange)
                            {
                                // An attr 7 row, or a row flagged by the look-ahead, reserves a
                                // blank line by advancing RowCnt alone. When exactly one line
                                // remains (for example Hyousi2RowCnt 5 and a count of 4), the
                                // method returns instead, so no further rows are counted.
                                if (Hyousi2RowCnt == Hyousi2DataRowCnt + 1)
                                {
                                    //ここで改ページすると空ページになるので回避
                                    return;
                                }
                                else
                                {
                                    RowCnt++;
                                }
                            }
                        }
                    }



                    //----------------------------------------------------------------
                    //ここから最終行の表題・小計・合計・明細付欄・工品計など

                    Table.m_GoukeiDisp = true;

                    // Footer pass. It always runs, because the flag was set just above. It rescans
                    // the whole list from index 0, so any footer-type row that fits is added onto
                    // the same count the caller uses as its start index.
                    if (Table.m_GoukeiDisp)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            XmlNode node = nodeList[i] as XmlNode;
                            XmlAttribute attr = node.Attributes["attr"];
                            // Takes every attr outside 0 to 7. That covers the total-type rows 8
                            // to 12, and also values such as 13 to 15 that the body pass has
                            // already counted.
                            if (attr.Value != "0" & attr.Value != "1" & attr.Value != "7" & attr.Value != "4" & attr.Value != "5" & attr.Value != "3" & attr.Value != "2" & attr.Value != "6")
                            {

                                if (Hyousi2RowCnt <= Hyousi2DataRowCnt)
                                {
                                    return;
                                }
                                if (Hyousi2RowCnt <= RowCnt)
                                {
                                    return;
                                }

                                //６行未満の場合はもう１行改行して作成
                                if (Hyousi2RowCnt - Hyousi2DataRowCnt < 6)
                                {
                                    // The method stops when fewer than 6 lines remain. For
                                    // example, with Hyousi2RowCnt 20 and a count of 16, 4 < 6
                                    // returns without counting this or any later footer row.
                                    return;
                                }

                                for (int j = 0; j < node.ChildNodes.Count; j++)
                                {
                                    new clsTableDataCell();
                                }

                                // The same rule as in the body pass applies: only rows with
                                // children add to both counters.
                                if (node.ChildNodes.Count > 0)
                                {
                                    Hyousi2DataRowCnt = Hyousi2DataRowCnt + 1;
                                    RowCnt++;
                                }
                            }
                        }
                    }
                }
                catch (XmlException xe)
                {
                    // XmlException comes from Load, which runs before any counting, so
                    // Hyousi2DataRowCnt keeps its input value. The message box blocks until the
                    // user closes it.
                    System.Windows.Forms.MessageBox.Show(xe.Message);
                }
            }
        }


        /// <summary>
        /// 発注書１表　明細表示連動時の査定データを作成
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="cFigure"></param>
        /// <param name="LayoutDataFolder"></param>
        public void ReadHaccyuMeisaiRendoData(string FilePath, clsFigure cFigure, string LayoutDataFolder, bool Hyousi2, int FormKind, int HacyuPageRowCnt)
        {
            // Builds lstTableData from scratch for the first table (Hyousi2 false) or the second
            // table (Hyousi2 true). Body rows get page-relative line numbers from RowCnt. Footer
            // rows get fixed lines measured up from the template table's m_RowCount. m_RowMax
            // totals every line used, including blank ones, and m_SpecialRowCount totals only the
            // footer lines.
            lstTableData = new List<clsTableDataCell>();

            // This is reset before the file check, whereas m_RowMax is reset only after Load
            // succeeds. A missing file or a failed load therefore leaves m_RowMax at its value
            // from an earlier call.
            m_SpecialRowCount = 0;

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            if (System.IO.File.Exists(FilePath) == true)
            {
                try
                {
                    xml.Load(FilePath);
                    XmlElement root = xml.DocumentElement;
                    XmlNodeList nodeList = root.GetElementsByTagName("UtData");

                    //行カウント
                    m_RowMax = 0;
                    // RowCnt is the number of lines already used on the current page and returns
                    // to 0 at each page wrap. AllRowCnt counts body lines across all pages and is
                    // never reset.
                    int RowCnt = 0;

                    //明細全体の改ページ判定用のデータ行数
                    int AllRowCnt = 0;

                    //新見積タイトル文言分の行ズレ調整用 見積金額部分を改行して作成されるため
                    string oldMitumoriTitle = "";



                    // A per-row look-ahead flag, cleared at the top of each iteration. When set,
                    // it reserves a blank line after the current row.
                    bool tmpRowCheck = false;

                    //単価表示
                    BribeRio.clsDirectory subDirectory = new BribeRio.clsDirectory();
                    string subPath = subDirectory.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                    StringBuilder key = new StringBuilder(1024);
                    // This reads the same PrintMaster.ini switch as the counting method, which
                    // reads it again during the call below and sets m_TankaVisible to the same
                    // value.
                    GetPrivateProfileString("印刷設定", "単価印刷", "0", key, (uint)key.Capacity, subPath + @"\Master\PrintMaster.ini");
                    if (key.ToString() == "1")
                    {
                        m_TankaVisible = true;
                    }
                    else
                    {
                        m_TankaVisible = false;
                    }



                    //発注書の場合は工事名とメーカー見積を１行追加して作成
                    int HacyuTabletype = 0;

                    // For the first table, HacyuTabletype becomes the line capacity passed to the
                    // counting method. For the second table it stays 0, so that method counts
                    // nothing and the body loop starts at index 0.
                    if (!Hyousi2)
                    {
                        HacyuTabletype = GetHacyuTableCnt(LayoutDataFolder, subPath, FormKind);

                        //発注書テンプレ２のみ工事名とメーカー見積は区別の為壱行ズレるため調整
                        //プリントマスタの値でメーカー見積金額があるかどうかで判定
                        bool blnHyousi2 = true;//初期値はメーカー見積が作成される１行ズレ調整しない
                        // If LAYOUTSETTING.INI is absent, blnHyousi2 stays true and the capacity
                        // is kept. If it is present, a TEM2 value of "0" under SETTINGS (also the
                        // default when the key is missing) keeps the capacity, and any other value
                        // zeroes it below.
                        if (System.IO.File.Exists(LayoutDataFolder + @"\LAYOUTSETTING.INI") == true)
                        {
                            StringBuilder strKubun = new StringBuilder(1024);
                            string subKey = "TEM2";
                            GetPrivateProfileString("SETTINGS", subKey, "0", strKubun, (uint)key.Capacity, LayoutDataFolder + @"\LAYOUTSETTING.INI");

                            if (strKubun.ToString() == "0")//メーカー見積ありの文言
                            {
                                blnHyousi2 = true;
                            }
                            else//メーカー見積なしの文言
                            {
                                blnHyousi2 = false;
                            }
                        }

                        //１行ズレ調整項目に該当して、第２表のページ改ページが「なし」だった場合ズレ調整なし
                        if (!blnHyousi2)
                        {
                            // With the capacity zeroed, no rows are counted off ahead of time, and
                            // every detail row is laid out by the body loop of this method.
                            HacyuTabletype = 0;
                        }
                    }

                    //最終ページ情報となりうる第２表明細データを先に作成
                    int DataRowCnt = 0;
                    // The call runs first and leaves DataRowCnt at the number of UtData rows it
                    // counted as second-table rows; the data loop below starts its scan at that
                    // index, so those rows are not emitted again here. Because the callee also
                    // resets lstTableData, it must run before any cell is added in this method.
                    GetHyousi2HaccyuMeisaiRendoData(FilePath, HacyuTabletype,ref DataRowCnt);
                    


                    // Used only for the second table. It is set once, when the first page fills to
                    // the template row count, and is never cleared afterwards, so it switches the
                    // page capacity from m_RowCount to HacyuPageRowCnt.
                    bool blnPageChange = false;

                    clsTable Table = new clsTable();

                    //発注書第２表の表構成を確認
                    for (int i = 0; i < lstFigure.Count; i++)
                    {
                        // If several figures match, the last one in lstFigure becomes Table. If
                        // none matches, Table keeps its constructor defaults and no page-number
                        // mode is set.
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "発注明細")
                        {
                            Table = (clsTable)lstFigure[i];

                            subDirectory = new BribeRio.clsDirectory();
                            subPath = subDirectory.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                            Table.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;
                        }
                    }

                    for (int i = DataRowCnt; i < nodeList.Count; i++)
                    {
                        XmlNode node = nodeList[i] as XmlNode;

                        tmpRowCheck = false;

                        XmlAttribute attr = node.Attributes["attr"];
                        // This is the same body filter as in the counting method, so both walks
                        // classify rows in the same way.
                        if (attr.Value != "8" & attr.Value != "9" & attr.Value != "10" & attr.Value != "11" & attr.Value != "12")
                        {
                            if (!Table.m_KoujiGoukeiDisp && attr.Value == "9")
                            {
                                //工事計行を表示するのみの特殊な行であるため改行しない
                                continue;
                            }

                            if (Hyousi2)//第２表の場合
                            {
                                //明細用テンプレート設定行数が作成行数に達したら改ページ
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= RowCnt && !blnPageChange)
                                {
                                    RowCnt = 0;

                                    //新見積フラグONはメーカー見積追加によって違うフラグでしか改ページ情報が設定されないため、ここで詰める
                                    blnPageChange = true;
                                }
                                else if(HacyuPageRowCnt <= RowCnt)
                                {
                                    if (blnPageChange)
                                    {
                                        RowCnt = 0;
                                    }
                                }
                            }
                            else//第１表を作成する場合
                            {
                                //明細用テンプレート設定行数が作成行数に達したら改ページ
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= RowCnt)
                                {
                                    RowCnt = 0;
                                }
                            }


                            //表ページ跨ぎ用判定フラグがonでデータがある場合は改行で終了
                            if (Table.m_blnPageChange && attr.Value == "6")
                            {
                                RowCnt = 0;
                            }


                            XmlAttribute nextattr = null;
                            //最終行でない場合
                            if (i + 1 < nodeList.Count)
                            {
                                // This mirrors the look-ahead in the counting method, but it
                                // compares against the template's row count and the current page
                                // position instead of the passed-in capacity.
                                XmlNode nextnode = nodeList[i + 1] as XmlNode;
                                nextattr = nextnode.Attributes["attr"];

                                //次の行が明細でHCH配管表の場合は表改ページ
                                if (nextattr.Value == "6" && cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != (RowCnt + 1))
                                {
                                    if (!m_HCHacyugaku)
                                    {
                                        tmpRowCheck = true;
                                    }
                                }
                            }


                            // Each recognised child becomes one cell in a fixed column: UtNum 1,
                            // UtName 2, UtSiyouString 3, UtOrderVolume 4, UtVolumeUnit 5,
                            // UtTanka_Order 6, UtMitumori_Order 7. Any other element name produces
                            // no cell. A repeated name produces two cells at the same line and
                            // column.
                            for (int j = 0; j < node.ChildNodes.Count; j++)
                            {
                                XmlNode childNode = node.ChildNodes[j] as XmlNode;
                                clsTableDataCell dataCell = new clsTableDataCell();
                                switch (childNode.Name)
                                {
                                    case "UtNum":
                                        //番号
                                        dataCell.m_Value = childNode.InnerText;
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 1;
                                        // int.Parse throws FormatException for a non-numeric attr,
                                        // and that exception escapes because only XmlException is
                                        // handled.
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtName":
                                        //品　名
                                        dataCell.m_Value = childNode.InnerText;
                                        // A ditto-mark name on an attr 1 row gets oldMitumoriTitle
                                        // only while AllRowCnt is still 0. Every name that is not
                                        // a ditto mark is remembered, and a ditto mark on any
                                        // later row is printed as it stands.
                                        if (attr.Value == "1" && AllRowCnt + 1 == 1 && dataCell.m_Value == "　〃")
                                        {
                                            dataCell.m_Value = oldMitumoriTitle;
                                        }
                                        else if (dataCell.m_Value != "　〃")
                                        {
                                            oldMitumoriTitle = dataCell.m_Value;
                                        }

                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 2;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.near;
                                        // Names on attr 7 rows are centred. Names on all other
                                        // body rows are left-aligned.
                                        if (attr.Value == "7")
                                        {
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.center;
                                        }
                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtSiyouString":
                                        //仕様
                                        dataCell.m_Value = childNode.InnerText;
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 3;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.near;
                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtOrderVolume":
                                        //数量
                                        dataCell.m_Value = childNode.InnerText;
                                        float vol;
                                        // Only a non-empty volume is parsed. The parsed value is
                                        // not used, and the cell keeps the original text, but text
                                        // that float.Parse rejects throws FormatException out of
                                        // the method.
                                        if (dataCell.m_Value != "")
                                        {
                                            vol = float.Parse(dataCell.m_Value);
                                        }
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 4;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        // The numeric columns (volume, unit price and amount) are
                                        // right-aligned in the body. The number and unit columns
                                        // are centred.
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.far;

                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtVolumeUnit":
                                        //単位
                                        dataCell.m_Value = childNode.InnerText;
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 5;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtTanka_Order":
                                        //単価
                                        dataCell.m_Value = childNode.InnerText;
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        dataCell.m_Col = 6;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.far;

                                        lstTableData.Add(dataCell);
                                        break;
                                    case "UtMitumori_Order":
                                        //金額
                                        dataCell.m_Value = childNode.InnerText;
                                        if (Table.m_blnPageChange && attr.Value == "9")
                                        {
                                            dataCell.m_Row = Table.m_TableDic[Table.m_CurrentTableMode].m_RowCount;
                                        }
                                        else
                                        {
                                            dataCell.m_Row = RowCnt + 1;
                                        }
                                        
                                        dataCell.m_Col = 7;
                                        dataCell.m_Attr = int.Parse(attr.Value);
                                        dataCell.m_Alignmet = FONTPOSITIONMODE.far;

                                        lstTableData.Add(dataCell);
                                        break;
                                }
                            }

                            // Empty UtData elements produce no cells and take no line. Rows with
                            // children advance all three counters together.
                            if (node.ChildNodes.Count > 0)
                            {
                                m_RowMax++;
                                RowCnt++;
                                AllRowCnt++;
                            }


                            //見積の場合は改ページ
                            if ((attr.Value == "7" && cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != RowCnt) || tmpRowCheck)
                            {
                                m_RowMax++;
                                RowCnt++;
                                AllRowCnt++;
                            }
                        }
                    }







                    //----------------------------------------------------------------
                    //ここから最終行の表題・小計・合計・明細付欄・工品計など

                    Table.m_GoukeiDisp = true;

                    // Footer pass. It always runs and rescans from index 0, including any rows the
                    // counting method consumed. Footer cells are placed relative to the template's
                    // m_RowCount instead of RowCnt.
                    if (Table.m_GoukeiDisp)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            XmlNode node = nodeList[i] as XmlNode;
                            XmlAttribute attr = node.Attributes["attr"];
                            // Any attr outside 0 to 7 is handled here. Values 13 to 15 therefore
                            // also received body cells in the loop above.
                            if (attr.Value != "0" & attr.Value != "1" & attr.Value != "7" & attr.Value != "4" & attr.Value != "5" & attr.Value != "3" & attr.Value != "2" & attr.Value != "6")
                            {
                                //明細用テンプレート設定行数が作成行数に達したら改ページ
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= RowCnt)
                                {
                                    // RowCnt is still wrapped and advanced here to keep m_RowMax
                                    // in step, but no footer cell takes its line from it.
                                    RowCnt = 0;
                                }

                                for (int j = 0; j < node.ChildNodes.Count; j++)
                                {
                                    XmlNode childNode = node.ChildNodes[j] as XmlNode;
                                    clsTableDataCell dataCell = new clsTableDataCell();
                                    switch (childNode.Name)
                                    {
                                        case "UtNum":
                                            //番号
                                            dataCell.m_Value = childNode.InnerText;

                                            if (attr.Value == "11")//見積金額
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "13")
                                            {
                                                // For attr 13, type 0 puts the cell two lines above
                                                // the bottom, and types 1 or 2 put it on the last
                                                // line. m_UtiwakeBikouVisible of 0 or 1 gives the
                                                // same line, and any other combination leaves m_Row
                                                // unset.
                                                if ((m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if ((m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if ((m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                            }
                                            else if (attr.Value == "14")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "15")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 1;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtName":
                                            //品　名
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")//発注金額
                                            {
                                                //表題なし　発注金額表示
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")//小計
                                            {
                                                //小計
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")//他工程
                                            {
                                                //他工程
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")//見積金額
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")//消費税金額
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 2;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            // Footer names are centred, whereas body names are
                                            // left-aligned except on attr 7 rows.
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtSiyouString":
                                            //仕様
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 3;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.near;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtOrderVolume":
                                            //数量
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 4;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            // In the footer the volume is centred, unlike the
                                            // right-aligned volume in body rows.
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtVolumeUnit":
                                            //単位
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 5;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.center;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtTanka_Order":
                                            //単価
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 6;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.far;

                                            lstTableData.Add(dataCell);
                                            break;
                                        case "UtMitumori_Order":
                                            //金額
                                            dataCell.m_Value = childNode.InnerText;
                                            if (attr.Value == "8")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (attr.Value == "9")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (attr.Value == "10")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (attr.Value == "11")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (attr.Value == "12")
                                            {
                                                dataCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            dataCell.m_Col = 7;
                                            dataCell.m_Attr = int.Parse(attr.Value);
                                            dataCell.m_Alignmet = FONTPOSITIONMODE.far;

                                            lstTableData.Add(dataCell);
                                            break;
                                    }
                                }

                                // Footer lines are added to m_RowMax and m_SpecialRowCount, but
                                // not to AllRowCnt.
                                if (node.ChildNodes.Count > 0)
                                {
                                    m_RowMax++;
                                    RowCnt++;
                                    m_SpecialRowCount++;
                                }
                            }
                        }
                    }
                }
                catch (XmlException xe)
                {
                    // Load fails before any cell is added, so lstTableData stays empty and
                    // m_SpecialRowCount stays 0 after the message box is closed.
                    System.Windows.Forms.MessageBox.Show(xe.Message);
                }
            }
        }



    }
}
