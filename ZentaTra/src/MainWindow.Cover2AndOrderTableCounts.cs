/*
 * Three public MainWindow methods each load one XML layout file from LayoutDataFolder and return
 * the detail row count of one kind of table in it. Each method picks a file path, loads it with
 * XmlDocument and walks every ZukeiItem element. Each item whose Type is "表" becomes a clsTable,
 * whose m_TableDic holds one clsTableSet per TableMode. Each method then scans the collected
 * tables for its TableType text and reads m_RowCount from the mode named by m_CurrentTableMode. No
 * state is shared between calls, because each call builds its own document and table list in local
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Xml;
using System.IO;
using System.Windows.Interop;

using System.Drawing;
using System.Drawing.Printing;

using ZentaTra.Properties;

using Microsoft.Win32;
using System.Windows.Media;

using TSSplashWindow;

using wFrm = System.Windows.Forms;
using TSCreatePrintData;

using CallaRen;
using BribeRio;


namespace ZentaTra
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads the cover-page layout chosen by FormKind and returns the detail row count of its
        /// breakdown table ("内訳明細"). Returns 0 when FormKind is not 0, 1 or 2, when the file is
        /// absent, or when no such table is found. If the layout holds more than one matching
        /// table, the last one in document order wins.
        /// </summary>
        public int GetHyousi2UtiwakeTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            // tablemaxcnt changes only when the final scan finds a matching table. A returned 0
            // therefore cannot tell a missing file apart from a matching table whose selected mode
            // reports 0 rows.
            int tablemaxcnt = 0;

            // The path is built by plain concatenation with a backslash. For example,
            // LayoutDataFolder "D:\Layout" with FormKind 1 gives "D:\Layout\TEM6_REPORT.EMP". A
            // folder string that already ends in a backslash yields two separators in a row.
            string TableFlle = "";
            // FormKind 0, 1 and 2 map to three separate layout files. Any other value leaves the
            // path empty, File.Exists then returns false, and the method returns 0.
            if (FormKind == 0)
            {
                // A relative folder string is resolved against the process's current directory
                // when File.Exists and Load run.
                TableFlle = LayoutDataFolder + "\\TEM2_REPORT.EMP";
            }
            else if (FormKind == 1)
            {
                TableFlle = LayoutDataFolder + "\\TEM6_REPORT.EMP";
            }
            else if (FormKind == 2)
            {
                TableFlle = LayoutDataFolder + "\\TEM8_REPORT.EMP";
            }

            // This list holds every "表" item parsed from the file, in document order, and items of
            // other types never enter it. The final scan depends on that order, because a later
            // match overwrites an earlier one.
            List<clsFigure> Output_ZukeiList = new List<clsFigure>();
            // A new document is created on every call, so nothing read here outlives the method.
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the layout file are not
            // fetched while loading.
            xdoc.XmlResolver = null;

            // A missing layout file is not an error. The table list stays empty and the row count
            // stays 0.
            if (File.Exists(TableFlle))
            {
                // Only XmlException is caught here. A FormatException from int.Parse or
                // float.Parse, a NullReferenceException from a missing attribute or TableType
                // node, or an ArgumentException from Color.FromArgb propagates to the caller.
                try
                {
                    // ファイルの読み込み
                    xdoc.Load(TableFlle);
                    // Load throws XmlException for a file without a root element, so rootNode is
                    // not null once this line is reached.
                    XmlElement rootNode = (XmlElement)xdoc.DocumentElement;
                    // GetElementsByTagName searches all descendants, so ZukeiItem elements at any
                    // depth are visited, not just direct children of the root.
                    XmlNodeList documentlist = rootNode.GetElementsByTagName("ZukeiItem");

                    // Items are visited in document order, and the index i therefore also fixes
                    // the order of entries in Output_ZukeiList.
                    for (int i = 0; i < documentlist.Count; i++)
                    {
                        XmlNode ENode = documentlist[i];

                        XmlAttribute node333;
                        node333 = ENode.Attributes["Type"];
                        // Every ZukeiItem must carry a Type attribute. Items of any type other
                        // than "表" fall through the switch and are ignored.
                        string Type333 = node333.Value;

                        // The match is an exact, case-sensitive comparison of the attribute text.
                        // A Type of "表 " with a trailing space, or an empty Type, matches no case
                        // and the item is skipped.
                        switch (Type333)
                        {
                            #region 表
                            // This is the only case, so the switch works as a filter that keeps
                            // table items and drops everything else.
                            case "表":

                                // Each item gets a new clsTable, so settings from one table never
                                // carry over to the next. Any field the file does not set keeps
                                // whatever clsTable starts with.
                                clsTable DeepCopy_clsTable = new clsTable();
                                // For every entry in the list m_ZukeiType is "表", and the final
                                // scan checks this value first.
                                DeepCopy_clsTable.m_ZukeiType = node333.Value;
                                // SelectNodes("TableType") matches only direct children of the
                                // item, unlike the descendant search used for ZukeiItem.
                                XmlNodeList TableTypelist = ENode.SelectNodes("TableType");
                                // Only the first TableType child is read. Any further TableType
                                // elements under the same item are skipped.
                                XmlNode TableTypeNode = TableTypelist[0];

                                // テーブル型式
                                node333 = TableTypeNode.Attributes["TableType"];
                                // m_TableType keeps the attribute text exactly as written, without
                                // trimming. The final scan compares it with "内訳明細", so any extra
                                // character makes the table unmatched.
                                DeepCopy_clsTable.m_TableType = node333.Value;

                                // This search is also child-only, so TableMode elements nested
                                // deeper or placed directly under ZukeiItem are not seen. When
                                // there are none, no entry is added here, and a matching table
                                // then depends on m_TableDic already holding the
                                // m_CurrentTableMode key.
                                XmlNodeList TableModeList = TableTypeNode.SelectNodes("TableMode");

                                // Each TableMode becomes one entry in m_TableDic, keyed by its
                                // position (0, 1, 2, ...) among the TableMode siblings.
                                // CurrentTableMode is later used as that key, so it must lie
                                // between 0 and the TableMode count minus 1.
                                for (int TableModeListCounter = 0; TableModeListCounter < TableModeList.Count; TableModeListCounter++)
                                {
                                    // SelectNodes returns nodes in document order, so index 0 is
                                    // the first TableMode in the file.
                                    XmlNode TableModeNode = TableModeList[TableModeListCounter];

                                    // A new clsTableSet is made for each mode. A child element
                                    // missing from this TableMode leaves that setting at
                                    // clsTableSet's initial value.
                                    clsTableSet tableSet = new clsTableSet();

                                    // Child elements are applied in file order, and a repeated
                                    // element overwrites the earlier value. Elements with unknown
                                    // names are skipped.
                                    for (int TableModeNode_terCounter = 0; TableModeNode_terCounter < TableModeNode.ChildNodes.Count; TableModeNode_terCounter++)
                                    {
                                        // ChildNodes also contains text, comment and CDATA nodes.
                                        // Their names begin with "#", such as "#text" or
                                        // "#comment", so they match no case and are skipped.
                                        XmlNode node34 = TableModeNode.ChildNodes[TableModeNode_terCounter];

                                        // Names are compared as written, prefix included, so an
                                        // element written with a namespace prefix would not match
                                        // any case.
                                        switch (node34.Name)
                                        {
                                            #region 線枠色
                                            case "Color":
                                                XmlAttribute node34_1 = node34.Attributes["R"];
                                                XmlAttribute node34_2 = node34.Attributes["G"];
                                                XmlAttribute node34_3 = node34.Attributes["B"];

                                                // Channel values must be integers from 0 to 255,
                                                // otherwise Color.FromArgb throws. Alpha is always
                                                // 255.
                                                int Red = int.Parse(node34_1.Value);
                                                // int.Parse accepts surrounding whitespace and a
                                                // leading sign, so " 12 " parses as 12, while "12.0"
                                                // or an empty attribute throws FormatException.
                                                int Green = int.Parse(node34_2.Value);
                                                int Blue = int.Parse(node34_3.Value);

                                                // Example: R="0" G="128" B="255" gives an opaque
                                                // color with those channels. R="256" parses as an
                                                // int but makes FromArgb throw ArgumentException,
                                                // and that exception is not an XmlException.
                                                tableSet.m_PenColor = System.Drawing.Color.FromArgb(Red, Green, Blue);
                                                break;
                                            #endregion

                                            #region 列数
                                            case "Column":
                                                // Column must appear before ColumnWidth within the
                                                // same TableMode, because ColumnWidth sizes its
                                                // array from this value.
                                                tableSet.m_ColumnCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 行数
                                            case "Row":
                                                // Row is the value this method finally returns, but
                                                // only for the TableMode that CurrentTableMode
                                                // selects. Row elements in the other modes are
                                                // parsed and then ignored. A zero or negative Row is
                                                // stored and returned as is.
                                                tableSet.m_RowCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 縦方向の表罫線幅
                                            case "HeimenWidth":
                                                // float.Parse uses the current culture, so the
                                                // decimal separator in the file must match the
                                                // machine's locale.
                                                tableSet.m_HeimenWidth = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル行行高
                                            case "TitleRowHeight":
                                                // The title and detail row heights use the same
                                                // culture-dependent float parsing as HeimenWidth.
                                                // They are stored on the mode but do not affect the
                                                // returned count.
                                                tableSet.m_TitleRowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 明細行行高
                                            case "RowHeight":
                                                tableSet.m_Rowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル背景色
                                            // Each color element is read on its own. A TableMode
                                            // may set some colors and omit others, and an omitted
                                            // color does not copy a value from another color
                                            // element.
                                            case "TitleBackColor":

                                                XmlAttribute node34TitleBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34TitleBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34TitleBackColor_3 = node34.Attributes["B"];

                                                int TitleBackColorRed = int.Parse(node34TitleBackColor_1.Value);
                                                int TitleBackColorGreen = int.Parse(node34TitleBackColor_2.Value);
                                                int TitleBackColorBlue = int.Parse(node34TitleBackColor_3.Value);

                                                tableSet.m_TitleBackColor = System.Drawing.Color.FromArgb(TitleBackColorRed, TitleBackColorGreen, TitleBackColorBlue);
                                                break;
                                            #endregion

                                            #region 明細背景色
                                            case "MeisyoBackColor":

                                                XmlAttribute node34MeisyoBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34MeisyoBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34MeisyoBackColor_3 = node34.Attributes["B"];

                                                int MeisyoRed = int.Parse(node34MeisyoBackColor_1.Value);
                                                int MeisyoGreen = int.Parse(node34MeisyoBackColor_2.Value);
                                                int MeisyoBlue = int.Parse(node34MeisyoBackColor_3.Value);

                                                tableSet.m_MeisyoBackColor = System.Drawing.Color.FromArgb(MeisyoRed, MeisyoGreen, MeisyoBlue);
                                                break;
                                            #endregion

                                            #region その他セル背景色
                                            case "OtherBackColor":
                                                XmlAttribute node34OtherBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34OtherBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34OtherBackColor_3 = node34.Attributes["B"];

                                                int OtherBackColorRed = int.Parse(node34OtherBackColor_1.Value);
                                                int OtherBackColorGreen = int.Parse(node34OtherBackColor_2.Value);
                                                int OtherBackColorBlue = int.Parse(node34OtherBackColor_3.Value);

                                                tableSet.m_OtherBackColor = System.Drawing.Color.FromArgb(OtherBackColorRed, OtherBackColorGreen, OtherBackColorBlue);
                                                break;
                                            #endregion

                                            #region 文字色
                                            case "FontColor":
                                                XmlAttribute node34FontColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34FontColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34FontColor_3 = node34.Attributes["B"];

                                                int FontColorRed = int.Parse(node34FontColor_1.Value);
                                                int FontColorGreen = int.Parse(node34FontColor_2.Value);
                                                int FontColorBlue = int.Parse(node34FontColor_3.Value);

                                                tableSet.m_FontColor = System.Drawing.Color.FromArgb(FontColorRed, FontColorGreen, FontColorBlue);
                                                break;
                                            #endregion

                                            #region フォント種類
                                            case "FontKind":
                                                // FontKind is kept as the raw InnerText, untrimmed
                                                // and unchecked, so any string, including an empty
                                                // one from an empty element, is accepted.
                                                tableSet.m_FontKind = node34.InnerText;
                                                break;
                                            #endregion

                                            #region 列幅
                                            // A repeated ColumnWidth element replaces the previous
                                            // array entirely, so only the last ColumnWidth in a
                                            // TableMode survives.
                                            case "ColumnWidth":
                                                // Only Col elements directly under ColumnWidth are
                                                // counted, and their order sets the column index, so
                                                // the first Col is column 0. A negative Column value
                                                // makes the array allocation below throw
                                                // OverflowException.
                                                XmlNodeList ColList = node34.SelectNodes("Col");
                                                // The array length comes from m_ColumnCount as read
                                                // so far. If Column has not been seen yet, the
                                                // length is 0. More Col entries than the column
                                                // count overflow the array and throw
                                                // IndexOutOfRangeException.
                                                tableSet.m_ColumnWidth = new float[tableSet.m_ColumnCount];

                                                // Fewer Col entries than columns leave the remaining
                                                // widths at 0.
                                                for (int ColListCounter = 0; ColListCounter < ColList.Count; ColListCounter++)
                                                {
                                                    // Example: Column 3 with Col texts 40, 60 and 80
                                                    // gives {40, 60, 80}. With Column 2, the third Col
                                                    // writes index 2 and throws, and that exception
                                                    // escapes the XmlException handler, so the whole
                                                    // method fails.
                                                    tableSet.m_ColumnWidth[ColListCounter] = float.Parse(ColList[ColListCounter].InnerText);
                                                }
                                                break;
                                            #endregion
                                        }
                                    }
                                    // Dictionary.Add would throw on a duplicate key, but the key
                                    // is the loop index and is therefore unique within one table.
                                    DeepCopy_clsTable.m_TableDic.Add(TableModeListCounter, tableSet);
                                }

                                #region テーブル情報取得

                                // This second pass reads the table-level settings that are direct
                                // children of TableType. TableMode children are skipped here
                                // because they have no case.
                                for (int TableChildCounter = 0; TableChildCounter < TableTypeNode.ChildNodes.Count; TableChildCounter++)
                                {
                                    // This pass runs only after every TableMode entry is built, so
                                    // CurrentTableMode may appear before or after the TableMode
                                    // elements among TableType's children.
                                    XmlNode node34 = TableTypeNode.ChildNodes[TableChildCounter];

                                    switch (node34.Name)
                                    {
                                        #region 現在表モード
                                        case "CurrentTableMode":
                                            // Example: three TableMode children give keys 0, 1 and
                                            // 2, and CurrentTableMode 2 selects the third mode's
                                            // Row. A value of 3 or -1 parses fine here and fails
                                            // only at the final lookup, with KeyNotFoundException,
                                            // outside the try block.
                                            DeepCopy_clsTable.m_CurrentTableMode = int.Parse(node34.InnerText);
                                            break;
                                        #endregion

                                        #region 合計表示
                                        // Neither this flag nor KoujiGoukei is read by the final
                                        // scan. Both are stored on the table but play no part in
                                        // the returned count.
                                        case "GoukeiDisp":
                                            // Only the exact text "True" sets the flag. Any other
                                            // text, including "true", gives false.
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 工事合計の表示
                                        case "KoujiGoukei":
                                            // KoujiGoukei uses the same exact "True" test, so an
                                            // empty element or "TRUE" also gives false. Because
                                            // the else branch assigns false, a later KoujiGoukei
                                            // element always replaces an earlier one.
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 配置基準の表示
                                        // Nine names are recognized, one for each pairing of left,
                                        // center or right with top, center or bottom. The middle
                                        // position is written as plain "center", not
                                        // "centercenter".
                                        case "Haitikijun":
                                            // The comparison is exact and case-sensitive.
                                            // Unrecognized text leaves m_Haitikijun at whatever
                                            // value clsTable starts with.
                                            if (node34.InnerText == "lefttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node34.InnerText == "leftcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node34.InnerText == "leftbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node34.InnerText == "centertop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node34.InnerText == "center")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node34.InnerText == "centerbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node34.InnerText == "righttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node34.InnerText == "rightcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node34.InnerText == "rightbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        #endregion

                                        #region 表レイアウト取得
                                        // Only one Position is kept on the table. A second
                                        // Position element overwrites both corners.
                                        case "Position":

                                            // Attributes are looked up by name, so their order
                                            // inside the element does not matter.
                                            XmlAttribute node3_11_1 = node34.Attributes["sx"];
                                            XmlAttribute node3_11_2 = node34.Attributes["sy"];
                                            XmlAttribute node3_11_3 = node34.Attributes["ex"];
                                            XmlAttribute node3_11_4 = node34.Attributes["ey"];

                                            // sx/sy is the start corner and ex/ey is the end
                                            // corner. All four attributes must be present.
                                            DeepCopy_clsTable.m_ptStart.X = float.Parse(node3_11_1.Value);
                                            // Example: sx="10" sy="20" ex="110" ey="70" sets the
                                            // start to (10, 20) and the end to (110, 70). Nothing
                                            // here checks that the end lies to the right of or
                                            // below the start.
                                            DeepCopy_clsTable.m_ptStart.Y = float.Parse(node3_11_2.Value);

                                            DeepCopy_clsTable.m_ptEnd.X = float.Parse(node3_11_3.Value);
                                            DeepCopy_clsTable.m_ptEnd.Y = float.Parse(node3_11_4.Value);
                                            break;
                                        #endregion
                                    }
                                }
                                #endregion
                                // A table is added only when both passes finish. Any exception
                                // thrown earlier for this item leaves it out of the list.
                                Output_ZukeiList.Add(DeepCopy_clsTable);
                                break;
                            #endregion
                        }
                    }
                }

                catch (XmlException ex)
                {
                    // Tables added to the list before the exception are kept and still take part
                    // in the row count lookup below.
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }

            // 表情報作成
            for (int i = 0; i < Output_ZukeiList.Count; i++)
            {
                // Only the row count matters to the caller. Colors, widths and position are
                // parsed, but this method does not read them.
                if ((Output_ZukeiList[i].m_ZukeiType == "表") && (Output_ZukeiList[i].m_TableType == "内訳明細"))
                {
                    // The row count is taken from the table mode selected by CurrentTableMode. If
                    // CurrentTableMode is absent from the file, clsTable's initial value is used
                    // as the key.
                    tablemaxcnt = Output_ZukeiList[i].m_TableDic[Output_ZukeiList[i].m_CurrentTableMode].m_RowCount;
                }
            }
            // Example: a file with two "内訳明細" tables whose selected modes have Row 12 and Row 20
            // returns 20, from the later table. A file that holds only "発注明細" tables returns 0.
            return tablemaxcnt;
        }

        /// <summary>
        /// Reads the order-sheet layout and returns the detail row count of its order table
        /// ("発注明細"). The file is fixed, so FormKind does not pick it. Returns 0 when the file is
        /// absent or no such table exists. If several tables match, the last one wins.
        /// </summary>
        public int GetHacyuTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            // The result rules are the same as in GetHyousi2UtiwakeTableCnt: 0 for a missing file
            // or no match, otherwise the Row of the selected mode of the last matching table.
            int tablemaxcnt = 0;

            string TableFlle = "";
            // Example: LayoutDataFolder "D:\Layout" gives "D:\Layout\HCS1_REPORT.EMP", whatever
            // the other arguments are.
            TableFlle = LayoutDataFolder + "\\HCS1_REPORT.EMP";

            // The list collects every "表" item in the file, including tables of other TableType
            // values such as "内訳明細". Filtering by type happens only in the final scan.
            List<clsFigure> Output_ZukeiList = new List<clsFigure>();
            XmlDocument xdoc = new XmlDocument();
            // External DTDs and entities referenced by the layout file are not fetched while
            // loading.
            xdoc.XmlResolver = null;

            // The path here is never empty, so this check fails only when the file does not exist
            // or the process cannot see it. In that case parsing is skipped and the method returns
            // 0.
            if (File.Exists(TableFlle))
            {
                // Only XmlException is caught. Parse failures, missing attributes or nodes, and
                // out-of-range colors propagate to the caller.
                try
                {
                    // ファイルの読み込み
                    xdoc.Load(TableFlle);
                    // A malformed file makes Load throw XmlException before any item is read. The
                    // handler then shows the message, the list stays empty and the method returns
                    // 0.
                    XmlElement rootNode = (XmlElement)xdoc.DocumentElement;
                    // All ZukeiItem descendants are visited, at any depth.
                    XmlNodeList documentlist = rootNode.GetElementsByTagName("ZukeiItem");

                    // Parsing for each item matches GetHyousi2UtiwakeTableCnt case by case. A
                    // change to the layout format has to be made in all three methods to keep
                    // their results consistent.
                    for (int i = 0; i < documentlist.Count; i++)
                    {
                        XmlNode ENode = documentlist[i];

                        XmlAttribute node333;
                        node333 = ENode.Attributes["Type"];
                        // Items whose Type is not "表" are ignored, and every item needs a Type
                        // attribute.
                        string Type333 = node333.Value;

                        // Any Type other than "表", including an empty one, falls through the
                        // switch, and the item never reaches the list.
                        switch (Type333)
                        {
                            #region 表
                            case "表":

                                // Each item gets its own clsTable, which is added to the list only
                                // after both passes below finish.
                                clsTable DeepCopy_clsTable = new clsTable();
                                DeepCopy_clsTable.m_ZukeiType = node333.Value;
                                // SelectNodes looks only at direct children. A ZukeiItem with no
                                // TableType child gives a null TableTypeNode, and the attribute
                                // read below then throws NullReferenceException, which the
                                // XmlException handler does not catch.
                                XmlNodeList TableTypelist = ENode.SelectNodes("TableType");
                                // Only the first TableType element is read.
                                XmlNode TableTypeNode = TableTypelist[0];

                                // テーブル型式
                                node333 = TableTypeNode.Attributes["TableType"];
                                // This text is compared exactly with "発注明細" in the final scan.
                                DeepCopy_clsTable.m_TableType = node333.Value;

                                // TableMode lookup is also child-only, and the resulting list is
                                // in document order.
                                XmlNodeList TableModeList = TableTypeNode.SelectNodes("TableMode");

                                // m_TableDic keys are TableMode positions starting at 0.
                                // CurrentTableMode must name one of them.
                                for (int TableModeListCounter = 0; TableModeListCounter < TableModeList.Count; TableModeListCounter++)
                                {
                                    XmlNode TableModeNode = TableModeList[TableModeListCounter];

                                    // Each mode starts from a new clsTableSet, so values never
                                    // carry over from the previous TableMode.
                                    clsTableSet tableSet = new clsTableSet();

                                    for (int TableModeNode_terCounter = 0; TableModeNode_terCounter < TableModeNode.ChildNodes.Count; TableModeNode_terCounter++)
                                    {
                                        // Comment and text children have names beginning with "#",
                                        // so the switch below ignores them.
                                        XmlNode node34 = TableModeNode.ChildNodes[TableModeNode_terCounter];

                                        switch (node34.Name)
                                        {
                                            #region 線枠色
                                            case "Color":
                                                XmlAttribute node34_1 = node34.Attributes["R"];
                                                XmlAttribute node34_2 = node34.Attributes["G"];
                                                XmlAttribute node34_3 = node34.Attributes["B"];

                                                // Each channel must be 0 to 255 for Color.FromArgb.
                                                int Red = int.Parse(node34_1.Value);
                                                int Green = int.Parse(node34_2.Value);
                                                int Blue = int.Parse(node34_3.Value);

                                                // Example: R="255" G="255" B="255" gives opaque
                                                // white. A value such as "-1" passes int.Parse, but
                                                // FromArgb rejects it with ArgumentException, which
                                                // escapes the handler.
                                                tableSet.m_PenColor = System.Drawing.Color.FromArgb(Red, Green, Blue);
                                                break;
                                            #endregion

                                            #region 列数
                                            case "Column":
                                                // Column must precede ColumnWidth within a
                                                // TableMode, because the width array is sized from
                                                // it.
                                                tableSet.m_ColumnCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 行数
                                            case "Row":
                                                // The Row of whichever mode CurrentTableMode picks
                                                // becomes this method's return value.
                                                tableSet.m_RowCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 縦方向の表罫線幅
                                            case "HeimenWidth":
                                                // float.Parse follows the current culture's decimal
                                                // separator.
                                                tableSet.m_HeimenWidth = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル行行高
                                            case "TitleRowHeight":
                                                // Heights are stored on the mode and play no part in
                                                // the returned count.
                                                tableSet.m_TitleRowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 明細行行高
                                            case "RowHeight":
                                                tableSet.m_Rowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル背景色
                                            case "TitleBackColor":

                                                XmlAttribute node34TitleBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34TitleBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34TitleBackColor_3 = node34.Attributes["B"];

                                                int TitleBackColorRed = int.Parse(node34TitleBackColor_1.Value);
                                                int TitleBackColorGreen = int.Parse(node34TitleBackColor_2.Value);
                                                int TitleBackColorBlue = int.Parse(node34TitleBackColor_3.Value);

                                                tableSet.m_TitleBackColor = System.Drawing.Color.FromArgb(TitleBackColorRed, TitleBackColorGreen, TitleBackColorBlue);
                                                break;
                                            #endregion

                                            #region 明細背景色
                                            case "MeisyoBackColor":

                                                XmlAttribute node34MeisyoBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34MeisyoBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34MeisyoBackColor_3 = node34.Attributes["B"];

                                                int MeisyoRed = int.Parse(node34MeisyoBackColor_1.Value);
                                                int MeisyoGreen = int.Parse(node34MeisyoBackColor_2.Value);
                                                int MeisyoBlue = int.Parse(node34MeisyoBackColor_3.Value);

                                                // Background colors are independent of one another,
                                                // and a TableMode may set any subset of them.
                                                tableSet.m_MeisyoBackColor = System.Drawing.Color.FromArgb(MeisyoRed, MeisyoGreen, MeisyoBlue);
                                                break;
                                            #endregion

                                            #region その他セル背景色
                                            case "OtherBackColor":
                                                XmlAttribute node34OtherBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34OtherBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34OtherBackColor_3 = node34.Attributes["B"];

                                                int OtherBackColorRed = int.Parse(node34OtherBackColor_1.Value);
                                                int OtherBackColorGreen = int.Parse(node34OtherBackColor_2.Value);
                                                int OtherBackColorBlue = int.Parse(node34OtherBackColor_3.Value);

                                                tableSet.m_OtherBackColor = System.Drawing.Color.FromArgb(OtherBackColorRed, OtherBackColorGreen, OtherBackColorBlue);
                                                break;
                                            #endregion

                                            #region 文字色
                                            case "FontColor":
                                                XmlAttribute node34FontColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34FontColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34FontColor_3 = node34.Attributes["B"];

                                                int FontColorRed = int.Parse(node34FontColor_1.Value);
                                                int FontColorGreen = int.Parse(node34FontColor_2.Value);
                                                int FontColorBlue = int.Parse(node34FontColor_3.Value);

                                                tableSet.m_FontColor = System.Drawing.Color.FromArgb(FontColorRed, FontColorGreen, FontColorBlue);
                                                break;
                                            #endregion

                                            #region フォント種類
                                            case "FontKind":
                                                // The FontKind text is kept verbatim, surrounding
                                                // whitespace included.
                                                tableSet.m_FontKind = node34.InnerText;
                                                break;
                                            #endregion

                                            #region 列幅
                                            case "ColumnWidth":
                                                // Col entries must sit directly under ColumnWidth,
                                                // and their text is parsed with the current culture
                                                // like the other float values.
                                                XmlNodeList ColList = node34.SelectNodes("Col");
                                                // The array length is the column count read so far.
                                                // Extra Col entries throw, and missing ones stay 0.
                                                tableSet.m_ColumnWidth = new float[tableSet.m_ColumnCount];

                                                for (int ColListCounter = 0; ColListCounter < ColList.Count; ColListCounter++)
                                                {
                                                    // Example: Column 4 with Col texts 25 and 25 gives
                                                    // {25, 25, 0, 0}. A ColumnWidth placed before Column
                                                    // gets a zero-length array, so even a single Col
                                                    // throws.
                                                    tableSet.m_ColumnWidth[ColListCounter] = float.Parse(ColList[ColListCounter].InnerText);
                                                }
                                                break;
                                            #endregion
                                        }
                                    }
                                    // The key equals the TableMode's index in TableModeList. For
                                    // example, the second TableMode is stored under key 1.
                                    DeepCopy_clsTable.m_TableDic.Add(TableModeListCounter, tableSet);
                                }

                                #region テーブル情報取得

                                // This pass fills only table-level values. Because it runs after
                                // the TableMode pass, CurrentTableMode can sit anywhere among
                                // TableType's children.
                                for (int TableChildCounter = 0; TableChildCounter < TableTypeNode.ChildNodes.Count; TableChildCounter++)
                                {
                                    XmlNode node34 = TableTypeNode.ChildNodes[TableChildCounter];

                                    switch (node34.Name)
                                    {
                                        #region 現在表モード
                                        case "CurrentTableMode":
                                            // A later CurrentTableMode element overwrites an
                                            // earlier one, so the last one in the file decides
                                            // which mode's Row is returned.
                                            DeepCopy_clsTable.m_CurrentTableMode = int.Parse(node34.InnerText);
                                            break;
                                        #endregion

                                        #region 合計表示
                                        case "GoukeiDisp":
                                            // Only the exact text "True" yields true.
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 工事合計の表示
                                        // Because the else branch assigns false, a later
                                        // KoujiGoukei element always replaces an earlier one,
                                        // whatever its text.
                                        case "KoujiGoukei":
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 配置基準の表示
                                        // The text is not trimmed, so an element with surrounding
                                        // whitespace leaves the placement unchanged.
                                        case "Haitikijun":
                                            // Unmatched text leaves the placement unchanged.
                                            if (node34.InnerText == "lefttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node34.InnerText == "leftcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node34.InnerText == "leftbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node34.InnerText == "centertop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node34.InnerText == "center")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node34.InnerText == "centerbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node34.InnerText == "righttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node34.InnerText == "rightcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node34.InnerText == "rightbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        #endregion

                                        #region 表レイアウト取得
                                        case "Position":

                                            // Each lookup gives null when its attribute is
                                            // missing, and reading Value below then throws
                                            // NullReferenceException.
                                            XmlAttribute node3_11_1 = node34.Attributes["sx"];
                                            XmlAttribute node3_11_2 = node34.Attributes["sy"];
                                            XmlAttribute node3_11_3 = node34.Attributes["ex"];
                                            XmlAttribute node3_11_4 = node34.Attributes["ey"];

                                            // Coordinates are parsed as float with the current
                                            // culture. They are stored on the table but not used
                                            // for the count.
                                            DeepCopy_clsTable.m_ptStart.X = float.Parse(node3_11_1.Value);
                                            DeepCopy_clsTable.m_ptStart.Y = float.Parse(node3_11_2.Value);

                                            DeepCopy_clsTable.m_ptEnd.X = float.Parse(node3_11_3.Value);
                                            DeepCopy_clsTable.m_ptEnd.Y = float.Parse(node3_11_4.Value);
                                            break;
                                        #endregion
                                    }
                                }
                                #endregion
                                // The list keeps document order, and the final scan relies on it
                                // to let the last matching table win.
                                Output_ZukeiList.Add(DeepCopy_clsTable);
                                break;
                            #endregion
                        }
                    }
                }

                catch (XmlException ex)
                {
                    // Tables parsed before the exception remain in the list and are still
                    // searched.
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }

            // 表情報作成
            for (int i = 0; i < Output_ZukeiList.Count; i++)
            {
                // Both conditions must hold. Every list entry already has m_ZukeiType "表", so in
                // practice the TableType text decides.
                if ((Output_ZukeiList[i].m_ZukeiType == "表") && (Output_ZukeiList[i].m_TableType == "発注明細"))
                {
                    // The row count comes from the table mode selected by CurrentTableMode.
                    tablemaxcnt = Output_ZukeiList[i].m_TableDic[Output_ZukeiList[i].m_CurrentTableMode].m_RowCount;
                }
            }
            // Example: one "発注明細" table with TableMode Rows 10 and 15 and CurrentTableMode 0
            // returns 10, and with CurrentTableMode 1 it returns 15.
            return tablemaxcnt;
        }

        /// <summary>
        /// Same as GetHyousi2UtiwakeTableCnt, reading the same cover-page file chosen by FormKind,
        /// but it looks for the order table ("発注明細") instead of the breakdown table. Returns 0 for
        /// an unknown FormKind, a missing file, or no match.
        /// </summary>
        public int GetHyousi2HacyuTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            // The result rules match the other two methods. This method pairs the
            // FormKind-selected file with the "発注明細" table type.
            int tablemaxcnt = 0;

            string TableFlle = "";
            // FormKind values other than 0, 1 and 2 leave the path empty, which makes the method
            // return 0.
            if (FormKind == 0)
            {
                // Example: FormKind 0 with "D:\Layout" reads "D:\Layout\TEM2_REPORT.EMP", the same
                // file that GetHyousi2UtiwakeTableCnt reads for FormKind 0.
                TableFlle = LayoutDataFolder + "\\TEM2_REPORT.EMP";
            }
            else if (FormKind == 1)
            {
                TableFlle = LayoutDataFolder + "\\TEM6_REPORT.EMP";
            }
            else if (FormKind == 2)
            {
                TableFlle = LayoutDataFolder + "\\TEM8_REPORT.EMP";
            }

            // The list holds all "表" tables of the chosen file, both "内訳明細" and "発注明細" ones, and
            // the type filter is applied only at the end.
            List<clsFigure> Output_ZukeiList = new List<clsFigure>();
            XmlDocument xdoc = new XmlDocument();
            // External DTDs and entities referenced by the layout file are not fetched while
            // loading.
            xdoc.XmlResolver = null;

            if (File.Exists(TableFlle))
            {
                // Only XmlException is caught. Other parse or lookup failures propagate.
                try
                {
                    // ファイルの読み込み
                    xdoc.Load(TableFlle);
                    // Reaching this line means Load succeeded and the file is well-formed XML.
                    // Failures from here on come from missing or malformed values, not from XML
                    // syntax.
                    XmlElement rootNode = (XmlElement)xdoc.DocumentElement;
                    // The search covers all descendants, so a ZukeiItem nested inside another
                    // ZukeiItem is also visited, as a separate item.
                    XmlNodeList documentlist = rootNode.GetElementsByTagName("ZukeiItem");

                    for (int i = 0; i < documentlist.Count; i++)
                    {
                        XmlNode ENode = documentlist[i];

                        XmlAttribute node333;
                        node333 = ENode.Attributes["Type"];
                        // Items without a Type attribute cannot be read. Only "表" items are kept.
                        string Type333 = node333.Value;

                        // A Type with any other text, including an empty value, matches no case
                        // and the item is skipped.
                        switch (Type333)
                        {
                            #region 表
                            case "表":

                                clsTable DeepCopy_clsTable = new clsTable();
                                DeepCopy_clsTable.m_ZukeiType = node333.Value;
                                XmlNodeList TableTypelist = ENode.SelectNodes("TableType");
                                // SelectNodes returns an empty list when there is no TableType
                                // child, and indexing that list at 0 gives null rather than
                                // throwing.
                                XmlNode TableTypeNode = TableTypelist[0];

                                // テーブル型式
                                node333 = TableTypeNode.Attributes["TableType"];
                                // The text is stored verbatim for the "発注明細" comparison at the
                                // end.
                                DeepCopy_clsTable.m_TableType = node333.Value;

                                XmlNodeList TableModeList = TableTypeNode.SelectNodes("TableMode");

                                // m_TableDic keys are TableMode positions starting at 0.
                                // CurrentTableMode must be one of them.
                                for (int TableModeListCounter = 0; TableModeListCounter < TableModeList.Count; TableModeListCounter++)
                                {
                                    XmlNode TableModeNode = TableModeList[TableModeListCounter];

                                    clsTableSet tableSet = new clsTableSet();

                                    for (int TableModeNode_terCounter = 0; TableModeNode_terCounter < TableModeNode.ChildNodes.Count; TableModeNode_terCounter++)
                                    {
                                        XmlNode node34 = TableModeNode.ChildNodes[TableModeNode_terCounter];

                                        switch (node34.Name)
                                        {
                                            #region 線枠色
                                            case "Color":
                                                XmlAttribute node34_1 = node34.Attributes["R"];
                                                XmlAttribute node34_2 = node34.Attributes["G"];
                                                XmlAttribute node34_3 = node34.Attributes["B"];

                                                // All three channels are parsed before FromArgb
                                                // checks their range. A FormatException in any one
                                                // of them stops the whole method.
                                                int Red = int.Parse(node34_1.Value);
                                                int Green = int.Parse(node34_2.Value);
                                                int Blue = int.Parse(node34_3.Value);

                                                tableSet.m_PenColor = System.Drawing.Color.FromArgb(Red, Green, Blue);
                                                break;
                                            #endregion

                                            #region 列数
                                            case "Column":
                                                // Column must precede ColumnWidth, because the width
                                                // array is sized from it.
                                                tableSet.m_ColumnCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 行数
                                            case "Row":
                                                // Row is stored as parsed, and a zero or negative
                                                // value is returned unchanged if this mode is
                                                // selected.
                                                tableSet.m_RowCount = int.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 縦方向の表罫線幅
                                            case "HeimenWidth":
                                                tableSet.m_HeimenWidth = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル行行高
                                            case "TitleRowHeight":
                                                tableSet.m_TitleRowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region 明細行行高
                                            case "RowHeight":
                                                tableSet.m_Rowheight = float.Parse(node34.InnerText);
                                                break;
                                            #endregion

                                            #region タイトル背景色
                                            case "TitleBackColor":

                                                XmlAttribute node34TitleBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34TitleBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34TitleBackColor_3 = node34.Attributes["B"];

                                                int TitleBackColorRed = int.Parse(node34TitleBackColor_1.Value);
                                                int TitleBackColorGreen = int.Parse(node34TitleBackColor_2.Value);
                                                int TitleBackColorBlue = int.Parse(node34TitleBackColor_3.Value);

                                                tableSet.m_TitleBackColor = System.Drawing.Color.FromArgb(TitleBackColorRed, TitleBackColorGreen, TitleBackColorBlue);
                                                break;
                                            #endregion

                                            #region 明細背景色
                                            case "MeisyoBackColor":

                                                XmlAttribute node34MeisyoBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34MeisyoBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34MeisyoBackColor_3 = node34.Attributes["B"];

                                                int MeisyoRed = int.Parse(node34MeisyoBackColor_1.Value);
                                                int MeisyoGreen = int.Parse(node34MeisyoBackColor_2.Value);
                                                int MeisyoBlue = int.Parse(node34MeisyoBackColor_3.Value);

                                                tableSet.m_MeisyoBackColor = System.Drawing.Color.FromArgb(MeisyoRed, MeisyoGreen, MeisyoBlue);
                                                break;
                                            #endregion

                                            #region その他セル背景色
                                            case "OtherBackColor":
                                                XmlAttribute node34OtherBackColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34OtherBackColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34OtherBackColor_3 = node34.Attributes["B"];

                                                int OtherBackColorRed = int.Parse(node34OtherBackColor_1.Value);
                                                int OtherBackColorGreen = int.Parse(node34OtherBackColor_2.Value);
                                                int OtherBackColorBlue = int.Parse(node34OtherBackColor_3.Value);

                                                tableSet.m_OtherBackColor = System.Drawing.Color.FromArgb(OtherBackColorRed, OtherBackColorGreen, OtherBackColorBlue);
                                                break;
                                            #endregion

                                            #region 文字色
                                            case "FontColor":
                                                XmlAttribute node34FontColor_1 = node34.Attributes["R"];
                                                XmlAttribute node34FontColor_2 = node34.Attributes["G"];
                                                XmlAttribute node34FontColor_3 = node34.Attributes["B"];

                                                int FontColorRed = int.Parse(node34FontColor_1.Value);
                                                int FontColorGreen = int.Parse(node34FontColor_2.Value);
                                                int FontColorBlue = int.Parse(node34FontColor_3.Value);

                                                tableSet.m_FontColor = System.Drawing.Color.FromArgb(FontColorRed, FontColorGreen, FontColorBlue);
                                                break;
                                            #endregion

                                            #region フォント種類
                                            case "FontKind":
                                                tableSet.m_FontKind = node34.InnerText;
                                                break;
                                            #endregion

                                            #region 列幅
                                            case "ColumnWidth":
                                                // The width array is replaced each time a
                                                // ColumnWidth element appears, so only the last
                                                // ColumnWidth in a TableMode survives.
                                                XmlNodeList ColList = node34.SelectNodes("Col");
                                                // The array length is the column count read so far.
                                                // Extra Col entries throw, and missing ones stay 0.
                                                tableSet.m_ColumnWidth = new float[tableSet.m_ColumnCount];

                                                for (int ColListCounter = 0; ColListCounter < ColList.Count; ColListCounter++)
                                                {
                                                    // Example: Column 2 with three Col entries throws
                                                    // IndexOutOfRangeException on the third. The whole
                                                    // method then fails, because that exception is not
                                                    // caught.
                                                    tableSet.m_ColumnWidth[ColListCounter] = float.Parse(ColList[ColListCounter].InnerText);
                                                }
                                                break;
                                            #endregion
                                        }
                                    }
                                    // Keys are added in ascending order from 0 within each table,
                                    // so they never collide.
                                    DeepCopy_clsTable.m_TableDic.Add(TableModeListCounter, tableSet);
                                }

                                #region テーブル情報取得

                                for (int TableChildCounter = 0; TableChildCounter < TableTypeNode.ChildNodes.Count; TableChildCounter++)
                                {
                                    XmlNode node34 = TableTypeNode.ChildNodes[TableChildCounter];

                                    switch (node34.Name)
                                    {
                                        #region 現在表モード
                                        case "CurrentTableMode":
                                            // Example: CurrentTableMode "1" with two TableMode
                                            // children picks the second mode. With only one
                                            // TableMode, the final lookup throws
                                            // KeyNotFoundException.
                                            DeepCopy_clsTable.m_CurrentTableMode = int.Parse(node34.InnerText);
                                            break;
                                        #endregion

                                        #region 合計表示
                                        case "GoukeiDisp":
                                            // Only the exact text "True" yields true.
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_GoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 工事合計の表示
                                        case "KoujiGoukei":
                                            if (node34.InnerText == "True")
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                DeepCopy_clsTable.m_KoujiGoukeiDisp = false;
                                            }
                                            break;
                                        #endregion

                                        #region 配置基準の表示
                                        case "Haitikijun":
                                            // Unmatched text leaves the placement unchanged.
                                            if (node34.InnerText == "lefttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node34.InnerText == "leftcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node34.InnerText == "leftbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node34.InnerText == "centertop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node34.InnerText == "center")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node34.InnerText == "centerbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node34.InnerText == "righttop")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node34.InnerText == "rightcenter")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node34.InnerText == "rightbottom")
                                            {
                                                DeepCopy_clsTable.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        #endregion

                                        #region 表レイアウト取得
                                        case "Position":

                                            XmlAttribute node3_11_1 = node34.Attributes["sx"];
                                            XmlAttribute node3_11_2 = node34.Attributes["sy"];
                                            XmlAttribute node3_11_3 = node34.Attributes["ex"];
                                            XmlAttribute node3_11_4 = node34.Attributes["ey"];

                                            DeepCopy_clsTable.m_ptStart.X = float.Parse(node3_11_1.Value);
                                            DeepCopy_clsTable.m_ptStart.Y = float.Parse(node3_11_2.Value);

                                            DeepCopy_clsTable.m_ptEnd.X = float.Parse(node3_11_3.Value);
                                            DeepCopy_clsTable.m_ptEnd.Y = float.Parse(node3_11_4.Value);
                                            break;
                                        #endregion
                                    }
                                }
                                #endregion
                                // The table is added after both passes, so it carries its modes
                                // and its selected mode together.
                                Output_ZukeiList.Add(DeepCopy_clsTable);
                                break;
                            #endregion
                        }
                    }
                }

                catch (XmlException ex)
                {
                    // Tables parsed before the exception are still searched below.
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }

            // 表情報作成
            for (int i = 0; i < Output_ZukeiList.Count; i++)
            {
                // If several order tables exist on the cover page, the last one in document order
                // determines the result.
                if ((Output_ZukeiList[i].m_ZukeiType == "表") && (Output_ZukeiList[i].m_TableType == "発注明細"))
                {
                    // The dictionary lookup runs outside the try block. A CurrentTableMode with no
                    // matching TableMode key therefore throws KeyNotFoundException to the caller
                    // instead of showing a message.
                    tablemaxcnt = Output_ZukeiList[i].m_TableDic[Output_ZukeiList[i].m_CurrentTableMode].m_RowCount;
                }
            }
            // Example: FormKind 2, where TEM8_REPORT.EMP holds one "発注明細" table whose selected
            // mode has Row 8, returns 8. If that file holds only a "内訳明細" table, the result is 0.
            return tablemaxcnt;
        }

    }
}
