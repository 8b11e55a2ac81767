/*
 * Simulates how table rows flow across printed pages to count the pages needed, and counts the
 * printed lines that KwData or UtData elements of an XML file take; it also reads a print offset
 * from XML, deletes temporary files when the window closes, and shows status bar hints for toolbar
 * buttons. The three page-count methods share one pattern: for each of AllDataRow rows they move
 * that row's cells from lstTableDataWork into the current table's lstCell in cFigure.m_TableDic,
 * count rows in lRow against FirstRow on the first page and SecondRow on later pages, and clear
 * lstCell whenever a new page starts. A block of cells with attr 11–15 (8–12 in
 * GetHacyuAllPageCnt) is moved to a fresh page when between zero and
 * cCreatePrintdata.m_SpecialRowCount rows remain, and once that check has run, PageChg stops any
 * further full-page breaks. All three leave lstCell empty on return. The line-count methods decide
 * from each element's attr value whether it takes a line, an extra line, or starts a new page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Printing;
using CallaRen;
using SelvoTro;
using TSCreatePrintData;


namespace ZentaTra
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public enum USERS
        {
            Mitumorisyo,//見積書
            Keiyakusyo, //契約書
            Hacyusyo, //発注書
        }
       //見積
        #region MitumoriPages
        public int GetKoujiAllPageCnt(int FirstRow, int SecondRow, clsFigure cFigure, int AllDataRow, List<clsTableDataCell> lstTableDataWork)
        {
            // Returns the number of pages the table needs. lPage counts closed pages, lCnt is the
            // next unplaced cell in lstTableDataWork, lRow is the row index on the current page,
            // and RowStep is the m_Row value the next row's cells must carry.
            int lPage = 0;
            int lCnt = 0;
            int lRow = 0;
            int RowStep = 1;
            // At most seven cells are moved per row: the while loop stops once CellCnt passes
            // MaxCellCnt, even if more cells share the same m_Row.
            int MaxCellCnt = 7;
            int CellCnt = 1;
            // PageChg latches true once the attr 11–15 block has been judged; after that the check
            // is skipped, and the full-page tests below add no more pages.
            bool PageChg = false;

            int iloop;
            // Each pass stands for one printed row.
            for (iloop = 0; iloop < AllDataRow; iloop++)
            {
                // Moves consecutive cells whose m_Row equals RowStep into the current table's
                // lstCell, stopping at the first cell of another row or at the end of the list.
                while (lCnt < lstTableDataWork.Count)
                {
                    if (RowStep != lstTableDataWork[lCnt].m_Row || CellCnt > MaxCellCnt)
                    {
                        break;
                    }
                    cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Add(lstTableDataWork[lCnt]);
                    lCnt += 1;
                    CellCnt += 1;
                }
                CellCnt = 1;

                // Looks ahead only while the count of cCreatePrintdata.lstTableData differs from
                // the number of cells placed so far.
                if (cCreatePrintdata.lstTableData.Count != lCnt)
                {
                    if (PageChg == false)
                    {
                        // When the next cell belongs to the attr 11–15 block, decides whether that
                        // block still fits on the current page.
                        if (lstTableDataWork[lCnt].m_Attr == 11
                            || lstTableDataWork[lCnt].m_Attr == 12
                            || lstTableDataWork[lCnt].m_Attr == 13
                            || lstTableDataWork[lCnt].m_Attr == 14
                            || lstTableDataWork[lCnt].m_Attr == 15)
                        {
                            // lCountJudge1 is the number of rows left on the page after this one;
                            // for example, FirstRow 20 with lRow 17 leaves 20 - 18 = 2.
                            int lCountJudge1;
                            if (lPage == 0)
                            {
                                lCountJudge1 = FirstRow - (lRow + 1);
                            }
                            else
                            {
                                lCountJudge1 = SecondRow - (lRow + 1);
                            }

                            // If more than m_SpecialRowCount rows are left, the block fits and no
                            // page is added. With m_SpecialRowCount 3 and 2 rows left, the last
                            // branch runs instead and the block moves to a new page.
                            if (cCreatePrintdata.m_SpecialRowCount < lCountJudge1)
                            {
                                PageChg = true;
                            }
                            else if (lCountJudge1 < 0)
                            {
                                PageChg = true;
                            }
                            else
                            {
                                // From zero up to m_SpecialRowCount rows left, the current page is
                                // closed here so that the block starts on a fresh page.
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                                // RowStep is not advanced in this branch, so the next pass matches
                                // cells against the same m_Row value.
                                PageChg = true;
                            }
                        }
                        else
                        {
                            // An ordinary row follows, so the next pass looks for cells of the
                            // next m_Row.
                            RowStep += 1;
                        }

                    }
                    else if (PageChg == true)
                    {
                        // After the latch, RowStep advances on every pass that still has cells
                        // left.
                        RowStep += 1;
                    }
                }

                // Closes the page when this row is its last: row FirstRow on page one and row
                // SecondRow after that. For example, FirstRow 20 and SecondRow 30 with 55 rows
                // close pages after rows 20 and 50, which leaves 5 rows on a third page.
                if (lPage == 0)
                {
                    // The PageChg == false test means that once the block has been judged, a full
                    // page no longer adds a page and lRow just keeps counting.
                    if (FirstRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }
                else
                {
                    if (SecondRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }
            }
            // Adds the page in progress, so the 55-row example gives 3 and zero rows give 1.
            lPage += 1;
            cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
            return lPage;
        }
        /// <summary>
        /// Counts pages for the table like GetKoujiAllPageCnt, but with no per-row cell limit and
        /// with extra page breaks driven by the m_GoukeiDisp, m_blnPageChange and m_KoujiGoukeiDisp
        /// flags of cFigure.
        /// </summary>
        public int GetUtiwakeAllPageCnt(int FirstRow, int SecondRow, clsFigure cFigure, int AllDataRow, List<clsTableDataCell> lstTableDataWork)
        {
            int lPage = 0;
            int lCnt = 0;
            int lRow = 0;
            bool PageChg = false;
            // NodeAttr holds the attr of the last cell moved into lstCell and keeps that value
            // across passes that move no cells.
            int NodeAttr = 0;

            int iloop;
            for (iloop = 0; iloop < AllDataRow; iloop++)
            {
                // Stops as soon as every cell has been placed, so AllDataRow is only an upper
                // bound on the number of passes.
                if (lstTableDataWork.Count == lCnt)
                {
                    break;
                }
                // Moves cells starting at lCnt into lstCell and records each one's attr in
                // NodeAttr.
                int jloop;
                for (jloop = 0; jloop < lstTableDataWork.Count; jloop++)
                {
                    if ((iloop + 1) == lstTableDataWork[jloop].m_Row + iloop)
                    {
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Add(lstTableDataWork[lCnt]);
                        NodeAttr = lstTableDataWork[lCnt].m_Attr;
                        lCnt += 1;
                    }
                    else
                    {
                        break;
                    }
                }
                // If the last cell was just placed, the checks below are skipped and the final
                // increment counts the page in progress.
                if (lstTableDataWork.Count == lCnt)
                {
                    break;
                }


                if (PageChg == false)
                {
                    // The fit test for the attr 11–15 block runs only when m_GoukeiDisp is set,
                    // using the same rules as GetKoujiAllPageCnt; without m_GoukeiDisp, PageChg
                    // stays false and full pages keep adding breaks.
                    if (cFigure.m_GoukeiDisp == true)
                    {
                        if (lstTableDataWork[lCnt].m_Attr == 11
                            || lstTableDataWork[lCnt].m_Attr == 12
                            || lstTableDataWork[lCnt].m_Attr == 13
                            || lstTableDataWork[lCnt].m_Attr == 14
                            || lstTableDataWork[lCnt].m_Attr == 15)
                        {
                            int lCountJudge1;
                            if (lPage == 0)
                            {
                                lCountJudge1 = FirstRow - (lRow + 1);
                            }
                            else
                            {
                                lCountJudge1 = SecondRow - (lRow + 1);
                            }

                            if (cCreatePrintdata.m_SpecialRowCount < lCountJudge1)
                            {
                                PageChg = true;
                            }
                            else if (lCountJudge1 < 0)
                            {
                                PageChg = true;
                            }
                            else
                            {
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                                PageChg = true;
                            }
                        }

                    }
                }



                
                if (lPage == 0)
                {
                    if (FirstRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }
                else
                {
                    if (SecondRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }

                // With m_blnPageChange set, a page ends where a run of attr 9 cells ends, that is,
                // where the last placed cell has attr 9 and the next unplaced one does not.
                if (cFigure.m_blnPageChange)
                {
                    if (NodeAttr == 9)
                    {
                        if (lstTableDataWork.Count > lCnt)
                        {
                            if (lstTableDataWork[lCnt].m_Attr != 9)
                            {
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                            }
                        }
                    }
                }

                // When m_KoujiGoukeiDisp is off, cells remain and m_blnPageChange is set, a page
                // break is added before the next cell if that cell has attr 6.
                if (cFigure.m_KoujiGoukeiDisp == false)
                {
                    if (lstTableDataWork.Count > lCnt)
                    {
                        if (lstTableDataWork[lCnt].m_Attr == 6)
                        {
                            if (cFigure.m_blnPageChange == true)
                            {
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                            }

                        }
                        else if (lstTableDataWork[lCnt].m_Attr == 11
                            || lstTableDataWork[lCnt].m_Attr == 12
                            || lstTableDataWork[lCnt].m_Attr == 13
                            || lstTableDataWork[lCnt].m_Attr == 14
                            || lstTableDataWork[lCnt].m_Attr == 15)
                        {
                            // Before the attr 11–15 block the page is closed and the outer loop
                            // ends. The final increment then counts the page that holds the block,
                            // so the rows of that page are never measured.
                            if (cFigure.m_blnPageChange == true)
                            {
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                                break;
                            }
                        }
                    }

                }
                
            }
            // Counts the page in progress; an empty list returns 1.
            lPage += 1;
            cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
            return lPage;
        }
        #endregion
        //帳票
        #region HacyuPages
        public int GetHacyuAllPageCnt(int FirstRow, int SecondRow, clsFigure cFigure, int AllDataRow, List<clsTableDataCell> lstTableDataWork)
        {
            // Counts pages like GetKoujiAllPageCnt with these differences: the fitted block uses
            // attr 8–12, the fit test runs only when m_GoukeiDisp is set, rows have no seven-cell
            // limit, and lRowStep goes back to 1 on every page break, so the cells after a break
            // are matched only if their m_Row starts again at 1.
            int lPage = 0;
            int lCnt = 0;
            int lRowStep = 1;
            int lRow = 0;
            // NodeAttr holds the attr of the last cell placed and feeds the attr 9 page-break rule
            // at the end of each pass.
            int NodeAttr = 0;
            bool PageChg = false;

            int iloop;
            for (iloop = 0; iloop < AllDataRow; iloop++)
            {
                // Ends early once every cell has been placed.
                if (lstTableDataWork.Count == lCnt)
                {
                    break;
                }
                //RowStepとlstTableDataWorkのRow値を比較
                while (lCnt < lstTableDataWork.Count)
                {
                    if (lRowStep != lstTableDataWork[lCnt].m_Row)
                    {
                        break;
                    }
                    cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Add(lstTableDataWork[lCnt]);
                    NodeAttr = lstTableDataWork[lCnt].m_Attr;
                    lCnt += 1;
                }

                if (lstTableDataWork.Count != lCnt)
                {
                    if (PageChg == false)
                    {
                        if (cFigure.m_GoukeiDisp == true)
                        {
                            if ((lstTableDataWork[lCnt].m_Attr == 8)
                                || (lstTableDataWork[lCnt].m_Attr == 9)
                                || (lstTableDataWork[lCnt].m_Attr == 10)
                                || (lstTableDataWork[lCnt].m_Attr == 11)
                                || (lstTableDataWork[lCnt].m_Attr == 12))
                            {
                                int lCountJudge1;
                                if (lPage == 0)
                                {
                                    lCountJudge1 = FirstRow - (lRow + 1);
                                }
                                else
                                {
                                    lCountJudge1 = SecondRow - (lRow + 1);
                                }

                                // lRowStep jumps to the block's own m_Row so that the next pass
                                // matches the block's cells even when row numbers skip; a page
                                // break below overrides it with 1.
                                lRowStep = lstTableDataWork[lCnt].m_Row; 

                                if (cCreatePrintdata.m_SpecialRowCount < lCountJudge1)
                                {
                                    PageChg = true;
                                }
                                else if (lCountJudge1 < 0)
                                {
                                    PageChg = true;
                                }
                                else
                                {
                                    lPage++;
                                    cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                    lRow = 0;
                                    lRowStep = 1;//1行目として加算開始する為
                                    PageChg = true;

                                }
                            }
                            else
                            {
                                lRowStep += 1;
                            }

                        }
                        else
                        {
                            // Without m_GoukeiDisp the block is not fitted: every row just
                            // advances lRowStep and PageChg stays false, so full pages keep adding
                            // breaks through the whole table.
                            lRowStep += 1;
                        }
                    }
                    else if (PageChg == true)
                    {
                        lRowStep += 1;
                    }
                }

                if (lPage == 0)
                {
                    if (FirstRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                        // lRowStep restarts at 1 with each full page, matching the reset done in
                        // the block break.
                        lRowStep = 1;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }
                else
                {
                    if (SecondRow == (lRow + 1) && PageChg == false)
                    {
                        lPage++;
                        cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                        lRow = 0;
                        lRowStep = 1;
                    }
                    else
                    {
                        lRow += 1;
                    }

                }
                // With m_blnPageChange set, a new page starts where a run of attr 9 cells ends,
                // and lRowStep restarts at 1 as it does for any break.
                if (cFigure.m_blnPageChange == true)
                {
                    if (NodeAttr == 9)
                    {
                        if (lstTableDataWork.Count > lCnt)
                        {
                            if (lstTableDataWork[lCnt].m_Attr != 9)
                            {
                                lPage++;
                                cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
                                lRow = 0;
                                lRowStep = 1;
                            }
                        }
                    }
                }

            }
            // Counts the page in progress; zero rows or an empty list give 1.
            lPage += 1;
            cFigure.m_TableDic[cFigure.m_CurrentTableMode].lstCell.Clear();
            return lPage;
        }
        #endregion

        //見積内訳明細行カウント
        //内訳測定関数"M_UTIWAKE_MESAI"
        //***************************************************************************************
        //   内訳明細ページ数測定
        //***************************************************************************************
        //
        public int GetKoujiUtiwakeDataRowCnt(string FilePath, clsFigure cFigure)
        {
            // Returns how many lines the KwData elements of the file take. It returns 0 when the
            // file is missing, and also 0 when the file is not well-formed XML, after showing the
            // parser message. Only XmlException is caught, so other exceptions reach the caller.
            XmlDocument xDocument = new XmlDocument();
            if (System.IO.File.Exists(FilePath))
            {
                try
                {
                    xDocument.Load(FilePath);
                    XmlElement xRoot = xDocument.DocumentElement;

                    // GetElementsByTagName finds KwData elements at any depth, in document order.
                    XmlNodeList nodes = xRoot.GetElementsByTagName("KwData");

                    int Cnt = 0;
                    // Row is the line position on the current page and wraps to 0 at the table's
                    // m_RowCount; the returned Cnt does not depend on it.
                    int Row = 0;

                    int iloop;
                    for (iloop = 0; iloop < nodes.Count; iloop++)
                    {
                        XmlElement childrenNode = (XmlElement)nodes[iloop];
                        XmlAttribute kwAttr = childrenNode.Attributes["attr"];

                        // The first pass counts each element that has child nodes and whose attr
                        // is neither 1 nor 11–15.
                        if (kwAttr.Value != "1" && kwAttr.Value != "11" && kwAttr.Value != "12" && kwAttr.Value != "13" && kwAttr.Value != "14" && kwAttr.Value != "15")
                        {
                            if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= Row)
                            {
                                Row = 0;
                            }
                            if (childrenNode.ChildNodes.Count > 0)
                            {
                                Cnt += 1;
                                Row += 1;
                            }
                        }
                    }

                    // The second pass counts elements whose attr is outside 0–4, which adds the
                    // attr 11–15 elements after the first pass's lines. For example, elements with
                    // attr 0, 2 and 11, each with children, give 2 + 1 = 3.
                    for (iloop = 0; iloop < nodes.Count; iloop++)
                    {
                        XmlElement childrenNode = (XmlElement)nodes[iloop];
                        XmlAttribute kwAttr = childrenNode.Attributes["attr"];

                        if (kwAttr.Value != "0" && kwAttr.Value != "1" && kwAttr.Value != "4" && kwAttr.Value != "3" && kwAttr.Value != "2")
                        {
                            if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= Row)
                            {
                                Row = 0;
                            }
                            if (childrenNode.ChildNodes.Count > 0)
                            {
                                Cnt += 1;
                                Row += 1;
                            }
                        }
                    }

                    return Cnt;
                }
                catch (XmlException e)
                {

                    System.Windows.MessageBox.Show(e.Message);
                    return 0;
                }



            }
            else
            {
                return 0;
            }
        }

        //見積内訳明細行カウント
        //内訳測定関数"M_UTIWAKE_MESAI"
        //***************************************************************************************
        //   内訳明細ページ数測定
        //***************************************************************************************
        //
        public int GetUtiwakeDataRowCnt(string FilePath, clsFigure cFigure, bool KoujiGoukeiDisp, int TableRowCnt, bool blnPageChange,bool GoukeiDisp)
        {
            // Counts the lines the UtData elements take. TableRowCnt is the page length for the
            // first pass, and KoujiGoukeiDisp, blnPageChange and GoukeiDisp choose which elements
            // count and where pages restart. A missing file or malformed XML gives 0.
            XmlDocument xDocument = new XmlDocument();
            if (System.IO.File.Exists(FilePath))
            {
                try
                {
                    xDocument.Load(FilePath);
                    XmlElement xRoot = xDocument.DocumentElement;

                    XmlNodeList nodes = xRoot.GetElementsByTagName("UtData");

                    int Cnt = 0;
                    int Row = 0;

                    int iloop;
                    for (iloop = 0; iloop < nodes.Count; iloop++)
                    {
                        XmlElement childrenNode = (XmlElement)nodes[iloop];
                        XmlAttribute utAttr = childrenNode.Attributes["attr"];
                        // The first pass skips attr 11–15; with KoujiGoukeiDisp off, the empty
                        // branches also skip attr 7, 8 and 9.
                        if (utAttr.Value != "11" && utAttr.Value != "12" && utAttr.Value != "13" && utAttr.Value != "14" && utAttr.Value != "15")
                        {
                            if (KoujiGoukeiDisp == false && utAttr.Value == "9")
                            {
                            }
                            else if (KoujiGoukeiDisp == false && utAttr.Value == "7")
                            {
                            }
                            else if (KoujiGoukeiDisp == false && utAttr.Value == "8")
                            {
                            }
                            else
                            {
                                // Row wraps to 0 once TableRowCnt lines fill a page; for example,
                                // with TableRowCnt 3 the fourth counted element sees Row 0.
                                if (TableRowCnt <= Row)
                                {
                                    Row = 0;
                                }
                                //ページ切り替えONで大分類でページ送りする
                                if (blnPageChange == true)
                                {
                                    if (utAttr.Value == "6")
                                    {
                                        Row = 0;
                                    }
                                }

                                XmlAttribute utAttrNext = null;
                                if (iloop+1 <nodes.Count)
                                {
                                    XmlElement childrenNodeNext = (XmlElement)nodes[iloop + 1];
                                    utAttrNext = childrenNodeNext.Attributes["attr"];

                                    // An attr 1 element whose first child has empty text takes no
                                    // line when the next element has attr 11 or 13.
                                    if ((utAttr.Value == "1") && (utAttrNext.Value == "11" || utAttrNext.Value == "13"))
                                    {
                                        XmlNode kjws_node = childrenNode.ChildNodes[0];
                                        if (kjws_node.InnerText == "")
                                        {
                                            continue;
                                        }
                                    }
                                }

                                // Such an element is also dropped when it would be the first line
                                // of a page (Row 0); in the TableRowCnt 3 example, that is the
                                // fourth element.
                                if ((utAttr.Value == "1") && (Row + 1 == 1))
                                {
                                    XmlNode kjws_node = childrenNode.ChildNodes[0];
                                    if (kjws_node.InnerText == "")
                                    {
                                        continue;
                                    }
                                }

                                // Skipped and childless elements leave both Cnt and Row unchanged.
                                if (childrenNode.ChildNodes.Count > 0)
                                {
                                    Cnt += 1;
                                    Row += 1;
                                }
                            }
                        }
                    }
                    // The second pass runs only when GoukeiDisp is set and counts elements with
                    // attr outside 0–9, wrapping Row at the table's m_RowCount rather than at
                    // TableRowCnt.
                    if (GoukeiDisp == true)
                    {
                        for (iloop = 0; iloop < nodes.Count; iloop++)
                        {
                            XmlElement childrenNode = (XmlElement)nodes[iloop];
                            XmlAttribute utAttr = childrenNode.Attributes["attr"];
                            if (utAttr.Value != "0"
                                && utAttr.Value != "1"
                                && utAttr.Value != "4"
                                && utAttr.Value != "5"
                                && utAttr.Value != "3"
                                && utAttr.Value != "2"
                                && utAttr.Value != "6"
                                && utAttr.Value != "7"
                                && utAttr.Value != "8"
                                && utAttr.Value != "9"

                                )
                            {
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= Row)
                                {
                                    Row = 0;
                                }
                                if (childrenNode.ChildNodes.Count > 0)
                                {
                                    Cnt += 1;
                                    Row += 1;
                                }
                            }
                        }
                    }
                    return Cnt;
                }
                catch (XmlException e)
                {

                    System.Windows.MessageBox.Show(e.Message);
                    return 0;
                }



            }
            else
            {
                return 0;
            }
        }

        //見積内訳明細行カウント
        //内訳測定関数"M_HACYU_MESAI"
        //***************************************************************************************
        //   発注明細ページ数測定
        //***************************************************************************************
        //
        public int GetHaccyuMeisaiDataRowCnt(string FilePath, clsFigure cFigure, bool KoujiGoukeDisp, bool blnPageChange, bool HCHacyugaku, int HacyuRowCnt,bool GoukeiDisp)
        {
            // Counts the lines the UtData elements take, using the current table's m_RowCount as
            // the page length; some elements take an extra line under the rules below. A missing
            // file or malformed XML gives 0.
            XmlDocument xDocument = new XmlDocument();
            if (System.IO.File.Exists(FilePath))
            {
                try
                {
                    xDocument.Load(FilePath);
                    XmlElement xRoot = xDocument.DocumentElement;

                    XmlNodeList nodes = xRoot.GetElementsByTagName("UtData");

                    int Cnt = 0;
                    int Row = 0;
                    // When this is set, the current node takes one extra line; it is cleared after
                    // that line is counted.
                    bool SyougouPageChg = false;
                    int iloop;
                    for (iloop = 0; iloop < nodes.Count; iloop++)
                    {
                        XmlElement childrenNode = (XmlElement)nodes[iloop];
                        XmlAttribute utAttr = childrenNode.Attributes["attr"];

                        // The first pass skips attr 8–12.
                        if (utAttr.Value != "8" && utAttr.Value != "9" && utAttr.Value != "10" && utAttr.Value != "11" && utAttr.Value != "12")
                        {
                            if (KoujiGoukeDisp == false && utAttr.Value == "9")
                            {
                            }
                            else
                            {
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= Row)
                                {
                                    Row = 0;
                                }
                                // With blnPageChange set, an attr 6 element starts a new page.
                                if (blnPageChange == true)
                                {
                                    if (utAttr.Value == "6")
                                    {
                                        Row = 0;
                                    }
                                }
                                XmlAttribute utAttrNext = null;
                                if (iloop + 1 < nodes.Count)
                                {
                                    XmlElement childrenNodeNext = (XmlElement)nodes[iloop + 1];
                                    utAttrNext = childrenNodeNext.Attributes["attr"];

                                    if (utAttrNext.Value == "6")
                                    {
                                        if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != (Row + 1))
                                        {
                                            if (HCHacyugaku == false)
                                                SyougouPageChg = true;
                                        }
                                    }
                                }
                                if (childrenNode.ChildNodes.Count > 0)
                                {
                                    Cnt += 1;
                                    Row += 1;
                                }
                                if ((utAttr.Value == "7" && cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount != Row) || SyougouPageChg)
                                {
                                    Cnt += 1;
                                    Row += 1;
                                }
                                SyougouPageChg = false;

                            }
                        }
                    }
                    GoukeiDisp = true;
                    if (GoukeiDisp == true)
                    {
                        // The second pass counts elements that have child nodes and whose attr is
                        // outside 0–7, so attr 8–12 elements are added after the first pass's
                        // lines.
                        for (iloop = 0; iloop < nodes.Count; iloop++)
                        {
                            XmlElement childrenNode = (XmlElement)nodes[iloop];
                            XmlAttribute utAttr = childrenNode.Attributes["attr"];
                            if (utAttr.Value != "0" 
                                && utAttr.Value != "1" 
                                && utAttr.Value != "7" 
                                && utAttr.Value != "4" 
                                && utAttr.Value != "5" 
                                && utAttr.Value != "3" 
                                && utAttr.Value != "2" 
                                && utAttr.Value != "6")
                            {
                                if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= Row)
                                {
                                    Row = 0;
                                }
                                if (childrenNode.ChildNodes.Count > 0)
                                {
                                    Cnt += 1;
                                    Row += 1;
                                }
                            }
                        }
                    }


                    return Cnt;
                }
                catch (XmlException e)
                {

                    System.Windows.MessageBox.Show(e.Message);
                    return 0;
                }



            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 全体表示の印刷オフセット設定読込
        /// </summary>
        public void ReadPrintPosGapData(string path)
        {
            // Reads the x and y attributes of the PrintPosGap element into m_PrintPosGap_X and
            // m_PrintPosGap_Y. A missing file or any load failure returns with both values
            // unchanged. float.Parse uses the current culture, and only XmlException is caught, so
            // a missing element or attribute, or an unparsable number, raises to the caller.
            XmlDocument xDocument = new XmlDocument();
            //読込
            if (System.IO.File.Exists(path))
            {
                
                try
                {
                    //読込
                    xDocument.Load(path);
                }
                catch
                {
                    return;
                }

                //***********************************************************************
                //　XMLから印刷オフセットフォーム情報を取得
                //***********************************************************************
                try
                {
                    XmlElement xRoot = xDocument.DocumentElement;

                    XmlNodeList PrintPosSetup = xRoot.GetElementsByTagName("PrintPosSetup");

                    // SelectSingleNode with this relative path matches only a direct child of the
                    // root, not a deeper element.
                    XmlNode PrintPosGap = xRoot.SelectSingleNode("PrintPosGap");
                    XmlAttribute gap_X = PrintPosGap.Attributes["x"];
                    XmlAttribute gap_Y = PrintPosGap.Attributes["y"];

                    m_PrintPosGap_X = float.Parse(gap_X.Value.ToString());
                    m_PrintPosGap_Y = float.Parse(gap_Y.Value.ToString());

                }
                catch (XmlException e)
                {

                    System.Windows.MessageBox.Show(e.Message);
                }

            }

        }
        /// <summary>
        /// On close, removes LayoutData.ini and then every file directly in the Temp folder under
        /// m_ProductFolder, leaving subfolders in place; nothing is done when m_ProductFolder is
        /// null.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (m_ProductFolder != null)
            {
                DeleteFile(m_ProductFolder + @"\Temp\" + "LayoutData.ini");

                string[] files = System.IO.Directory.GetFiles(m_ProductFolder + @"\Temp\");
                foreach (string deleteFiles in files)
                {
                    DeleteFile(deleteFiles);
                }
            }
            
        }
        /// <summary>
        /// Wraps File.Delete, which raises no error when the file does not exist.
        /// </summary>
        public void DeleteFile(string DeleteFile)
        {
            System.IO.File.Delete(DeleteFile);
        }

        /// <summary>
        /// Each MouseEnter handler shows a one-line hint for its toolbar button in the first status
        /// bar item.
        /// </summary>
        private void tglbtnKakudai_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "クリックするたびに表示を拡大します。";
        }

        private void tglbtnSyukusyo_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "クリックするたびに表示を縮小します。";
        }

        private void tglbtnZentai_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "レイアウト領域にページ全体を表示します。";
        }

        private void tglbtnPrintSetup_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "印刷設定を行います。";
        }

        private void tglbtnPrint_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "印刷を実行します。";
        }

        private void tglbtnEnd_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "印刷プレビューを終了します。";
        }

        /// <summary>
        /// Each MouseLeave handler blanks the hint that the matching MouseEnter handler set.
        /// </summary>
        private void tglbtnKakudai_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

        private void tglbtnSyukusyo_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

        private void tglbtnZentai_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

        private void tglbtnPrintSetup_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

        private void tglbtnPrint_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

        private void tglbtnEnd_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            statusBar1.Items[0] = "";
        }

    }
}
