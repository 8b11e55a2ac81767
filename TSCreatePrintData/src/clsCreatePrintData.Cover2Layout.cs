/*
 * Reads a cover-page layout XML file and turns each ZukeiItem element into a drawable figure
 * object, which it appends to the caller's list. The single method walks the items in document
 * order and picks clsLine, clsRectangle, clsEllipse, clsArryChar, clsTable or clsPicture from the
 * Type attribute. It then fills that object's fields from the item's child elements. Linked-field
 * items get their text from the LAYOUT section of Temp\LayoutData.ini, and FormKind 2 together
 * with the m_HCDispKouji and m_HCDispDate members decides which keys are read or cleared; one
 * linked field instead reads its text from a second XML file. Picture items are resized against
 * the real image when the file exists in the Temp folder and the paint mode is regular. Inside an
 * item, child element order matters in a few places, such as Column before ColumnWidth and
 * FilePath and ImagePaintmode before Position.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using CallaRen;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// Builds the printable figure list for the cover page from the layout XML at FilePath.
        /// Each ZukeiItem element becomes one figure, added in document order, so later items come
        /// later in the list. ProductPath locates the Temp folder that holds LayoutData.ini and the
        /// picture files. TeianBuzaiDataPath is read only for the 提案資料タイトル linked field. FormKind 2
        /// switches linked fields to their 発注書 variants.
        /// </summary>
        public void ReadHyousi2LayoutData(string FilePath, string ProductPath, string TeianBuzaiDataPath, int FormKind, ref List<clsFigure> lstFigureWork)
        {
            // The caller's list is always replaced, even when the file does not exist. In that
            // case the caller gets an empty list, not its old contents.
            lstFigureWork = new List<clsFigure>();
            // One XmlDocument is created for each call and stays local to it, so nothing from an
            // earlier call's layout can carry over into the figures built this time.
            XmlDocument xmlDoc = new XmlDocument();

            // A missing layout file is not an error. The method returns with the empty list and
            // shows no message.
            if (File.Exists(FilePath))
            {
                // Only XmlException is caught here, from a malformed layout file among others. A
                // FormatException from a bad number, an ArgumentException from an out-of-range
                // colour, or a NullReferenceException from a missing attribute still propagates.
                // Any figures added before the failure stay in lstFigureWork.
                try
                {
                    // Load reads and parses the whole file before any figure is built. A file that
                    // is not well-formed throws XmlException right here, so lstFigureWork stays
                    // empty and the handler at the end shows the parser's message.
                    xmlDoc.Load(FilePath);
                    // DocumentElement is the single top-level element. Its name is never checked,
                    // so any root works as long as ZukeiItem elements appear somewhere below it.
                    XmlElement root = xmlDoc.DocumentElement;
                    // GetElementsByTagName matches ZukeiItem elements at any depth, not only
                    // direct children of the root.
                    XmlNodeList zukeilist = root.GetElementsByTagName("ZukeiItem");
                    // Each index j maps to one ZukeiItem. At most one figure is appended for it,
                    // at the end of the matching case, so the list never holds more figures than
                    // there are ZukeiItem elements.
                    for (int j = 0; j < zukeilist.Count; j++)
                    {
                        // Each figure case reads only this node's direct ChildNodes. Deeper
                        // elements are not seen, except in the 表 case, which goes down through
                        // TableType and TableMode on purpose.
                        XmlNode node = zukeilist[j];
                        // Every ZukeiItem must have a Type attribute. Its value picks the figure
                        // class, and item types not listed in the switch are skipped without a
                        // message.
                        XmlAttribute attr = node.Attributes["Type"];
                        // attr.Value is the attribute text exactly as stored. When the Type
                        // attribute is absent, attr is null and this line throws
                        // NullReferenceException, which the XmlException handler does not catch.
                        string st = attr.Value;
                        // The switch compares st ordinally with each literal, so a value with
                        // extra spaces or a different character form falls through as unknown.
                        // Most cases copy the same text into m_ZukeiType. The exception is 連動項目,
                        // which is stored as 任意文字.
                        switch (st)
                        {
                            // Seven Type values are handled but only six classes are built,
                            // because 任意文字 and 連動項目 both produce clsArryChar. Each case builds one
                            // fresh object, fills it from the item's children and appends it when
                            // its child loop ends.
                            case "直線":
                                // clsLine receives pen width, pen colour, dash style, anchor and
                                // the two end points. It has no fill fields, so FillColor,
                                // FillFlag or LucidFlag children on a 直線 item match no case and
                                // are ignored.
                                clsLine lineData = new clsLine();
                                // Storing the raw Type text means each figure carries the same
                                // literal that selected its class, here 直線.
                                lineData.m_ZukeiType = attr.Value;
                                // Child elements are read in document order. An unknown element
                                // name is ignored, and a repeated element overwrites the earlier
                                // value.
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    // ChildNodes includes non-element children as well as
                                    // elements. A comment child has the name #comment, which
                                    // matches no case and is passed over like any unknown element.
                                    XmlNode item = node.ChildNodes[i];
                                    // item.Name is the qualified name, so an element written with
                                    // a namespace prefix, such as p:Width, does not match the
                                    // plain names in these cases.
                                    switch (item.Name)
                                    {
                                        case "Width":
                                            // Empty or non-numeric Width text throws
                                            // FormatException. That exception passes the
                                            // XmlException handler, so this line is never appended
                                            // and the loop stops.
                                            lineData.m_PenWidth = float.Parse(item.InnerText);
                                            break;
                                        case "Color":
                                            // The attribute indexer returns null for an absent
                                            // attribute. A Color element without R, G or B
                                            // therefore throws NullReferenceException when that
                                            // attribute's Value is read below.
                                            XmlAttribute attrR = item.Attributes["R"];
                                            XmlAttribute attrG = item.Attributes["G"];
                                            XmlAttribute attrB = item.Attributes["B"];
                                            // Each component must parse as an int in 0 to 255.
                                            // Color.FromArgb throws ArgumentException for anything
                                            // outside that range. The colour is always fully
                                            // opaque.
                                            int r = int.Parse(attrR.Value);
                                            int g = int.Parse(attrG.Value);
                                            int b = int.Parse(attrB.Value);
                                            // Example: R 255, G 0, B 0 gives an opaque red pen,
                                            // because this three-argument FromArgb always sets
                                            // alpha to 255.
                                            lineData.m_PenColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "DashStyle":
                                            // Only these exact, case-sensitive words are
                                            // recognised. Any other text leaves the dash style at
                                            // whatever the figure class defaults to.
                                            if (item.InnerText == "Solid")
                                            {
                                                lineData.m_PenDashStyle = DashStyle.Solid;
                                            }
                                            else if (item.InnerText == "Dash")
                                            {
                                                lineData.m_PenDashStyle = DashStyle.Dash;
                                            }
                                            else if (item.InnerText == "DashDot")
                                            {
                                                lineData.m_PenDashStyle = DashStyle.DashDot;
                                            }
                                            else if (item.InnerText == "DashDotDot")
                                            {
                                                lineData.m_PenDashStyle = DashStyle.DashDotDot;
                                            }
                                            // The four recognised words map one-to-one to the
                                            // DashStyle members of the same name. Dot and Custom
                                            // are not among them, so a layout using either word
                                            // keeps the class default.
                                            break;
                                        case "Haitikijun":
                                            // Anchor names are matched exactly and
                                            // case-sensitively. Unknown text leaves m_Haitikijun
                                            // at the class default. The same mapping is repeated
                                            // for every figure type below.
                                            if (item.InnerText == "lefttop")
                                            {
                                                // The nine anchor words map to the HAITIKIJUN
                                                // members with identical names. They cover a three
                                                // by three grid of left, center and right against
                                                // top, center and bottom, and the middle cell is
                                                // plain center.
                                                lineData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                lineData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            // Position holds two corners as sx, sy and ex, ey, and
                                            // all four attributes are required. The coordinates
                                            // are written one at a time, so if a later parse
                                            // throws, the earlier fields are already set but the
                                            // figure is never appended.
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            // float.Parse uses the current culture, so the decimal
                                            // separator in the file must match the machine's
                                            // regional settings.
                                            lineData.m_ptStart.X = float.Parse(attrSx.Value);
                                            lineData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            lineData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            lineData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // The line is appended only after all its children have been read.
                                // Its place in lstFigureWork therefore follows ZukeiItem order,
                                // whatever the children contain.
                                lstFigureWork.Add(lineData);
                                break;
                            case "四角形":
                                // clsRectangle takes everything clsLine does, plus a fill colour
                                // and two flags. Children may come in any order, and a repeated
                                // element simply overwrites the earlier value.
                                clsRectangle rectData = new clsRectangle();
                                rectData.m_ZukeiType = attr.Value;
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode item = node.ChildNodes[i];
                                    switch (item.Name)
                                    {
                                        case "Width":
                                            // As for lines, the pen width is stored without any
                                            // range check, so zero or negative widths are kept
                                            // exactly as written.
                                            rectData.m_PenWidth = float.Parse(item.InnerText);
                                            break;
                                        case "Color":
                                            XmlAttribute attrR = item.Attributes["R"];
                                            XmlAttribute attrG = item.Attributes["G"];
                                            XmlAttribute attrB = item.Attributes["B"];
                                            int r = int.Parse(attrR.Value);
                                            int g = int.Parse(attrG.Value);
                                            int b = int.Parse(attrB.Value);
                                            // The pen colour here and the FillColor below come
                                            // from separate elements. A rectangle may give either
                                            // one, both or neither, and any colour not given keeps
                                            // the class default.
                                            rectData.m_PenColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FillColor":
                                            // No new variables are declared here. All sections of
                                            // one switch share a single scope, so FillColor
                                            // assigns to the variables declared in the Color
                                            // section, and it still works when no Color element
                                            // came first.
                                            attrR = item.Attributes["R"];
                                            attrG = item.Attributes["G"];
                                            attrB = item.Attributes["B"];
                                            r = int.Parse(attrR.Value);
                                            g = int.Parse(attrG.Value);
                                            b = int.Parse(attrB.Value);
                                            // Setting FillColor does not set m_FillFlag. The
                                            // colour and the flag come from separate elements and
                                            // are stored independently.
                                            rectData.m_FillColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FillFlag":
                                            // bool.Parse accepts "True" or "False" in any letter
                                            // case, with surrounding spaces. Any other text throws
                                            // FormatException, which the XmlException handler does
                                            // not catch.
                                            rectData.m_FillFlag = bool.Parse(item.InnerText);
                                            break;
                                        case "LucidFlag":
                                            // LucidFlag follows the same bool.Parse rule as
                                            // FillFlag, so its text must be True or False in some
                                            // letter case.
                                            rectData.m_LucidFlag = bool.Parse(item.InnerText);
                                            break;
                                        case "DashStyle":
                                            if (item.InnerText == "Solid")
                                            {
                                                rectData.m_PenDashStyle = DashStyle.Solid;
                                            }
                                            else if (item.InnerText == "Dash")
                                            {
                                                rectData.m_PenDashStyle = DashStyle.Dash;
                                            }
                                            else if (item.InnerText == "DashDot")
                                            {
                                                rectData.m_PenDashStyle = DashStyle.DashDot;
                                            }
                                            else if (item.InnerText == "DashDotDot")
                                            {
                                                rectData.m_PenDashStyle = DashStyle.DashDotDot;
                                            }
                                            break;
                                        case "Haitikijun":
                                            if (item.InnerText == "lefttop")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                rectData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            // The loader never sorts the two points. A start that
                                            // lies to the right of or below the end is stored
                                            // exactly as written.
                                            rectData.m_ptStart.X = float.Parse(attrSx.Value);
                                            rectData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            rectData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            rectData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // A rectangle with no child elements at all is still appended,
                                // holding only the class defaults and its m_ZukeiType.
                                lstFigureWork.Add(rectData);
                                break;
                            case "円":
                                // clsEllipse reads the same children as clsRectangle. Here
                                // Haitikijun is listed before DashStyle, but case order in a
                                // switch has no effect, so only the file's child order matters,
                                // and only for which duplicate wins.
                                clsEllipse elipseData = new clsEllipse();
                                elipseData.m_ZukeiType = attr.Value;
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode item = node.ChildNodes[i];
                                    switch (item.Name)
                                    {
                                        case "Width":
                                            elipseData.m_PenWidth = float.Parse(item.InnerText);
                                            break;
                                        case "Color":
                                            XmlAttribute attrR = item.Attributes["R"];
                                            XmlAttribute attrG = item.Attributes["G"];
                                            XmlAttribute attrB = item.Attributes["B"];
                                            int r = int.Parse(attrR.Value);
                                            int g = int.Parse(attrG.Value);
                                            int b = int.Parse(attrB.Value);
                                            elipseData.m_PenColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FillColor":
                                            attrR = item.Attributes["R"];
                                            attrG = item.Attributes["G"];
                                            attrB = item.Attributes["B"];
                                            r = int.Parse(attrR.Value);
                                            g = int.Parse(attrG.Value);
                                            b = int.Parse(attrB.Value);
                                            // Ellipses read FillColor, FillFlag and LucidFlag
                                            // exactly as rectangles do, assigning through the
                                            // colour variables declared in the Color section.
                                            elipseData.m_FillColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FillFlag":
                                            elipseData.m_FillFlag = bool.Parse(item.InnerText);
                                            break;
                                        case "LucidFlag":
                                            elipseData.m_LucidFlag = bool.Parse(item.InnerText);
                                            break;
                                        case "Haitikijun":
                                            if (item.InnerText == "lefttop")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                elipseData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "DashStyle":
                                            if (item.InnerText == "Solid")
                                            {
                                                elipseData.m_PenDashStyle = DashStyle.Solid;
                                            }
                                            else if (item.InnerText == "Dash")
                                            {
                                                elipseData.m_PenDashStyle = DashStyle.Dash;
                                            }
                                            else if (item.InnerText == "DashDot")
                                            {
                                                elipseData.m_PenDashStyle = DashStyle.DashDot;
                                            }
                                            else if (item.InnerText == "DashDotDot")
                                            {
                                                elipseData.m_PenDashStyle = DashStyle.DashDotDot;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            // For ellipses, too, the two corners are stored as
                                            // given, and no check is made that the frame has
                                            // nonzero width or height.
                                            elipseData.m_ptStart.X = float.Parse(attrSx.Value);
                                            elipseData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            elipseData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            elipseData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // The loader never checks that Position was present. An ellipse
                                // without it keeps the class's default points and is still
                                // appended.
                                lstFigureWork.Add(elipseData);
                                break;
                            case "任意文字":
                                // Free text keeps SelectChar exactly as written in the layout,
                                // with no lookup. The 連動項目 case below instead resolves its text at
                                // print time.
                                clsArryChar arrycharData = new clsArryChar();
                                // 任意文字 is stored unchanged here, which is the same type the 連動項目
                                // case writes. Free text and linked fields therefore reach the
                                // list as one kind of figure.
                                arrycharData.m_ZukeiType = attr.Value;
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode item = node.ChildNodes[i];
                                    switch (item.Name)
                                    {
                                        case "SelectChar":
                                            // InnerText joins the text of all descendant nodes, so
                                            // any markup inside SelectChar is flattened to plain
                                            // text. The result is stored without trimming.
                                            arrycharData.m_SelectChar = item.InnerText;
                                            break;
                                        case "FontStyle":
                                            // Only the four style words regular, italic, bold and
                                            // italic_bold are recognised, each mapping to the
                                            // FONTSTYLEMODE member of the same name. Other text
                                            // keeps the class default.
                                            if (item.InnerText == "regular")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.regular;
                                            }
                                            else if (item.InnerText == "italic")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.italic;
                                            }
                                            else if (item.InnerText == "bold")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.bold;
                                            }
                                            else if (item.InnerText == "italic_bold")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.italic_bold;
                                            }
                                            break;
                                        case "FillColor":
                                            XmlAttribute attrR = item.Attributes["R"];
                                            XmlAttribute attrG = item.Attributes["G"];
                                            XmlAttribute attrB = item.Attributes["B"];
                                            // FillColor is the only colour a text item reads. Text
                                            // items have no Color or Width case, so those children
                                            // are ignored. These variables are fresh declarations
                                            // because this switch is a separate statement from the
                                            // rectangle's.
                                            int r = int.Parse(attrR.Value);
                                            int g = int.Parse(attrG.Value);
                                            int b = int.Parse(attrB.Value);
                                            arrycharData.m_FillColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FontKind":
                                            // FontKind is stored as a plain string. No check is
                                            // made here that a font with that name exists.
                                            arrycharData.m_FontKind = item.InnerText;
                                            break;
                                        case "FontSize":
                                            // FontSize and FontSpace are floats parsed in the
                                            // current culture. No range is enforced, so zero or
                                            // negative values are stored as written.
                                            arrycharData.m_FontSize = float.Parse(item.InnerText);
                                            break;
                                        case "FontSpace":
                                            arrycharData.m_FontSpace = float.Parse(item.InnerText);
                                            break;
                                        case "Fontdirection":
                                            // Three direction words are recognised: Hwrite, Vwrite
                                            // and rotation. Any other text leaves the class
                                            // default in place.
                                            if (item.InnerText == "Hwrite")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                            }
                                            else if (item.InnerText == "Vwrite")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                            }
                                            else if (item.InnerText == "rotation")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                            }
                                            break;
                                        case "Fontangle":
                                            // Fontangle is parsed and stored whatever direction
                                            // was chosen, even for Hwrite or Vwrite. The loader
                                            // keeps both values and leaves their combination to
                                            // the figure class.
                                            arrycharData.m_Fontangle = float.Parse(item.InnerText);
                                            break;
                                        case "Haitikijun":
                                            if (item.InnerText == "lefttop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            arrycharData.m_ptStart.X = float.Parse(attrSx.Value);
                                            arrycharData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            arrycharData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            arrycharData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // The text figure is appended with whatever m_SelectChar holds. If
                                // there was no SelectChar element, m_SelectChar keeps its class
                                // default.
                                lstFigureWork.Add(arrycharData);
                                break;
                            case "連動項目":
                                // This reuses the variable declared in the 任意文字 case, but a new
                                // object is created, so the two figures never share state.
                                arrycharData = new clsArryChar();
                                // Linked fields are emitted as ordinary free-text figures.
                                // Downstream code therefore sees only 任意文字 and never 連動項目.
                                arrycharData.m_ZukeiType = "任意文字";
                                // Children are read in file order, so the SelectChar lookup runs
                                // when that element is reached. FormKind and the display flags it
                                // consults stay fixed for the whole call, so moving SelectChar
                                // within the item does not change its result.
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode item = node.ChildNodes[i];
                                    // This switch covers the same child names as 任意文字. The
                                    // difference is that SelectChar starts a lookup instead of a
                                    // plain copy.
                                    switch (item.Name)
                                    {
                                        // SelectChar runs in this order: clear the key when a
                                        // display flag hides it, handle the title from the second
                                        // file and leave, rename tax keys for FormKind 2, read the
                                        // INI value, then add the money decoration. The INI path
                                        // is built by joining ProductPath with literal
                                        // backslashes, so a ProductPath of D gives
                                        // D\Temp\LayoutData.ini.
                                        case "SelectChar":
                                            // 1024 is the buffer size given to
                                            // GetPrivateProfileString. A longer INI value comes
                                            // back truncated to fit the buffer.
                                            StringBuilder strWork = new StringBuilder(1024);
                                            // selectChar is the INI key to look up. It starts as
                                            // the item name and may be cleared or renamed below
                                            // before the lookup.
                                            string selectChar = item.InnerText;

                                            // On a 発注書 (FormKind 2), the construction name is
                                            // suppressed when m_HCDispKouji is false, by clearing
                                            // the lookup key. Other form kinds always keep the
                                            // key.
                                            if (item.InnerText == "工事名称")
                                            {
                                                // The names tested here and below are the item names
                                                // from the layout, taken from item.InnerText before
                                                // any renaming. FormKind is compared only with 2, so
                                                // every other value, including zero or a negative
                                                // number, takes the path that keeps the key.
                                                if (FormKind == 2)//発注書
                                                {
                                                    // m_HCDispKouji is not a parameter. It is read from
                                                    // this class at the moment the element is reached,
                                                    // so the caller must set it before calling for it to
                                                    // have an effect.
                                                    if (m_HCDispKouji == false)
                                                    {
                                                        selectChar = "";
                                                    }
                                                }
                                            }
                                            // The output date follows the same rule as the
                                            // construction name, but is controlled by
                                            // m_HCDispDate.
                                            if (item.InnerText == "出力日")
                                            {
                                                // 出力日 is checked against FormKind and m_HCDispDate
                                                // in the same way, and m_HCDispDate is likewise read
                                                // from the class, not passed in.
                                                if (FormKind == 2)//発注書
                                                {
                                                    if (m_HCDispDate == false)
                                                    {
                                                        selectChar = "";
                                                    }
                                                }
                                            }
                                            // The proposal title comes from the separate
                                            // TeianBuzaiDataPath file, not from LayoutData.ini.
                                            if (item.InnerText == "提案資料タイトル")
                                            {
                                                // When the second file is missing, nothing is loaded
                                                // and m_SelectChar is not touched. The break further
                                                // down still skips the INI lookup.
                                                if (File.Exists(TeianBuzaiDataPath))
                                                {
                                                    // This loads into the same XmlDocument that holds
                                                    // the layout being walked. The layout's nodes are
                                                    // replaced by the proposal data from this point on.
                                                    xmlDoc.Load(TeianBuzaiDataPath);
                                                    // This inner handler covers only the reading of
                                                    // Setting elements. The Load call just above sits
                                                    // outside it, so a malformed second file throws
                                                    // XmlException to the outer handler, and that ends
                                                    // the walk over the remaining layout items.
                                                    try
                                                    {
                                                        XmlElement root1 = xmlDoc.DocumentElement;
                                                        // Setting elements are matched at any depth below
                                                        // the second file's root element.
                                                        XmlNodeList settinglist = root1.GetElementsByTagName("Setting");
                                                        // Every Setting element is scanned. If several have
                                                        // a Title, the last one wins. If the file has no
                                                        // Title, or does not exist, m_SelectChar keeps
                                                        // whatever it held before.
                                                        for (int k = 0; k < settinglist.Count; k++)
                                                        {
                                                            // teianData is created for each Setting but never
                                                            // filled or stored. Only the Title text is used.
                                                            clsTeianSiryouData teianData = new clsTeianSiryouData();
                                                            XmlNode setting = settinglist[k];
                                                            // Only the direct children of each Setting are
                                                            // scanned, and only those named Title are used.
                                                            // Other child names fall through the switch.
                                                            for (int m = 0; m < setting.ChildNodes.Count; m++)
                                                            {
                                                                XmlNode settingitem = setting.ChildNodes[m];
                                                                switch (settingitem.Name)
                                                                {
                                                                    case "Title":
                                                                        arrycharData.m_SelectChar = settingitem.InnerText;
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (XmlException exp)
                                                    {
                                                        // After the message, control continues past the
                                                        // inner try and reaches the break, so the linked
                                                        // item is still appended with whatever text it
                                                        // holds.
                                                        MessageBox.Show(exp.Message);
                                                    }
                                                }
                                                // This break leaves the SelectChar case. The title
                                                // item therefore skips the INI lookup and the
                                                // currency decoration below.
                                                break;
                                            }

                                            // On a 発注書, the two tax keys are renamed to their
                                            // order-specific keys. The same layout then prints
                                            // order tax values instead of quote tax values. This
                                            // must happen before the lookup, which uses the
                                            // renamed key.
                                            if (FormKind == 2)//発注書
                                            {
                                                if (selectChar == "消費税額")
                                                {
                                                    // A rename changes only which INI key is read. The
                                                    // layout item's own text is not altered, and the
                                                    // checks for 工事名称 and 出力日 have already run on the
                                                    // original name.
                                                    selectChar = "発注消費税額";
                                                }
                                                if (selectChar == "消費税コメント")
                                                {
                                                    selectChar = "発注消費税コメント";
                                                }
                                            }

                                            // The value is read from the LAYOUT section of
                                            // Temp\LayoutData.ini under ProductPath. If the key is
                                            // absent, the default of "" is returned, so the item
                                            // prints as blank text.
                                            GetPrivateProfileString("LAYOUT", selectChar, "", strWork, (uint)strWork.Capacity, ProductPath + "\\Temp" + "\\LayoutData.ini");
                                            // This overwrites m_SelectChar with the looked-up
                                            // value, so the item name itself is never printed.
                                            arrycharData.m_SelectChar = strWork.ToString();

                                            // The list holds both the plain and the 発注 tax key. A
                                            // renamed key is still decorated. Example: on FormKind
                                            // 2, 消費税額 becomes 発注消費税額, which is in the list.
                                            if (selectChar == "見積金額" || selectChar == "消費税額" || selectChar == "契約金額" || selectChar == "発注合計額" || selectChar == "発注消費税額")
                                            {
                                                // Money amounts get a leading backslash and a
                                                // trailing hyphen. Example: an INI value 12000
                                                // becomes \12000-. A blank value still becomes \-.
                                                arrycharData.m_SelectChar = "\\" + arrycharData.m_SelectChar + "-";
                                            }
                                            break;
                                        // The remaining children of a linked item are handled
                                        // exactly as for 任意文字. Font, colour, direction, anchor and
                                        // position therefore come from the layout, never from the
                                        // INI file.
                                        case "FontStyle":
                                            if (item.InnerText == "regular")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.regular;
                                            }
                                            else if (item.InnerText == "italic")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.italic;
                                            }
                                            else if (item.InnerText == "bold")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.bold;
                                            }
                                            else if (item.InnerText == "italic_bold")
                                            {
                                                arrycharData.m_FontStyle = FONTSTYLEMODE.italic_bold;
                                            }
                                            break;
                                        // Like free text, a linked field reads only FillColor for
                                        // colour, and it uses this switch's own variable
                                        // declarations.
                                        case "FillColor":
                                            XmlAttribute attrR = item.Attributes["R"];
                                            XmlAttribute attrG = item.Attributes["G"];
                                            XmlAttribute attrB = item.Attributes["B"];
                                            int r = int.Parse(attrR.Value);
                                            int g = int.Parse(attrG.Value);
                                            int b = int.Parse(attrB.Value);
                                            arrycharData.m_FillColor = Color.FromArgb(r, g, b);
                                            break;
                                        case "FontKind":
                                            arrycharData.m_FontKind = item.InnerText;
                                            break;
                                        case "FontSize":
                                            arrycharData.m_FontSize = float.Parse(item.InnerText);
                                            break;
                                        case "FontSpace":
                                            arrycharData.m_FontSpace = float.Parse(item.InnerText);
                                            break;
                                        case "Fontdirection":
                                            if (item.InnerText == "Hwrite")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                            }
                                            else if (item.InnerText == "Vwrite")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                            }
                                            else if (item.InnerText == "rotation")
                                            {
                                                arrycharData.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                            }
                                            break;
                                        case "Fontangle":
                                            arrycharData.m_Fontangle = float.Parse(item.InnerText);
                                            break;
                                        case "Haitikijun":
                                            if (item.InnerText == "lefttop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                arrycharData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            arrycharData.m_ptStart.X = float.Parse(attrSx.Value);
                                            arrycharData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            arrycharData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            arrycharData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // The linked field is appended after its loop ends. If the layout
                                // had no SelectChar child, no lookup ran and the figure keeps its
                                // class default text.
                                lstFigureWork.Add(arrycharData);
                                break;
                            case "表":
                                // A 表 item takes its structure from one TableType child. That
                                // child supplies the TableMode settings stored in m_TableDic and
                                // the table-wide settings read from its other children.
                                clsTable tableData = new clsTable();
                                tableData.m_ZukeiType = attr.Value;

                                // A 表 item must contain a TableType child with a TableType
                                // attribute. Without one, tablelist[0] is null and the next line
                                // throws NullReferenceException. Only the first TableType is read.
                                XmlNodeList tablelist = node.SelectNodes("TableType");
                                XmlNode tableType = tablelist[0];
                                // attr is reused here. m_ZukeiType was already copied from the
                                // item's Type attribute above, so overwriting attr does not affect
                                // it.
                                attr = tableType.Attributes["TableType"];
                                // m_TableType keeps the attribute text as written. A TableType
                                // element without a TableType attribute makes attr null, and
                                // reading Value then throws NullReferenceException.
                                tableData.m_TableType = attr.Value;

                                // SelectNodes with a bare name is a relative XPath query. It
                                // returns only the direct TableMode children of TableType, in
                                // document order.
                                XmlNodeList tableModelist = tableType.SelectNodes("TableMode");
                                // Each TableMode becomes one clsTableSet, keyed by its zero-based
                                // position. The first TableMode is key 0, the second key 1, and so
                                // on. The keys are unique because k only increases.
                                for (int k = 0; k < tableModelist.Count; k++)
                                {
                                    XmlNode tableMode = tableModelist[k];
                                    // A new clsTableSet is created for each TableMode, so values
                                    // never carry over from one mode to the next. Fields a mode
                                    // does not give keep the class defaults.
                                    clsTableSet tableSetData = new clsTableSet();
                                    for (int i = 0; i < tableMode.ChildNodes.Count; i++)
                                    {
                                        XmlNode item = tableMode.ChildNodes[i];
                                        switch (item.Name)
                                        {
                                            case "Color":
                                                XmlAttribute attrR = item.Attributes["R"];
                                                XmlAttribute attrG = item.Attributes["G"];
                                                XmlAttribute attrB = item.Attributes["B"];
                                                // The table pen colour follows the same opaque RGB
                                                // rule as the figures' Color elements, and all three
                                                // attributes are required.
                                                int r = int.Parse(attrR.Value);
                                                int g = int.Parse(attrG.Value);
                                                int b = int.Parse(attrB.Value);
                                                tableSetData.m_PenColor = Color.FromArgb(r, g, b);
                                                break;
                                            case "Column":
                                                // Column must come before ColumnWidth inside a
                                                // TableMode. The width array is sized from
                                                // m_ColumnCount at the moment ColumnWidth is read.
                                                tableSetData.m_ColumnCount = int.Parse(item.InnerText);
                                                break;
                                            case "Row":
                                                // Row and Column are parsed with int.Parse and
                                                // stored without a range check. Of the two, only
                                                // Column is used by this loader, to size
                                                // ColumnWidth.
                                                tableSetData.m_RowCount = int.Parse(item.InnerText);
                                                break;
                                            case "HeimenWidth":
                                                // HeimenWidth, TitleRowHeight and RowHeight are
                                                // floats parsed in the current culture and stored as
                                                // given. Note that the fields they fill spell
                                                // Rowheight with a lower-case h.
                                                tableSetData.m_HeimenWidth = float.Parse(item.InnerText);
                                                break;
                                            case "TitleRowHeight":
                                                tableSetData.m_TitleRowheight = float.Parse(item.InnerText);
                                                break;
                                            case "RowHeight":
                                                tableSetData.m_Rowheight = float.Parse(item.InnerText);
                                                break;
                                            case "TitleBackColor":
                                                // TitleBackColor, MeisyoBackColor, OtherBackColor
                                                // and FontColor reuse the colour variables declared
                                                // in the Color section. Each one needs all three R,
                                                // G and B attributes.
                                                attrR = item.Attributes["R"];
                                                attrG = item.Attributes["G"];
                                                attrB = item.Attributes["B"];
                                                r = int.Parse(attrR.Value);
                                                g = int.Parse(attrG.Value);
                                                b = int.Parse(attrB.Value);
                                                tableSetData.m_TitleBackColor = Color.FromArgb(r, g, b);
                                                break;
                                            case "MeisyoBackColor":
                                                attrR = item.Attributes["R"];
                                                attrG = item.Attributes["G"];
                                                attrB = item.Attributes["B"];
                                                r = int.Parse(attrR.Value);
                                                g = int.Parse(attrG.Value);
                                                b = int.Parse(attrB.Value);
                                                tableSetData.m_MeisyoBackColor = Color.FromArgb(r, g, b);
                                                break;
                                            case "OtherBackColor":
                                                attrR = item.Attributes["R"];
                                                attrG = item.Attributes["G"];
                                                attrB = item.Attributes["B"];
                                                r = int.Parse(attrR.Value);
                                                g = int.Parse(attrG.Value);
                                                b = int.Parse(attrB.Value);
                                                tableSetData.m_OtherBackColor = Color.FromArgb(r, g, b);
                                                break;
                                            case "FontColor":
                                                attrR = item.Attributes["R"];
                                                attrG = item.Attributes["G"];
                                                attrB = item.Attributes["B"];
                                                r = int.Parse(attrR.Value);
                                                g = int.Parse(attrG.Value);
                                                b = int.Parse(attrB.Value);
                                                tableSetData.m_FontColor = Color.FromArgb(r, g, b);
                                                break;
                                            case "FontKind":
                                                // FontKind is stored for each TableMode, so
                                                // different modes may name different fonts.
                                                tableSetData.m_FontKind = item.InnerText;
                                                break;
                                            case "ColumnWidth":
                                                // Only direct Col children of ColumnWidth are read,
                                                // in document order, so the first Col becomes column
                                                // 0.
                                                XmlNodeList collist = item.SelectNodes("Col");
                                                // With Column 3 and four Col entries, the fourth
                                                // write throws IndexOutOfRangeException. With only
                                                // two Col entries, the third width stays 0. If
                                                // Column was not read yet, the array has the class's
                                                // default count.
                                                tableSetData.m_ColumnWidth = new float[tableSetData.m_ColumnCount];
                                                for (int l = 0; l < collist.Count; l++)
                                                {
                                                    // Example: with Column 3 and Col values 40, 60 and
                                                    // 80, m_ColumnWidth becomes {40, 60, 80}. Each value
                                                    // is parsed in the current culture.
                                                    tableSetData.m_ColumnWidth[l] = float.Parse(collist[l].InnerText);
                                                }
                                                break;
                                        }
                                    }
                                    // The set is stored even when its TableMode had no recognised
                                    // children, so m_TableDic gets one entry for each TableMode
                                    // element.
                                    tableData.m_TableDic.Add(k, tableSetData);
                                }
                                // A second pass over TableType reads the table-wide settings.
                                // TableMode children are ignored here because they match no case.
                                for (int i = 0; i < tableType.ChildNodes.Count; i++)
                                {
                                    // This reassigns the outer loop's node variable. The outer
                                    // loop re-reads zukeilist[j] each time, so the next item is
                                    // still found correctly.
                                    node = tableType.ChildNodes[i];
                                    // At table level only CurrentTableMode, GoukeiDisp,
                                    // KoujiGoukei, Haitikijun and Position are read. A Position or
                                    // Haitikijun placed directly on the ZukeiItem, outside
                                    // TableType, is never read for tables.
                                    switch (node.Name)
                                    {
                                        // Example: with two TableMode elements the keys are 0 and
                                        // 1. A CurrentTableMode of 1 names the second mode, while
                                        // 2 names no entry but is stored all the same.
                                        case "CurrentTableMode":
                                            // This number is stored as given. It is not checked
                                            // against the TableMode keys built above.
                                            tableData.m_CurrentTableMode = int.Parse(node.InnerText);
                                            break;
                                        case "GoukeiDisp":
                                            // Only the exact text "True" turns the flag on. Unlike
                                            // the bool.Parse flags above, any other text,
                                            // including "true", gives false and never throws.
                                            if (node.InnerText == "True")
                                            {
                                                tableData.m_GoukeiDisp = true;
                                            }
                                            else
                                            {
                                                tableData.m_GoukeiDisp = false;
                                            }
                                            break;
                                        case "KoujiGoukei":
                                            // KoujiGoukei uses the same exact-"True" rule and sets
                                            // m_KoujiGoukeiDisp.
                                            if (node.InnerText == "True")
                                            {
                                                tableData.m_KoujiGoukeiDisp = true;
                                            }
                                            else
                                            {
                                                tableData.m_KoujiGoukeiDisp = false;
                                            }
                                            break;
                                        case "Haitikijun":
                                            // A table's anchor comes from TableType, not from the
                                            // ZukeiItem, and uses the same nine-word mapping as
                                            // every other figure.
                                            if (node.InnerText == "lefttop")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (node.InnerText == "leftcenter")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (node.InnerText == "leftbottom")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (node.InnerText == "centertop")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (node.InnerText == "center")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (node.InnerText == "centerbottom")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (node.InnerText == "righttop")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (node.InnerText == "rightcenter")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (node.InnerText == "rightbottom")
                                            {
                                                tableData.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = node.Attributes["sx"];
                                            XmlAttribute attrSy = node.Attributes["sy"];
                                            XmlAttribute attrEx = node.Attributes["ex"];
                                            XmlAttribute attrEy = node.Attributes["ey"];
                                            // The table's corners come from TableType's Position.
                                            // Column widths and row heights are not checked
                                            // against this box.
                                            tableData.m_ptStart.X = float.Parse(attrSx.Value);
                                            tableData.m_ptStart.Y = float.Parse(attrSy.Value);
                                            tableData.m_ptEnd.X = float.Parse(attrEx.Value);
                                            tableData.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            break;
                                    }
                                }
                                // The table is appended after both passes, carrying every mode and
                                // the current-mode number.
                                lstFigureWork.Add(tableData);
                                break;
                            case "画像":
                                // clsPicture collects the file name, folders, paint, display and
                                // selection modes, the size and the frame. The fit to the frame is
                                // the only step in this loader that opens the image file itself.
                                clsPicture picdata = new clsPicture();
                                picdata.m_ZukeiType = attr.Value;
                                for (int i = 0; i < node.ChildNodes.Count; i++)
                                {
                                    XmlNode item = node.ChildNodes[i];
                                    switch (item.Name)
                                    {
                                        case "FilePath":
                                            // The fit step appends this text to the Temp folder
                                            // path under ProductPath, so it is treated there as a
                                            // name relative to that folder. The text itself is
                                            // stored exactly as written.
                                            picdata.m_FileName = item.InnerText;
                                            break;
                                        case "FileIndex":
                                            // FileIndex must parse as an integer or
                                            // FormatException is thrown. It is stored but read
                                            // nowhere else in this loader.
                                            picdata.m_FileIndex = int.Parse(item.InnerText);
                                            break;
                                        case "WorkFolder":
                                            picdata.m_WorkFolder = item.InnerText;
                                            break;
                                        case "SaveFolder":
                                            picdata.m_SaveFolder = item.InnerText;
                                            // SaveFolder also overwrites WorkFolder. Whichever of
                                            // WorkFolder and SaveFolder comes later in the file
                                            // decides the final m_WorkFolder.
                                            picdata.m_WorkFolder = picdata.m_SaveFolder;
                                            break;
                                        case "ImagePaintmode":
                                            // Paint-mode text that is not recognised leaves the
                                            // class default in place, and that default then
                                            // decides whether the fit in Position runs.
                                            if (item.InnerText == "regular")
                                            {
                                                picdata.m_ImagePaintmode = IMGPAINTMODE.regular;
                                            }
                                            else if (item.InnerText == "gridpaint")
                                            {
                                                picdata.m_ImagePaintmode = IMGPAINTMODE.gridpaint;
                                            }
                                            else if (item.InnerText == "formpaint")
                                            {
                                                picdata.m_ImagePaintmode = IMGPAINTMODE.formpaint;
                                            }
                                            break;
                                        // ImageDispmode and ImageSelectmode are only stored. The
                                        // fit calculation below does not read them, so normal or
                                        // stretch does not change the fitted size.
                                        case "ImageDispmode":
                                            if (item.InnerText == "normal")
                                            {
                                                picdata.m_ImageDispmode = IMGDISPMODE.normal;
                                            }
                                            else if (item.InnerText == "stretch")
                                            {
                                                picdata.m_ImageDispmode = IMGDISPMODE.stretch;
                                            }
                                            break;
                                        case "ImageSelectmode":
                                            if (item.InnerText == "OptionalFileName")
                                            {
                                                picdata.m_ImageSelectmode = IMGSELECTMODE.OptionalFileName;
                                            }
                                            else if (item.InnerText == "hyousigazou")
                                            {
                                                picdata.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
                                            }
                                            break;
                                        case "SetHyousiexist":
                                            // The element's presence alone sets the flag. Its text
                                            // is not read, so even
                                            // <SetHyousiexist>False</SetHyousiexist> sets true.
                                            picdata.m_SetHyousiexist = true;
                                            break;
                                        case "ImageWidth":
                                            // Sizes read here can be replaced by the fit
                                            // calculation in the Position case. If ImageWidth or
                                            // ImageHeight comes after Position in the file, it
                                            // overwrites the fitted size.
                                            picdata.m_ImageWidth = float.Parse(item.InnerText);
                                            break;
                                        case "ImageHeight":
                                            picdata.m_ImageHeight = float.Parse(item.InnerText);
                                            break;
                                        case "Haitikijun":
                                            if (item.InnerText == "lefttop")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.lefttop;
                                            }
                                            else if (item.InnerText == "leftcenter")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.leftcenter;
                                            }
                                            else if (item.InnerText == "leftbottom")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.leftbottom;
                                            }
                                            else if (item.InnerText == "centertop")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.centertop;
                                            }
                                            else if (item.InnerText == "center")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.center;
                                            }
                                            else if (item.InnerText == "centerbottom")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.centerbottom;
                                            }
                                            else if (item.InnerText == "righttop")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.righttop;
                                            }
                                            else if (item.InnerText == "rightcenter")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.rightcenter;
                                            }
                                            else if (item.InnerText == "rightbottom")
                                            {
                                                picdata.m_Haitikijun = HAITIKIJUN.rightbottom;
                                            }
                                            break;
                                        case "Position":
                                            XmlAttribute attrSx = item.Attributes["sx"];
                                            XmlAttribute attrSy = item.Attributes["sy"];
                                            XmlAttribute attrEx = item.Attributes["ex"];
                                            XmlAttribute attrEy = item.Attributes["ey"];
                                            // These are the frame corners the image is fitted
                                            // into. Only the absolute distances between them feed
                                            // the scale.
                                            picdata.m_ptStart.X = float.Parse(attrSx.Value);
                                            picdata.m_ptStart.Y = float.Parse(attrSy.Value);
                                            picdata.m_ptEnd.X = float.Parse(attrEx.Value);
                                            picdata.m_ptEnd.Y = float.Parse(attrEy.Value);
                                            // The fit step runs inside Position, so FilePath and
                                            // ImagePaintmode must come before Position in the
                                            // file. Otherwise the file name or mode is not yet set
                                            // when this check runs. The image is looked up in the
                                            // Temp folder under ProductPath, not in WorkFolder or
                                            // SaveFolder.
                                            if (File.Exists(ProductPath + "\\Temp" + "\\" + picdata.m_FileName))
                                            {
                                                // Only regular paint mode is fitted to the frame.
                                                // Grid and form modes keep the width and height read
                                                // from the file.
                                                if (picdata.m_ImagePaintmode == IMGPAINTMODE.regular)
                                                {
                                                    // A clsLead16Net object is created for each fitted
                                                    // picture and used only to load the image and report
                                                    // its size through the two ref arguments.
                                                    clsLead16Net leadobj = new clsLead16Net();
                                                    // The image is loaded from the same Temp path that
                                                    // was just checked with File.Exists.
                                                    leadobj.LoadImage(ProductPath + "\\Temp" + "\\" + picdata.m_FileName);
                                                    // The real pixel size replaces any ImageWidth and
                                                    // ImageHeight read earlier, so the scale is based on
                                                    // the actual image.
                                                    leadobj.GetImageSize(ref picdata.m_ImageWidth, ref picdata.m_ImageHeight);   //ﾘｻｲｽﾞは実画像に対して実施しているので、

                                                    // Math.Abs lets the frame be given with start and
                                                    // end corners in either order.
                                                    double scalex = (double)Math.Abs(picdata.m_ptEnd.X - picdata.m_ptStart.X) / picdata.m_ImageWidth;                       //拡大縮小の率を算出し
                                                    // Example: a frame 300 wide and an image 600 wide
                                                    // give scalex 0.5. If GetImageSize reports zero for
                                                    // a side, this double division gives infinity or NaN
                                                    // instead of throwing.
                                                    double scaley = (double)Math.Abs(picdata.m_ptEnd.Y - picdata.m_ptStart.Y) / picdata.m_ImageHeight;
                                                    // The smaller ratio is applied to both sides, which
                                                    // keeps the aspect ratio and makes the whole image
                                                    // fit. Example: a 200 x 100 frame with a 400 x 400
                                                    // image gives scalex 0.5 and scaley 0.25. Using 0.25
                                                    // makes the image 100 x 100. When the two ratios are
                                                    // equal, the else branch gives the same result.
                                                    if (scalex < scaley)                //縦横を確認し、小さい数値の方の率で画像を表示している
                                                    {
                                                        // Example: with scalex 0.5 and scaley 0.8, both
                                                        // sides are multiplied by 0.5. A 600 x 300 image
                                                        // becomes 300 x 150, which fills the frame width and
                                                        // leaves spare height.
                                                        picdata.m_ImageWidth = (float)((float)picdata.m_ImageWidth * scalex);
                                                        picdata.m_ImageHeight = (float)(picdata.m_ImageHeight * scalex);
                                                    }
                                                    else
                                                    {
                                                        // Example: a 100 x 200 frame and a 100 x 400 image
                                                        // give scalex 1 and scaley 0.5. The image becomes 50
                                                        // x 200 and fills the frame height.
                                                        picdata.m_ImageWidth = (float)((float)picdata.m_ImageWidth * scaley);
                                                        picdata.m_ImageHeight = (float)(picdata.m_ImageHeight * scaley);
                                                    }
                                                }
                                            }
                                            // When the image file is missing, Position only stores
                                            // the corners. The size then stays at whatever
                                            // ImageWidth and ImageHeight supplied, or at the class
                                            // defaults.
                                            break;
                                    }
                                }
                                // A picture is appended even when its image file is missing, so
                                // the list holds it with unfitted sizes.
                                lstFigureWork.Add(picdata);
                                break;
                        }
                    }
                }
                catch (XmlException exp)
                {
                    // Items after the point of failure are not read. After the message the method
                    // returns normally, and the caller receives the partial list built up to that
                    // point.
                    MessageBox.Show(exp.Message);
                }
            }
        }
    }
}
