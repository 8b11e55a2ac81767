/*
 * Loads an execution-budget XML export into the print data of the class's execution-budget table,
 * as a list of cells placed by row and column. The method first reads a unit-price print flag from
 * an INI file under the application data folder. It then finds the execution-budget table among
 * lstFigure. Next it makes two passes over the UtData rows: body rows are laid out top to bottom,
 * and the three total rows are pinned to the bottom of the page. Last, it reads the output date
 * and project name from SubData. It shares m_RowMax, m_SpecialRowCount, m_TankaVisible and the
 * m_JK fields with the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CallaRen;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using BribeRio;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {

        /// <summary>
        /// 実行予算
        /// </summary>
        /// <param name="FilePath"></param>
        public void ReadJiltukoyosanRendoData(string FilePath, clsFigure cFigure)
        {
            // The cell list is replaced on every call, before the file check. If the file is
            // missing, callers get an empty list, but m_RowMax and m_SpecialRowCount keep their
            // values from the previous load, because they are only reset inside the try block.
            lstTableData = new List<clsTableDataCell>();

            XmlDocument cDocument = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities while
            // loading, so Load works only from the file's own content.
            cDocument.XmlResolver = null;

            // A missing file is not an error: the method simply returns with an empty lstTableData
            // and leaves the header fields untouched.
            if (File.Exists(FilePath))
            {
                try
                {
                    // Only XmlException is caught below. A FormatException from int.Parse or
                    // float.Parse, or a NullReferenceException from a UtData element without an
                    // attr attribute, propagates to the caller.
                    cDocument.Load(FilePath);
                    XmlElement cRoot = cDocument.DocumentElement;
                    // Every UtData element in the document, at any depth, is collected in document
                    // order. Both passes below walk this same list, so row order on the page
                    // follows file order within each pass.
                    XmlNodeList cNodeList1 = cRoot.GetElementsByTagName("UtData");

                    //最大行の値を初期化
                    m_RowMax = 0;
                    // Counts the rows produced by the totals pass, as distinct from m_RowMax,
                    // which counts the rows of both passes.
                    m_SpecialRowCount = 0;

                    //表の行カウント値をリセット
                    int tempRow = 0;

                    //「BribeRio.cs clsDirectoryクラスのGetAppDataInstallDirectory」の引数に渡す値
                    //Mainテーブル番号10を引数として用いる
                    clsDirectory cDirectory = new clsDirectory();
                    // The returned folder is the base for the PrintMaster.ini path read just
                    // below.
                    string strAppDir = cDirectory.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                    StringBuilder strRet = new StringBuilder(1024);
                    // Win32 GetPrivateProfileString copies the value of key 単価印刷 in section 印刷設定
                    // into strRet, at most Capacity characters. It falls back to "0" when the
                    // file, section or key is missing. The returned character count is not used;
                    // only the text is examined.
                    uint iRet = GetPrivateProfileString(
                        "印刷設定",
                        "単価印刷",
                        "0",
                        strRet,
                        (uint)strRet.Capacity,
                        strAppDir + @"\Master\PrintMaster.ini"
                        );

                    // Only the exact text "1" turns unit-price printing on. Any other value,
                    // including " 1" or "true", leaves it off.
                    if (strRet.ToString() == "1")
                    {
                        m_TankaVisible = true;
                    }
                    else
                    {
                        m_TankaVisible = false;
                    }

                    // Flags whether the current UtData row is not a unit-price row. The flag is
                    // reset to true for every node in the first pass and is not reset in the
                    // totals pass. The totals therefore see the value left by the last UtData
                    // node: it is false only if that node was processed in the first pass and its
                    // UtMitumoriGenka parsed to 1.
                    bool blnTouka = true;

                    // This placeholder is used as-is if no figure in lstFigure matches the table
                    // test in the loop below.
                    clsTable cTable = new clsTable();

                    // If more than one figure is an execution-budget table, each one gets the
                    // page-number setting, but cTable ends up as the last match, and only that
                    // table drives the row layout.
                    for (int i = 0; i < lstFigure.Count; i++)
                    {
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "実行予算書")
                        {
                            cTable = (clsTable)lstFigure[i];

                            cDirectory = new clsDirectory();
                            strAppDir = cDirectory.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                            // Page numbering for the execution-budget table is forced to the
                            // centered "page / total" style, whatever it was set to before.
                            cTable.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;
                        }
                    }

                    XmlNode cChild;
                    XmlAttribute cAttr;

                    // First pass: body rows. Attr values 1, 2 and 3 are the total rows and are
                    // skipped here; the second pass places them at the bottom of the page.
                    for (int i = 0; i < cNodeList1.Count; i++)
                    {
                        cChild = cNodeList1[i];
                        // This reset runs for every node, including total rows and skipped rows,
                        // so blnTouka only ever describes the node currently being read.
                        blnTouka = true;

                        // Reading .Value assumes every UtData element has an attr attribute; an
                        // element without one throws before any cell is added for it.
                        cAttr = cChild.Attributes["attr"];
                        //表tbl_YosanJiltukoyosanノードから合計金額の行データを除き取得
                        if (cAttr.Value != "1" && cAttr.Value != "2" && cAttr.Value != "3")
                        {
        
                            // Attr 9 rows are included only when the table's m_KoujiGoukeiDisp is
                            // true. Every other body attr is always included.
                            if (cTable.m_KoujiGoukeiDisp == true || cAttr.Value != "9")
                            {
                                //表の列挙をリセット
                                if (cTable.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= tempRow)
                                {
                                    // tempRow counts rows already placed on the current page. Once
                                    // it reaches the table's row count, the next row wraps to row
                                    // 1, which starts a new page. Example: with RowCount 20, after
                                    // 20 rows tempRow is 20, 20 <= 20 resets it to 0, and the 21st
                                    // row is placed at row 1. The row count here is looked up in
                                    // cTable's dictionary, using the mode key taken from cFigure.
                                    tempRow = 0;
                                }

                                //工事施工箇所名改ページ用
                                if (cTable.m_blnPageChange == true && cAttr.Value == "6")
                                {
                                    // With page breaks per site name enabled, each attr 6 row
                                    // restarts the row counter, so it always lands on row 1 of a
                                    // fresh page.
                                    tempRow = 0;
                                }

                                //工事施工箇所名列挙
                                if (cAttr.Value == "1")
                                {
                                    if (tempRow + 1 == 1)
                                    {
                                        XmlNode cSetPageBreak = cChild.ChildNodes[0];
                                        if (cSetPageBreak.InnerText == "")
                                        {
                                            continue;
                                        }
                                    }
                                }

                                //データ移し変え
                                for (int j = 0; j < cChild.ChildNodes.Count; j++)
                                {
                                    // Each child element of a UtData row becomes at most one cell.
                                    // Its element name alone picks the column; children with other
                                    // names are dropped by the default case.
                                    XmlNode cChildInner1 = cChild.ChildNodes[j];
                                    clsTableDataCell cTemp = new clsTableDataCell();

                                    // The eleven columns map in a fixed order: number, name,
                                    // estimate amount, estimate cost, execution budget, budget
                                    // profit, budget profit rate, order amount, order profit,
                                    // order profit rate and note. Changing a column number here
                                    // moves that value on the printed table.
                                    switch (cChildInner1.Name)
                                    {
                                        case "UtNum":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            // With page breaks enabled, an attr 9 row is pinned to
                                            // the last row of the page (RowCount, using cTable's
                                            // own current mode) instead of the next free row.
                                            // tempRow still advances for it at the end of the
                                            // node.
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                // Rows are 1-based. tempRow 0 puts the first row of
                                                // a page at row 1.
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 1;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            // Numbers in the first column are aligned to the far
                                            // edge. Every cell also stores its attr so the
                                            // renderer can style rows by kind.
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtName":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 2;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            // Name text in attr 7 rows is pushed to the far edge;
                                            // names in all other body rows start at the near edge.
                                            if (cAttr.Value == "7")
                                            {
                                                cTemp.m_Alignmet = FONTPOSITIONMODE.far;
                                            }
                                            else
                                            {
                                                cTemp.m_Alignmet = FONTPOSITIONMODE.near;
                                            }
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtMitumorigaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 3;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtMitumoriGenka":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            // A value of exactly 1 marks the row as a unit-price
                                            // row by clearing blnTouka. An empty value is skipped
                                            // by the first test. Non-numeric text makes
                                            // float.Parse throw a FormatException, which is not
                                            // caught by this method.
                                            if (cTemp.m_Value != "" && float.Parse(cTemp.m_Value) == 1f)
                                            {
                                                blnTouka = false;
                                            }
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 4;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtJIkkouYosangaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 5;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiGaku_Yosan":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 6;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiritu_Yosan":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 7;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtOrderGaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 8;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiGaku_Order":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 9;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiRitu_Order":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 10;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtNote":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cTable.m_blnPageChange == true && cAttr.Value == "9")
                                            {
                                                cTemp.m_Row = cTable.m_TableDic[cTable.m_CurrentTableMode].m_RowCount;
                                            }
                                            else
                                            {
                                                cTemp.m_Row = tempRow + 1;
                                            }
                                            cTemp.m_Col = 11;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            // The note column is the only one besides the name
                                            // that is aligned to the near edge in body rows.
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.near;
                                            lstTableData.Add(cTemp);

                                            break;
                                        default:
                                            break;
                                    }
                                }
                                // A UtData element with no children adds no cells and uses no row.
                                // A row whose children all have unknown names still uses a row,
                                // because the test counts child nodes, not cells added.
                                if (cChild.ChildNodes.Count > 0)
                                {
                                    m_RowMax++;
                                    tempRow++;
                                }
                            }
                        }
                    }
                    // The flag is set just before it is tested, so the totals pass runs on every
                    // successful load, whatever the table's prior setting was.
                    cTable.m_GoukeiDisp = true;
                    if (cTable.m_GoukeiDisp == true)
                    {
                        //合計金額の部分
                        for (int i = 0; i < cNodeList1.Count; i++)
                        {
                            // Second pass: only the total rows with attr 1, 2 and 3 are read, in
                            // file order.
                            cChild = cNodeList1[i];

                            cAttr = cChild.Attributes["attr"];
                            // These three attrs pick fixed rows at the bottom of the page rather
                            // than following tempRow. That is why they are kept out of the first
                            // pass.
                            if (cAttr.Value == "1" || cAttr.Value == "2" || cAttr.Value == "3")
                            {
                                //表の列挙をリセット
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= tempRow)
                                {
                                    // This wrap check uses cFigure's table dictionary rather than
                                    // cTable's. tempRow still advances for total rows, but it does
                                    // not decide where they are placed.
                                    tempRow = 0;
                                }

                                //データ移し変え
                                for (int j = 0; j < cChild.ChildNodes.Count; j++)
                                {
                                    XmlNode cChildInner1 = cChild.ChildNodes[j];
                                    clsTableDataCell cTemp = new clsTableDataCell();

                                    switch (cChildInner1.Name)
                                    {
                                        case "UtNum":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            // Attr 1 goes two rows above the bottom, attr 2 one
                                            // row above, and attr 3 on the last row. Example: with
                                            // RowCount 25, they land on rows 23, 24 and 25. Any
                                            // other attr cannot reach here, so m_Row keeps the
                                            // default of clsTableDataCell.
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 1;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtName":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 2;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            // In total rows the label is aligned to the far edge,
                                            // unlike body rows, where only attr 7 names are.
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.far;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtMitumorigaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 3;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtMitumoriGenka":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 4;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtJIkkouYosangaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 5;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiGaku_Yosan":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 6;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiritu_Yosan":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 7;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtOrderGaku":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            // The order amount of a total row is blanked only when
                                            // unit-price printing is off and blnTouka was left
                                            // false by the last UtData node of the first pass. The
                                            // cell is still added with an empty value, so the
                                            // column stays in place.
                                            if (blnTouka == false && m_TankaVisible == false)
                                            {
                                                cTemp.m_Value = "";
                                            }
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 8;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiGaku_Order":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 9;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtRiekiRitu_Order":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 10;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.center;
                                            lstTableData.Add(cTemp);

                                            break;
                                        case "UtNote":
                                            cTemp.m_Value = cChildInner1.InnerText;
                                            if (cAttr.Value == "1")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (cAttr.Value == "2")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                            else if (cAttr.Value == "3")
                                            {
                                                cTemp.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            cTemp.m_Col = 11;
                                            cTemp.m_Attr = int.Parse(cAttr.Value);
                                            cTemp.m_Alignmet = FONTPOSITIONMODE.near;
                                            lstTableData.Add(cTemp);

                                            break;
                                        default:
                                            break;
                                    }
                                }
                                // m_RowMax ends as the count of all rows with children from both
                                // passes. Example: 12 body rows and 3 totals give m_RowMax 15 and
                                // m_SpecialRowCount 3.
                                if (cChild.ChildNodes.Count > 0)
                                {
                                    m_RowMax++;
                                    tempRow++;
                                    // Counts the extra rows the totals add.
                                    m_SpecialRowCount++;
                                }
                            }
                        }
                    }

                    // The document root is fetched again for the SubData lookup; it is the same
                    // element used for the UtData lookup.
                    cRoot = cDocument.DocumentElement;

                    //サブデータを作成
                    XmlNodeList cNodeList2 = cRoot.GetElementsByTagName("SubData");
                    // Header values come from every SubData element in the document. If several
                    // carry the same child, the last one read wins.
                    for (int i = 0; i < cNodeList2.Count; i++)
                    {
                        XmlNode cChild2 = cNodeList2[i];
                        for (int j = 0; j < cChild2.ChildNodes.Count; j++)
                        {
                            XmlNode cChildInner2 = cChild2.ChildNodes[j];

                            // Only OutDate and KoujiName are read. Other children are ignored, and
                            // fields whose element is absent keep their previous value from an
                            // earlier call.
                            switch (cChildInner2.Name)
                            {
                                //出力日
                                case "OutDate":
                                    // The output date is stored as the raw element text, with no
                                    // date parsing, so its format is whatever the file holds.
                                    m_JKSyuturyokubi = cChildInner2.InnerText;
                                    break;

                                //工事名称
                                case "KoujiName":
                                    // The project name is stored as the raw element text, exactly
                                    // as it appears in the file.
                                    m_JKKoujimeisyou = cChildInner2.InnerText;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                catch (XmlException cExp)
                {
                    // Malformed XML is reported in a message box, and the method then returns
                    // normally. Cells added before the failure stay in lstTableData, so the caller
                    // may see a partly filled table.
                    MessageBox.Show(cExp.Message);
                }
            }
        }
    }
}
