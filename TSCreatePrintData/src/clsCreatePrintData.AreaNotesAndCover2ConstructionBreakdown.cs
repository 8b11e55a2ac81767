/*
 * Reads three kinds of XML files (an area table, a notes list and a construction breakdown) and
 * turns each into a fresh lstTableData list of clsTableDataCell entries, each holding a text
 * value, a 1-based row and column, an alignment and a font style, plus an attr code for the
 * breakdown. Each reader first replaces lstTableData and returns with that empty list when the
 * file does not exist. It then loads the document with XmlResolver cleared, walks the item
 * elements and maps each known child element name to a fixed column. The readers also set the
 * shared m_RowMax, and the breakdown reader also sets m_SpecialRowCount: the area and notes
 * readers fix m_RowMax at 6, while the breakdown reader counts the items it places. Only
 * XmlException is caught and shown in a MessageBox, and each call discards the cells of the
 * previous call.
 */
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Xml;

using BribeRio;          //dll
using CallaRen;
using System.Windows.Forms;
using System.Drawing;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// 面積表の文字列を読み込んで描画したものを作成します。
        /// </summary>
        /// <param name="FilePath">読み込みファイルパス</param>
        public void ReadMensekihyouRendoData(string FilePath)
        {
            // The list is replaced before the file check, so a missing file leaves an empty list
            // rather than the cells from an earlier read.
            lstTableData = new List<clsTableDataCell>();

            XmlDocument xmldoc = new XmlDocument();
            // Clearing XmlResolver stops Load from fetching external DTDs or entities the file
            // refers to, so parsing depends only on the file's own content.
            xmldoc.XmlResolver = null;
            // A missing file is not treated as an error: the method returns quietly, and m_RowMax
            // keeps its previous value because it is only set after loading.
            if (!File.Exists(FilePath))
            {
                // なにもしない
                return;
            }

            try
            {
                // Malformed XML makes Load throw XmlException, which the handler at the end
                // reports; other exception types raised in this block are not caught and reach the
                // caller.
                xmldoc.Load(FilePath);
                XmlElement xmlrootelem = xmldoc.DocumentElement;     //ルートを取得

                // GetElementsByTagName matches MensekiItem elements at any depth under the root,
                // in document order, not only the root's direct children.
                XmlNodeList itemNodeLst = xmlrootelem.GetElementsByTagName("MensekiItem");
                // This first instance is replaced for every child node below, so it only serves as
                // an initial value for the variable.
                clsTableDataCell tempCell = new clsTableDataCell();
                // The area table is reported as six rows high whatever the item count, because
                // items are folded into two side-by-side halves of six rows each.
                m_RowMax = 6;
                for (int iCnt = 0; iCnt < itemNodeLst.Count; iCnt++)
                {
                    XmlNode itemnode = itemNodeLst[iCnt];
                    // Each item carries its position in a no attribute; a missing attribute leaves
                    // attrno null and the next line throws a NullReferenceException.
                    XmlAttribute attrno = itemnode.Attributes["no"];
                    // The no value is parsed as an integer; a non-numeric value makes int.Parse
                    // throw, which the XmlException handler does not catch.
                    int row = int.Parse(attrno.Value);
                    // Every child element of the item becomes one or two cells; children with
                    // other names fall through the switch and add nothing.
                    for (int jCnt = 0; jCnt < itemnode.ChildNodes.Count; jCnt++)
                    {
                        XmlNode reccell = itemnode.ChildNodes[jCnt];
                        tempCell = new clsTableDataCell();
                        switch (reccell.Name)
                        {
                            // Name cell: items numbered up to 6 go to column 1 of the left half,
                            // and later items go to column 6, the first column of the right half.
                            case "MsName":
                                tempCell.m_Value = reccell.InnerText;
                                if (row <= 6)
                                {
                                    tempCell.m_Col = 1;
                                }
                                else
                                {
                                    tempCell.m_Col = 6;
                                }

                                // Right-half rows are shifted up by six so both halves share rows
                                // 1 to 6; for no=8 the row is 2. No upper limit is applied, so
                                // no=13 gives row 7, beyond m_RowMax, and no lower limit either,
                                // so no=0 stays in the left half at row 0.
                                if(row <= 6) tempCell.m_Row = row;
                                else tempCell.m_Row = row - 6;

                                // The name is aligned near, while the area figures below are
                                // aligned far and their unit marks centered.
                                tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                tempCell.m_FntStyle = FontStyle.Regular;
                                this.lstTableData.Add(tempCell);
                                break;
                            // First value and unit pair: the MsHeihou text goes to column 2 or 7,
                            // and its square-metre mark to the next column on the same row.
                            case "MsHeihou":
                                tempCell.m_Value = reccell.InnerText;
                                if (row <= 6) tempCell.m_Col = 2;
                                else tempCell.m_Col = 7;

                                if(row <= 6) tempCell.m_Row = row;
                                else tempCell.m_Row = row - 6;

                                tempCell.m_Alignmet = FONTPOSITIONMODE.far;
                                tempCell.m_FntStyle = FontStyle.Regular;
                                this.lstTableData.Add(tempCell);

                                // The unit mark is added only when the value text is non-empty, so
                                // an empty value leaves a blank value cell and no mark; text made
                                // only of spaces still counts as non-empty.
                                if (tempCell.m_Value != ""){
                                    // Example: no=3 puts the value in column 2 of row 3 and the
                                    // mark in column 3 of row 3; no=9 puts them in columns 7 and 8
                                    // of row 3.
                                    tempCell = new clsTableDataCell();
                                    if (row <= 6){
                                        tempCell.m_Value = "㎡";
                                        tempCell.m_Col = 3;
                                        tempCell.m_Row = row;
                                        tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                        tempCell.m_FntStyle = FontStyle.Regular;
                                    }
                                    else{
                                        tempCell.m_Value = "㎡";
                                        tempCell.m_Col = 8;
                                        tempCell.m_Row = row - 6;
                                        tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                        tempCell.m_FntStyle = FontStyle.Regular;
                                    }
                                    this.lstTableData.Add(tempCell);
                                }
                                break;
                            // Second value and unit pair: the MsTubo text goes to column 4 or 9
                            // with its mark in column 5 or 10, following the same row folding as
                            // the pair above.
                            case "MsTubo":
                                tempCell.m_Value = reccell.InnerText;
                                if (row <= 6) tempCell.m_Col = 4;
                                else tempCell.m_Col = 9;

                                if (row <= 6) tempCell.m_Row = row;
                                else tempCell.m_Row = row - 6;

                                tempCell.m_Alignmet = FONTPOSITIONMODE.far;
                                tempCell.m_FntStyle = FontStyle.Regular;
                                this.lstTableData.Add(tempCell);

                                // Same empty check as above: the mark in column 5 or 10 appears
                                // only beside a non-empty value.
                                if (tempCell.m_Value != ""){
                                    tempCell = new clsTableDataCell();
                                    if (row <= 6){
                                        tempCell.m_Value = "坪";
                                        tempCell.m_Col = 5;
                                        tempCell.m_Row = row;
                                        tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                        tempCell.m_FntStyle = FontStyle.Regular;
                                    }
                                    else{
                                        tempCell.m_Value = "坪";
                                        tempCell.m_Col = 10;
                                        tempCell.m_Row = row - 6;
                                        tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                        tempCell.m_FntStyle = FontStyle.Regular;
                                    }
                                    this.lstTableData.Add(tempCell);
                                }
                                break;
                        }
                    }
                }
            }
            catch (XmlException exxl)
            {
                // An XmlException here comes from Load, before m_RowMax is set or any cell is
                // added, so after the message the list is empty and the method returns normally.
                MessageBox.Show(exxl.Message);
            }
        }

        /// <summary>
        /// 特記事項の文字列を読み込んで描画したものを作成します。
        /// </summary>
        /// <param name="FilePath">読み込みファイルパス</param>
        public void ReadToltukijikouRendoData(string FilePath)
        {
            // As in the area reader, the list is cleared first so a missing file yields no cells.
            lstTableData = new List<clsTableDataCell>();

            XmlDocument xmldoc = new XmlDocument();
            // External resolution is disabled here too, so Load reads only the given file.
            xmldoc.XmlResolver = null;
            if (!File.Exists(FilePath))
            {
                // なにもしない
                return;
            }

            try
            {
                xmldoc.Load(FilePath);
                XmlElement xmlrootelem = xmldoc.DocumentElement;     //ルートを取得

                // TokkiItem elements are gathered from anywhere under the root, in document order.
                XmlNodeList itemNodeLst = xmlrootelem.GetElementsByTagName("TokkiItem");
                // Six rows are reported regardless of how many TokkiItem elements exist or what
                // their no values are.
                m_RowMax = 6;
                for (int iCnt = 0; iCnt < itemNodeLst.Count; iCnt++)
                {
                    XmlNode itemnode = itemNodeLst[iCnt];
                    XmlAttribute attrno = itemnode.Attributes["no"];
                    // There is no folding here: the no value is used as the row directly, so no=9
                    // lands on row 9 even though m_RowMax is 6. Missing or non-numeric no
                    // attributes throw exceptions the handler below does not catch.
                    int row = int.Parse(attrno.Value);
                    for (int jCnt = 0; jCnt < itemnode.ChildNodes.Count; jCnt++)
                    {
                        XmlNode reccell = itemnode.ChildNodes[jCnt];
                        // Each child gets its own cell object; children with names other than the
                        // two cases below are skipped.
                        clsTableDataCell tempCell = new clsTableDataCell();
                        switch (reccell.Name)
                        {
                            // Heading text goes to column 1 and the body text to column 2 of the
                            // same row, both near-aligned and regular.
                            case "TkName":
                                tempCell.m_Value = reccell.InnerText;
                                tempCell.m_Col = 1;
                                tempCell.m_Row = row;
                                tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                tempCell.m_FntStyle = FontStyle.Regular;
                                this.lstTableData.Add(tempCell);
                                break;
                            // The contents cell shares the heading's row; an item with several
                            // TkContents children adds several cells at the same position.
                            case "TkContents":
                                tempCell.m_Value = reccell.InnerText;
                                tempCell.m_Col = 2;
                                tempCell.m_Row = row;
                                tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                tempCell.m_FntStyle = FontStyle.Regular;
                                this.lstTableData.Add(tempCell);
                                break;
                        }
                    }
                }
            }
            catch (XmlException exxl)
            {
                // As in the area reader, the only XmlException expected here comes from Load, so
                // the list stays empty when it is shown.
                MessageBox.Show(exxl.Message);
            }
        }

        /// <summary>
        /// 工事内訳書の文字列を読み込んで描画したものを作成します。
        /// </summary>
        /// <param name="FilePath">ファイル名</param>
        /// <param name="cFigure">処理工事内訳書</param>
        /// <param name="Hyousi2">工事内訳書の表紙２の場合にはfalseをセットする</param>
        public void ReadKoujiUtiwakeRendoData(string FilePath, ref clsFigure cFigure, string LayoutDataFolder, string ProductFolder, bool Hyousi2, int FormKind)
        {
            // The list is rebuilt on every call; a missing file returns before m_RowMax and
            // m_SpecialRowCount are reset, so both keep the values from the previous call.
            lstTableData = new List<clsTableDataCell>();

            XmlDocument xmldoc = new XmlDocument();
            // External DTDs and entities are not resolved when the breakdown file is loaded.
            xmldoc.XmlResolver = null;
            if (!File.Exists(FilePath))
            {
                // なにもしない
                return;
            }

            try
            {
                // Load and both passes share one try block; a parse error from Load stops the
                // method before the counters are reset.
                xmldoc.Load(FilePath);
                XmlElement xmlrootelem = xmldoc.DocumentElement;     //ルートを取得

                // Both passes walk this same list of KwData elements; each element's attr value
                // decides which pass, or both, places it.
                XmlNodeList itemNodeLst = xmlrootelem.GetElementsByTagName("KwData");
                // m_RowMax counts every non-empty item placed by either pass, and
                // m_SpecialRowCount only those placed by the second pass. row is the 0-based
                // running position used by the first pass.
                m_RowMax = 0;
                m_SpecialRowCount = 0;
                int row = 0;

                // iCnt2 is the index of the first KwData element the first pass reads; it stays 0
                // when Hyousi2 is true.
                int iCnt2 = 0;
                // 工事内訳書表紙
                if (!Hyousi2)
                {
                    // Defaults to true, so a missing LAYOUTSETTING.INI behaves as if TEM2 were 0.
                    bool WithUkeokuri = true;
                    // The settings file is looked for directly in LayoutDataFolder, joined with a
                    // backslash.
                    if (File.Exists(LayoutDataFolder + @"\LAYOUTSETTING.INI"))
                    {
                        StringBuilder sbkey = new StringBuilder(1024);
                        string keystr = "TEM2";
                        // TEM2 is read from the SETTINGS section with "0" passed as the default;
                        // the count returned in val is not used, only the text left in sbkey.
                        uint val = GetPrivateProfileString("SETTINGS", keystr, "0",
                            sbkey, (uint)sbkey.Capacity, LayoutDataFolder + @"\LAYOUTSETTING.INI");
                        // Only the exact text 0 keeps WithUkeokuri true; any other text, such as 1
                        // or 2, turns it off.
                        if (sbkey.ToString() == "0")
                        {
                            WithUkeokuri = true;
                        }
                        else
                        {
                            WithUkeokuri = false;
                        }
                    }

                    // With WithUkeokuri false, the first pass starts at the first KwData element.
                    if (WithUkeokuri == false)
                    {
                        iCnt2 = 0;
                    }
                    else
                    {
                        // Otherwise the leading KwData elements are skipped. If
                        // GetKoujiTableRowCnt returns 5, iCnt2 becomes 6 and the first pass starts
                        // at index 6, the seventh element.
                        iCnt2 = GetKoujiTableRowCnt(LayoutDataFolder, ProductFolder, FormKind);
                        iCnt2++;    // index を型式、摘要、単位・・・の行にするため＋１します
                    }
                }

                // First pass: places items whose attr is not 1 or 11 to 15 on consecutive rows
                // from row 1. The skip set by iCnt2 applies only to this pass.
                for (int iCnt = iCnt2; iCnt < itemNodeLst.Count; iCnt++)
                {
                    XmlNode itemnode = itemNodeLst[iCnt];
                    // A KwData element without an attr attribute leaves attrattr null and the
                    // check below throws. The checks are plain string comparisons, so 01 is not
                    // treated as 1.
                    XmlAttribute attrattr = itemnode.Attributes["attr"];
                    // Attr 1 is excluded here and also in the second pass, so items with attr 1
                    // never produce cells; values such as 0, 2, 3 and 4 are placed only by this
                    // pass.
                    if (
                        attrattr.Value != "1"
                        && attrattr.Value != "11"
                        && attrattr.Value != "12"
                        && attrattr.Value != "13"
                        && attrattr.Value != "14"
                        && attrattr.Value != "15"
                        )
                    {
                        // The check runs before each item is placed. Once row reaches the current
                        // table's m_RowCount it wraps to 0 and later items overwrite from row 1:
                        // with m_RowCount 20, the 21st placed item goes to row 1. m_RowMax keeps
                        // counting past the wrap.
                        if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= row)
                        {
                            // それ以上は行数が増えない
                            row = 0;
                        }
                        // Each recognised child becomes a cell on row + 1, because cell rows are
                        // 1-based while row starts at 0; unrecognised children add nothing.
                        for (int jCnt = 0; jCnt < itemnode.ChildNodes.Count; jCnt++)
                        {
                            XmlNode reccell = itemnode.ChildNodes[jCnt];
                            clsTableDataCell tempCell = new clsTableDataCell();
                            string nodename = reccell.Name;
                            switch (nodename)
                            {
                                // Columns in this pass are fixed per element: KwNumber 1, KwName
                                // 2, KwShiyou 3, KwSuuryou 4, KwUnit 5, KwKingaku 6, KwBikou 7.
                                case "KwNumber":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 1;
                                    // m_Attr stores the numeric attr so each cell carries its
                                    // item's code; int.Parse throws here if attr is not a number,
                                    // and the XmlException handler does not catch that.
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // Names in this pass are near-aligned and regular, unlike the
                                // bold, centered names of the second pass.
                                case "KwName":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 2;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                case "KwShiyou":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 3;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwSuuryou and KwUnit are centered, while KwKingaku below is
                                // aligned far.
                                case "KwSuuryou":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 4;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                case "KwUnit":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 5;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                case "KwKingaku":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 6;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.far;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwBikou is near-aligned, like KwName and KwShiyou.
                                case "KwBikou":
                                    tempCell.m_Value = reccell.InnerText;
                                    tempCell.m_Row = row + 1;
                                    tempCell.m_Col = 7;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                            }
                        }
                        // Only items with at least one child node advance row and m_RowMax, so an
                        // empty KwData element takes no row. Children with unrecognised names
                        // still count, so such an item leaves a blank row.
                        if (itemnode.ChildNodes.Count > 0)
                        {
                            this.m_RowMax++;
                            row++;
                        }
                    }
                }

                // Second pass: starts again from index 0, ignoring iCnt2, and takes items whose
                // attr is not 0 to 4. It places them on rows counted back from the bottom of the
                // current table instead of at row.
                for (int iCnt = 0; iCnt < itemNodeLst.Count; iCnt++)
                {
                    XmlNode itemnode = itemNodeLst[iCnt];
                    // As in the first pass, a missing attr attribute makes the check below throw.
                    XmlAttribute attrattr = itemnode.Attributes["attr"];
                    // Every attr value other than 0 to 4 reaches this pass, including values
                    // outside 11 to 15 such as 5, which the first pass has already placed as well.
                    if (
                        attrattr.Value != "0"
                        && attrattr.Value != "1"
                        && attrattr.Value != "4"
                        && attrattr.Value != "3"
                        && attrattr.Value != "2")
                    {
                        // row is reset and advanced here as in the first pass, but no cell
                        // position in this pass is taken from it; it only moves in step with the
                        // counters.
                        if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= row)
                        {
                            row = 0;
                        }
                        for (int jCnt = 0; jCnt < itemnode.ChildNodes.Count; jCnt++)
                        {
                            XmlNode reccell = itemnode.ChildNodes[jCnt];
                            clsTableDataCell tempCell = new clsTableDataCell();
                            string nodename = reccell.Name;
                            switch (nodename)
                            {
                                // Bottom rows depend on attr and m_KoujiTableType, with R as the
                                // current table's m_RowCount. Type 0: 11 at R-4, 12 at R-3, 13 at
                                // R-2. Type 1: 11 at R-4, 12 at R-3, 13 at R. Type 2: 11 at R-2,
                                // 12 at R-1, 13 at R. For every type, 14 is at R-1 and 15 at R.
                                case "KwNumber":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            // With R = 20 and type 0, attr 11 to 15 land on rows
                                            // 16, 17, 18, 19 and 20, one item per row.
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        } else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        } else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        } 
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        } else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        } else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        } else if (this.m_KoujiTableType == 1)
                                        {
                                            // Shared rows: for type 1, attr 13 and attr 15 both
                                            // use row R. For type 2, attr 12 shares R-1 with attr
                                            // 14 and attr 13 shares R with attr 15, so cells of
                                            // the same column land on the same position.
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        } else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        // Attr 14 and 15 take the same row whatever
                                        // m_KoujiTableType is.
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        // If attr is outside 11 to 15, or m_KoujiTableType is not
                                        // 0 to 2 for attr 11 to 13, m_Row is not assigned and
                                        // keeps the value the cell got when it was constructed.
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    // The column is the same as the first pass uses for this
                                    // element; only the row rule differs.
                                    tempCell.m_Col = 1;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;

                                // The same row table is repeated for each of the seven elements,
                                // and every copy must match so that all cells of one item stay on
                                // one row.
                                case "KwName":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 2;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    // Names in this pass are centered and bold.
                                    tempCell.m_FntStyle = FontStyle.Bold;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwShiyou uses the same bottom-row mapping and keeps near
                                // alignment in column 3.
                                case "KwShiyou":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 3;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwSuuryou is centered in column 4, with the same bottom-row
                                // mapping.
                                case "KwSuuryou":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 4;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwUnit is centered in column 5, with the same bottom-row
                                // mapping.
                                case "KwUnit":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 5;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.center;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwKingaku is aligned far in column 6, as in the first pass.
                                case "KwKingaku":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 6;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.far;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                                // KwBikou goes to column 7, near-aligned, with the same bottom-row
                                // mapping.
                                case "KwBikou":
                                    tempCell.m_Value = reccell.InnerText;
                                    if (attrattr.Value == "11")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                    }
                                    else if (attrattr.Value == "12")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                    }
                                    else if (attrattr.Value == "13")
                                    {
                                        if (this.m_KoujiTableType == 0)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                        }
                                        else if (this.m_KoujiTableType == 1)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        else if (this.m_KoujiTableType == 2)
                                        {
                                            tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                    }
                                    else if (attrattr.Value == "14")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                    }
                                    else if (attrattr.Value == "15")
                                    {
                                        tempCell.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                    }
                                    tempCell.m_Col = 7;
                                    tempCell.m_Attr = int.Parse(attrattr.Value);
                                    tempCell.m_Alignmet = FONTPOSITIONMODE.near;
                                    tempCell.m_FntStyle = FontStyle.Regular;
                                    this.lstTableData.Add(tempCell);
                                    break;
                            }
                        }
                        // m_RowMax gains one for each non-empty item in either pass, while
                        // m_SpecialRowCount counts only second-pass items; an attr 5 item with
                        // children adds two to m_RowMax, one per pass.
                        if (itemnode.ChildNodes.Count > 0)
                        {
                            this.m_RowMax++;
                            row++;
                            this.m_SpecialRowCount++;
                        }
                    }
                }
            }
            catch (XmlException exxl)
            {
                // The XmlException caught here is raised by Load, before the counters are reset
                // and before any cell is added, so after the message the list is empty and the
                // counters keep their earlier values.
                MessageBox.Show(exxl.Message);
            }
        }
    }
}
