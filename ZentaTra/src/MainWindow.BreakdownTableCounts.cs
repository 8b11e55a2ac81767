/*
 * Reads saved report layout files and reports how many rows one kind of table on them has. Each of
 * the three MainWindow methods loads one layout XML file from the given layout folder and walks
 * its ZukeiItem elements. Every item whose Type is "表" is rebuilt as a clsTable, and each of its
 * TableMode children becomes a clsTableSet keyed by its position. A final scan then picks the last
 * table whose TableType matches the method's key and returns the Row value of the mode named by
 * that table's CurrentTableMode. The methods share no state, and each call builds its own document
 * and list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.IO;
using System.Xml;

//--TSgraphic
using TSSplashWindow;
using CallaRen;
using BribeRio;
using TSCreatePrintData;


using System.Drawing.Text;
//--End

namespace ZentaTra
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Gets its result in two phases: it parses TEM3_REPORT.EMP into table figures, then scans
        /// them for a "工事内訳" table. It returns 0 when the file is absent, when loading it raises an
        /// XmlException, or when no table of that type exists. Other parse failures inside the
        /// walk, and a missing mode key in the final lookup, leave the method as exceptions instead
        /// of producing a count.
        /// </summary>
        public int GetKoujiTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            #region Description of function GetKoujiTableCnt

            // Function Name : GetKoujiTableCnt
            // Description   : Return the number of row from a table on form "項目別内訳書整備(Tem3)" 
            //                 this is a table with key "工事内訳"

            #endregion

            #region Variable
            int iRowCount = 0;
            // Built by plain string concatenation, so LayoutDataFolder is expected without a
            // trailing separator; the literal below adds the backslash.
            string _LayoutFilePath = "";

            //--row count in list grid
            _LayoutFilePath = LayoutDataFolder + "\\TEM3_REPORT.EMP";
            // Collects the parsed tables in document order. Only clsTable instances are ever
            // added, and the final scan reads their type, table type, current mode and mode
            // dictionary through the clsFigure type.
            List<clsFigure> lstFigure = new List<clsFigure>();

            //--Create xml document for layout
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or external
            // entities that the layout file may reference.
            xmlDoc.XmlResolver = null;

            #endregion

            #region Check File Exist

            // When the file does not exist the whole parse is skipped, the list stays empty, and
            // the method falls through to return 0.
            if (File.Exists(_LayoutFilePath))
            {
                // The catch below covers only XmlException, from a malformed file among others.
                // Exceptions from the parse and index calls in the walk are not caught.
                try
                {
                    // Load reads and parses the whole file at once. If the XML is malformed it
                    // throws XmlException before any figure is built, so the catch shows the
                    // message and the method returns 0.
                    xmlDoc.Load(_LayoutFilePath);
                    //--Find save data by root element
                    XmlElement elem = xmlDoc.DocumentElement;

                    //--Return node list according to the value is assigned
                    XmlNodeList lstZukeiNode = elem.GetElementsByTagName("ZukeiItem");

                    //--Get item foreach of node list
                    for (int iLoop = 0; iLoop < lstZukeiNode.Count; iLoop++)
                    {
                        // ZukeiItem elements are matched at any depth below the root and visited
                        // in document order. That order matters, because the final scan lets a
                        // later matching table overwrite the count from an earlier one.
                        XmlNode xmlNode = lstZukeiNode[iLoop];

                        //--Return zukei item
                        XmlAttribute xmlAttrbZukeiItem = xmlNode.Attributes["Type"];
                        // Each ZukeiItem must carry a Type attribute. Without one, the indexer
                        // yields null and reading Value throws NullReferenceException, which the
                        // XmlException handler does not catch.
                        string strZukeiType = xmlAttrbZukeiItem.Value;

                        //--Check value of ZukeiType and then assign to figure
                        switch (strZukeiType)
                        {
                            //--Check "表" for createt table figure
                            case "表":

                                // Only items typed "表" produce a figure. Every other Type value
                                // falls through to the default case and is skipped without being
                                // read further.
                                clsTable clsTable = new clsTable();
                                // Copied from the same attribute that selected this case, so
                                // m_ZukeiType is always "表" for tables built here. The final scan
                                // still tests it before reading the mode dictionary.
                                clsTable.m_ZukeiType = xmlAttrbZukeiItem.Value;

                                //--Get node list TablesType and return xml node 
                                XmlNodeList lstTableTypeNode = xmlNode.SelectNodes("TableType");
                                // Only the first direct TableType child is used, and later ones
                                // are ignored. A table item with no TableType child gives null
                                // here, and the attribute read on the next line then throws.
                                XmlNode xmltmpNode = lstTableTypeNode[0];
                                xmlAttrbZukeiItem = xmltmpNode.Attributes["TableType"];
                                // This is the value the final scan compares with "工事内訳". A table
                                // of any other type is still parsed fully but never contributes a
                                // count.
                                clsTable.m_TableType = xmlAttrbZukeiItem.Value;

                                //--Get node list TableMode and return xml node
                                XmlNodeList lstTableModeNode = xmltmpNode.SelectNodes("TableMode");

                                //--Return each table mode and add to dictionary
                                for (int iLoop2 = 0; iLoop2 < lstTableModeNode.Count; iLoop2++)
                                {
                                    // Each TableMode child becomes one clsTableSet. It is stored
                                    // in the table's dictionary under its zero-based position, so
                                    // with three TableMode nodes the keys are 0, 1 and 2. Two
                                    // modes can never share a key, so the Add after this loop
                                    // cannot collide.
                                    XmlNode tmpNode = lstTableModeNode[iLoop2];

                                    //--Edit table on figure
                                    CallaRen.clsTableSet tblSet = new clsTableSet();

                                    //--Get child node items and assign value
                                    for (int iLoop3 = 0; iLoop3 < tmpNode.ChildNodes.Count; iLoop3++)
                                    {
                                        // Children are dispatched by element name, so most
                                        // settings can appear in any order. ColumnWidth is the
                                        // exception: it depends on Column having been read first.
                                        // Names not listed here, including whitespace or comment
                                        // nodes, drop into the default case.
                                        XmlNode nodeTable = tmpNode.ChildNodes[iLoop3];
                                        switch (nodeTable.Name)
                                        {
                                            //----Return RGB code
                                            case "Color":
                                                // The pen colour comes from three integer attributes
                                                // named R, G and B on the Color element. All three
                                                // must be present, or reading Value throws.
                                                XmlAttribute xmlAColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAColorB = nodeTable.Attributes["B"];

                                                int iColorR = int.Parse(xmlAColorR.Value);
                                                int iColorG = int.Parse(xmlAColorG.Value);
                                                int iColorB = int.Parse(xmlAColorB.Value);
                                                // The three-argument FromArgb sets alpha to 255, so
                                                // the colour is always opaque. For example, R=255,
                                                // G=0, B=0 gives solid red. Any component outside
                                                // 0–255 throws ArgumentException, which escapes the
                                                // XmlException handler.
                                                System.Drawing.Color penClr = System.Drawing.Color.FromArgb(iColorR, iColorG, iColorB);

                                                tblSet.m_PenColor = penClr;
                                                break;
                                            //----Return column count
                                            case "Column":
                                                // int.Parse needs plain integer text. Empty or
                                                // non-numeric text throws FormatException, which is
                                                // not caught in this method.
                                                tblSet.m_ColumnCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return Row count
                                            case "Row":
                                                // This is the number the method finally returns when
                                                // this mode is the current one. For example, a Row
                                                // element holding "25" makes the method return 25.
                                                tblSet.m_RowCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return heimeng with
                                            case "HeimenWidth":
                                                // float.Parse follows the current culture, so the
                                                // decimal separator in the file must match the
                                                // machine's number format.
                                                tblSet.m_HeimenWidth = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title row height
                                            case "TitleRowHeight":
                                                // Like the other float fields, this is
                                                // culture-sensitive. A value written with a
                                                // different decimal separator can parse to a
                                                // different number or throw.
                                                tblSet.m_TitleRowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return row height
                                            case "RowHeight":
                                                // This is the height for ordinary rows, kept apart
                                                // from the title row height read above.
                                                tblSet.m_Rowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title background color
                                            case "TitleBackColor":
                                                // The title row background uses the same R, G and B
                                                // attribute layout as the pen colour.
                                                XmlAttribute xmlATitleBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlATitleBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlATitleBGColorB = nodeTable.Attributes["B"];

                                                int iTitleBGColorR = int.Parse(xmlATitleBGColorR.Value);
                                                int iTitleBGColorG = int.Parse(xmlATitleBGColorG.Value);
                                                int iTitleBGColorB = int.Parse(xmlATitleBGColorB.Value);
                                                // Opaque colour from the three parsed components.
                                                // Each must lie within 0–255, or FromArgb throws.
                                                System.Drawing.Color titleBackColorClr = System.Drawing.Color.FromArgb(iTitleBGColorR, iTitleBGColorG, iTitleBGColorB);

                                                tblSet.m_TitleBackColor = titleBackColorClr;

                                                break;

                                            //----Return Meisyo background color
                                            case "MeisyoBackColor":
                                                // The background for the cells this class calls
                                                // Meisyo is read with the same attribute pattern as
                                                // the other colours.
                                                XmlAttribute xmlAMeisyoBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAMeisyoBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAMeisyoBGColorB = nodeTable.Attributes["B"];

                                                int iMeisyoBGColorR = int.Parse(xmlAMeisyoBGColorR.Value);
                                                int iMeisyoBGColorG = int.Parse(xmlAMeisyoBGColorG.Value);
                                                int iMeisyoBGColorB = int.Parse(xmlAMeisyoBGColorB.Value);
                                                // Built the same way as the other colours, so the
                                                // same 0–255 range rule applies to each component.
                                                System.Drawing.Color meisyoBackClr = System.Drawing.Color.FromArgb(iMeisyoBGColorR, iMeisyoBGColorG, iMeisyoBGColorB);

                                                tblSet.m_MeisyoBackColor = meisyoBackClr;
                                                break;

                                            //----Return Other background color
                                            case "OtherBackColor":
                                                // The background colour for the remaining cells uses
                                                // the same three-attribute layout.
                                                XmlAttribute xmlAOtherBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAOtherBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAOtherBGColorB = nodeTable.Attributes["B"];

                                                int iOtherBGColorR = int.Parse(xmlAOtherBGColorR.Value);
                                                int iOtherBGColorG = int.Parse(xmlAOtherBGColorG.Value);
                                                int iOtherBGColorB = int.Parse(xmlAOtherBGColorB.Value);
                                                System.Drawing.Color otherBackClr = System.Drawing.Color.FromArgb(iOtherBGColorR, iOtherBGColorG, iOtherBGColorB);

                                                tblSet.m_OtherBackColor = otherBackClr;
                                                break;

                                            //----Return Font color
                                            case "FontColor":
                                                // The text colour follows the same R, G and B
                                                // layout. As with every colour here, a missing
                                                // attribute throws on Value.
                                                XmlAttribute xmlAFontColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAFontColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAFontColorB = nodeTable.Attributes["B"];

                                                int iFontColorR = int.Parse(xmlAFontColorR.Value);
                                                int iFontColorG = int.Parse(xmlAFontColorG.Value);
                                                int iFontColorB = int.Parse(xmlAFontColorB.Value);
                                                System.Drawing.Color fontColor = System.Drawing.Color.FromArgb(iFontColorR, iFontColorG, iFontColorB);

                                                tblSet.m_FontColor = fontColor;
                                                break;

                                            //----Return font kind
                                            case "FontKind":
                                                // The font kind is stored as raw text without
                                                // parsing, so this case cannot fail on content.
                                                tblSet.m_FontKind = nodeTable.InnerText;
                                                break;

                                            //----Return columns width
                                            case "ColumnWidth":
                                                // Only direct Col children are taken, in document
                                                // order, and each supplies one column width.
                                                XmlNodeList colNodeList = nodeTable.SelectNodes("Col");
                                                // The array length comes from the column count read
                                                // so far, so Column must precede ColumnWidth in the
                                                // mode. With Column 3 and two Col nodes the widths
                                                // are {w1, w2, 0}. A fourth Col would index past the
                                                // end and throw IndexOutOfRangeException.
                                                tblSet.m_ColumnWidth = new float[tblSet.m_ColumnCount];
                                                for (int iLoop4 = 0; iLoop4 < colNodeList.Count; iLoop4++)
                                                {
                                                    // Each width is parsed with the current culture's
                                                    // number format, like the other float settings.
                                                    tblSet.m_ColumnWidth[iLoop4] = float.Parse(colNodeList[iLoop4].InnerText);
                                                }
                                                break;
                                            // Unrecognised child elements and non-element nodes
                                            // are ignored, so extra content in a TableMode is
                                            // harmless.
                                            default:
                                                break;
                                        }// end switch
                                    }// end for
                                    //----Add to dictionary for table
                                    clsTable.m_TableDic.Add(iLoop2, tblSet);
                                }// end for

                                //--Get other child node items and assign value
                                for (int iLoop5 = 0; iLoop5 < xmltmpNode.ChildNodes.Count; iLoop5++)
                                {
                                    // This second pass walks the TableType element's own children
                                    // for settings that belong to the whole table. The TableMode
                                    // children are visited again but fall to the default case.
                                    XmlNode xmlANode = xmltmpNode.ChildNodes[iLoop5];
                                    switch (xmlANode.Name)
                                    {
                                        //----Return CurrentTableMode
                                        case "CurrentTableMode":
                                            // This selects which dictionary entry the final scan
                                            // reads. It must equal a mode position, from 0 up to
                                            // the number of modes minus one. For example, with two
                                            // TableMode nodes and CurrentTableMode 1, the second
                                            // node's Row is returned.
                                            clsTable.m_CurrentTableMode = int.Parse(xmlANode.InnerText);
                                            break;

                                        //----Return Goukei is checked or not
                                        case "GoukeiDisp":
                                            // The comparison is exact and case-sensitive. Only the
                                            // text "True" sets the flag, while "true", "1" or
                                            // empty text all give false.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_GoukeiDisp = true;
                                            else
                                                clsTable.m_GoukeiDisp = false;
                                            break;

                                        //----Return Goukei line is checked or not
                                        case "KoujiGoukei":
                                            // This follows the same exact-match rule as
                                            // GoukeiDisp: any text other than "True" clears the
                                            // flag.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_KoujiGoukeiDisp = true;
                                            else
                                                clsTable.m_KoujiGoukeiDisp = false;
                                            break;

                                        //----Return Haitikijun
                                        case "Haitikijun":
                                            // Nine anchor names are matched exactly against the
                                            // HAITIKIJUN members of the same spelling. Text
                                            // matching none of them leaves m_Haitikijun with
                                            // whatever value clsTable already held.
                                            if (xmlANode.InnerText == "lefttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.lefttop;
                                            }
                                            else if (xmlANode.InnerText == "leftcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftcenter;
                                            }
                                            else if (xmlANode.InnerText == "leftbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftbottom;
                                            }
                                            else if (xmlANode.InnerText == "centertop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centertop;
                                            }
                                            else if (xmlANode.InnerText == "center")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.center;
                                            }
                                            else if (xmlANode.InnerText == "centerbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centerbottom;
                                            }
                                            else if (xmlANode.InnerText == "righttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.righttop;
                                            }
                                            else if (xmlANode.InnerText == "rightcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightcenter;
                                            }
                                            else if (xmlANode.InnerText == "rightbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightbottom;
                                            }
                                            break;

                                        //----Return position of table figure
                                        case "Position":
                                            // The table's start and end corner coordinates come
                                            // from four attributes, and all four must exist.
                                            XmlAttribute xmlAtbtSX = xmlANode.Attributes["sx"];
                                            XmlAttribute xmlAtbtSY = xmlANode.Attributes["sy"];
                                            XmlAttribute xmlAtbtEX = xmlANode.Attributes["ex"];
                                            XmlAttribute xmlAtbtEY = xmlANode.Attributes["ey"];
                                            // The coordinates are parsed with the current culture,
                                            // so "12.5" reads as expected only where the period is
                                            // the decimal separator.
                                            clsTable.m_ptStart.X = float.Parse(xmlAtbtSX.Value);
                                            clsTable.m_ptStart.Y = float.Parse(xmlAtbtSY.Value);
                                            clsTable.m_ptEnd.X = float.Parse(xmlAtbtEX.Value);
                                            clsTable.m_ptEnd.Y = float.Parse(xmlAtbtEY.Value);
                                            break;
                                        default:
                                            break;
                                    }
                                } // end for



                                // The table is added only after both passes finish, so the scan
                                // below never sees a half-filled figure.
                                lstFigure.Add(clsTable);
                                break;
                            //----End check "表" for createt table figure
                            default:
                                break;

                        } //--end switch
                    } //--end for
                }
                catch (XmlException xmlEx)
                {
                    // The message box only reports the parse error. Execution then continues to
                    // the scan, which finds nothing after a failed Load, so the method returns 0.
                    MessageBox.Show(xmlEx.Message);
                } // end try

            } // end if

            //--row count in list grid

            for (int iLoop = 0; iLoop < lstFigure.Count; iLoop++)
            {
                
                // The loop never breaks early, so when several tables match, the last one in
                // document order wins. For example, tables of 10 and then 20 rows give 20.
                if(lstFigure[iLoop].m_ZukeiType == "表" && lstFigure[iLoop].m_TableType == "工事内訳")
                {
                    // This lookup runs outside the try block. If CurrentTableMode names no stored
                    // mode position, the KeyNotFoundException reaches the caller.
                    iRowCount = lstFigure[iLoop].m_TableDic[lstFigure[iLoop].m_CurrentTableMode].m_RowCount;
                }
            }

            #endregion


            // This is 0 when no matching table was found. Otherwise it holds the row count of the
            // last match's current mode.
            return iRowCount;
        }//--end function
        /// <summary>
        /// Parses one of three summary layout files, selected by FormKind, in the same way as
        /// GetKoujiTableCnt and with the same "工事内訳" key. It returns the current mode's Row value
        /// of the last matching table, or 0 when nothing qualifies.
        /// </summary>
        public int GetHyousi2KoujiTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            #region Description of function GetHyousi2KoujiTableCnt

            // Function Name : GetHyousi2KoujiTableCnt
            // Description   : Return the number of row from a table on form "工事費内訳書総括表" 
            //                 this is a table with key "工事内訳"

            #endregion

            #region Variable
            int iRowCount = 0;
            // Left unset unless FormKind picks a file below. For any value other than 0, 1 or 2,
            // no file is named, the existence check fails, and the method returns 0.
            string _LayoutFilePath = "";

            //--row count in list grid

            if (FormKind == 0)
                _LayoutFilePath = LayoutDataFolder + "\\TEM2_REPORT.EMP";
            else if (FormKind == 1)
                _LayoutFilePath = LayoutDataFolder + "\\TEM6_REPORT.EMP";

            else if (FormKind == 2)
                _LayoutFilePath = LayoutDataFolder + "\\TEM8_REPORT.EMP";

            // Receives only clsTable figures from this method's file. The list is local, so
            // separate calls never share results.
            List<clsFigure> lstFigure = new List<clsFigure>();

            //--Create xml document for layout
            XmlDocument xmlDoc = new XmlDocument();
            // External references in the layout are not resolved while loading.
            xmlDoc.XmlResolver = null;

            #endregion

            #region Check File Exist

            // A missing file for the chosen FormKind skips parsing and yields 0.
            if (File.Exists(_LayoutFilePath))
            {
                // The catch below covers only XmlException, from a malformed file among others.
                try
                {
                    // The whole file is parsed here. Malformed XML triggers the catch below, and
                    // the method then returns 0.
                    xmlDoc.Load(_LayoutFilePath);
                    //--Find save data by root element
                    XmlElement elem = xmlDoc.DocumentElement;

                    //--Return node list according to the value is assigned
                    XmlNodeList lstZukeiNode = elem.GetElementsByTagName("ZukeiItem");

                    //--Get item foreach of node list
                    for (int iLoop = 0; iLoop < lstZukeiNode.Count; iLoop++)
                    {
                        // The walk covers ZukeiItem elements anywhere under the root, in document
                        // order, which is the order the final scan relies on.
                        XmlNode xmlNode = lstZukeiNode[iLoop];

                        //--Return zukei item
                        XmlAttribute xmlAttrbZukeiItem = xmlNode.Attributes["Type"];
                        // The Type attribute is required on every ZukeiItem, because a missing one
                        // makes this read throw NullReferenceException.
                        string strZukeiType = xmlAttrbZukeiItem.Value;

                        //--Check value of ZukeiType and then assign to figure
                        switch (strZukeiType)
                        {
                            //--Check "表" for createt table figure
                            case "表":

                                // Built only for "表" items; everything else passes through the
                                // default case.
                                clsTable clsTable = new clsTable();
                                clsTable.m_ZukeiType = xmlAttrbZukeiItem.Value;

                                //--Get node list TablesType and return xml node 
                                XmlNodeList lstTableTypeNode = xmlNode.SelectNodes("TableType");
                                // The first direct TableType child carries the table type and all
                                // of its settings. A table item without one throws on the next
                                // line.
                                XmlNode xmltmpNode = lstTableTypeNode[0];
                                xmlAttrbZukeiItem = xmltmpNode.Attributes["TableType"];
                                // The final scan compares this value against "工事内訳".
                                clsTable.m_TableType = xmlAttrbZukeiItem.Value;

                                //--Get node list TableMode and return xml node
                                XmlNodeList lstTableModeNode = xmltmpNode.SelectNodes("TableMode");

                                //--Return each table mode and add to dictionary
                                for (int iLoop2 = 0; iLoop2 < lstTableModeNode.Count; iLoop2++)
                                {
                                    // Each TableMode is keyed by its zero-based position in the
                                    // dictionary, so the first mode is key 0.
                                    XmlNode tmpNode = lstTableModeNode[iLoop2];

                                    //--Edit table on figure
                                    CallaRen.clsTableSet tblSet = new clsTableSet();

                                    //--Get child node items and assign value
                                    for (int iLoop3 = 0; iLoop3 < tmpNode.ChildNodes.Count; iLoop3++)
                                    {
                                        // Settings are matched by element name. Only ColumnWidth
                                        // depends on order, because it needs Column already read.
                                        XmlNode nodeTable = tmpNode.ChildNodes[iLoop3];
                                        switch (nodeTable.Name)
                                        {
                                            //----Return RGB code
                                            case "Color":
                                                XmlAttribute xmlAColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAColorB = nodeTable.Attributes["B"];

                                                int iColorR = int.Parse(xmlAColorR.Value);
                                                int iColorG = int.Parse(xmlAColorG.Value);
                                                int iColorB = int.Parse(xmlAColorB.Value);
                                                // The colour is opaque with alpha 255, and each
                                                // component must be within 0–255 or FromArgb throws.
                                                System.Drawing.Color penClr = System.Drawing.Color.FromArgb(iColorR, iColorG, iColorB);

                                                tblSet.m_PenColor = penClr;
                                                break;
                                            //----Return column count
                                            case "Column":
                                                // This column count sizes the width array when
                                                // ColumnWidth is read later in the same mode.
                                                tblSet.m_ColumnCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return Row count
                                            case "Row":
                                                // The value returned when this mode is current. A
                                                // Row of "8" gives 8.
                                                tblSet.m_RowCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return heimeng with
                                            case "HeimenWidth":
                                                // Float settings follow the current culture's
                                                // decimal separator.
                                                tblSet.m_HeimenWidth = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title row height
                                            case "TitleRowHeight":
                                                // The title row height is parsed with the same
                                                // culture rule as the other float settings.
                                                tblSet.m_TitleRowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return row height
                                            case "RowHeight":
                                                // The ordinary row height is parsed the same way,
                                                // separately from the title row height.
                                                tblSet.m_Rowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title background color
                                            case "TitleBackColor":
                                                XmlAttribute xmlATitleBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlATitleBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlATitleBGColorB = nodeTable.Attributes["B"];

                                                int iTitleBGColorR = int.Parse(xmlATitleBGColorR.Value);
                                                int iTitleBGColorG = int.Parse(xmlATitleBGColorG.Value);
                                                int iTitleBGColorB = int.Parse(xmlATitleBGColorB.Value);
                                                // The same opaque-colour rule applies to the title
                                                // background.
                                                System.Drawing.Color titleBackColorClr = System.Drawing.Color.FromArgb(iTitleBGColorR, iTitleBGColorG, iTitleBGColorB);

                                                tblSet.m_TitleBackColor = titleBackColorClr;

                                                break;

                                            //----Return Meisyo background color
                                            case "MeisyoBackColor":
                                                XmlAttribute xmlAMeisyoBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAMeisyoBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAMeisyoBGColorB = nodeTable.Attributes["B"];

                                                int iMeisyoBGColorR = int.Parse(xmlAMeisyoBGColorR.Value);
                                                int iMeisyoBGColorG = int.Parse(xmlAMeisyoBGColorG.Value);
                                                int iMeisyoBGColorB = int.Parse(xmlAMeisyoBGColorB.Value);
                                                // The same opaque-colour rule and 0–255 range apply
                                                // to the Meisyo background.
                                                System.Drawing.Color meisyoBackClr = System.Drawing.Color.FromArgb(iMeisyoBGColorR, iMeisyoBGColorG, iMeisyoBGColorB);

                                                tblSet.m_MeisyoBackColor = meisyoBackClr;
                                                break;

                                            //----Return Other background color
                                            case "OtherBackColor":
                                                XmlAttribute xmlAOtherBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAOtherBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAOtherBGColorB = nodeTable.Attributes["B"];

                                                int iOtherBGColorR = int.Parse(xmlAOtherBGColorR.Value);
                                                int iOtherBGColorG = int.Parse(xmlAOtherBGColorG.Value);
                                                int iOtherBGColorB = int.Parse(xmlAOtherBGColorB.Value);
                                                // The remaining cells' background follows the same
                                                // pattern and range.
                                                System.Drawing.Color otherBackClr = System.Drawing.Color.FromArgb(iOtherBGColorR, iOtherBGColorG, iOtherBGColorB);

                                                tblSet.m_OtherBackColor = otherBackClr;
                                                break;

                                            //----Return Font color
                                            case "FontColor":
                                                XmlAttribute xmlAFontColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAFontColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAFontColorB = nodeTable.Attributes["B"];

                                                int iFontColorR = int.Parse(xmlAFontColorR.Value);
                                                int iFontColorG = int.Parse(xmlAFontColorG.Value);
                                                int iFontColorB = int.Parse(xmlAFontColorB.Value);
                                                // The font colour is built from the same three
                                                // attributes. A missing one throws on Value.
                                                System.Drawing.Color fontColor = System.Drawing.Color.FromArgb(iFontColorR, iFontColorG, iFontColorB);

                                                tblSet.m_FontColor = fontColor;
                                                break;

                                            //----Return font kind
                                            case "FontKind":
                                                // The font kind is kept verbatim as text.
                                                tblSet.m_FontKind = nodeTable.InnerText;
                                                break;

                                            //----Return columns width
                                            case "ColumnWidth":
                                                XmlNodeList colNodeList = nodeTable.SelectNodes("Col");
                                                // The array is sized from the count read so far.
                                                // Surplus Col nodes beyond that count throw
                                                // IndexOutOfRangeException, while missing ones leave
                                                // zeros.
                                                tblSet.m_ColumnWidth = new float[tblSet.m_ColumnCount];
                                                for (int iLoop4 = 0; iLoop4 < colNodeList.Count; iLoop4++)
                                                {
                                                    // Each width is a culture-sensitive float taken from
                                                    // one Col in document order.
                                                    tblSet.m_ColumnWidth[iLoop4] = float.Parse(colNodeList[iLoop4].InnerText);
                                                }
                                                break;
                                            // Unknown names and non-element nodes are ignored.
                                            default:
                                                break;
                                        }// end switch
                                    }// end for
                                    //----Add to dictionary for table
                                    clsTable.m_TableDic.Add(iLoop2, tblSet);
                                }// end for

                                //--Get other child node items and assign value
                                for (int iLoop5 = 0; iLoop5 < xmltmpNode.ChildNodes.Count; iLoop5++)
                                {
                                    // Table-level settings sit beside the TableMode nodes under
                                    // TableType, which is why this pass walks the same parent
                                    // again.
                                    XmlNode xmlANode = xmltmpNode.ChildNodes[iLoop5];
                                    switch (xmlANode.Name)
                                    {
                                        //----Return CurrentTableMode
                                        case "CurrentTableMode":
                                            // This must match a stored mode position, or the
                                            // lookup in the final scan throws
                                            // KeyNotFoundException.
                                            clsTable.m_CurrentTableMode = int.Parse(xmlANode.InnerText);
                                            break;

                                        //----Return Goukei is checked or not
                                        case "GoukeiDisp":
                                            // Only the exact text "True" turns the flag on.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_GoukeiDisp = true;
                                            else
                                                clsTable.m_GoukeiDisp = false;
                                            break;

                                        //----Return Goukei line is checked or not
                                        case "KoujiGoukei":
                                            // The same exact, case-sensitive "True" test applies
                                            // to this flag.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_KoujiGoukeiDisp = true;
                                            else
                                                clsTable.m_KoujiGoukeiDisp = false;
                                            break;
  
                                        //----Return Haitikijun
                                        case "Haitikijun":
                                            // Anchor names are matched exactly, and unknown text
                                            // leaves the table's existing value unchanged.
                                            if (xmlANode.InnerText == "lefttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.lefttop;
                                            }
                                            else if (xmlANode.InnerText == "leftcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftcenter;
                                            }
                                            else if (xmlANode.InnerText == "leftbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftbottom;
                                            }
                                            else if (xmlANode.InnerText == "centertop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centertop;
                                            }
                                            else if (xmlANode.InnerText == "center")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.center;
                                            }
                                            else if (xmlANode.InnerText == "centerbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centerbottom;
                                            }
                                            else if (xmlANode.InnerText == "righttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.righttop;
                                            }
                                            else if (xmlANode.InnerText == "rightcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightcenter;
                                            }
                                            else if (xmlANode.InnerText == "rightbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightbottom;
                                            }
                                            break;

                                        //----Return position of table figure
                                        case "Position":
                                            // All four corner attributes are required for the
                                            // position.
                                            XmlAttribute xmlAtbtSX = xmlANode.Attributes["sx"];
                                            XmlAttribute xmlAtbtSY = xmlANode.Attributes["sy"];
                                            XmlAttribute xmlAtbtEX = xmlANode.Attributes["ex"];
                                            XmlAttribute xmlAtbtEY = xmlANode.Attributes["ey"];
                                            // The coordinates are parsed with the current culture.
                                            clsTable.m_ptStart.X = float.Parse(xmlAtbtSX.Value);
                                            clsTable.m_ptStart.Y = float.Parse(xmlAtbtSY.Value);
                                            clsTable.m_ptEnd.X = float.Parse(xmlAtbtEX.Value);
                                            clsTable.m_ptEnd.Y = float.Parse(xmlAtbtEY.Value);
                                            break;
                                        default:
                                            break;
                                    }
                                } // end for



                                // The table joins the list only once fully read.
                                lstFigure.Add(clsTable);
                                break;
                            //----End check "表" for createt table figure
                            default:
                                break;

                        } //--end switch
                    } //--end for
                }
                catch (XmlException xmlEx)
                {
                    // The error is reported, after which the scan finds nothing from a failed Load
                    // and the method returns 0.
                    MessageBox.Show(xmlEx.Message);
                } // end try

            } // end if

            //--row count in list grid

            for (int iLoop = 0; iLoop < lstFigure.Count; iLoop++)
            {
                
                // No early exit, so the last "工事内訳" table in the file determines the count.
                if(lstFigure[iLoop].m_ZukeiType == "表" && lstFigure[iLoop].m_TableType == "工事内訳")
                {
                    // An unknown current mode throws here, outside the try block, and the
                    // exception reaches the caller.
                    iRowCount = lstFigure[iLoop].m_TableDic[lstFigure[iLoop].m_CurrentTableMode].m_RowCount;
                }
            }

            #endregion


            // This is 0 when no "工事内訳" table was found in the chosen file.
            return iRowCount;
        }//--end function
        /// <summary>
        /// Follows the same two phases as GetKoujiTableCnt, but reads TEM9_REPORT.EMP and looks for
        /// a table typed "内訳明細". It returns that table's current-mode Row value, or 0 when the file
        /// is absent, fails to load as XML, or holds no such table.
        /// </summary>
        public int GetUtiwakeTableCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            #region Description of function GetUtiwakeTableCnt

            // Function Name : GetUtiwakeTableCnt
            // Description   : Return the number of row from a table on form "内訳明細書整備(Tem9)" 
            //                 this is a table with key "内訳明細"
            #endregion

            #region Variable
            int iRowCount = 0;
            // The path is set once below by concatenation with a leading backslash.
            string _LayoutFilePath = "";

            //--row count in list grid
            _LayoutFilePath = LayoutDataFolder + "\\TEM9_REPORT.EMP";
            // Holds the tables parsed from this file only, in document order.
            List<clsFigure> lstFigure = new List<clsFigure>();

            //--Create xml document for layout
            XmlDocument xmlDoc = new XmlDocument();
            // No external resources are resolved while loading.
            xmlDoc.XmlResolver = null;

            #endregion

            #region Check File Exist

            // A missing TEM9 file skips the walk and returns 0.
            if (File.Exists(_LayoutFilePath))
            {
                // The catch below covers only XmlException, from a malformed file among others.
                try
                {
                    // A malformed file raises XmlException here, which the catch reports before
                    // returning 0.
                    xmlDoc.Load(_LayoutFilePath);
                    //--Find save data by root element
                    XmlElement elem = xmlDoc.DocumentElement;

                    //--Return node list according to the value is assigned
                    XmlNodeList lstZukeiNode = elem.GetElementsByTagName("ZukeiItem");

                    //--Get item foreach of node list
                    for (int iLoop = 0; iLoop < lstZukeiNode.Count; iLoop++)
                    {
                        // Items are visited in document order, and later matches overwrite earlier
                        // ones in the scan.
                        XmlNode xmlNode = lstZukeiNode[iLoop];

                        //--Return zukei item
                        XmlAttribute xmlAttrbZukeiItem = xmlNode.Attributes["Type"];
                        // Every ZukeiItem must have a Type attribute, or this read throws.
                        string strZukeiType = xmlAttrbZukeiItem.Value;

                        //--Check value of ZukeiType and then assign to figure
                        switch (strZukeiType)
                        {
                            //--Check "表" for createt table figure
                            case "表":

                                // Only "表" items become tables; all other types are skipped.
                                clsTable clsTable = new clsTable();
                                clsTable.m_ZukeiType = xmlAttrbZukeiItem.Value;

                                //--Get node list TablesType and return xml node 
                                XmlNodeList lstTableTypeNode = xmlNode.SelectNodes("TableType");
                                // Only the first TableType child is read, and one must exist.
                                XmlNode xmltmpNode = lstTableTypeNode[0];
                                xmlAttrbZukeiItem = xmltmpNode.Attributes["TableType"];
                                // The scan below matches this against "内訳明細".
                                clsTable.m_TableType = xmlAttrbZukeiItem.Value;

                                //--Get node list TableMode and return xml node
                                XmlNodeList lstTableModeNode = xmltmpNode.SelectNodes("TableMode");

                                //--Return each table mode and add to dictionary
                                for (int iLoop2 = 0; iLoop2 < lstTableModeNode.Count; iLoop2++)
                                {
                                    // Mode position becomes the dictionary key, starting at 0.
                                    XmlNode tmpNode = lstTableModeNode[iLoop2];

                                    //--Edit table on figure
                                    CallaRen.clsTableSet tblSet = new clsTableSet();

                                    //--Get child node items and assign value
                                    for (int iLoop3 = 0; iLoop3 < tmpNode.ChildNodes.Count; iLoop3++)
                                    {
                                        // Each mode's settings are picked by name, with Column
                                        // expected before ColumnWidth.
                                        XmlNode nodeTable = tmpNode.ChildNodes[iLoop3];
                                        switch (nodeTable.Name)
                                        {
                                            //----Return RGB code
                                            case "Color":
                                                XmlAttribute xmlAColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAColorB = nodeTable.Attributes["B"];

                                                int iColorR = int.Parse(xmlAColorR.Value);
                                                int iColorG = int.Parse(xmlAColorG.Value);
                                                int iColorB = int.Parse(xmlAColorB.Value);
                                                // Opaque colour from R, G and B, each in 0–255.
                                                System.Drawing.Color penClr = System.Drawing.Color.FromArgb(iColorR, iColorG, iColorB);

                                                tblSet.m_PenColor = penClr;
                                                break;
                                            //----Return column count
                                            case "Column":
                                                // This count sizes the width array for this mode.
                                                tblSet.m_ColumnCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return Row count
                                            case "Row":
                                                // The count returned when this mode is current, so
                                                // "12" gives 12.
                                                tblSet.m_RowCount = int.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return heimeng with
                                            case "HeimenWidth":
                                                // Float values depend on the current culture's
                                                // decimal separator.
                                                tblSet.m_HeimenWidth = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title row height
                                            case "TitleRowHeight":
                                                // Parsed with the same culture rule.
                                                tblSet.m_TitleRowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return row height
                                            case "RowHeight":
                                                // Parsed separately from the title row height.
                                                tblSet.m_Rowheight = float.Parse(nodeTable.InnerText);
                                                break;
                                            //----Return title background color
                                            case "TitleBackColor":
                                                XmlAttribute xmlATitleBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlATitleBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlATitleBGColorB = nodeTable.Attributes["B"];

                                                int iTitleBGColorR = int.Parse(xmlATitleBGColorR.Value);
                                                int iTitleBGColorG = int.Parse(xmlATitleBGColorG.Value);
                                                int iTitleBGColorB = int.Parse(xmlATitleBGColorB.Value);
                                                // The same opaque-colour construction as the pen
                                                // colour.
                                                System.Drawing.Color titleBackColorClr = System.Drawing.Color.FromArgb(iTitleBGColorR, iTitleBGColorG, iTitleBGColorB);

                                                tblSet.m_TitleBackColor = titleBackColorClr;

                                                break;

                                            //----Return Meisyo background color
                                            case "MeisyoBackColor":
                                                XmlAttribute xmlAMeisyoBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAMeisyoBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAMeisyoBGColorB = nodeTable.Attributes["B"];

                                                int iMeisyoBGColorR = int.Parse(xmlAMeisyoBGColorR.Value);
                                                int iMeisyoBGColorG = int.Parse(xmlAMeisyoBGColorG.Value);
                                                int iMeisyoBGColorB = int.Parse(xmlAMeisyoBGColorB.Value);
                                                // The same range rule for each component.
                                                System.Drawing.Color meisyoBackClr = System.Drawing.Color.FromArgb(iMeisyoBGColorR, iMeisyoBGColorG, iMeisyoBGColorB);

                                                tblSet.m_MeisyoBackColor = meisyoBackClr;
                                                break;

                                            //----Return Other background color
                                            case "OtherBackColor":
                                                XmlAttribute xmlAOtherBGColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAOtherBGColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAOtherBGColorB = nodeTable.Attributes["B"];

                                                int iOtherBGColorR = int.Parse(xmlAOtherBGColorR.Value);
                                                int iOtherBGColorG = int.Parse(xmlAOtherBGColorG.Value);
                                                int iOtherBGColorB = int.Parse(xmlAOtherBGColorB.Value);
                                                // The same pattern for the remaining cells'
                                                // background.
                                                System.Drawing.Color otherBackClr = System.Drawing.Color.FromArgb(iOtherBGColorR, iOtherBGColorG, iOtherBGColorB);

                                                tblSet.m_OtherBackColor = otherBackClr;
                                                break;

                                            //----Return Font color
                                            case "FontColor":
                                                XmlAttribute xmlAFontColorR = nodeTable.Attributes["R"];
                                                XmlAttribute xmlAFontColorG = nodeTable.Attributes["G"];
                                                XmlAttribute xmlAFontColorB = nodeTable.Attributes["B"];

                                                int iFontColorR = int.Parse(xmlAFontColorR.Value);
                                                int iFontColorG = int.Parse(xmlAFontColorG.Value);
                                                int iFontColorB = int.Parse(xmlAFontColorB.Value);
                                                // The font colour uses the same three required
                                                // attributes.
                                                System.Drawing.Color fontColor = System.Drawing.Color.FromArgb(iFontColorR, iFontColorG, iFontColorB);

                                                tblSet.m_FontColor = fontColor;
                                                break;

                                            //----Return font kind
                                            case "FontKind":
                                                // Stored as raw text.
                                                tblSet.m_FontKind = nodeTable.InnerText;
                                                break;

                                            //----Return columns width
                                            case "ColumnWidth":
                                                XmlNodeList colNodeList = nodeTable.SelectNodes("Col");
                                                // Sized from the column count read earlier. Extra
                                                // Col nodes overflow the array and throw, while
                                                // missing ones leave zeros.
                                                tblSet.m_ColumnWidth = new float[tblSet.m_ColumnCount];
                                                for (int iLoop4 = 0; iLoop4 < colNodeList.Count; iLoop4++)
                                                {
                                                    // Each width is parsed from one Col with the current
                                                    // culture.
                                                    tblSet.m_ColumnWidth[iLoop4] = float.Parse(colNodeList[iLoop4].InnerText);
                                                }
                                                break;
                                            // Other nodes are ignored.
                                            default:
                                                break;
                                        }// end switch
                                    }// end for
                                    //----Add to dictionary for table
                                    clsTable.m_TableDic.Add(iLoop2, tblSet);
                                }// end for

                                //--Get other child node items and assign value
                                for (int iLoop5 = 0; iLoop5 < xmltmpNode.ChildNodes.Count; iLoop5++)
                                {
                                    // Table-level settings are read from the TableType element's
                                    // own children. TableMode nodes fall to the default case.
                                    XmlNode xmlANode = xmltmpNode.ChildNodes[iLoop5];
                                    switch (xmlANode.Name)
                                    {
                                        //----Return CurrentTableMode
                                        case "CurrentTableMode":
                                            // This must name an existing mode position, such as 0
                                            // for the only mode.
                                            clsTable.m_CurrentTableMode = int.Parse(xmlANode.InnerText);
                                            break;

                                        //----Return Goukei is checked or not
                                        case "GoukeiDisp":
                                            // Only "True" sets the flag.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_GoukeiDisp = true;
                                            else
                                                clsTable.m_GoukeiDisp = false;
                                            break;

                                        //----Return Goukei line is checked or not
                                        case "KoujiGoukei":
                                            // The same exact-match rule applies.
                                            if (xmlANode.InnerText == "True")
                                                clsTable.m_KoujiGoukeiDisp = true;
                                            else
                                                clsTable.m_KoujiGoukeiDisp = false;
                                            break;
  
                                        //----Return Haitikijun
                                        case "Haitikijun":
                                            // Exact anchor names only. Any other text keeps the
                                            // prior value.
                                            if (xmlANode.InnerText == "lefttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.lefttop;
                                            }
                                            else if (xmlANode.InnerText == "leftcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftcenter;
                                            }
                                            else if (xmlANode.InnerText == "leftbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.leftbottom;
                                            }
                                            else if (xmlANode.InnerText == "centertop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centertop;
                                            }
                                            else if (xmlANode.InnerText == "center")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.center;
                                            }
                                            else if (xmlANode.InnerText == "centerbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.centerbottom;
                                            }
                                            else if (xmlANode.InnerText == "righttop")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.righttop;
                                            }
                                            else if (xmlANode.InnerText == "rightcenter")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightcenter;
                                            }
                                            else if (xmlANode.InnerText == "rightbottom")
                                            {
                                                clsTable.m_Haitikijun = CallaRen.HAITIKIJUN.rightbottom;
                                            }
                                            break;

                                        //----Return position of table figure
                                        case "Position":
                                            // All four corner attributes are required.
                                            XmlAttribute xmlAtbtSX = xmlANode.Attributes["sx"];
                                            XmlAttribute xmlAtbtSY = xmlANode.Attributes["sy"];
                                            XmlAttribute xmlAtbtEX = xmlANode.Attributes["ex"];
                                            XmlAttribute xmlAtbtEY = xmlANode.Attributes["ey"];
                                            // The coordinates are culture-sensitive floats.
                                            clsTable.m_ptStart.X = float.Parse(xmlAtbtSX.Value);
                                            clsTable.m_ptStart.Y = float.Parse(xmlAtbtSY.Value);
                                            clsTable.m_ptEnd.X = float.Parse(xmlAtbtEX.Value);
                                            clsTable.m_ptEnd.Y = float.Parse(xmlAtbtEY.Value);
                                            break;
                                        default:
                                            break;
                                    }
                                } // end for



                                // Added after both passes complete.
                                lstFigure.Add(clsTable);
                                break;
                            //----End check "表" for createt table figure
                            default:
                                break;

                        } //--end switch
                    } //--end for
                }
                catch (XmlException xmlEx)
                {
                    // The error is reported, and the method returns 0 after a failed Load.
                    MessageBox.Show(xmlEx.Message);
                } // end try

            } // end if

            //--row count in list grid

            for (int iLoop = 0; iLoop < lstFigure.Count; iLoop++)
            {
                // The last "内訳明細" table in document order decides the count.
                if(lstFigure[iLoop].m_ZukeiType == "表" && lstFigure[iLoop].m_TableType == "内訳明細")
                {
                    // An unknown current mode throws KeyNotFoundException outside the try block.
                    iRowCount = lstFigure[iLoop].m_TableDic[lstFigure[iLoop].m_CurrentTableMode].m_RowCount;
                }
            }

            #endregion


            // This is 0 when no "内訳明細" table was found.
            return iRowCount;
        }//--end function
    }
}
