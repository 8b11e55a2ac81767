/*
 * Reads the UtData rows of an XML file and turns each child element into a clsTableDataCell for
 * the detail-breakdown table. Each cell gets a value, row, column, numeric attr, alignment and
 * font style, and the cells are returned through the ref list. Print switches are first read from
 * Master\PrintMaster.ini and set on the class and on the last 内訳明細 table found in lstFigure. A
 * first pass places ordinary rows, using a counter that wraps at the table's row count. When that
 * table's m_GoukeiDisp is set, a second pass pins summary rows to fixed rows counted back from the
 * bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CallaRen;
using System.Xml;
using BribeRio;
using System.Windows.Forms;

namespace TSCreatePrintData
{
    /// <summary>
    /// 内訳明細印刷データ作成クラス
    /// </summary>
    public partial class clsCreatePrintData
    {
        #region "内訳明細連動データ　読み込み処理"
        /// <summary>
        /// 明細書連動データ取り込み処理
        /// </summary>
        /// <param name="FilePath">明細書連動データ格納ディレクトリ</param>
        /// <param name="cFigure">内訳明細情報</param>
        /// <param name="LayoutDataFolder">レイアウトフォルダ</param>
        /// <param name="FormKind">帳票区分</param>
        public void ReadUtiwakeMeisaiRendoData(string FilePath, clsFigure cFigure, string LayoutDataFolder, int FormKind, ref List<clsTableDataCell> lstTableDataWork)
        {     
            // The list is replaced rather than appended to, so any cells the caller passed in are
            // dropped. When the file does not exist, the caller gets this empty list and no INI
            // setting or table field is touched.
            lstTableDataWork = new List<clsTableDataCell>();

            XmlDocument xdoc = new XmlDocument();
            // With XmlResolver set to null, Load does not resolve external resources the file
            // refers to, such as a DTD or external entities. Parsing then uses only the file's own
            // content.
            xdoc.XmlResolver = null;
            // A missing file is not reported. The method falls through to its end and leaves the
            // empty list created above as the result.
            if (System.IO.File.Exists(FilePath) == true)
            {
                // Only XmlException is caught below. A FormatException from Int32.Parse or
                // Single.Parse inside this block, or any other exception, leaves the method and
                // reaches the caller, along with whatever cells were already added.
                try
                {
                    // Load reads and parses the whole file before any cell is built. Malformed XML
                    // raises XmlException, which the handler at the end shows in a message box.
                    xdoc.Load(FilePath);
                    XmlElement root = xdoc.DocumentElement;
                    // GetElementsByTagName returns every UtData element below the root at any
                    // depth, in document order. Both passes walk this same list, so document order
                    // decides the order in which cells enter lstTableDataWork.
                    XmlNodeList UtDataNodeList = root.GetElementsByTagName("UtData");

                    // intRow is a zero-based row counter shared by both passes and never reset
                    // between them. In the first pass an ordinary row is printed on intRow + 1. In
                    // the second pass the counter only advances; it does not pick rows.
                    int intRow = 0;

                    //外部ファイル（単価印刷）
                    BribeRio.clsDirectory clsDirObjectFolder = new BribeRio.clsDirectory();
                    // The app-data install folder for the EIGYOUM application code is the base of
                    // every INI path in this method. Each setting is read from
                    // Master\PrintMaster.ini under that folder.
                    string stfDirNameFoldFolder = clsDirObjectFolder.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                    StringBuilder stbGetTanka = new StringBuilder(1024);
                    // GetPrivateProfileString copies the value of key 単価印刷 in section 印刷設定 into
                    // the buffer. It copies the default "0" when the key or the file is missing,
                    // and cuts the text to fit the 1024-character buffer.
                    GetPrivateProfileString("印刷設定", "単価印刷", "0",
                          stbGetTanka, (uint)stbGetTanka.Capacity, stfDirNameFoldFolder + @"\Master\PrintMaster.ini");
                    // Only the exact text "1" counts as on. Any other text, including "0", an
                    // empty value or "1 " with a trailing space, leaves unit prices subject to the
                    // quantity-1 blanking applied further down.
                    if (stbGetTanka.ToString() == "1")
                    {
                        // With m_TankaVisible true, UtTanka_B, UtTanka_G and UtArariRitu keep
                        // their text even on rows whose quantity is 1.
                        m_TankaVisible = true;
                    }
                    else
                    {
                        // False is also the result when the INI file or key is absent, because the
                        // default "0" is not "1".
                        m_TankaVisible = false;
                    }

                    //外部ファイル（備考印刷）
                    StringBuilder stbGetBikou = new StringBuilder(1024);
                    // The 備考印刷 key in section 内訳明細設定 controls the note column. In the first pass,
                    // 0 drops every UtNote cell. The same value also takes part in the UtMitumori
                    // column and the attr 13 row tests below.
                    GetPrivateProfileString("内訳明細設定", "備考印刷", "0",
                          stbGetBikou, (uint)stbGetBikou.Capacity, stfDirNameFoldFolder + @"\Master\PrintMaster.ini");
                    // Int32.Parse needs plain integer text. An empty or non-numeric INI value
                    // throws FormatException, which the XmlException handler does not catch.
                    // Integers other than 0 and 1 are stored but make every m_UtiwakeBikouVisible
                    // test further down fail.
                    m_UtiwakeBikouVisible = Int32.Parse(stbGetBikou.ToString());

                    // blnVolume is true unless the current UtData element's UtVolume parsed to
                    // exactly 1. The first pass resets it for every element.
                    Boolean blnVolume = true;

                    //改ページ情報取得
                    clsTable cTable = new clsTable();
                    // Each figure that is a 表 of type 内訳明細 is cast to clsTable and receives the
                    // page settings. The loop overwrites cTable on every match, so with several
                    // matches the last one drives all the placement below. With none, cTable stays
                    // the clsTable created just above.
                    for (int i = 0; i < lstFigure.Count; i++)
                    {
                        // Both the figure kind and the table kind are compared as exact strings. A
                        // figure with other text in either field is ignored and never becomes
                        // cTable.
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "内訳明細")
                        {
                            cTable = (clsTable)lstFigure[i];

                            //外部ファイル（ページ切替）
                            BribeRio.clsDirectory clsDirObject = new BribeRio.clsDirectory();
                            // The directory and INI keys are looked up again for every matching
                            // table, so each matching table gets the same page-split and
                            // page-number settings read from the same file.
                            string stfDirNameFold = clsDirObject.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                            StringBuilder stbPageKirikae = new StringBuilder(1024);
                            GetPrivateProfileString("内訳明細設定", "ページ切替え", "0",
                                  stbPageKirikae, (uint)stbPageKirikae.Capacity, stfDirNameFold + @"\Master\PrintMaster.ini");
                            // ページ切替え is read inversely: the text "0", which is also the default
                            // when the key is absent, turns page splitting on, and any other text
                            // turns it off. Page splitting makes attr 6 rows restart the counter
                            // and pins attr 9, 7 and 8 rows to the last rows of the page.
                            if (stbPageKirikae.ToString() == "0")
                            {
                                // While m_blnPageChange is true, the cell rows for attr 9, 7 and 8
                                // are taken from the table's row count instead of from intRow.
                                cTable.m_blnPageChange = true;
                            }
                            else
                            {
                                // With splitting off, attr 6, 7, 8 and 9 rows flow with the
                                // counter like any other row and only wrap when the page is full.
                                cTable.m_blnPageChange = false;
                            }

                            //外部ファイル（ページ番号表示位置）
                            StringBuilder stb = new StringBuilder(1024);
                            GetPrivateProfileString("内訳明細設定", "ページ番号", "0",
                                  stb, (uint)stb.Capacity, stfDirNameFold + @"\Master\PrintMaster.ini");
                            // Each of the texts "0" to "6" of ページ番号 maps to one PAGENUM mode. Any
                            // other text matches no branch, so m_SetPageNumDisp keeps whatever
                            // value the table already held.
                            if (stb.ToString() == "0")
                            {
                                // "0", the default for a missing key, selects no page number at
                                // all.
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.nothing;
                            }
                            else if (stb.ToString() == "1")
                            {
                                // "1" and "2" both centre the number. The second form also shows
                                // the total page count.
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumonly;
                            }
                            else if (stb.ToString() == "2")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;
                            }
                            else if (stb.ToString() == "3")
                            {
                                // "3" and "4" are the right-hand pair, with and without the total.
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumonly;
                            }
                            else if (stb.ToString() == "4")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumandallnum;
                            }
                            else if (stb.ToString() == "5")
                            {
                                // "5" and "6" are the left-hand pair, with and without the total.
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumonly;
                            }
                            else if (stb.ToString() == "6")
                            {
                                cTable.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumandallnum;
                            }
                        }
                    }

                    // The first pass builds cells for every row except the summary rows. Example
                    // with a row count of 20 and page splitting on: ordinary rows fill rows 1 to
                    // 20 through intRow, and the 21st placed row wraps back to row 1. An attr 6
                    // row always restarts at row 1. Attr 9, 7 and 8 rows land on rows 20, 18 and
                    // 19.
                    for (int nodeIndex = 0; nodeIndex < UtDataNodeList.Count; nodeIndex++)
                    {
                        // The list is indexed rather than enumerated so that the element after the
                        // current one can be read as a look-ahead.
                        XmlNode node = UtDataNodeList[nodeIndex];
                        // Because the reset happens here, the quantity-1 test affects only later
                        // children of the same UtData element. UtVolume must come before
                        // UtTanka_B, UtTanka_G and UtArariRitu inside the element for those values
                        // to be blanked.
                        blnVolume = true;

                        // attr属性の取得
                        XmlAttribute attr = node.Attributes["attr"];

                        // Attr 11 to 15 are left to the second pass. If m_KoujiGoukeiDisp is
                        // false, the empty branches below also drop attr 9, 7 and 8 rows. Every
                        // other attr value, including ones no branch names, is placed in this
                        // pass.
                        if (attr.Value != "11" && attr.Value != "12" && attr.Value != "13" && attr.Value != "14" && attr.Value != "15")
                        {
                            //工事費項目が非表示、工事費項目のものは取り込まない
                            if (!cTable.m_KoujiGoukeiDisp && attr.Value == "9")
                            {
                            }
                            //工事費項目、合計・小計が非表示、工事費小計のものは取り込まない
                            else if (!cTable.m_KoujiGoukeiDisp && attr.Value == "7")
                            {
                            }
                            //工事費項目、合計・小計が非表示、工事費合計のものは取り込まない
                            else if (!cTable.m_KoujiGoukeiDisp && attr.Value == "8")
                            {
                            }
                            else
                            {
                                // Rows dropped by the empty branches above never reach this point,
                                // so they do not advance intRow. The wrap test reads cTable's
                                // dictionary with cFigure.m_CurrentTableMode as the key. Once
                                // intRow equals that row count (20 of 20, say), it restarts at 0
                                // and the next row prints on row 1.
                                if (cTable.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= intRow)
                                {
                                    // A wrap starts a new page: the next placed row is treated as
                                    // the first row of that page, which the unnamed-heading check
                                    // below relies on.
                                    intRow = 0;
                                }

                                //ページ分割の場合は表最大行に取り込む
                                if (cTable.m_blnPageChange && attr.Value == "6")
                                {
                                    // With page splitting on, an attr 6 row always starts at row
                                    // 1, even if the previous page is not full. Rows after it
                                    // continue from row 2.
                                    intRow = 0;
                                }

                                //次のデータを取得し、工事費項目タイトルの場合は
                                if (nodeIndex + 1 < UtDataNodeList.Count)
                                {
                                    // This look-ahead is skipped for the last UtData element,
                                    // which cannot be followed by a summary row.
                                    XmlNode node2 = UtDataNodeList[nodeIndex + 1];
                                    XmlAttribute attr2 = node2.Attributes["attr"];

                                    // && binds tighter than ||, so the test reads as attr 1
                                    // followed by attr 11, or attr 1 followed by attr 13. Only an
                                    // attr 1 row directly before one of those two summary rows is
                                    // checked for an empty name.
                                    if (attr.Value == "1" && attr2.Value == "11" || attr.Value == "1" && attr2.Value == "13")
                                    {
                                        // The first child node is taken as the name-bearing
                                        // element, whatever its tag. Its InnerText is the
                                        // concatenated text of that node and its descendants.
                                        XmlNode tmpNode = node.ChildNodes[0];

                                        // When the name is empty the continue moves on to the next
                                        // UtData element. No cell is created and intRow does not
                                        // advance, so the row slot is not used.
                                        if (tmpNode.InnerText == "")
                                        {
                                            //工事費項目に名称が存在しない場合は取り込まない。
                                            continue;
                                        }
                                    }
                                }
                                // intRow + 1 == 1 means the row would be the first on its page:
                                // intRow is 0 at the start, after a wrap, or after an attr 6
                                // reset. An unnamed attr 1 row is therefore never printed at the
                                // top of a page.
                                if (attr.Value == "1" && intRow + 1 == 1)
                                {
                                    XmlNode tmpNode = node.ChildNodes[0];

                                    // Dropping here also keeps intRow at 0, so the next kept row
                                    // becomes the first row of the page instead.
                                    if (tmpNode.InnerText == "")
                                    {
                                        //ページの１行めに工事費項目に名称が存在しない場合は取り込まない。
                                        continue;
                                    }
                                }

                                // Each child element of the row yields at most one cell. The
                                // switch picks the column, alignment and font from the child's tag
                                // name, and the row follows the same pinned-or-counter rule for
                                // every tag.
                                for (int elemIndex = 0; elemIndex < node.ChildNodes.Count; elemIndex++)
                                {
                                    XmlNode node3 = node.ChildNodes[elemIndex];

                                    // A new cell is made for every child, but it is added to the
                                    // list only inside a matching case. Children with unrecognised
                                    // tags, and UtNote while notes are off, leave no cell behind.
                                    clsTableDataCell cell = new clsTableDataCell();

                                    // Tag names are matched case-sensitively as written, for
                                    // example "UtNum" and not "utnum".
                                    switch (node3.Name)
                                    {
                                        case "UtNum":
                                            #region "（行）"
                                            // UtNum goes to column 1, centred. It is bold only on
                                            // attr 6 rows.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                // These pinned rows use cTable.m_CurrentTableMode as
                                                // the key, while the wrap check uses cFigure's mode.
                                                // With a row count of 20, attr 9 prints on row 20,
                                                // attr 7 on 18 and attr 8 on 19, and intRow still
                                                // advances after the element.
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                // intRow is zero-based and printed rows are
                                                // one-based, so intRow 0 prints on row 1 and intRow
                                                // 19 on row 20.
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            cell.m_Col = 1;
                                            // m_Attr keeps the numeric form of the attr text. The
                                            // filters above compare text only, so a non-numeric
                                            // attr that reaches this point throws FormatException.
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            // Only attr 6 makes the number bold. Pinned rows 7, 8
                                            // and 9 keep a regular number even though their names
                                            // are bold.
                                            if (attr.Value == "6")
                                            {
                                                cell.m_FntStyle = System.Drawing.FontStyle.Bold;
                                            }
                                            else
                                            {
                                                cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            }

                                            #endregion

                                            #region "（リストに登録）"
                                            // Cells go into the list in document order, element by
                                            // element and child by child. The list is not sorted
                                            // by row or column here.
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtName":
                                            #region "（行）"
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                // The name column uses the same three pinned
                                                // positions, so a subtotal's number and name end up
                                                // on the same row.
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }

                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"

                                            // UtName goes to column 2, left-aligned (near) on
                                            // normal rows.
                                            cell.m_Col = 2;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.near;
                                            // Attr 9, 7 and 8 rows have their name centred. An
                                            // attr 6 row keeps the near alignment set just above.
                                            if (attr.Value == "9" || attr.Value == "7" || attr.Value == "8")
                                            {
                                                cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            }
                                            // Attr 6, 9, 7 and 8 names are bold; every other name
                                            // is regular weight.
                                            if (attr.Value == "6" || attr.Value == "9" || attr.Value == "7" || attr.Value == "8")
                                            {
                                                cell.m_FntStyle = System.Drawing.FontStyle.Bold;
                                            }
                                            else
                                            {
                                                cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            }

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtSiyou":
                                            #region "（行）"
                                            // UtSiyou carries no special formatting for any attr
                                            // value. Only its row depends on attr and on page
                                            // splitting.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }

                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtSiyou goes to column 3, near-aligned, always in
                                            // regular weight.
                                            cell.m_Col = 3;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.near;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtVolume":
                                            #region "（行）"
                                            // The raw quantity text is kept as the cell value. The
                                            // parse below only decides whether the price columns
                                            // are blanked.
                                            cell.m_Value = node3.InnerText;

                                            // A non-empty quantity that parses to exactly 1, such
                                            // as "1" or "1.0", clears blnVolume for this element.
                                            // Single.Parse follows the current culture, and
                                            // non-numeric text throws FormatException. An empty
                                            // quantity leaves blnVolume true.
                                            if (cell.m_Value != "" && Single.Parse(cell.m_Value) == 1)
                                            {
                                                blnVolume = false;
                                            }

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                // Quantity cells on pinned rows follow the same rows
                                                // as the other columns: row count, row count − 1 or
                                                // row count − 2.
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtVolume goes to column 4, right-aligned (far).
                                            cell.m_Col = 4;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtUnit":
                                            #region "（行）"
                                            // UtUnit takes the same row as the rest of the
                                            // element's children.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtUnit goes to column 5, centred.
                                            cell.m_Col = 5;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtTanka_B":
                                            #region "（行）"
                                            // The price text is kept unless the blanking rule
                                            // applies.
                                            cell.m_Value = node3.InnerText;

                                            //数量数値が１の場合は単価をクリア

                                            if (blnVolume == false && m_TankaVisible == false)
                                            {
                                                // The price is blanked only when both conditions
                                                // hold: this element's quantity was 1 and 単価印刷 was
                                                // not "1". Example: quantity 1 with 単価印刷 "0" prints
                                                // an empty price, while quantity 2, or 単価印刷 "1",
                                                // keeps the text. The empty cell is still added.
                                                cell.m_Value = "";
                                            }

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                // Blanked or not, the price cell is placed with the
                                                // same pinned-or-counter rule.
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }

                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtTanka_B, UtTanka_G and UtArariRitu all go to
                                            // column 6 in this pass. An element carrying more than
                                            // one of them yields several cells at the same row and
                                            // column.
                                            cell.m_Col = 6;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtTanka_G":
                                            #region "（行）"
                                            // UtTanka_G follows the same blanking rule as
                                            // UtTanka_B.
                                            cell.m_Value = node3.InnerText;

                                            //数量数値が１の場合は単価をクリア
                                            if (blnVolume == false && m_TankaVisible == false)
                                            {
                                                // Only the value is emptied; the cell keeps its
                                                // position and is still added.
                                                cell.m_Value = "";
                                            }

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 6 again: in this pass UtTanka_G shares the
                                            // price column with UtTanka_B.
                                            cell.m_Col = 6;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtArariRitu":
                                            #region "（行）"
                                            // The margin rate uses the same quantity-1 blanking as
                                            // the two price fields.
                                            cell.m_Value = node3.InnerText;

                                            //数量数値が１の場合は単価をクリア
                                            if (blnVolume == false && m_TankaVisible == false)
                                            {
                                                cell.m_Value = "";
                                            }

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 6 as well, right-aligned like the prices.
                                            cell.m_Col = 6;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtMitumori_B":
                                            #region "（行）"
                                            // UtMitumori_B takes the shared row rule first. Its
                                            // column then depends on m_UtiwakeTableType: type 0
                                            // gives column 7 and type 2 gives column 5, each only
                                            // when 備考印刷 is 0 or 1.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            //外部ファイル（備考印刷有無）
                                            if ((m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A1憑性見積書の場合
                                                cell.m_Col = 7;
                                            }
                                            else if ((m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A3既存見積書印刷の場合
                                                cell.m_Col = 5;
                                            }
                                            // If neither column branch matched (type 1, or 備考印刷
                                            // outside 0 and 1), the cell is still added. It keeps
                                            // whatever column clsTableDataCell starts with.
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtMitumori_G":
                                            #region "（行）"
                                            // UtMitumori_G mirrors UtMitumori_B with different
                                            // types: type 1 gives column 7 and type 2 gives column
                                            // 4.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            //外部ファイル（備考印刷有無）
                                            if ((m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A2印刷見積書の場合
                                                cell.m_Col = 7;
                                            }
                                            else if ((m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A3既存見積書印刷の場合
                                                cell.m_Col = 4;
                                            }
                                            // With type 0, or 備考印刷 outside 0 and 1, no column is
                                            // set here and the cell keeps its initial column.
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtSagaku":
                                            #region "（行）"
                                            // The difference amount uses the shared row rule with
                                            // no formatting that depends on attr.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtSagaku always goes to column 7. It can share that
                                            // column with a UtMitumori cell on the same row when
                                            // the table type sends one there.
                                            cell.m_Col = 7;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtNote":
                                            //外部ファイル（備考印刷有無）
                                            if (m_UtiwakeBikouVisible == 0)
                                            {
                                                // This continue applies to the enclosing for loop
                                                // over child elements, not to the switch. The note
                                                // child is skipped, the next child is handled, and
                                                // the row still advances afterwards.
                                                continue;
                                            }

                                            #region "（行）"
                                            // Notes reach this point only when 備考印刷 is non-zero;
                                            // any non-zero integer, such as 2, keeps them.
                                            cell.m_Value = node3.InnerText;

                                            //ページ分割の場合は表最大行に取り込む
                                            if (cTable.m_blnPageChange && attr.Value == "9")
                                            {
                                                // Pinned note rows line up with the other columns of
                                                // the same subtotal or total row.
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "7")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cTable.m_blnPageChange && attr.Value == "8")
                                            {
                                                cell.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else
                                            {
                                                cell.m_Row = intRow + 1;
                                            }

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Notes go to column 8, near-aligned, regular weight.
                                            cell.m_Col = 8;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.near;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion

                                            #endregion
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // intRow advances once for every kept UtData element that has any
                                // child nodes, even if none of them produced a cell. For example,
                                // an element holding only UtNote while notes are off still takes
                                // up a line.
                                if (node.ChildNodes.Count > 0)
                                {
                                    intRow++;
                                }
                            }
                        }
                    }

                    //合計の印刷
                    if (cTable.m_GoukeiDisp)
                    {
                        // The second pass runs only when the chosen table's m_GoukeiDisp is set.
                        // It walks the same UtData list again and places the summary rows at fixed
                        // positions near the bottom of the table, not at the counter.
                        for (int nodeIndex = 0; nodeIndex < UtDataNodeList.Count; nodeIndex++)
                        {
                            XmlNode node = UtDataNodeList[nodeIndex];
                            // As in the first pass, every UtData element must carry an attr
                            // attribute, because its Value is read directly.
                            XmlAttribute attr = node.Attributes["attr"];

                            // This test lets through every attr outside the texts "0" to "9": "11"
                            // to "15", and also values such as "10" or "16". For the latter, no
                            // row branch below matches, and the cell keeps clsTableDataCell's
                            // initial row.
                            if (attr.Value != "0" &&
                                attr.Value != "1" &&
                                attr.Value != "4" &&
                                attr.Value != "5" &&
                                attr.Value != "3" &&
                                attr.Value != "2" &&
                                attr.Value != "6" &&
                                attr.Value != "7" &&
                                attr.Value != "8" &&
                                attr.Value != "9")
                            {
                                // This wrap check reads cFigure's table rather than cTable's.
                                // intRow does not choose rows in this pass, so the reset changes
                                // nothing visible.
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= intRow)
                                {
                                    intRow = 0;
                                }

                                // Each child becomes at most one cell, chosen by tag name as in
                                // the first pass. In this pass only the attr 13 row depends on any
                                // setting, and only the UtMitumori_B column on m_UtiwakeTableType.
                                for (int elemIndex = 0; elemIndex < node.ChildNodes.Count; elemIndex++)
                                {
                                    XmlNode node3 = node.ChildNodes[elemIndex];

                                    clsTableDataCell cell = new clsTableDataCell();

                                    switch (node3.Name)
                                    {
                                        // In the second pass UtNum goes to column 1, centred and
                                        // in regular weight. Its row comes from attr alone, not
                                        // from intRow.
                                        case "UtNum":
                                            #region "（行）"
                                            // Rows are counted back from cFigure's row count for
                                            // its current table mode. Example with a row count of
                                            // 30: attr 11 goes to row 26, 12 to 27, 13 to 28 (or
                                            // 30, as below), 14 to 29 and 15 to 30.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                // Below, the attr 13 UtNum row depends on
                                                // m_UtiwakeTableType. Types 0 and 2 give row count −
                                                // 2, and type 1 gives the last row, which it shares
                                                // with attr 15. Any other type, or 備考印刷 outside 0
                                                // and 1, sets no row.
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（備考印刷有無）
                                                if ((m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    //A1憑性見積もりの場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if ((m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 1 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    //A2見積書印刷の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if ((m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0))
                                                {
                                                    //A3既存見積書印刷の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                // Attr 14 always sits one row above the last,
                                                // whatever the table or note settings.
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                // Attr 15 always takes the table's last row.
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Unlike the first pass, the number column of a
                                            // summary row is never bold.
                                            cell.m_Col = 1;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtName":
                                            #region "（行）"
                                            // From UtName onward, the attr 13 row depends on
                                            // m_KoujiTableType instead. Values 0 and 2 give row
                                            // count − 2, 1 gives the last row, and any other value
                                            // sets no row. If the two settings disagree, the
                                            // number and the rest of an attr 13 row can land on
                                            // different rows.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                // With a row count of 30, an attr 11 name lands on
                                                // row 26, the same row as its number.
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                // Attr 14 and 15 names follow the same fixed rows as
                                                // their numbers.
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            cell.m_Col = 2;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            // Summary-row names are centred and always bold in
                                            // column 2, whatever their attr.
                                            cell.m_FntStyle = System.Drawing.FontStyle.Bold;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtSiyou":
                                            #region "（行）"
                                            // UtSiyou uses the same attr-to-row mapping as UtName,
                                            // including the m_KoujiTableType choice for attr 13.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 3, near-aligned, regular weight, as in the
                                            // first pass.
                                            cell.m_Col = 3;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.near;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtVolume":
                                            #region "（行）"
                                            // In this pass the quantity is not parsed, so
                                            // blnVolume keeps its value from the first pass.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Here the quantity column is centred rather than
                                            // right-aligned as in the first pass.
                                            cell.m_Col = 4;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtUnit":
                                            #region "（行）"
                                            // UtUnit rows follow the same mapping; with
                                            // m_KoujiTableType 1, an attr 13 unit cell shares the
                                            // last row with attr 15.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 5, centred, as in the first pass.
                                            cell.m_Col = 5;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.center;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion

                                            break;
                                        case "UtTanka_B":
                                            #region "（行）"
                                            // No blanking rule applies to UtTanka_B in this pass,
                                            // so its text is always kept.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // UtTanka_B stays in column 6.
                                            cell.m_Col = 6;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtTanka_G":
                                            #region "（行）"
                                            // UtTanka_G is also never blanked here.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // In this pass UtTanka_G moves to column 7. There it
                                            // shares the column with UtMitumori_G and UtSagaku,
                                            // and with UtMitumori_B when the table type is 0.
                                            cell.m_Col = 7;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtArariRitu":
                                            #region "（行）"
                                            // blnVolume is not reset in this pass. It still holds
                                            // its value after the last UtData element of the first
                                            // pass, which is false only if that element was kept
                                            // and had a quantity of 1. That single value decides
                                            // blanking for every summary row below.
                                            cell.m_Value = node3.InnerText;

                                            //数量数値が１の場合は単価をクリア
                                            if (blnVolume == false && m_TankaVisible == false)
                                            {
                                                // Only the margin rate is blanked in this pass; the
                                                // two price fields never are.
                                                cell.m_Value = "";
                                            }
                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // The margin rate stays in column 6, next to
                                            // UtTanka_B.
                                            cell.m_Col = 6;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtMitumori_B":
                                            #region "（行）"
                                            // UtMitumori_B rows use the m_KoujiTableType mapping
                                            // for attr 13, while its column depends on
                                            // m_UtiwakeTableType as in the first pass.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            //外部ファイル（備考印刷有無）
                                            if ((m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 0 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A1憑性見積書の場合
                                                cell.m_Col = 7;
                                            }
                                            else if ((m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 1) || (m_UtiwakeTableType == 2 && m_UtiwakeBikouVisible == 0))
                                            {
                                                //A3既存見積書印刷の場合
                                                cell.m_Col = 5;
                                            }
                                            // Type 1, or 備考印刷 outside 0 and 1, leaves the column
                                            // unset, and the cell is still added.
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtMitumori_G":
                                            #region "（行）"
                                            // UtMitumori_G rows follow the same mapping as the
                                            // other columns.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Here UtMitumori_G is always column 7, with no
                                            // dependence on table type, unlike the first pass.
                                            cell.m_Col = 7;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;
                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion
                                            break;
                                        case "UtSagaku":
                                            #region "（行）"
                                            // UtSagaku also follows the shared summary-row
                                            // mapping.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            #endregion

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 7 again, so a summary row can hold several
                                            // right-aligned cells in that column.
                                            cell.m_Col = 7;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.far;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion

                                            break;
                                        case "UtNote":
                                            #region "（行）"
                                            // Notes are placed in this pass whatever 備考印刷 says;
                                            // only the first pass drops them when it is 0.
                                            cell.m_Value = node3.InnerText;

                                            //合計行（ページ不問3行目）
                                            if (attr.Value == "11")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            //消費税等相当額行（ページ不問4行目）
                                            else if (attr.Value == "12")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            //見積金額行（ページ不問5行目）
                                            else if (attr.Value == "13")
                                            {
                                                //外部ファイル（工事名表示有無）
                                                if (m_KoujiTableType == 0)
                                                {
                                                    //テキスト表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                                else if (m_KoujiTableType == 1)
                                                {
                                                    //図形文字表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                                }
                                                else if (m_KoujiTableType == 2)
                                                {
                                                    //非表示の場合
                                                    cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                                }
                                            }
                                            //工事日数行（ページ不問11行目）
                                            else if (attr.Value == "14")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            //見積有効期間行（ページ不問12行目）
                                            else if (attr.Value == "15")
                                            {
                                                cell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }

                                            #region "（列・属性・水平位置・書体継承）"
                                            // Column 8, near-aligned, as in the first pass.
                                            cell.m_Col = 8;
                                            cell.m_Attr = Int32.Parse(attr.Value);
                                            cell.m_Alignmet = FONTPOSITIONMODE.near;
                                            cell.m_FntStyle = System.Drawing.FontStyle.Regular;

                                            #endregion

                                            #region "（リストに登録）"
                                            lstTableDataWork.Add(cell);
                                            #endregion

                                            #endregion
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // The counter still advances for each summary row that has
                                // children. Because pinned rows ignore it, this only feeds the
                                // wrap check at the top of this loop.
                                if (node.ChildNodes.Count > 0)
                                {
                                    intRow++;
                                }

                            }
                        }
                    }
                }
                catch (XmlException xmlEx)
                {
                    // Only the parser's message is shown. Cells added before the error stay in
                    // lstTableDataWork, and the method returns normally, so the caller receives a
                    // partial list.
                    MessageBox.Show(xmlEx.Message);
                }
            }
        }
        #endregion
    }
}
