/*
 * Finds how many rows a report layout's detail table holds, and how many breakdown entries fit on
 * one printed page. The two lookup methods each load the layout XML file picked by FormKind, turn
 * every table figure into a clsTable with its mode settings stored by position, and then return
 * the Row value of the current mode of the last table of the wanted kind. The page-fill method
 * takes an already parsed figure and a list of entry nodes. It walks the entries in order,
 * counting filled entries and blank rows against that figure's row count, and returns the index
 * the next page should resume from. The methods share no state: each lookup builds its own list of
 * figures on every call.
 */
namespace TSCreatePrintData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using CallaRen;

    public partial class clsCreatePrintData
    {
        /// <summary>
        /// Reads the layout file chosen by FormKind and returns the row count of the
        /// breakdown-detail table in its current mode. FormKind 0, 1 and 2 pick different report
        /// templates. Any other value leaves the path empty, so no file is found and the result is
        /// 0. A missing file or a layout with no such table also returns 0.
        /// </summary>
        public int GetUtiwakeTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            // The result starts at 0 and changes only if a matching table is found once parsing is
            // done.
            int num = 0;
            // The folder and file name are joined by plain concatenation with a backslash, not
            // Path.Combine.
            string filename = "";
            if (FormKind == 0)
            {
                filename = LayoutDataFolder + @"\TEM2_REPORT.EMP";
            }
            else if (FormKind == 1)
            {
                filename = LayoutDataFolder + @"\TEM6_REPORT.EMP";
            }
            else if (FormKind == 2)
            {
                filename = LayoutDataFolder + @"\TEM8_REPORT.EMP";
            }
            // This collects every table figure in the file, not only the breakdown one. The table
            // kind is filtered only after parsing is done.
            List<clsFigure> list = new List<clsFigure>();
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities named in the layout file are not
            // fetched while loading.
            document.XmlResolver = null;
            if (File.Exists(filename))
            {
                // Only XmlException is caught here. The error is shown to the user and the tables
                // parsed before it are still used for the result.
                try
                {
                    // Errors that are not XmlException pass out of the method to the caller. These
                    // include a FormatException from a number parse or a null reference from a
                    // missing attribute.
                    document.Load(filename);
                    XmlElement documentElement = document.DocumentElement;
                    // GetElementsByTagName matches ZukeiItem elements at any depth, in document
                    // order. That order decides which table the final loop keeps.
                    XmlNodeList elementsByTagName = documentElement.GetElementsByTagName("ZukeiItem");
                    for (int i = 0; i < elementsByTagName.Count; i++)
                    {
                        XmlNode node2 = elementsByTagName[i];
                        // The attribute indexer returns null when Type is absent, and reading
                        // Value then throws. So every ZukeiItem needs a Type attribute, even one
                        // that is not a table.
                        XmlAttribute attribute = node2.Attributes["Type"];
                        string str2 = attribute.Value;
                        string str3 = str2;
                        // Figures without the table marker are passed over without reading
                        // anything else from them.
                        if ((str3 != null) && (str3 == "表"))
                        {
                            // The item is filled in two passes over the TableType element: first
                            // the mode settings, then the figure-wide settings.
                            clsTable item = new clsTable();
                            item.m_ZukeiType = attribute.Value;
                            // A relative name in SelectNodes picks direct children only, so a
                            // TableType nested deeper is not found.
                            XmlNodeList list4 = node2.SelectNodes("TableType");
                            // Only the first TableType child is read. The table's mode settings
                            // and flags all live under it.
                            XmlNode node3 = list4[0];
                            // This attribute holds the table kind that the final loop compares
                            // against.
                            attribute = node3.Attributes["TableType"];
                            item.m_TableType = attribute.Value;
                            // Only TableMode elements directly under TableType are collected.
                            // Their order is what gives each one its key.
                            XmlNodeList list5 = node3.SelectNodes("TableMode");
                            // Each TableMode is stored under its position, starting from 0.
                            // CurrentTableMode later picks one of these by that same key, so the
                            // order of TableMode elements in the file matters.
                            for (int j = 0; j < list5.Count; j++)
                            {
                                XmlNode node4 = list5[j];
                                // A new settings object is made for each mode, so no value carries
                                // over from one mode to the next.
                                clsTableSet set = new clsTableSet();
                                // ChildNodes also holds text and comment nodes. Their names, such
                                // as #text, match none of the cases below, so they are passed
                                // over.
                                for (int k = 0; k < node4.ChildNodes.Count; k++)
                                {
                                    XmlAttribute attribute5;
                                    XmlAttribute attribute6;
                                    XmlAttribute attribute7;
                                    XmlNodeList list7;
                                    XmlNode node6 = node4.ChildNodes[k];
                                    string name = node6.Name;
                                    if (name != null)
                                    {
                                        int r;
                                        int g;
                                        int num8;
                                        int num10;
                                        int num11;
                                        int num12;
                                        int num13;
                                        int num14;
                                        int num15;
                                        int num16;
                                        XmlAttribute attribute8;
                                        XmlAttribute attribute9;
                                        XmlAttribute attribute10;
                                        XmlAttribute attribute11;
                                        XmlAttribute attribute12;
                                        XmlAttribute attribute13;
                                        XmlAttribute attribute14;
                                        XmlAttribute attribute15;
                                        XmlAttribute attribute16;
                                        XmlAttribute attribute17;
                                        XmlAttribute attribute18;
                                        XmlAttribute attribute19;
                                        // Child elements are matched by exact, case-sensitive
                                        // name. Unknown names are ignored and the matching fields
                                        // keep their defaults.
                                        if (!(name == "Color"))
                                        {
                                            if (name == "Column")
                                            {
                                                // int.Parse throws FormatException on text that is
                                                // not a whole number. That exception is not caught
                                                // in this method.
                                                set.m_ColumnCount = int.Parse(node6.InnerText);
                                            }
                                            else if (name == "Row")
                                            {
                                                // This is the value the method finally returns for
                                                // the chosen mode. The page-fill method also uses it
                                                // as the number of rows a page holds.
                                                set.m_RowCount = int.Parse(node6.InnerText);
                                            }
                                            else if (name == "HeimenWidth")
                                            {
                                                // float.Parse uses the current culture's number
                                                // format, so the decimal separator in the file must
                                                // match that culture.
                                                set.m_HeimenWidth = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "TitleRowHeight")
                                            {
                                                // Title row height and body row height are kept as
                                                // separate values for each mode.
                                                set.m_TitleRowheight = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "RowHeight")
                                            {
                                                set.m_Rowheight = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "TitleBackColor")
                                            {
                                                attribute8 = node6.Attributes["R"];
                                                attribute9 = node6.Attributes["G"];
                                                attribute10 = node6.Attributes["B"];
                                                // Color channels are parsed as integers and passed
                                                // to FromArgb, which needs each value in 0 to 255.
                                                int num6 = int.Parse(attribute8.Value);
                                                int num7 = int.Parse(attribute9.Value);
                                                num8 = int.Parse(attribute10.Value);
                                                // The three-argument FromArgb sets alpha to 255, so
                                                // the color is always opaque. For example, R 255, G
                                                // 0, B 0 gives opaque red.
                                                set.m_TitleBackColor = System.Drawing.Color.FromArgb(num6, num7, num8);
                                            }
                                            else if (name == "MeisyoBackColor")
                                            {
                                                // This follows the same R, G, B pattern. Each of the
                                                // three attributes must be present, or reading Value
                                                // throws.
                                                attribute11 = node6.Attributes["R"];
                                                attribute12 = node6.Attributes["G"];
                                                attribute13 = node6.Attributes["B"];
                                                num10 = int.Parse(attribute11.Value);
                                                num11 = int.Parse(attribute12.Value);
                                                num12 = int.Parse(attribute13.Value);
                                                set.m_MeisyoBackColor = System.Drawing.Color.FromArgb(num10, num11, num12);
                                            }
                                            else if (name == "OtherBackColor")
                                            {
                                                attribute14 = node6.Attributes["R"];
                                                attribute15 = node6.Attributes["G"];
                                                attribute16 = node6.Attributes["B"];
                                                num13 = int.Parse(attribute14.Value);
                                                num14 = int.Parse(attribute15.Value);
                                                num15 = int.Parse(attribute16.Value);
                                                set.m_OtherBackColor = System.Drawing.Color.FromArgb(num13, num14, num15);
                                            }
                                            else if (name == "FontColor")
                                            {
                                                attribute17 = node6.Attributes["R"];
                                                attribute18 = node6.Attributes["G"];
                                                attribute19 = node6.Attributes["B"];
                                                num16 = int.Parse(attribute17.Value);
                                                int num17 = int.Parse(attribute18.Value);
                                                int num18 = int.Parse(attribute19.Value);
                                                set.m_FontColor = System.Drawing.Color.FromArgb(num16, num17, num18);
                                            }
                                            else if (name == "FontKind")
                                            {
                                                // The font name is stored as raw text. It is not
                                                // checked here.
                                                set.m_FontKind = node6.InnerText;
                                            }
                                            else if (name == "ColumnWidth")
                                            {
                                                // The width array is sized from the Column value
                                                // read so far, so Column must come before
                                                // ColumnWidth within a TableMode. Each Col fills one
                                                // slot in order.
                                                list7 = node6.SelectNodes("Col");
                                                // For example, Column 3 with two Col children gives
                                                // widths [w0, w1, 0]. Four Col children would write
                                                // past the array and throw IndexOutOfRangeException,
                                                // which is not caught.
                                                set.m_ColumnWidth = new float[set.m_ColumnCount];
                                                int num19 = 0;
                                                while (num19 < list7.Count)
                                                {
                                                    // Widths are taken by the position of the Col
                                                    // element in the list, not from any index in the
                                                    // file.
                                                    set.m_ColumnWidth[num19] = float.Parse(list7[num19].InnerText);
                                                    num19++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The element named Color sets the pen color, which is
                                            // separate from the three background colors and the
                                            // font color.
                                            attribute5 = node6.Attributes["R"];
                                            attribute6 = node6.Attributes["G"];
                                            attribute7 = node6.Attributes["B"];
                                            r = int.Parse(attribute5.Value);
                                            g = int.Parse(attribute6.Value);
                                            num8 = int.Parse(attribute7.Value);
                                            set.m_PenColor = System.Drawing.Color.FromArgb(r, g, num8);
                                        }
                                    }
                                }
                                // In this loop, keys 0 up to the mode count minus one are each
                                // added exactly once.
                                item.m_TableDic.Add(j, set);
                            }
                            // This second pass walks every child of TableType, including the
                            // TableMode elements already read. Their names match none of the cases
                            // here, so they are passed over.
                            for (int m = 0; m < node3.ChildNodes.Count; m++)
                            {
                                XmlAttribute attribute20;
                                XmlAttribute attribute21;
                                XmlAttribute attribute22;
                                XmlAttribute attribute23;
                                XmlNode node7 = node3.ChildNodes[m];
                                string str4 = node7.Name;
                                if (str4 != null)
                                {
                                    // CurrentTableMode, the total-display flags, the anchor and
                                    // the position are siblings of the TableMode elements, not
                                    // children of them.
                                    if (!(str4 == "CurrentTableMode"))
                                    {
                                        // The flag is set when the element is present. If the
                                        // element is missing, the field keeps whatever value the
                                        // new clsTable started with.
                                        if (str4 == "GoukeiDisp")
                                        {
                                            // Only the exact text "True" turns a flag on. Any
                                            // other text, including "true", turns it off.
                                            if (node7.InnerText == "True")
                                            {
                                                item.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                item.m_GoukeiDisp = false;
                                            }
                                        }
                                        else if (str4 == "KoujiGoukei")
                                        {
                                            if (node7.InnerText == "True")
                                            {
                                                item.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                item.m_KoujiGoukeiDisp = false;
                                            }
                                        }
                                        else if (str4 == "Haitikijun")
                                        {
                                            // The file spells the middle anchors as "...center"
                                            // and they map to the "...middle" enum values.
                                            // Unrecognized text leaves the anchor unchanged.
                                            if (node7.InnerText == "lefttop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node7.InnerText == "leftcenter")
                                            {
                                                // Each accepted text maps to the enum member with
                                                // the same spelling, so leftcenter becomes
                                                // HAITIKIJUN.leftcenter.
                                                item.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node7.InnerText == "leftbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node7.InnerText == "centertop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node7.InnerText == "center")
                                            {
                                                // Plain "center" maps to the center member. Matching
                                                // is exact, so surrounding spaces or other letter
                                                // case are not recognized.
                                                item.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node7.InnerText == "centerbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node7.InnerText == "righttop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node7.InnerText == "rightcenter")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node7.InnerText == "rightbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                        }
                                        else if (str4 == "Position")
                                        {
                                            // All four attributes must be present. A missing one
                                            // gives null, and reading its Value throws.
                                            attribute20 = node7.Attributes["sx"];
                                            attribute21 = node7.Attributes["sy"];
                                            attribute22 = node7.Attributes["ex"];
                                            attribute23 = node7.Attributes["ey"];
                                            // Start and end corners are plain floats in layout
                                            // units. The four attributes are read as given,
                                            // without checking their order.
                                            item.m_ptStart.X = float.Parse(attribute20.Value);
                                            item.m_ptStart.Y = float.Parse(attribute21.Value);
                                            item.m_ptEnd.X = float.Parse(attribute22.Value);
                                            item.m_ptEnd.Y = float.Parse(attribute23.Value);
                                        }
                                    }
                                    else
                                    {
                                        // Because the modes were parsed in the earlier pass,
                                        // CurrentTableMode may appear before or after the
                                        // TableMode elements. If it appears more than once, the
                                        // last value is kept.
                                        item.m_CurrentTableMode = int.Parse(node7.InnerText);
                                    }
                                }
                            }
                            // A figure is added only after both passes finish. A figure whose
                            // parsing throws partway through is left out of the list.
                            list.Add(item);
                        }
                    }
                }
                catch (XmlException exception)
                {
                    // The message box is modal and blocks until it is closed. The method then goes
                    // on to pick a result from the figures parsed so far.
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
            }
            // If several breakdown-detail tables exist, the last one in document order decides the
            // result.
            for (int n = 0; n < list.Count; n++)
            {
                // Every item in the list already carries the table marker, so the table-kind
                // string is what decides the match.
                if ((list[n].m_ZukeiType == "表") && (list[n].m_TableType == "内訳明細"))
                {
                    // CurrentTableMode must equal the position of an existing TableMode, since it
                    // is used directly as the dictionary key.
                    num = list[n].m_TableDic[list[n].m_CurrentTableMode].m_RowCount;
                }
            }
            // The result is 0 for a FormKind other than 0, 1 or 2, a missing file, an XML error
            // before any table, or no table of this kind.
            return num;
        }

        /// <summary>
        /// Returns the index just past the last entry that fits on one page, not the number of rows
        /// counted, so the caller can resume from that index on the next page. If nothing is
        /// counted the result is 0. Entries are visited in document order. Each blank entry uses up
        /// one printed row without advancing the result.
        /// </summary>
        public int GetUtiwakeTableDataRowCnt(XmlNodeList xml_UtData, bool blnSuuryo, clsFigure cFigure)
        {
            // num counts filled entries placed on the page. num2 counts blank rows used. num3 is
            // the resume index that is returned.
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            // The scan always starts at index 0 of the list it is given.
            for (int i = 0; i < xml_UtData.Count; i++)
            {
                XmlNode node = xml_UtData[i];
                blnSuuryo = true;
                // Every entry needs an attr attribute, or reading Value throws. The values are
                // compared as strings, so "09" would not match "9".
                XmlAttribute attribute = node.Attributes["attr"];
                // Entries with attr 11 to 15 are never printed in the breakdown table, so they use
                // no row. Attr 9 is printed only when the construction-total display is on.
                if ((((attribute.Value != "11") && (attribute.Value != "12")) && ((attribute.Value != "13") && (attribute.Value != "14"))) && ((attribute.Value != "15") && (cFigure.m_KoujiGoukeiDisp || (attribute.Value != "9"))))
                {
                    // Attr 7 and 8 are the other lines hidden along with the construction total.
                    // They are skipped here, not counted as blanks.
                    if (!cFigure.m_KoujiGoukeiDisp && (attribute.Value == "7"))
                    {
                        continue;
                    }
                    if (!cFigure.m_KoujiGoukeiDisp && (attribute.Value == "8"))
                    {
                        continue;
                    }
                    // The page is full once counted entries reach the table's row count minus the
                    // blank rows already used. For example, with a row count of 10 and 2 blanks,
                    // the loop stops after 8 filled entries. The limit is checked before the
                    // current entry is looked at, so an entry that would overflow is never
                    // counted.
                    if ((cFigure.m_TableDic[cFigure.m_CurrentTableMode].m_RowCount - num2) <= num)
                    {
                        break;
                    }
                    // A page-break entry ends the page when page changes are enabled. Index 0 is
                    // exempt, so a page that starts with a break still makes progress instead of
                    // returning 0 forever.
                    if (cFigure.m_blnPageChange && ((attribute.Value == "6") && (i != 0)))
                    {
                        break;
                    }
                    // An attr 1 entry with an empty first cell, met while nothing has been counted
                    // yet, is treated as a leading blank. It takes a row but does not move the
                    // result.
                    if (((attribute.Value == "1") && ((num + 1) == 1)) && (node.ChildNodes[0].InnerText == ""))
                    {
                        num2++;
                    }
                    else
                    {
                        bool flag = false;
                        // An attr 1 entry right after an attr 9 entry counts even if every cell is
                        // empty, so the row under a total line keeps its place. The last entry in
                        // the list is excluded from this rule.
                        if (i > 0)
                        {
                            // The previous entry is read from the raw list. So this rule applies
                            // even when that attr 9 entry was itself skipped because totals are
                            // hidden.
                            XmlAttribute attribute2 = xml_UtData[i - 1].Attributes["attr"];
                            if (((attribute2.Value == "9") && (attribute.Value == "1")) && ((i + 1) < xml_UtData.Count))
                            {
                                flag = true;
                            }
                        }
                        bool flag2 = false;
                        // An entry counts as filled if any child has text. Attr 2 entries and the
                        // rows flagged above always count, whatever their cells hold.
                        for (int j = 0; j < node.ChildNodes.Count; j++)
                        {
                            // An entry with no child nodes never enters this loop. It is treated
                            // as blank even if it is attr 2 or was flagged above.
                            if ((node.ChildNodes[j].InnerText != "") || ((attribute.Value == "2") || flag))
                            {
                                flag2 = true;
                                break;
                            }
                        }
                        if (!flag2)
                        {
                            // Each blank lowers the page capacity by one from the next check on.
                            // For example, with a row count of 5, three blanks leave room for two
                            // filled entries.
                            num2++;
                        }
                        else
                        {
                            num++;
                            // Only filled entries move the resume point. Trailing blanks after the
                            // last filled entry are left for the next page.
                            num3 = i + 1;
                        }
                    }
                }
            }
            // For example, take a row count of 3 and entries [attr 1 with an empty first cell,
            // attr 2, filled attr 1, filled attr 1]. The first entry becomes a blank (num2 1). The
            // second and third fill the 2 remaining rows, making num3 3. The check on the fourth
            // entry then stops the loop, so 3 is returned.
            return num3;
        }

        /// <summary>
        /// Same parsing as the breakdown lookup, but returns the row count of the purchase-order
        /// detail table. The FormKind rules are the same: values other than 0, 1 and 2 give 0, and
        /// a missing file or table also gives 0.
        /// </summary>
        public int GetHacyuTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            // The result stays 0 unless a purchase-order table is found.
            int num = 0;
            // An empty path makes File.Exists return false, which is how FormKind values outside 0
            // to 2 skip parsing.
            string filename = "";
            if (FormKind == 0)
            {
                filename = LayoutDataFolder + @"\TEM2_REPORT.EMP";
            }
            else if (FormKind == 1)
            {
                filename = LayoutDataFolder + @"\TEM6_REPORT.EMP";
            }
            else if (FormKind == 2)
            {
                filename = LayoutDataFolder + @"\TEM8_REPORT.EMP";
            }
            // Every table figure is parsed, whatever its kind. Only the final loop picks the
            // purchase-order one.
            List<clsFigure> list = new List<clsFigure>();
            XmlDocument document = new XmlDocument();
            // External DTDs and entities are not resolved while loading.
            document.XmlResolver = null;
            if (File.Exists(filename))
            {
                try
                {
                    // An XmlException from loading is shown below. Any other exception from the
                    // parsing that follows reaches the caller.
                    document.Load(filename);
                    XmlElement documentElement = document.DocumentElement;
                    // ZukeiItem elements are found at any depth and visited in document order.
                    XmlNodeList elementsByTagName = documentElement.GetElementsByTagName("ZukeiItem");
                    for (int i = 0; i < elementsByTagName.Count; i++)
                    {
                        XmlNode node2 = elementsByTagName[i];
                        // A ZukeiItem without a Type attribute makes reading Value throw, whether
                        // or not it is a table.
                        XmlAttribute attribute = node2.Attributes["Type"];
                        string str2 = attribute.Value;
                        string str3 = str2;
                        // Figures other than tables are passed over without further parsing.
                        if ((str3 != null) && (str3 == "表"))
                        {
                            clsTable item = new clsTable();
                            item.m_ZukeiType = attribute.Value;
                            XmlNodeList list4 = node2.SelectNodes("TableType");
                            // Only the first direct TableType child is used. A table figure
                            // without one makes the attribute read below fail.
                            XmlNode node3 = list4[0];
                            attribute = node3.Attributes["TableType"];
                            item.m_TableType = attribute.Value;
                            // Only direct TableMode children of TableType are read, in document
                            // order.
                            XmlNodeList list5 = node3.SelectNodes("TableMode");
                            // TableMode elements are stored by position, starting from 0, to match
                            // CurrentTableMode.
                            for (int j = 0; j < list5.Count; j++)
                            {
                                XmlNode node4 = list5[j];
                                clsTableSet set = new clsTableSet();
                                // Text and comment children match none of the element names below,
                                // so they are passed over.
                                for (int k = 0; k < node4.ChildNodes.Count; k++)
                                {
                                    XmlAttribute attribute5;
                                    XmlAttribute attribute6;
                                    XmlAttribute attribute7;
                                    XmlNodeList list7;
                                    XmlNode node6 = node4.ChildNodes[k];
                                    string name = node6.Name;
                                    if (name != null)
                                    {
                                        int r;
                                        int g;
                                        int num8;
                                        int num10;
                                        int num11;
                                        int num12;
                                        int num13;
                                        int num14;
                                        int num15;
                                        int num16;
                                        XmlAttribute attribute8;
                                        XmlAttribute attribute9;
                                        XmlAttribute attribute10;
                                        XmlAttribute attribute11;
                                        XmlAttribute attribute12;
                                        XmlAttribute attribute13;
                                        XmlAttribute attribute14;
                                        XmlAttribute attribute15;
                                        XmlAttribute attribute16;
                                        XmlAttribute attribute17;
                                        XmlAttribute attribute18;
                                        XmlAttribute attribute19;
                                        if (!(name == "Color"))
                                        {
                                            if (name == "Column")
                                            {
                                                // The column count must be read before ColumnWidth
                                                // in the same TableMode, because it sizes the width
                                                // array.
                                                set.m_ColumnCount = int.Parse(node6.InnerText);
                                            }
                                            else if (name == "Row")
                                            {
                                                // The Row value of the current mode is what this
                                                // method returns.
                                                set.m_RowCount = int.Parse(node6.InnerText);
                                            }
                                            else if (name == "HeimenWidth")
                                            {
                                                // Float values are parsed with the current culture's
                                                // number format. Text that cannot be parsed throws
                                                // FormatException, which is not caught here.
                                                set.m_HeimenWidth = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "TitleRowHeight")
                                            {
                                                set.m_TitleRowheight = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "RowHeight")
                                            {
                                                set.m_Rowheight = float.Parse(node6.InnerText);
                                            }
                                            else if (name == "TitleBackColor")
                                            {
                                                attribute8 = node6.Attributes["R"];
                                                attribute9 = node6.Attributes["G"];
                                                attribute10 = node6.Attributes["B"];
                                                // Channel values outside 0 to 255 make FromArgb
                                                // throw ArgumentException. That exception is not
                                                // caught here.
                                                int num6 = int.Parse(attribute8.Value);
                                                int num7 = int.Parse(attribute9.Value);
                                                num8 = int.Parse(attribute10.Value);
                                                set.m_TitleBackColor = System.Drawing.Color.FromArgb(num6, num7, num8);
                                            }
                                            else if (name == "MeisyoBackColor")
                                            {
                                                attribute11 = node6.Attributes["R"];
                                                attribute12 = node6.Attributes["G"];
                                                attribute13 = node6.Attributes["B"];
                                                num10 = int.Parse(attribute11.Value);
                                                num11 = int.Parse(attribute12.Value);
                                                num12 = int.Parse(attribute13.Value);
                                                set.m_MeisyoBackColor = System.Drawing.Color.FromArgb(num10, num11, num12);
                                            }
                                            else if (name == "OtherBackColor")
                                            {
                                                attribute14 = node6.Attributes["R"];
                                                attribute15 = node6.Attributes["G"];
                                                attribute16 = node6.Attributes["B"];
                                                num13 = int.Parse(attribute14.Value);
                                                num14 = int.Parse(attribute15.Value);
                                                num15 = int.Parse(attribute16.Value);
                                                set.m_OtherBackColor = System.Drawing.Color.FromArgb(num13, num14, num15);
                                            }
                                            else if (name == "FontColor")
                                            {
                                                attribute17 = node6.Attributes["R"];
                                                attribute18 = node6.Attributes["G"];
                                                attribute19 = node6.Attributes["B"];
                                                num16 = int.Parse(attribute17.Value);
                                                int num17 = int.Parse(attribute18.Value);
                                                int num18 = int.Parse(attribute19.Value);
                                                set.m_FontColor = System.Drawing.Color.FromArgb(num16, num17, num18);
                                            }
                                            else if (name == "FontKind")
                                            {
                                                // The font name is kept as given, without checking.
                                                set.m_FontKind = node6.InnerText;
                                            }
                                            else if (name == "ColumnWidth")
                                            {
                                                list7 = node6.SelectNodes("Col");
                                                // Column must precede ColumnWidth, because the array
                                                // length comes from it.
                                                set.m_ColumnWidth = new float[set.m_ColumnCount];
                                                int num19 = 0;
                                                while (num19 < list7.Count)
                                                {
                                                    // More Col elements than Column allows overrun the
                                                    // array and throw. Fewer leave the trailing widths
                                                    // at 0.
                                                    set.m_ColumnWidth[num19] = float.Parse(list7[num19].InnerText);
                                                    num19++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The Color element holds the pen color, not a
                                            // background color.
                                            attribute5 = node6.Attributes["R"];
                                            attribute6 = node6.Attributes["G"];
                                            attribute7 = node6.Attributes["B"];
                                            r = int.Parse(attribute5.Value);
                                            g = int.Parse(attribute6.Value);
                                            num8 = int.Parse(attribute7.Value);
                                            set.m_PenColor = System.Drawing.Color.FromArgb(r, g, num8);
                                        }
                                    }
                                }
                                // Each mode is keyed by its position among the TableMode elements,
                                // so the first one is key 0.
                                item.m_TableDic.Add(j, set);
                            }
                            // Every child of TableType is revisited here, and the TableMode ones
                            // match no case. Reading these settings after the modes lets
                            // CurrentTableMode sit anywhere among its siblings.
                            for (int m = 0; m < node3.ChildNodes.Count; m++)
                            {
                                XmlAttribute attribute20;
                                XmlAttribute attribute21;
                                XmlAttribute attribute22;
                                XmlAttribute attribute23;
                                XmlNode node7 = node3.ChildNodes[m];
                                string str4 = node7.Name;
                                if (str4 != null)
                                {
                                    if (!(str4 == "CurrentTableMode"))
                                    {
                                        if (str4 == "GoukeiDisp")
                                        {
                                            // Only the exact text "True" sets the flag, and
                                            // anything else clears it. A missing element leaves
                                            // the initial value.
                                            if (node7.InnerText == "True")
                                            {
                                                item.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                item.m_GoukeiDisp = false;
                                            }
                                        }
                                        else if (str4 == "KoujiGoukei")
                                        {
                                            // This flag is the one the page-fill method checks for
                                            // attr 7, 8 and 9 entries.
                                            if (node7.InnerText == "True")
                                            {
                                                item.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                item.m_KoujiGoukeiDisp = false;
                                            }
                                        }
                                        else if (str4 == "Haitikijun")
                                        {
                                            // "...center" in the file maps to the "...middle"
                                            // anchors. Unknown text keeps the previous value.
                                            if (node7.InnerText == "lefttop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node7.InnerText == "leftcenter")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node7.InnerText == "leftbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node7.InnerText == "centertop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node7.InnerText == "center")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node7.InnerText == "centerbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node7.InnerText == "righttop")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node7.InnerText == "rightcenter")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node7.InnerText == "rightbottom")
                                            {
                                                item.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                        }
                                        else if (str4 == "Position")
                                        {
                                            // The sx, sy, ex and ey attributes must all be
                                            // present, or reading Value throws.
                                            attribute20 = node7.Attributes["sx"];
                                            attribute21 = node7.Attributes["sy"];
                                            attribute22 = node7.Attributes["ex"];
                                            attribute23 = node7.Attributes["ey"];
                                            item.m_ptStart.X = float.Parse(attribute20.Value);
                                            item.m_ptStart.Y = float.Parse(attribute21.Value);
                                            item.m_ptEnd.X = float.Parse(attribute22.Value);
                                            item.m_ptEnd.Y = float.Parse(attribute23.Value);
                                        }
                                    }
                                    else
                                    {
                                        // This number is later used as the dictionary key for the
                                        // row count. A repeated CurrentTableMode element
                                        // overwrites the earlier one.
                                        item.m_CurrentTableMode = int.Parse(node7.InnerText);
                                    }
                                }
                            }
                            // Only a fully parsed figure is added. One that throws partway through
                            // is not.
                            list.Add(item);
                        }
                    }
                }
                catch (XmlException exception)
                {
                    // The modal message blocks until it is closed. The figures parsed so far are
                    // still searched afterwards.
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
            }
            // When several purchase-order tables exist, the last one in document order wins.
            for (int n = 0; n < list.Count; n++)
            {
                // Every listed item already has the table marker, so the table kind decides the
                // match.
                if ((list[n].m_ZukeiType == "表") && (list[n].m_TableType == "発注明細"))
                {
                    // CurrentTableMode is used as the key into the modes stored above, so it must
                    // name an existing TableMode position.
                    num = list[n].m_TableDic[list[n].m_CurrentTableMode].m_RowCount;
                }
            }
            // The result is 0 for an unknown FormKind, a missing file, an early XML error, or no
            // purchase-order table.
            return num;
        }
    }
}
