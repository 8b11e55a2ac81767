/*
 * Reads one XML file of detail lines into the flat list of cells that the print layout draws from,
 * and records in m_RowMax how many lines took a row. The KwData elements are walked twice. The
 * first walk lays body lines out from the top through a cursor that wraps. The second walk puts
 * lines coded 11 to 15 on rows fixed against the bottom of the table that
 * cFigure.m_CurrentTableMode selects. Placement reads m_KoujiTableType and that table's m_RowCount
 * when the method runs, so both must hold the intended values before the call. Each cell carries
 * its text, a 1-based row and column, the line's numeric attr, an alignment and a font style.
 */
#region using

using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using CallaRen;
using BribeRio;

#endregion

namespace TSCreatePrintData
{
    /// <summary>
    /// 印刷データ作成クラス
    /// </summary>
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// Fills lstTableDataWork with one cell per recognised field of each KwData line in the
        /// file. Ordinary lines come first, in file order from row 1. Lines with attr 11 to 15
        /// follow, placed on fixed rows counted up from the bottom of the current table. Rows are
        /// 1-based, so the last row is m_RowCount. Every KwData element must carry an attr whose
        /// text parses as an integer, and m_TableDic must hold an entry for m_CurrentTableMode;
        /// otherwise the lookup or parse throws, and only XmlException is caught here.
        /// </summary>
        public void ReadKoujiUtiwakeRendoData(string FilePath, CallaRen.clsFigure cFigure, string LayoutDataFolder, string ProductFolder,
            int FormKind, ref List<CallaRen.clsTableDataCell> lstTableDataWork)
        {
            // The caller's list is always replaced, even when the file is missing or fails to
            // load, so the caller never gets cells left over from an earlier call.
            lstTableDataWork = new List<clsTableDataCell>();
            //1.工事明細連動印刷データファイルを開く

            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading; it is parsed from the file alone.
            doc.XmlResolver = null;
            // A missing file is not reported. The list stays empty and m_RowMax keeps whatever
            // value it had before.
            if (File.Exists(FilePath))
            {
                // The load and both passes sit inside this one try, so an XmlException at any step
                // ends the whole read. Other exception types are not caught here and reach the
                // caller. These include an IOException or UnauthorizedAccessException from opening
                // the file, a FormatException from int.Parse, and a KeyNotFoundException from the
                // table lookup.
                try
                {
                    // A malformed file throws here, before m_RowMax is reset and before any cell
                    // is added. The caller then sees an empty list and the old m_RowMax.
                    doc.Load(FilePath);
                    //3.開いたファイルをDOMとして扱う
                    //4.DOM内部のデータを反復しながら各xml要素を取り出す。               
                    XmlElement eTagMaster = doc.DocumentElement;

                    // GetElementsByTagName finds KwData at any depth, in document order. Both
                    // passes below walk this same list, so a line's position in the file decides
                    // its row only within its own pass.
                    XmlNodeList nodes = eTagMaster.GetElementsByTagName("KwData");

                    //設計工事 工事明細のみ
                    m_RowMax = 0;
                    // i is the 0-based row cursor for ordinary lines. It is not reset between the
                    // two passes. The second pass still advances and wraps it, but never uses it
                    // to place a cell.
                    int i = 0;

                    //工事明細行
                    for (int j = 0; j < nodes.Count; j++)
                    {
                        // GetElementsByTagName returns a live XmlNodeList, read here by index.
                        // Nothing in either loop changes the document, so Count stays the same
                        // throughout. A KwData nested inside another KwData is in this list and is
                        // handled as a line of its own. Inside its parent it is just a child named
                        // KwData, which matches no case in the switch.
                        XmlNode node = nodes[j];

                        // A KwData without attr gives null here, and the next line throws
                        // NullReferenceException, which the catch below does not handle.
                        XmlAttribute nodeAttribute = node.Attributes["attr"];

                        // The first pass skips attr 1 and the bottom-row codes 11 to 15. Every
                        // other value, including ones not named anywhere here, is treated as an
                        // ordinary line. attr 1 is skipped by both passes, so such lines produce
                        // no cells and take no row. The codes are compared as exact text, so "011"
                        // does not count as 11 here, although int.Parse later reads it as 11.
                        if (nodeAttribute.Value != "1"
                            && nodeAttribute.Value != "11" && nodeAttribute.Value != "12" && nodeAttribute.Value != "13" && nodeAttribute.Value != "14" && nodeAttribute.Value != "15")
                        {
                            // When the cursor reaches the table's row count, it wraps back to the
                            // top instead of going past the last row. For example, with m_RowCount
                            // 20, the 21st ordinary line is written to row 1 again. Checking
                            // before the cells are built keeps every row in 1..m_RowCount.
                            if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= i)
                            {
                                // The row count is looked up again for every qualifying line
                                // rather than read once. With m_RowCount 0 the test is always
                                // true, i is reset every time, and every ordinary line goes to row
                                // 1. A line with no child nodes still runs this test but does not
                                // advance i, so it never causes a wrap by itself.
                                i = 0;
                            }

                            // Each recognised child element becomes its own cell. A missing field
                            // leaves that column without a cell. A repeated field adds a second
                            // cell at the same row and column. Children with other names are
                            // ignored.
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                // A new cell is made for every child node, including text nodes
                                // and elements with unrecognised names. Only the cases below add
                                // it to the list. A cell made for any other child is dropped when
                                // the loop moves on.
                                clsTableDataCell cTableDataWork = new clsTableDataCell();
                                // child.Name is the qualified name, so a field written with a
                                // namespace prefix, such as p:KwNumber, matches no case. Text
                                // placed directly inside KwData is a child named #text and is
                                // ignored in the same way. Whitespace between elements is not a
                                // child here, because XmlDocument drops it while
                                // PreserveWhitespace is left at its default of false.
                                switch (child.Name)
                                {
                                    // A line's cells are added in the order its child elements
                                    // appear in the file, not in column order. For example, a line
                                    // that lists KwName before KwNumber adds its column 2 cell
                                    // before its column 1 cell.
                                    case "KwNumber":
                                        // InnerText joins the text of all descendants. An empty
                                        // KwNumber element still yields a cell, with an empty
                                        // string as its value. Any markup nested inside the field
                                        // is flattened to its text.
                                        cTableDataWork.m_Value = child.InnerText;
                                        // The cursor is 0-based and table rows are 1-based, hence
                                        // the +1.
                                        cTableDataWork.m_Row = i + 1;
                                        // Column numbers run 1 to 7 and are tied to the field
                                        // name, not to the field's position in the element. The
                                        // second pass uses the same mapping, so a field lands in
                                        // the same column whichever pass places it.
                                        cTableDataWork.m_Col = 1;
                                        // The line's attr is kept on every cell, so later drawing
                                        // can still tell which kind of line the cell came from.
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        // int.Parse accepts leading and trailing whitespace and a
                                        // sign. An attr written as " 11 " therefore fails the
                                        // exact "11" test and is laid out here as an ordinary
                                        // line, yet its cells store 11. The same line is not 0 to
                                        // 4 either, so the second pass also picks it up, without
                                        // giving it a row.
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        // The style is set on each cell rather than left to
                                        // whatever clsTableDataCell starts with. That keeps the
                                        // look of ordinary cells independent of the cell class's
                                        // defaults.
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //型番
                                        lstTableDataWork.Add(cTableDataWork);
                                        // This break leaves only the switch. The foreach goes on
                                        // with the line's next child, so one line can add up to
                                        // one cell per recognised field, or more if a field
                                        // repeats.
                                        break;
                                    // Column 2 holds the name. In this pass it is left-aligned and
                                    // regular; the same column on bottom rows is centred and bold.
                                    case "KwName":
                                        // The name is copied exactly as InnerText gives it, with
                                        // no trimming. Leading or trailing spaces written inside
                                        // KwName stay in m_Value.
                                        cTableDataWork.m_Value = child.InnerText;
                                        // Every field of one ordinary line reads the same i. The
                                        // cursor changes only after all of that line's children
                                        // are processed, so the whole line shares one row.
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 2;
                                        // A non-numeric attr such as "A" passes the text tests
                                        // above, so this parse throws FormatException at the
                                        // line's first recognised field. Because the caller's list
                                        // was replaced at the start through ref, the caller still
                                        // holds the cells added for earlier lines when that
                                        // exception escapes.
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.near;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //品名
                                        lstTableDataWork.Add(cTableDataWork);

                                        break;
                                    // Columns 3, 2 and 7 hold free text and use near alignment.
                                    // The count-like columns 1, 4 and 5 are centred.
                                    case "KwShiyou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 3;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.near;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //仕様・寸法
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    // The quantity is kept as the element's raw text. Nothing here
                                    // parses or formats it, so separators, decimals and units
                                    // written into the text are kept exactly as in the file.
                                    case "KwSuuryou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 4;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //数量
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    // Unit text is centred in column 5, between the centred
                                    // quantity and the right-aligned amount. Like every field in
                                    // this pass, an empty unit element still adds a cell holding
                                    // an empty string.
                                    case "KwUnit":
                                        cTableDataWork.m_Value = child.InnerText;
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 5;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //単位
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    // Column 6 is the amount and is the only right-aligned column
                                    // in both passes.
                                    case "KwKingaku":
                                        // The amount is copied as text and is never summed or
                                        // checked here. A value such as 1,200 reaches the cell
                                        // unchanged, and any total shown on a bottom line comes
                                        // from the file, not from this method.
                                        cTableDataWork.m_Value = child.InnerText;
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 6;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.far;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //金額
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    // Remarks are the last field the switch recognises. Any other
                                    // element inside KwData, before or after it, adds no cell,
                                    // though it still makes the line count as non-empty below.
                                    case "KwBikou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        cTableDataWork.m_Row = i + 1;
                                        cTableDataWork.m_Col = 7;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.near;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //備考
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                }
                            }
                            // A row is used only when the line has child nodes. A line with
                            // children that are all unrecognised still takes a row and leaves it
                            // blank. An empty KwData takes none. m_RowMax counts the lines that
                            // took a row, not how many distinct rows were used, so after a wrap it
                            // is larger than m_RowCount.
                            if (node.ChildNodes.Count > 0)
                            {
                                m_RowMax++;
                                // i now holds the 0-based index of the next row an ordinary line
                                // would take, or m_RowCount after a table's worth of lines. The
                                // wrap test at the top of the next line turns m_RowCount back into
                                // 0.
                                i++;
                            }
                        }
                    }
                    // The second pass runs after all ordinary lines, so bottom-row cells always
                    // come after them in the list.
                    for (int j = 0; j < nodes.Count; j++)
                    {
                        // This pass walks the same list from the start again. Bottom cells are
                        // added in the order their lines appear in the file, not in code order, so
                        // a code 15 line written first adds its cells before a code 11 line
                        // written later.
                        XmlNode node = nodes[j];

                        // The first pass has already read attr on every KwData, and a missing attr
                        // would have thrown there. Reaching this loop therefore means every
                        // element in nodes carries an attr.
                        XmlAttribute nodeAttribute = node.Attributes["attr"];

                        // This pass excludes 0 to 4 rather than naming 11 to 15. A value outside
                        // both sets, such as 5, passes both filters. In this pass it gets no row
                        // assignment from the branches below.
                        if (nodeAttribute.Value != "0" && nodeAttribute.Value != "1" && nodeAttribute.Value != "4" && nodeAttribute.Value != "3" && nodeAttribute.Value != "2")
                        {
                            // The wrap only keeps i in range. Cells in this pass get their row
                            // from the attr code, not from i.
                            if (cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount <= i)
                            {
                                // i still holds its value from the first pass. After 20 non-empty
                                // ordinary lines in a 20-row table it equals 20, so the first
                                // qualifying line here resets it to 0. No cell in this pass reads
                                // the result.
                                i = 0;
                            }

                            // A bottom line whose children are all unrecognised adds no cells. If
                            // it has any child node at all, it still counts in m_RowMax below.
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                // As in the first pass, one cell is built per child node, and only
                                // the seven named fields are kept.
                                clsTableDataCell cTableDataWork = new clsTableDataCell();
                                // The cases, columns and alignments match the first pass. Each
                                // case differs only in how m_Row is chosen, and in column 2 also
                                // in the font style.
                                switch (child.Name)
                                {
                                    case "KwNumber":
                                        // The codes are tested as exact strings in the order 11,
                                        // 12, 13, 14, 15. The first match sets the row and the
                                        // later tests are skipped.
                                        cTableDataWork.m_Value = child.InnerText;
                                        // Bottom rows are counted back from the last row,
                                        // m_RowCount, and depend on m_KoujiTableType. With
                                        // m_RowCount 30: type 0 puts 11,12,13,14,15 on
                                        // 26,27,28,29,30. Type 1 puts them on 26,27,30,29,30. Type
                                        // 2 puts them on 28,29,30,29,30. The same rule is repeated
                                        // for every column below, so all cells of one line share a
                                        // row.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            // For codes 11 to 13, only types 0, 1 and 2 are
                                            // handled. With any other m_KoujiTableType, the cell
                                            // keeps whatever m_Row a new clsTableDataCell starts
                                            // with.
                                            if (m_KoujiTableType == 0)
                                            {
                                                // Under type 0 the five codes fill five rows in a
                                                // row, ending at the last row. With m_RowCount 25,
                                                // code 11 lands on row 21. The first pass wraps at
                                                // m_RowCount, not above these rows. With m_RowCount
                                                // 30 and 27 ordinary lines, rows 26 and 27 receive
                                                // cells from both passes, and all of those cells
                                                // stay in the list.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                // Type 1 places code 11 four rows above the last,
                                                // the same as type 0.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                // Type 2 places code 11 two rows above the last
                                                // instead of four. With m_RowCount 25 it lands on
                                                // row 23, the row that code 13 takes under type 0.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                // Under type 0, code 12 sits three rows above the
                                                // last, directly below code 11.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                // Type 1 keeps the type 0 row for code 12, so types
                                                // 0 and 1 differ only in where code 13 goes.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                // In type 2, code 12 lands on the same row as code
                                                // 14.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                // Under type 0, code 13 sits two rows above the
                                                // last, directly below code 12. This leaves the last
                                                // two rows to codes 14 and 15.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                // In type 1, code 13 lands on the last row, the same
                                                // row as code 15. If both lines are present, their
                                                // cells share that row.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                // Under type 2, codes 11, 12 and 13 fill the three
                                                // bottom rows in that order, and codes 14 and 15
                                                // land on the last two of those same rows.
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            // Codes 14 and 15 do not depend on the table type;
                                            // they are always the second-last and the last row.
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            // Code 15 takes the last row whatever m_KoujiTableType
                                            // holds, including values outside 0 to 2. With
                                            // m_RowCount 30 that is row 30.
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        // The cursor is not read in this pass, so the rows above
                                        // depend only on m_RowCount, never on how many ordinary
                                        // lines there were.
                                        cTableDataWork.m_Col = 1;
                                        // Column 1 of a bottom line keeps the centred, regular
                                        // style of ordinary lines. Only the row choice above sets
                                        // it apart.
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //型番
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    case "KwName":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // For example, with m_RowCount 12 under type 2, a code 11
                                        // name goes to row 10, a code 12 name to row 11 and a code
                                        // 13 name to row 12.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 2;
                                        // The attr text is parsed again for every cell, and each
                                        // cell of one line stores the same number.
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        // Bottom-row names are centred and bold, unlike ordinary
                                        // rows. The other columns keep the same alignment and
                                        // style as in the first pass.
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Bold;
                                        //品名
                                        lstTableDataWork.Add(cTableDataWork);

                                        break;
                                    case "KwShiyou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // For example, with m_RowCount 18 under type 0, the spec
                                        // text of codes 11, 12, 13, 14 and 15 lands on rows 14,
                                        // 15, 16, 17 and 18.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 3;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.near;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //仕様・寸法
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    case "KwSuuryou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // For example, with m_RowCount 10 under type 1, the
                                        // quantities of codes 11, 12, 13, 14 and 15 land on rows
                                        // 6, 7, 10, 9 and 10. Row 8 gets no bottom cell.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 4;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //数量
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    case "KwUnit":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // Unit cells follow the same steps. For example, under
                                        // type 2 with m_RowCount 40, codes 11 and 14 land on rows
                                        // 38 and 39.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 5;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.center;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //単位
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    case "KwKingaku":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // Bottom amounts go through the same row steps. They keep
                                        // the far alignment of ordinary amounts, so they line up
                                        // with the amounts above them.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 6;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.far;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //金額
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                    case "KwBikou":
                                        cTableDataWork.m_Value = child.InnerText;
                                        // Remarks on bottom lines use the same placement as every
                                        // other column. If m_KoujiTableType changes between two
                                        // calls, the same file gives these cells different rows,
                                        // while ordinary cells stay where they were.
                                        if (nodeAttribute.Value == "11")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 4;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "12")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 3;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "13")
                                        {
                                            if (m_KoujiTableType == 0)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 2;
                                            }
                                            else if (m_KoujiTableType == 1)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                            else if (m_KoujiTableType == 2)
                                            {
                                                cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                            }
                                        }
                                        else if (nodeAttribute.Value == "14")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - 1;
                                        }
                                        else if (nodeAttribute.Value == "15")
                                        {
                                            cTableDataWork.m_Row = cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount;
                                        }
                                        cTableDataWork.m_Col = 7;
                                        cTableDataWork.m_Attr = int.Parse(nodeAttribute.Value);
                                        cTableDataWork.m_Alignmet = FONTPOSITIONMODE.near;
                                        cTableDataWork.m_FntStyle = FontStyle.Regular;
                                        //備考
                                        lstTableDataWork.Add(cTableDataWork);
                                        break;
                                }
                            }
                            // Bottom lines also advance m_RowMax. After both passes, it equals the
                            // non-empty ordinary lines plus the non-empty lines that reached this
                            // pass.
                            if (node.ChildNodes.Count > 0)
                            {
                                // Each non-empty line that reached this pass adds one, whether or
                                // not its code gave it a row. For example, 25 non-empty ordinary
                                // lines plus non-empty lines coded 11, 14 and 15 leave m_RowMax at
                                // 28.
                                m_RowMax++;
                                // i is not read again after this point. It is a local of this
                                // method, so its final value is lost when the call returns.
                                i++;
                            }
                        }
                    }


                }
                catch (XmlException ex)
                {
                    // Only XML parse errors are shown to the user. The list and m_RowMax are left
                    // as they were at the point of failure.
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
