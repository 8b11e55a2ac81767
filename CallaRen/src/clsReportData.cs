/*
 * Holds a report layout made of an ordered list of figure objects, a string-to-string map and a
 * page number. It builds that layout either by copying another instance or by reading a layout XML
 * file. ReadLayout walks every ZukeiItem element and uses its Type attribute to pick one of seven
 * figure classes. It fills that object from the item's child elements and attributes, then appends
 * it to lstFigure in document order. The copy constructor reads the same seven Type strings back
 * from each figure's m_ZukeiType to choose which figure class's copying constructor to call.
 * ReadLayout stores the Type value into m_ZukeiType, so figures loaded from XML carry exactly the
 * string the copy constructor later dispatches on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace CallaRen
{
    /// <summary>
    /// Each instance owns its own figure list and dictionary, created by the field initializers
    /// below before any constructor body runs. A new instance therefore starts with no figures, no
    /// entries and page number 0. Both collections are public fields, so code outside the class can
    /// read or replace them directly.
    /// </summary>
    public class clsReportData
    {
        /// <summary>
        /// Page number carried along with the layout. The copy constructor copies it, but
        /// ReadLayout never reads or changes it, so a loaded layout keeps whatever page number the
        /// instance already had.
        /// </summary>
        public int m_intPageNum = 0;

        /// <summary>
        /// コンストラクト
        /// </summary>
        public clsReportData()
        {
            
        }
        /// <summary>
        /// クローン
        /// </summary>
        /// <param name="d"></param>
        public clsReportData(clsReportData d)
        {
            // Field initializers have already given this instance a new, empty list by the time
            // this body runs, so Clear leaves it empty. The loop below then fills it with one new
            // figure per recognised source figure, keeping the source order.
            lstFigure.Clear();

            // Dispatch is on the m_ZukeiType string, not on the runtime type. A figure whose
            // string names the clsLine label but whose object is not a clsLine makes the cast
            // throw InvalidCastException. A figure whose m_ZukeiType matches none of the seven
            // strings is skipped with no error, so the copy can hold fewer figures than the
            // source. Example: a source of clsLine, unknown, clsTable yields a two-item copy of
            // clsLine, clsTable.
            for (int i = 0; i < d.lstFigure.Count; i++)
            {
                if (d.lstFigure[i].m_ZukeiType == "直線")
                {
                    // Each branch passes the cast figure to that class's own copying constructor
                    // and adds the new object, so the copy's list holds different figure objects
                    // from the source's list. How deep each figure's copy goes is decided by that
                    // class.
                    clsLine cBuffer = new clsLine((clsLine)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "四角形")
                {
                    clsRectangle cBuffer = new clsRectangle((clsRectangle)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "円")
                {
                    clsEllipse cBuffer = new clsEllipse((clsEllipse)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "任意文字")
                {
                    clsArryChar cBuffer = new clsArryChar((clsArryChar)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "連動項目")
                {
                    clsRendoKomoku cBuffer = new clsRendoKomoku((clsRendoKomoku)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "表")
                {
                    clsTable cBuffer = new clsTable((clsTable)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
                else if (d.lstFigure[i].m_ZukeiType == "画像")
                {
                    clsPicture cBuffer = new clsPicture((clsPicture)d.lstFigure[i]);
                    lstFigure.Add(cBuffer);
                }
            }

            // Entries are added one by one into this instance's dictionary, which starts empty.
            // Add therefore cannot meet a duplicate key, because the source dictionary's keys are
            // already unique. Keys and values are both strings, so the two dictionaries share no
            // mutable state afterwards.
            foreach (string strFileName in d.dicMasterRendo.Keys)
            {
                dicMasterRendo.Add(strFileName, d.dicMasterRendo[strFileName]);
            }

            // Copied last, and nothing in the loops above depends on it.
            this.m_intPageNum = d.m_intPageNum;
        }
        #region　デシリアライズ　

        /// <summary>
        /// レイアウトデータ(Xml)を読み込む
        /// ※デシリアライズする
        /// </summary>
        /// <param name="strFile">レイアウトデータファイル(Xml)</param>
        public void ReadLayout(string strFile)
        {
            // Assigns a new list instead of clearing the old one, so figures from any earlier load
            // or copy drop out of this instance. Any reference to the old list taken before the
            // call still sees the old figures. This happens before the existence check, so a
            // missing file leaves the instance with an empty figure list and no error.
            lstFigure = new List<clsFigure>();

            XmlDocument xmldocLayout = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or external
            // entities that the file refers to. The file's own elements are still read.
            xmldocLayout.XmlResolver = null;

            // A path that does not exist, or is null or empty, gives false here. The method then
            // returns quietly with the empty list set above.
            if (File.Exists(strFile))
            {

                // Load runs before the try block, so a malformed file raises its XmlException
                // straight to the caller instead of reaching the message box below. I/O errors
                // while opening or reading the file also propagate from here.
                xmldocLayout.Load(strFile);
                // Only XmlException is caught. A FormatException from any Parse call, an
                // ArgumentException from Color.FromArgb or a NullReferenceException from a missing
                // attribute passes straight out. lstFigure then keeps the figures appended before
                // the failing item.
                try
                {

                    XmlElement xmlElement = xmldocLayout.DocumentElement;

                    // GetElementsByTagName matches ZukeiItem elements at any depth below the root,
                    // not only direct children, and returns them in document order. That order
                    // becomes the order of lstFigure. A file with no ZukeiItem elements gives an
                    // empty list.
                    XmlNodeList xmlnodelist = xmlElement.GetElementsByTagName("ZukeiItem");

                    for (int i = 0; i < xmlnodelist.Count; i++)
                    {

                        XmlNode xmlnodeInfo = xmlnodelist[i];

                        // The attribute collection's indexer returns null for a missing attribute,
                        // and the check below turns that into a silent skip of the item.
                        XmlAttribute xmlatrInfo = xmlnodeInfo.Attributes["Type"];

                        if (xmlatrInfo == null)
                            continue;

                        // The Type text is matched exactly and case-sensitively against the seven
                        // case labels below.
                        string s = xmlatrInfo.Value;

                        // The switch has no default, so an item whose Type matches none of the
                        // labels is skipped. Each case builds a fresh figure, copies the Type
                        // value into m_ZukeiType, fills the figure from the item's children and
                        // appends it. Because the stored string equals the case label, the copy
                        // constructor can dispatch on it later.
                        switch (s)
                        {
                            case "直線":
                                // Line items read Width, Color, DashStyle and Position children,
                                // and any other child element is ignored.
                                clsLine cLine_Buffer = new clsLine();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                // Reading Type again gives the same value as s, so m_ZukeiType
                                // holds exactly this case's label.
                                cLine_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                // ChildNodes includes text, whitespace and comment nodes as well
                                // as elements. Their names, such as #text, match no case and are
                                // passed over. If an element name appears twice, the later one
                                // overwrites the earlier value. A missing element leaves the value
                                // the new clsLine started with.
                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "Width":
                                            // float.Parse uses the current culture, so the value
                                            // must use that culture's decimal separator. Empty or
                                            // non-numeric text throws FormatException.
                                            cLine_Buffer.m_PenWidth = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Color":
                                            // Colours are stored as R, G and B attributes, each of
                                            // which must exist and parse as an integer.
                                            // Color.FromArgb with three arguments gives a fully
                                            // opaque colour. Example: R="255" G="128" B="0" yields
                                            // alpha 255 with those components. A component outside
                                            // 0 to 255, such as 256, throws ArgumentException.
                                            XmlAttribute xmlatrR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrB = xmlnodeChild.Attributes["B"];

                                            int intR = int.Parse(xmlatrR.Value);
                                            int intG = int.Parse(xmlatrG.Value);
                                            int intB = int.Parse(xmlatrB.Value);

                                            cLine_Buffer.m_PenColor = Color.FromArgb(intR, intG, intB);
                                            break;

                                        case "DashStyle":
                                            // Only the four exact, case-sensitive names are
                                            // mapped. Any other text, such as "dash" or "Dot",
                                            // leaves m_PenDashStyle at the value the figure
                                            // already had.
                                            if (xmlnodeChild.InnerText == "Solid")
                                                cLine_Buffer.m_PenDashStyle = DashStyle.Solid;
                                            else if (xmlnodeChild.InnerText == "Dash")
                                                cLine_Buffer.m_PenDashStyle = DashStyle.Dash;
                                            else if (xmlnodeChild.InnerText == "DashDot")
                                                cLine_Buffer.m_PenDashStyle = DashStyle.DashDot;
                                            else if (xmlnodeChild.InnerText == "DashDotDot")
                                                cLine_Buffer.m_PenDashStyle = DashStyle.DashDotDot;
                                            break;

                                        case "Position":
                                            // Position gives the start point (sx, sy) and the end
                                            // point (ex, ey) as attributes. Example: sx="10"
                                            // sy="20" ex="110" ey="70" sets m_ptStart to (10, 20)
                                            // and m_ptEnd to (110, 70). The values are stored as
                                            // given, and the two points are never reordered or
                                            // swapped.
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cLine_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cLine_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cLine_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cLine_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);
                                            break;
                                    }
                                }

                                // The figure is appended only after all its children are read, so
                                // a parse exception part-way through an item keeps that half-built
                                // figure out of the list.
                                lstFigure.Add(cLine_Buffer);
                                break;

                            case "四角形":
                                // Rectangles read the same Width, Color, DashStyle and Position
                                // children as lines, plus FillColor and the FillFlag and LucidFlag
                                // booleans.
                                clsRectangle cRectangle_Buffer = new clsRectangle();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cRectangle_Buffer.m_ZukeiType = xmlatrInfo.Value;
                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "Width":
                                            cRectangle_Buffer.m_PenWidth = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Color":
                                            XmlAttribute xmlatrR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrB = xmlnodeChild.Attributes["B"];

                                            int intR = int.Parse(xmlatrR.Value);
                                            int intG = int.Parse(xmlatrG.Value);
                                            int intB = int.Parse(xmlatrB.Value);

                                            cRectangle_Buffer.m_PenColor = Color.FromArgb(intR, intG, intB);
                                            break;

                                        // FillColor uses the same R, G, B attribute layout as
                                        // Color, but it sets m_FillColor rather than m_PenColor.
                                        case "FillColor":
                                            XmlAttribute xmlatrfillR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrfillG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrfillB = xmlnodeChild.Attributes["B"];

                                            int intfillR = int.Parse(xmlatrfillR.Value);
                                            int intfillG = int.Parse(xmlatrfillG.Value);
                                            int intfillB = int.Parse(xmlatrfillB.Value);

                                            cRectangle_Buffer.m_FillColor = Color.FromArgb(intfillR, intfillG, intfillB);
                                            break;

                                        case "FillFlag":
                                            // bool.Parse accepts True or False in any letter case
                                            // and ignores surrounding white space. Any other text,
                                            // including an empty element, throws FormatException.
                                            cRectangle_Buffer.m_FillFlag = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "LucidFlag":
                                            cRectangle_Buffer.m_LucidFlag = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "DashStyle":
                                            if (xmlnodeChild.InnerText == "Solid")
                                                cRectangle_Buffer.m_PenDashStyle = DashStyle.Solid;
                                            else if (xmlnodeChild.InnerText == "Dash")
                                                cRectangle_Buffer.m_PenDashStyle = DashStyle.Dash;
                                            else if (xmlnodeChild.InnerText == "DashDot")
                                                cRectangle_Buffer.m_PenDashStyle = DashStyle.DashDot;
                                            else if (xmlnodeChild.InnerText == "DashDotDot")
                                                cRectangle_Buffer.m_PenDashStyle = DashStyle.DashDotDot;

                                            break;

                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cRectangle_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cRectangle_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cRectangle_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cRectangle_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);
                                            break;
                                    }
                                }
                                lstFigure.Add(cRectangle_Buffer);
                                break;

                            case "円":
                                // Ellipse items read exactly the same child elements as
                                // rectangles, into the same member names on clsEllipse.
                                clsEllipse cEllipse_Buffer = new clsEllipse();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cEllipse_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "Width":
                                            cEllipse_Buffer.m_PenWidth = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Color":
                                            XmlAttribute xmlatrR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrB = xmlnodeChild.Attributes["B"];

                                            int intR = int.Parse(xmlatrR.Value);
                                            int intG = int.Parse(xmlatrG.Value);
                                            int intB = int.Parse(xmlatrB.Value);

                                            cEllipse_Buffer.m_PenColor = Color.FromArgb(intR, intG, intB);
                                            break;

                                        case "FillColor":
                                            XmlAttribute xmlatrfillR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrfillG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrfillB = xmlnodeChild.Attributes["B"];

                                            int intfillR = int.Parse(xmlatrfillR.Value);
                                            int intfillG = int.Parse(xmlatrfillG.Value);
                                            int intfillB = int.Parse(xmlatrfillB.Value);

                                            cEllipse_Buffer.m_FillColor = Color.FromArgb(intfillR, intfillG, intfillB);
                                            break;

                                        case "FillFlag":
                                            cEllipse_Buffer.m_FillFlag = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "LucidFlag":
                                            cEllipse_Buffer.m_LucidFlag = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "DashStyle":
                                            if (xmlnodeChild.InnerText == "Solid")
                                                cEllipse_Buffer.m_PenDashStyle = DashStyle.Solid;
                                            else if (xmlnodeChild.InnerText == "Dash")
                                                cEllipse_Buffer.m_PenDashStyle = DashStyle.Dash;
                                            else if (xmlnodeChild.InnerText == "DashDot")
                                                cEllipse_Buffer.m_PenDashStyle = DashStyle.DashDot;
                                            else if (xmlnodeChild.InnerText == "DashDotDot")
                                                cEllipse_Buffer.m_PenDashStyle = DashStyle.DashDotDot;
                                            break;

                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cEllipse_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cEllipse_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cEllipse_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cEllipse_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);
                                            break;
                                    }
                                }
                                lstFigure.Add(cEllipse_Buffer);
                                break;

                            case "任意文字":
                                // Free-text items have no pen width or pen colour. They read the
                                // text from SelectChar, font settings, a FillColor, the Haitikijun
                                // anchor name and Position.
                                clsArryChar cArryChar_Buffer = new clsArryChar();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cArryChar_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "SelectChar":
                                            cArryChar_Buffer.m_SelectChar = xmlnodeChild.InnerText;
                                            break;

                                        case "FontStyle":
                                            // FontStyle names are lower-case here (regular,
                                            // italic, bold, italic_bold), unlike the capitalised
                                            // DashStyle names. A name outside this set leaves
                                            // m_FontStyle unchanged.
                                            if (xmlnodeChild.InnerText == "regular")
                                                cArryChar_Buffer.m_FontStyle = FONTSTYLEMODE.regular;
                                            else if (xmlnodeChild.InnerText == "italic")
                                                cArryChar_Buffer.m_FontStyle = FONTSTYLEMODE.italic;
                                            else if (xmlnodeChild.InnerText == "bold")
                                                cArryChar_Buffer.m_FontStyle = FONTSTYLEMODE.bold;
                                            else if (xmlnodeChild.InnerText == "italic_bold")
                                                cArryChar_Buffer.m_FontStyle = FONTSTYLEMODE.italic_bold;

                                            break;

                                        case "FillColor":
                                            XmlAttribute xmlatrfillR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrfillG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrfillB = xmlnodeChild.Attributes["B"];

                                            int intfillR = int.Parse(xmlatrfillR.Value);
                                            int intfillG = int.Parse(xmlatrfillG.Value);
                                            int intfillB = int.Parse(xmlatrfillB.Value);

                                            cArryChar_Buffer.m_FillColor = Color.FromArgb(intfillR, intfillG, intfillB);

                                            break;

                                        case "FontKind":
                                            cArryChar_Buffer.m_FontKind = xmlnodeChild.InnerText;
                                            break;

                                        case "FontSpace":
                                            // FontSpace, FontSize and Fontangle are parsed as
                                            // floats under the current culture. No range check is
                                            // applied, so zero or negative values are stored as
                                            // read.
                                            cArryChar_Buffer.m_FontSpace = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "FontSize":
                                            cArryChar_Buffer.m_FontSize = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Fontdirection":
                                            // Three direction names are recognised. The element is
                                            // spelled Fontdirection with a lower-case d, so a
                                            // child named FontDirection matches no case and is
                                            // ignored.
                                            if (xmlnodeChild.InnerText == "Hwrite")
                                                cArryChar_Buffer.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                            else if (xmlnodeChild.InnerText == "Vwrite")
                                                cArryChar_Buffer.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                            else if (xmlnodeChild.InnerText == "rotation")
                                                cArryChar_Buffer.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                            break;

                                        case "Fontangle":
                                            cArryChar_Buffer.m_Fontangle = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Haitikijun":
                                            // Nine anchor names cover each pairing of left, center
                                            // or right with top, center or bottom, except that the
                                            // middle one is plain center. Any other text leaves
                                            // m_Haitikijun unchanged.
                                            if (xmlnodeChild.InnerText == "lefttop")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.lefttop;
                                            else if (xmlnodeChild.InnerText == "leftcenter")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            else if (xmlnodeChild.InnerText == "leftbottom")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            else if (xmlnodeChild.InnerText == "centertop")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.centertop;
                                            else if (xmlnodeChild.InnerText == "center")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.center;
                                            else if (xmlnodeChild.InnerText == "centerbottom")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            else if (xmlnodeChild.InnerText == "righttop")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.righttop;
                                            else if (xmlnodeChild.InnerText == "rightcenter")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            else if (xmlnodeChild.InnerText == "rightbottom")
                                                cArryChar_Buffer.m_Haitikijun = HAITIKIJUN.rightbottom;

                                            break;

                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cArryChar_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cArryChar_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cArryChar_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cArryChar_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);

                                            break;
                                    }
                                }
                                lstFigure.Add(cArryChar_Buffer);
                                break;

                            case "連動項目":

                                // Linked items read the same children as free-text items, plus
                                // DispMode.
                                clsRendoKomoku cRendoKomoku_Buffer = new clsRendoKomoku();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cRendoKomoku_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "SelectChar":
                                            cRendoKomoku_Buffer.m_SelectChar = xmlnodeChild.InnerText;
                                            break;

                                        case "FontStyle":
                                            if (xmlnodeChild.InnerText == "regular")
                                                cRendoKomoku_Buffer.m_FontStyle = FONTSTYLEMODE.regular;
                                            else if (xmlnodeChild.InnerText == "italic")
                                                cRendoKomoku_Buffer.m_FontStyle = FONTSTYLEMODE.italic;
                                            else if (xmlnodeChild.InnerText == "bold")
                                                cRendoKomoku_Buffer.m_FontStyle = FONTSTYLEMODE.bold;
                                            else if (xmlnodeChild.InnerText == "italic_bold")
                                                cRendoKomoku_Buffer.m_FontStyle = FONTSTYLEMODE.italic_bold;

                                            break;

                                        case "FillColor":
                                            XmlAttribute xmlatrfillR = xmlnodeChild.Attributes["R"];
                                            XmlAttribute xmlatrfillG = xmlnodeChild.Attributes["G"];
                                            XmlAttribute xmlatrfillB = xmlnodeChild.Attributes["B"];

                                            int intfillR = int.Parse(xmlatrfillR.Value);
                                            int intfillG = int.Parse(xmlatrfillG.Value);
                                            int intfillB = int.Parse(xmlatrfillB.Value);

                                            cRendoKomoku_Buffer.m_FillColor = Color.FromArgb(intfillR, intfillG, intfillB);

                                            break;

                                        case "FontKind":
                                            cRendoKomoku_Buffer.m_FontKind = xmlnodeChild.InnerText;
                                            break;

                                        case "FontSpace":
                                            cRendoKomoku_Buffer.m_FontSpace = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "FontSize":
                                            cRendoKomoku_Buffer.m_FontSize = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "Fontdirection":
                                            if (xmlnodeChild.InnerText == "Hwrite")
                                                cRendoKomoku_Buffer.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                            else if (xmlnodeChild.InnerText == "Vwrite")
                                                cRendoKomoku_Buffer.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                            else if (xmlnodeChild.InnerText == "rotation")
                                                cRendoKomoku_Buffer.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                            break;

                                        case "Fontangle":
                                            cRendoKomoku_Buffer.m_Fontangle = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "DispMode":
                                            // Only DispValue is mapped. Every other DispMode text
                                            // leaves m_DispMode at its starting value, so this
                                            // reader cannot set any other RENDODISPMODE member
                                            // from the file.
                                            if (xmlnodeChild.InnerText == "DispValue")
                                                cRendoKomoku_Buffer.m_DispMode = RENDODISPMODE.DispValue;
                                            break;

                                        case "Haitikijun":
                                            if (xmlnodeChild.InnerText == "lefttop")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.lefttop;
                                            else if (xmlnodeChild.InnerText == "leftcenter")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            else if (xmlnodeChild.InnerText == "leftbottom")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            else if (xmlnodeChild.InnerText == "centertop")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.centertop;
                                            else if (xmlnodeChild.InnerText == "center")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.center;
                                            else if (xmlnodeChild.InnerText == "centerbottom")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            else if (xmlnodeChild.InnerText == "righttop")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.righttop;
                                            else if (xmlnodeChild.InnerText == "rightcenter")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            else if (xmlnodeChild.InnerText == "rightbottom")
                                                cRendoKomoku_Buffer.m_Haitikijun = HAITIKIJUN.rightbottom;

                                            break;

                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cRendoKomoku_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cRendoKomoku_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cRendoKomoku_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cRendoKomoku_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);

                                            break;
                                    }

                                }
                                lstFigure.Add(cRendoKomoku_Buffer);
                                break;

                            case "表":
                                // Table items are nested differently from the other figures.
                                // Table-wide settings sit under a TableType child, per-mode
                                // settings sit under TableMode children inside it, and Position is
                                // also read from TableType rather than directly from the
                                // ZukeiItem.
                                clsTable cTable_Buffer = new clsTable();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cTable_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                
                                XmlNodeList xmlTableTypeNodeList = xmlnodeInfo.SelectNodes("TableType");
                                // Only the first TableType child is used, and any further
                                // TableType children are ignored. Its TableType attribute, which
                                // has the same name as the element, supplies m_TableType as a
                                // plain string.
                                XmlNode xmlTableTypeNode = xmlTableTypeNodeList[0];
                                xmlatrInfo = xmlTableTypeNode.Attributes["TableType"];

                                cTable_Buffer.m_TableType = xmlatrInfo.Value;



                                // SelectNodes with a bare name selects only the direct TableMode
                                // children of TableType, in document order.
                                XmlNodeList xmlTableModeList = xmlTableTypeNode.SelectNodes("TableMode");

                                // Each TableMode becomes one clsTableSet, stored in m_TableDic
                                // under its position among the TableMode elements. Example: three
                                // TableMode children are stored under keys 0, 1 and 2, whatever
                                // their content.
                                for (int intLp = 0; intLp < xmlTableModeList.Count; intLp++)
                                {
                                    XmlNode xmlnode = xmlTableModeList[intLp];
                                    // A new clsTableSet is made per TableMode, so settings read
                                    // for one mode never land in another mode's object.
                                    clsTableSet clsTableSetItem = new clsTableSet();

                                    for (int intNodeLp = 0; intNodeLp < xmlnode.ChildNodes.Count; intNodeLp++)
                                    {
                                        XmlNode xmlnodeChild = xmlnode.ChildNodes[intNodeLp];

                                        // Each setting is a child element read by name. Unknown
                                        // names are ignored and repeated names overwrite earlier
                                        // values. CellData and TeianData are the exception: they
                                        // append to lists, so two CellData elements add both sets
                                        // of cells.
                                        switch (xmlnodeChild.Name)
                                        {
                                            case "Color":
                                                XmlAttribute xmlatrR = xmlnodeChild.Attributes["R"];
                                                XmlAttribute xmlatrG = xmlnodeChild.Attributes["G"];
                                                XmlAttribute xmlatrB = xmlnodeChild.Attributes["B"];

                                                int intR = int.Parse(xmlatrR.Value);
                                                int intG = int.Parse(xmlatrG.Value);
                                                int intB = int.Parse(xmlatrB.Value);

                                                clsTableSetItem.m_PenColor = Color.FromArgb(intR, intG, intB);
                                                break;

                                            case "Column":
                                                // Column and Row are integer counts. Column also
                                                // sizes the ColumnWidth array below, so within a
                                                // TableMode it has to come before ColumnWidth to
                                                // take effect there.
                                                clsTableSetItem.m_ColumnCount = int.Parse(xmlnodeChild.InnerText);
                                                break;

                                            case "Row":
                                                clsTableSetItem.m_RowCount = int.Parse(xmlnodeChild.InnerText);
                                                break;

                                            case "HeimenWidth":
                                                clsTableSetItem.m_HeimenWidth = float.Parse(xmlnodeChild.InnerText);
                                                break;

                                            case "TitleRowHeight":
                                                clsTableSetItem.m_TitleRowheight = float.Parse(xmlnodeChild.InnerText);
                                                break;

                                            case "RowHeight":
                                                clsTableSetItem.m_Rowheight = float.Parse(xmlnodeChild.InnerText);
                                                break;

                                            // TitleBackColor, MeisyoBackColor, OtherBackColor and
                                            // FontColor all use the R, G, B attribute layout. Each
                                            // produces an opaque colour through Color.FromArgb,
                                            // with the same 0 to 255 limit per component.
                                            case "TitleBackColor":
                                                XmlAttribute xmlatrTitleBackR = xmlnodeChild.Attributes["R"];
                                                XmlAttribute xmlatrTitleBackG = xmlnodeChild.Attributes["G"];
                                                XmlAttribute xmlatrTitleBackB = xmlnodeChild.Attributes["B"];

                                                int intTitleBackR = int.Parse(xmlatrTitleBackR.Value);
                                                int intTitleBackG = int.Parse(xmlatrTitleBackG.Value);
                                                int intTitleBackB = int.Parse(xmlatrTitleBackB.Value);

                                                clsTableSetItem.m_TitleBackColor = Color.FromArgb(intTitleBackR, intTitleBackG, intTitleBackB);
                                                break;

                                            case "MeisyoBackColor":
                                                XmlAttribute xmlatrMeisyoBackR = xmlnodeChild.Attributes["R"];
                                                XmlAttribute xmlatrMeisyoBackG = xmlnodeChild.Attributes["G"];
                                                XmlAttribute xmlatrMeisyoBackB = xmlnodeChild.Attributes["B"];

                                                int intMeisyoBackR = int.Parse(xmlatrMeisyoBackR.Value);
                                                int intMeisyoBackG = int.Parse(xmlatrMeisyoBackG.Value);
                                                int intMeisyoBackB = int.Parse(xmlatrMeisyoBackB.Value);

                                                clsTableSetItem.m_MeisyoBackColor = Color.FromArgb(intMeisyoBackR, intMeisyoBackG, intMeisyoBackB);
                                                break;

                                            case "OtherBackColor":
                                                XmlAttribute xmlatrOtherBackR = xmlnodeChild.Attributes["R"];
                                                XmlAttribute xmlatrOtherBackG = xmlnodeChild.Attributes["G"];
                                                XmlAttribute xmlatrOtherBackB = xmlnodeChild.Attributes["B"];

                                                int intOtherBackR = int.Parse(xmlatrOtherBackR.Value);
                                                int intOtherBackG = int.Parse(xmlatrOtherBackG.Value);
                                                int intOtherBackB = int.Parse(xmlatrOtherBackB.Value);

                                                clsTableSetItem.m_OtherBackColor = Color.FromArgb(intOtherBackR, intOtherBackG, intOtherBackB);
                                                break;

                                            case "FontColor":
                                                XmlAttribute xmlatrFontR = xmlnodeChild.Attributes["R"];
                                                XmlAttribute xmlatrFontG = xmlnodeChild.Attributes["G"];
                                                XmlAttribute xmlatrFontB = xmlnodeChild.Attributes["B"];

                                                int intFontR = int.Parse(xmlatrFontR.Value);
                                                int intFontG = int.Parse(xmlatrFontG.Value);
                                                int intFontB = int.Parse(xmlatrFontB.Value);

                                                clsTableSetItem.m_FontColor = Color.FromArgb(intFontR, intFontG, intFontB);
                                                break;

                                            case "FontKind":
                                                clsTableSetItem.m_FontKind = xmlnodeChild.InnerText;
                                                break;

                                            case "ColumnWidth":
                                                XmlNodeList xmlNodeListCol = xmlnodeChild.SelectNodes("Col");
                                                // The array length is m_ColumnCount as it stands
                                                // when this element is reached, and each Col child
                                                // fills the slot at its own position. Example:
                                                // Column 3 with two Col children gives widths [w0,
                                                // w1, 0]. Column 3 with four Col children throws
                                                // IndexOutOfRangeException on the fourth. A later
                                                // ColumnWidth element replaces the whole array.
                                                clsTableSetItem.m_ColumnWidth = new float[clsTableSetItem.m_ColumnCount];


                                                for (int ColWidth = 0; ColWidth < xmlNodeListCol.Count; ColWidth++)
                                                {
                                                    clsTableSetItem.m_ColumnWidth[ColWidth] = float.Parse(xmlNodeListCol[ColWidth].InnerText);
                                                }

                                                break;

                                            case "CellData":

                                                // Each CellItem child becomes one clsTableDataCell,
                                                // appended to lstCell in document order. Its text is
                                                // the cell value, and the Row, Col, Attr, Alignment
                                                // and FontStyle attributes must all be present.
                                                XmlNodeList xmlNodeListCellData = xmlnodeChild.SelectNodes("CellItem");
                                                for (int CellItem = 0; CellItem < xmlNodeListCellData.Count; CellItem++)
                                                {
                                                    clsTableDataCell cTableData = new clsTableDataCell();

                                                    // InnerText joins all text below the CellItem, so an
                                                    // empty element stores an empty string rather than
                                                    // null.
                                                    cTableData.m_Value = xmlNodeListCellData[CellItem].InnerText;

                                                    XmlAttribute xmlatrTableRow = xmlNodeListCellData[CellItem].Attributes["Row"];
                                                    cTableData.m_Row = int.Parse(xmlatrTableRow.Value);

                                                    XmlAttribute xmlatrTableCol = xmlNodeListCellData[CellItem].Attributes["Col"];
                                                    cTableData.m_Col = int.Parse(xmlatrTableCol.Value);

                                                    XmlAttribute xmlatrAttr = xmlNodeListCellData[CellItem].Attributes["Attr"];
                                                    cTableData.m_Attr = int.Parse(xmlatrAttr.Value);

                                                    // Alignment accepts near, center or far. Other text
                                                    // leaves m_Alignmet at the cell's starting value.
                                                    XmlAttribute xmlatrAlignment = xmlNodeListCellData[CellItem].Attributes["Alignment"];
                                                    string strAlignment = xmlatrAlignment.Value.ToString();
                                                    if (strAlignment == "near")
                                                        cTableData.m_Alignmet = FONTPOSITIONMODE.near;
                                                    else if (strAlignment == "center")
                                                        cTableData.m_Alignmet = FONTPOSITIONMODE.center;
                                                    else if (strAlignment == "far")
                                                        cTableData.m_Alignmet = FONTPOSITIONMODE.far;

                                                    XmlAttribute xmlatrFontStyle = xmlNodeListCellData[CellItem].Attributes["FontStyle"];
                                                    // Only the exact text Bold gives a bold cell.
                                                    // Anything else, including lower-case bold or
                                                    // Italic, is stored as Regular, so no other
                                                    // FontStyle flag can come from the file.
                                                    if (xmlatrFontStyle.Value == "Bold")
                                                    {
                                                        cTableData.m_FntStyle = System.Drawing.FontStyle.Bold;
                                                    }
                                                    else
                                                    {
                                                        cTableData.m_FntStyle = System.Drawing.FontStyle.Regular;
                                                    }

                                                    clsTableSetItem.lstCell.Add(cTableData);
                                                }

                                                break;

                                            case "TeianData":

                                                // Each TeianItem child becomes one
                                                // clsTeianSiryouData, appended to lstTeianData in
                                                // document order. Its Mode attribute, compared as a
                                                // string with 0 to 4, decides which other attributes
                                                // and children are read.
                                                XmlNodeList xmlTeianDataList = xmlnodeChild.SelectNodes("TeianItem"); //2017/01/30

                                                for (int intTeianIndex = 0; intTeianIndex < xmlTeianDataList.Count; intTeianIndex++)
                                                {
                                                    // lstFuzokuImage is set to a new empty list for
                                                    // every item before the mode branches run. Items of
                                                    // every mode therefore carry a non-null image list,
                                                    // though only Mode 2 fills it.
                                                    clsTeianSiryouData cTeianData = new clsTeianSiryouData();
                                                    //付属画像リスト（文字テーブルで使用）2017/02/06
                                                    cTeianData.lstFuzokuImage = new List<string>();

                                                    XmlAttribute xmlatrMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                    // The comparison is textual, so a Mode of " 0" or
                                                    // "00" matches no branch. That item is still added,
                                                    // with only its empty image list set and
                                                    // m_TeianDataMode left at its starting value. Inside
                                                    // each branch the same attribute is parsed again as
                                                    // an integer into m_TeianDataMode, which therefore
                                                    // equals the branch number.
                                                    if (xmlatrMode.Value == "0")
                                                    {
                                                        clsNumber NumberBuf = new clsNumber();

                                                        XmlAttribute xmlatrTeianMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                        cTeianData.m_TeianDataMode = int.Parse(xmlatrTeianMode.Value);

                                                        // Mode 0 reads the attributes no, Title, Text,
                                                        // Alignment, Sekisantaisyou and Ninniiblank, then
                                                        // its NinniNumber children, FolderPath and the item
                                                        // text. Every one of these attributes must be
                                                        // present.
                                                        XmlAttribute xmlatrNinniNum = xmlTeianDataList[intTeianIndex].Attributes["no"];
                                                        cTeianData.m_NinniDataNum = int.Parse(xmlatrNinniNum.Value);

                                                        XmlAttribute xmlatrselectTitle = xmlTeianDataList[intTeianIndex].Attributes["Title"];
                                                        cTeianData.m_NinniTitle = xmlatrselectTitle.Value;

                                                        XmlAttribute xmlatrselectValue = xmlTeianDataList[intTeianIndex].Attributes["Text"];
                                                        cTeianData.m_NinniText = xmlatrselectValue.Value;

                                                        XmlAttribute xmlatrselectAlignment = xmlTeianDataList[intTeianIndex].Attributes["Alignment"];
                                                        string strAlignment = xmlatrselectAlignment.Value.ToString();
                                                        if (strAlignment == "near")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.near;
                                                        else if (strAlignment == "center")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.center;
                                                        else if (strAlignment == "far")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.far;

                                                        XmlAttribute xmlatrSekisantaisyou = xmlTeianDataList[intTeianIndex].Attributes["Sekisantaisyou"]; //2017/02/06 オプション
                                                        // Sekisantaisyou and Ninniiblank go through
                                                        // bool.Parse, so each must read True or False in any
                                                        // letter case.
                                                        cTeianData.m_Sekisantaisyou = bool.Parse(xmlatrSekisantaisyou.Value.ToString());

                                                        XmlAttribute xmlatrNinniiblank = xmlTeianDataList[intTeianIndex].Attributes["Ninniiblank"]; //2017/02/06 見え消し
                                                        cTeianData.m_Ninniiblank = bool.Parse(xmlatrNinniiblank.Value.ToString());

                                                        XmlNodeList xmlNinniNumberList = xmlTeianDataList[intTeianIndex].SelectNodes("NinniNumber"); //2017/01/30 改修
                                                        // Each NinniNumber child yields a fresh clsNumber,
                                                        // appended to lstNum in document order. Creating one
                                                        // object per child keeps the entries from sharing
                                                        // one instance. Num is kept as text; szw, szh, posX
                                                        // and posY are floats; FR/FG/FB and BR/BG/BB give
                                                        // the opaque fore and back colours.
                                                        for (int intNum = 0; intNum < xmlNinniNumberList.Count; intNum++)
                                                        {
                                                            NumberBuf = new clsNumber();

                                                            XmlAttribute xmlatrNumber = xmlNinniNumberList[intNum].Attributes["Num"];
                                                            NumberBuf.m_Num = xmlatrNumber.Value;

                                                            xmlatrNumber = xmlNinniNumberList[intNum].Attributes["szw"];
                                                            NumberBuf.m_szw = float.Parse(xmlatrNumber.Value);

                                                            xmlatrNumber = xmlNinniNumberList[intNum].Attributes["szh"];
                                                            NumberBuf.m_szh = float.Parse(xmlatrNumber.Value);

                                                            xmlatrNumber = xmlNinniNumberList[intNum].Attributes["posX"];
                                                            NumberBuf.m_posX = float.Parse(xmlatrNumber.Value);

                                                            xmlatrNumber = xmlNinniNumberList[intNum].Attributes["posY"];
                                                            NumberBuf.m_posY = float.Parse(xmlatrNumber.Value);

                                                            XmlAttribute xmlatrselForeColorR = xmlNinniNumberList[intNum].Attributes["FR"];
                                                            XmlAttribute xmlatrselForeColorG = xmlNinniNumberList[intNum].Attributes["FG"];
                                                            XmlAttribute xmlatrselForeColorB = xmlNinniNumberList[intNum].Attributes["FB"];

                                                            int intselForeColorR = int.Parse(xmlatrselForeColorR.Value);
                                                            int intselForeColorG = int.Parse(xmlatrselForeColorG.Value);
                                                            int intselForeColorB = int.Parse(xmlatrselForeColorB.Value);

                                                            NumberBuf.m_forecolor = Color.FromArgb(intselForeColorR, intselForeColorG, intselForeColorB);

                                                            XmlAttribute xmlatrselBackColorR = xmlNinniNumberList[intNum].Attributes["BR"];
                                                            XmlAttribute xmlatrselBackColorG = xmlNinniNumberList[intNum].Attributes["BG"];
                                                            XmlAttribute xmlatrselBackColorB = xmlNinniNumberList[intNum].Attributes["BB"];

                                                            int intselBackColorR = int.Parse(xmlatrselBackColorR.Value);
                                                            int intselBackColorG = int.Parse(xmlatrselBackColorG.Value);
                                                            int intselBackColorB = int.Parse(xmlatrselBackColorB.Value);

                                                            NumberBuf.m_backcolor = Color.FromArgb(intselBackColorR, intselBackColorG, intselBackColorB);
                                                            cTeianData.lstNum.Add(NumberBuf);
                                                        }

                                                        //フォルダパス取得
                                                        XmlAttribute xmlatrFolderPath = xmlTeianDataList[intTeianIndex].Attributes["FolderPath"];
                                                        cTeianData.m_FolderPath = xmlatrFolderPath.Value;

                                                        // InnerText joins all text below the item.
                                                        // NinniNumber children carry their data in
                                                        // attributes, so they add text here only if they
                                                        // hold text of their own.
                                                        cTeianData.m_NinniImage = xmlTeianDataList[intTeianIndex].InnerText;
                                                    }
                                                    else if (xmlatrMode.Value == "1")
                                                    {
                                                        // Mode 1 reads Row, Col, Title, the three SubString
                                                        // attributes, Alignment, BuzaiImgStyle as an
                                                        // integer, BuzaiImgScale as a float, FolderPath, and
                                                        // the item text into m_Value. All of these
                                                        // attributes are required.
                                                        XmlAttribute xmlatrTeianMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                        cTeianData.m_TeianDataMode = int.Parse(xmlatrTeianMode.Value);

                                                        XmlAttribute xmlatrRow = xmlTeianDataList[intTeianIndex].Attributes["Row"];
                                                        cTeianData.m_Row = int.Parse(xmlatrRow.Value);

                                                        XmlAttribute xmlatrCol = xmlTeianDataList[intTeianIndex].Attributes["Col"];
                                                        cTeianData.m_Col = int.Parse(xmlatrCol.Value);

                                                        XmlAttribute xmlatrTitle = xmlTeianDataList[intTeianIndex].Attributes["Title"];
                                                        cTeianData.m_Title = xmlatrTitle.Value;

                                                        XmlAttribute xmlatrSubStr1 = xmlTeianDataList[intTeianIndex].Attributes["SubString1"];
                                                        cTeianData.m_Substr_1 = xmlatrSubStr1.Value;

                                                        XmlAttribute xmlatrSubStr2 = xmlTeianDataList[intTeianIndex].Attributes["SubString2"];
                                                        cTeianData.m_Substr_2 = xmlatrSubStr2.Value;

                                                        XmlAttribute xmlatrSubStr3 = xmlTeianDataList[intTeianIndex].Attributes["SubString3"];
                                                        cTeianData.m_Substr_3 = xmlatrSubStr3.Value;

                                                        XmlAttribute xmlatrAlignment = xmlTeianDataList[intTeianIndex].Attributes["Alignment"];
                                                        string strAlignment = xmlatrAlignment.Value.ToString();
                                                        if (strAlignment == "near")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.near;
                                                        else if (strAlignment == "center")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.center;
                                                        else if (strAlignment == "far")
                                                            cTeianData.m_Alignmet = FONTPOSITIONMODE.far;

                                                        //部材画像スタイル
                                                        XmlAttribute xmlatrBuzaiImgStyle = xmlTeianDataList[intTeianIndex].Attributes["BuzaiImgStyle"];
                                                        cTeianData.m_intBuzaiImgStyle = int.Parse(xmlatrBuzaiImgStyle.Value);

                                                        //部材画像サイズ
                                                        XmlAttribute xmlatrBuzaiImgScale = xmlTeianDataList[intTeianIndex].Attributes["BuzaiImgScale"];
                                                        cTeianData.m_fltBuzaiImgScale = float.Parse(xmlatrBuzaiImgScale.Value);

                                                        //フォルダパス取得
                                                        XmlAttribute xmlatrFolderPath = xmlTeianDataList[intTeianIndex].Attributes["FolderPath"];
                                                        cTeianData.m_FolderPath = xmlatrFolderPath.Value;

                                                        cTeianData.m_Value = xmlTeianDataList[intTeianIndex].InnerText;
                                                    }
                                                    else if (xmlatrMode.Value == "2")
                                                    {
                                                        // Mode 2 reads Row, Col and FolderPath, then adds
                                                        // the text of each FuzokuImage child to
                                                        // lstFuzokuImage in document order. An item without
                                                        // FuzokuImage children keeps the empty list made
                                                        // above.
                                                        XmlAttribute xmlatrTeianMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                        cTeianData.m_TeianDataMode = int.Parse(xmlatrTeianMode.Value);

                                                        XmlAttribute xmlatrRow = xmlTeianDataList[intTeianIndex].Attributes["Row"];
                                                        cTeianData.m_Row = int.Parse(xmlatrRow.Value);

                                                        XmlAttribute xmlatrCol = xmlTeianDataList[intTeianIndex].Attributes["Col"];
                                                        cTeianData.m_Col = int.Parse(xmlatrCol.Value);

                                                        //フォルダパス取得
                                                        XmlAttribute xmlatrFolderPath = xmlTeianDataList[intTeianIndex].Attributes["FolderPath"];
                                                        cTeianData.m_FolderPath = xmlatrFolderPath.Value;

                                                        XmlNodeList xmlFuzokuImageList = xmlTeianDataList[intTeianIndex].SelectNodes("FuzokuImage"); //2017/01/30 改修
                                                        for (int intImage = 0; intImage < xmlFuzokuImageList.Count; intImage++)
                                                        {
                                                            cTeianData.lstFuzokuImage.Add(xmlFuzokuImageList[intImage].InnerText);
                                                        }
                                                    }
                                                    else if (xmlatrMode.Value == "3")
                                                    {
                                                        // Mode 3 has no Row or Col. It reads PageCount as an
                                                        // integer and the KoujiName and CompanyName texts,
                                                        // and stores the item's whole text in m_Title.
                                                        XmlAttribute xmlatrTeianMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                        cTeianData.m_TeianDataMode = int.Parse(xmlatrTeianMode.Value);

                                                        //ページ数
                                                        XmlAttribute xmlatrPage = xmlTeianDataList[intTeianIndex].Attributes["PageCount"];
                                                        cTeianData.m_PageCount = int.Parse(xmlatrPage.Value);

                                                        //工事名
                                                        XmlAttribute xmlatrKouji = xmlTeianDataList[intTeianIndex].Attributes["KoujiName"];
                                                        cTeianData.m_KoujiName = xmlatrKouji.Value;

                                                        //会社名
                                                        XmlAttribute xmlatrCompany = xmlTeianDataList[intTeianIndex].Attributes["CompanyName"];
                                                        cTeianData.m_CompanyName = xmlatrCompany.Value;

                                                        //全部セットしちゃう
                                                        cTeianData.m_Title = xmlTeianDataList[intTeianIndex].InnerText;
                                                    }
                                                    else if (xmlatrMode.Value == "4")
                                                    {
                                                        // Mode 4 reads Row and Col and keeps the item text,
                                                        // unparsed, in m_LineData.
                                                        XmlAttribute xmlatrTeianMode = xmlTeianDataList[intTeianIndex].Attributes["Mode"];
                                                        cTeianData.m_TeianDataMode = int.Parse(xmlatrTeianMode.Value);

                                                        XmlAttribute xmlatrRow = xmlTeianDataList[intTeianIndex].Attributes["Row"];
                                                        cTeianData.m_Row = int.Parse(xmlatrRow.Value);

                                                        XmlAttribute xmlatrCol = xmlTeianDataList[intTeianIndex].Attributes["Col"];
                                                        cTeianData.m_Col = int.Parse(xmlatrCol.Value);

                                                        //ライン属性データ
                                                        cTeianData.m_LineData = xmlTeianDataList[intTeianIndex].InnerText;
                                                    }

                                                    // The item is appended whatever its Mode, so an
                                                    // unrecognised Mode still adds an entry to
                                                    // lstTeianData.
                                                    clsTableSetItem.lstTeianData.Add(cTeianData);
                                                }

                                                break;
                                        }
                                    }

                                    // Added only after all of this TableMode's children are read.
                                    // The key intLp starts at 0 and rises by one per TableMode, so
                                    // every key this loop adds is distinct.
                                    cTable_Buffer.m_TableDic.Add(intLp, clsTableSetItem);
                                }


                                // A second pass over the same TableType children picks up
                                // table-wide settings. The TableMode elements handled above appear
                                // again here but match no case and are skipped. The order of
                                // TableMode and the other TableType children therefore does not
                                // matter.
                                for (int j = 0; j < xmlTableTypeNode.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlTableTypeNode.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "CurrentTableMode":

                                            // Stored as parsed, and nothing here checks that it
                                            // names one of the keys just added to m_TableDic.
                                            cTable_Buffer.m_CurrentTableMode = int.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "LineVisible":
                                            // This is an exact text comparison, not bool.Parse.
                                            // Only True sets the flag; any other text, including
                                            // lower-case true, sets it false instead of throwing.
                                            if (xmlnodeChild.InnerText == "True")
                                                cTable_Buffer.m_blnLineVisible = true;
                                            else
                                                cTable_Buffer.m_blnLineVisible = false;
                                            break;

                                        case "SetPageNumDisp":
                                            // Seven page number layouts are recognised by exact
                                            // name. Other text leaves m_SetPageNumDisp unchanged.
                                            if (xmlnodeChild.InnerText == "nothing")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.nothing;
                                            else if (xmlnodeChild.InnerText == "centerpagenumonly")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumonly;
                                            else if (xmlnodeChild.InnerText == "centerpagenumandallnum")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.centerpagenumandallnum;
                                            else if (xmlnodeChild.InnerText == "rightpagenumonly")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumonly;
                                            else if (xmlnodeChild.InnerText == "rightpagenumandallnum")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.rightpagenumandallnum;
                                            else if (xmlnodeChild.InnerText == "leftpagenumonly")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumonly;
                                            else if (xmlnodeChild.InnerText == "leftpagenumandallnum")
                                                cTable_Buffer.m_SetPageNumDisp = clsFigure.PAGENUM.leftpagenumandallnum;

                                            break;

                                        case "AllPageNum":
                                            // AllPageNum and PageNum are kept as raw strings with
                                            // no numeric parsing, so non-numeric text is accepted
                                            // here.
                                            cTable_Buffer.m_strAllPageNum = xmlnodeChild.InnerText;
                                            break;
                                        case "PageNum":
                                            cTable_Buffer.m_strPageNum = xmlnodeChild.InnerText;
                                            break;

                                        case "NinniCount":
                                            cTable_Buffer.m_NinniCount = int.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "TeianGtategu":
                                            // TeianGtategu, GoukeiDisp and KoujiGoukei go through
                                            // bool.Parse and throw on text other than True or
                                            // False. The KoujiGoukei element fills
                                            // m_KoujiGoukeiDisp, whose name differs from the
                                            // element's.
                                            cTable_Buffer.m_TeianGtategu = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "GoukeiDisp":
                                            cTable_Buffer.m_GoukeiDisp = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "KoujiGoukei":
                                            cTable_Buffer.m_KoujiGoukeiDisp = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        // The table's position lives under TableType. A Position
                                        // element placed directly under the ZukeiItem of a table
                                        // is never read.
                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cTable_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cTable_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cTable_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cTable_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);
                                            break;
                                    }

                                }
                                // Appended after both passes over TableType, so the table enters
                                // lstFigure with all its modes and table-wide settings already
                                // set.
                                lstFigure.Add(cTable_Buffer);
                                break;

                            case "画像":
                                // Picture items read the image file name and index, the paint,
                                // display and selection modes, two flags, the image size, the
                                // Haitikijun anchor and Position.
                                clsPicture cPicture_Buffer = new clsPicture();
                                xmlatrInfo = xmlnodeInfo.Attributes["Type"];
                                cPicture_Buffer.m_ZukeiType = xmlatrInfo.Value;

                                for (int j = 0; j < xmlnodeInfo.ChildNodes.Count; j++)
                                {
                                    XmlNode xmlnodeChild = xmlnodeInfo.ChildNodes[j];

                                    switch (xmlnodeChild.Name)
                                    {
                                        case "FilePath":
                                            // The FilePath element fills m_FileName. The path is
                                            // stored as written and is not checked for existence
                                            // here.
                                            cPicture_Buffer.m_FileName = xmlnodeChild.InnerText;
                                            break;

                                        case "FileIndex":
                                            // FileIndex must parse as an integer and is stored
                                            // without any range check.
                                            cPicture_Buffer.m_FileIndex = int.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "ImagePaintmode":
                                            // Three paint modes, two display modes and two
                                            // selection modes are recognised by exact name in
                                            // these three elements. Unmatched text leaves the
                                            // field at its starting value.
                                            if (xmlnodeChild.InnerText == "regular")
                                                cPicture_Buffer.m_ImagePaintmode = IMGPAINTMODE.regular;
                                            else if (xmlnodeChild.InnerText == "gridpaint")
                                                cPicture_Buffer.m_ImagePaintmode = IMGPAINTMODE.gridpaint;
                                            else if (xmlnodeChild.InnerText == "formpaint")
                                                cPicture_Buffer.m_ImagePaintmode = IMGPAINTMODE.formpaint;
                                            break;

                                        case "ImageDispmode":
                                            if (xmlnodeChild.InnerText == "normal")
                                                cPicture_Buffer.m_ImageDispmode = IMGDISPMODE.normal;
                                            else if (xmlnodeChild.InnerText == "stretch")
                                                cPicture_Buffer.m_ImageDispmode = IMGDISPMODE.stretch;
                                            break;

                                        case "ImageSelectmode":
                                            if (xmlnodeChild.InnerText == "OptionalFileName")
                                                cPicture_Buffer.m_ImageSelectmode = IMGSELECTMODE.OptionalFileName;
                                            else if (xmlnodeChild.InnerText == "hyousigazou")
                                                cPicture_Buffer.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
                                            break;

                                        case "SetHyousiexist":
                                            // SetHyousiexist and TeianImgData use bool.Parse, so
                                            // they accept True or False in any letter case and
                                            // throw on anything else.
                                            cPicture_Buffer.m_SetHyousiexist = bool.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "ImageWidth":
                                            cPicture_Buffer.m_ImageWidth = float.Parse(xmlnodeChild.InnerText);
                                            break;

                                        case "ImageHeight":
                                            cPicture_Buffer.m_ImageHeight = float.Parse(xmlnodeChild.InnerText);
                                            break;
                                        case "TeianImgData":
                                            cPicture_Buffer.m_TeianImgData = bool.Parse(xmlnodeChild.InnerText);
                                            break;
                                        // These are the same nine anchor names the text figures
                                        // use, and unmatched text again leaves m_Haitikijun
                                        // unchanged.
                                        case "Haitikijun":
                                            if (xmlnodeChild.InnerText == "lefttop")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.lefttop;
                                            else if (xmlnodeChild.InnerText == "leftcenter")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            else if (xmlnodeChild.InnerText == "leftbottom")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            else if (xmlnodeChild.InnerText == "centertop")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.centertop;
                                            else if (xmlnodeChild.InnerText == "center")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.center;
                                            else if (xmlnodeChild.InnerText == "centerbottom")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            else if (xmlnodeChild.InnerText == "righttop")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.righttop;
                                            else if (xmlnodeChild.InnerText == "rightcenter")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            else if (xmlnodeChild.InnerText == "rightbottom")
                                                cPicture_Buffer.m_Haitikijun = HAITIKIJUN.rightbottom;

                                            break;

                                        case "Position":
                                            XmlAttribute xmlatrsx = xmlnodeChild.Attributes["sx"];
                                            XmlAttribute xmlatrsy = xmlnodeChild.Attributes["sy"];
                                            XmlAttribute xmlatrex = xmlnodeChild.Attributes["ex"];
                                            XmlAttribute xmlatrey = xmlnodeChild.Attributes["ey"];

                                            cPicture_Buffer.m_ptStart.X = (float)float.Parse(xmlatrsx.Value);
                                            cPicture_Buffer.m_ptStart.Y = (float)float.Parse(xmlatrsy.Value);
                                            cPicture_Buffer.m_ptEnd.X = (float)float.Parse(xmlatrex.Value);
                                            cPicture_Buffer.m_ptEnd.Y = (float)float.Parse(xmlatrey.Value);

                                            break;
                                    }
                                }
                                // As with every figure type, the picture is appended only after
                                // all its children have been parsed without error.
                                lstFigure.Add(cPicture_Buffer);
                                break;
                        }
                    }
                }
                catch (XmlException ex)
                {
                    // The message is shown to the user and the method then returns normally.
                    // lstFigure holds whichever figures were appended before the exception.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion

        #region　プロパティ　

        /// <summary>
        /// Ordered figure list, filled by ReadLayout in ZukeiItem document order and by the copy
        /// constructor in source order. ReadLayout assigns a new list to this public field rather
        /// than clearing the existing one.
        /// </summary>
        public List<clsFigure> lstFigure = new List<clsFigure>();

        /// <summary>
        /// String-to-string map, copied entry by entry by the copy constructor. ReadLayout neither
        /// reads nor changes it, so loading a layout keeps the entries already present.
        /// </summary>
        public Dictionary<string, string> dicMasterRendo = new Dictionary<string, string>();

        #endregion
    }
}
