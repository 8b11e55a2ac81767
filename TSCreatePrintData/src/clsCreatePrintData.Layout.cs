/*
 * Turns a layout XML file into the drawable figures held in lstFigure and leaves them there for
 * the caller. Each ZukeiItem is dispatched on its Type attribute to a block that creates one
 * figure object and copies recognised child elements into it. Most blocks add the object only if
 * every check passed, but linked text is added whatever its children contain. Linked text is
 * filled from Temp\LayoutData.ini under ProductPath or from Title elements of a second XML file,
 * and FormKind 2 switches some keys. Tables gather one settings object per TableMode block, and
 * regular-painted images found in Temp are resized to fit their Position box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using CallaRen;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TSCreatePrintData
{
    //***************************************************************************
    //   印刷データ作成クラス
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// Builds lstFigure from the ZukeiItem elements of the layout file at FilePath. The list is
        /// replaced on every call, so figures from an earlier call never carry over. ProductPath
        /// locates the Temp folder that holds LayoutData.ini and images, TeianBuzaiDataPath is read
        /// only for the proposal title, and FormKind 2 selects the order-form wording.
        /// </summary>
        public void ReadLayoutData(string FilePath,
                                   string ProductPath,
                                   string TeianBuzaiDataPath,
                                   int    FormKind)
        {
            //図形リスト
            lstFigure = new List<clsFigure>();

            // One XmlDocument serves both the layout file and, for a proposal-title item, the
            // proposal data file.
            XmlDocument doc = new XmlDocument();

            // When the layout file does not exist, the method returns with an empty figure list
            // and shows no message.
            if (File.Exists(FilePath))
            {

                // Only XmlException is caught here, from a malformed layout file among others.
                // Exceptions from Color.FromArgb, array indexing or image loading propagate to the
                // caller, and the figures added up to that point stay in lstFigure.
                try
                {
                    // Load reads and parses the whole file before any item is examined. A syntax
                    // error anywhere in it therefore raises XmlException here, and the handler at
                    // the end shows the message while lstFigure is still empty. Errors that are
                    // not XmlException are not caught by that handler and go to the caller. One
                    // example is an IOException when the file cannot be opened between the
                    // existence check and this call.
                    doc.Load(FilePath);
                    //ドキュメント要素
                    XmlElement root = doc.DocumentElement;

                    //描画領域(要素名を使用)
                    XmlNodeList childNodes2 = root.GetElementsByTagName("ZukeiItem");
                    // Items are added in document order, and later items are drawn over earlier
                    // ones in whatever order the renderer walks lstFigure.
                    for (int j = 0; j < childNodes2.Count; j++)
                    {
                        //領域指定子要素
                        XmlNode nod2 = childNodes2[j];

                        //領域
                        XmlAttribute xa1 = nod2.Attributes["Type"];

                        // The Type attribute is required. A ZukeiItem without it throws a
                        // NullReferenceException, which the XmlException handler does not catch.
                        // An unknown Type matches no case and is skipped silently.
                        string Moji = xa1.Value;

                        // Type values are compared by exact string equality against the Japanese
                        // names in the case labels, so extra spaces around the name give no match.
                        // Each case owns its own object and validity flag and ends with a break
                        // back to the item loop. As a result, one builder block at most runs per
                        // ZukeiItem.
                        switch (Moji)
                        {
                            //*********************************
                            //直線
                            //*********************************
                            case "直線":
                                {
                                    // A line needs exactly Width, Color, DashStyle, Haitikijun and
                                    // Position. Any invalid value clears bVcFlag, and the line is
                                    // then dropped.
                                    clsLine objSen = new clsLine();
                                    // The flag starts true and only ever goes false, so one bad
                                    // child rejects the whole item, even when the other children
                                    // parse.
                                    bool bVcFlag = true;
                                    // For items reaching this case the stored type is always "直線".
                                    // The child-count test just below counts every child node, so
                                    // an XML comment placed inside the ZukeiItem counts as a child
                                    // and upsets the exact total. Whitespace between elements is
                                    // not counted, because a new XmlDocument drops insignificant
                                    // whitespace unless PreserveWhitespace is set, and nothing in
                                    // this method sets it.
                                    objSen.m_ZukeiType = xa1.Value;

                                    //タグの数
                                    if (nod2.ChildNodes.Count != 5)
                                        bVcFlag = false;

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {

                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];


                                        // Child names are matched case-sensitively. An unknown
                                        // child name is ignored but still counts toward the
                                        // expected total.
                                        switch (nod3.Name)
                                        {
                                            //線幅
                                            case "Width":
                                                {
                                                    // Wnum only receives the TryParse output and is not
                                                    // read afterwards. The stored width comes from the
                                                    // Parse call below, which reads the same text under
                                                    // the same culture, so once TryParse has succeeded,
                                                    // Parse returns the same number and cannot throw.
                                                    // The default float style allows a sign, an exponent
                                                    // and thousands separators, so "-2", "1e1" and, in
                                                    // an English culture, "1,000" all pass with no range
                                                    // check.
                                                    float Wnum = 0;

                                                    // TryParse and Parse both use the current culture,
                                                    // so in a locale with a comma decimal separator
                                                    // "1.5" is rejected or read differently.
                                                    if (float.TryParse(nod3.InnerText, out Wnum))
                                                    {
                                                        // Two Width elements are both applied, and the later
                                                        // value wins. The duplicate also pushes the child
                                                        // count to 6, so the line is rejected unless some
                                                        // other required child is absent and keeps the total
                                                        // at 5.
                                                        objSen.m_PenWidth = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // Clearing the flag does not stop the loop. The
                                                        // remaining children are still parsed and written
                                                        // into objSen, which is then thrown away at the
                                                        // check after the loop. A bad width in the first
                                                        // child therefore costs the same as one in the last.
                                                        bVcFlag = false;
                                                    }
                                                }
                                                break;

                                            //線色
                                            case "Color":
                                                {
                                                    //RGB値
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    // The attribute indexer looks names up
                                                    // case-sensitively and returns null when the
                                                    // attribute is absent, which is what the null test
                                                    // below relies on. The channels are attributes of
                                                    // the Color element itself, so a form such as
                                                    // <Color><R>0</R></Color> has no R attribute and
                                                    // rejects the line.
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // All three of R, G and B must be present. A missing
                                                    // channel rejects the item instead of defaulting to
                                                    // 0.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        // These three locals exist only to receive the
                                                        // TryParse results. The channel values actually used
                                                        // are parsed again into R, G and B below, from the
                                                        // same strings.
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        // The default integer style allows surrounding white
                                                        // space and a leading sign, so " 12 " and "-5" both
                                                        // pass here. "12.0" or a hex form such as "0C" fails
                                                        // and rejects the item. Because && stops at the
                                                        // first false result, G and B are not examined after
                                                        // a bad R.
                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            // The same strings passed TryParse just above, so
                                                            // these Parse calls succeed with identical values. A
                                                            // negative channel such as "-5" arrives here as -5
                                                            // and is then refused by FromArgb, in the same way
                                                            // as a value above 255.
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            // FromArgb accepts only 0 to 255 for each channel. A
                                                            // value such as 300 parses as an int but throws an
                                                            // ArgumentException, which is not caught in this
                                                            // method.
                                                            objSen.m_PenColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // A channel that is present but not numeric, such as
                                                            // R="red", ends up here. The case where an attribute
                                                            // is absent is handled by the outer else below.
                                                            bVcFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when at least one of R, G or B is absent
                                                        // from the Color element. Any other attributes the
                                                        // element carries are ignored either way.
                                                        bVcFlag = false;
                                                    }
                                                }
                                                break;

                                            //線種
                                            case "DashStyle":
                                                {
                                                    // Only these four names are recognised, and the
                                                    // match is case-sensitive, so "solid" rejects the
                                                    // item.
                                                    if (nod3.InnerText == "Solid")
                                                        objSen.m_PenDashStyle = DashStyle.Solid;
                                                    else if (nod3.InnerText == "Dash")
                                                        objSen.m_PenDashStyle = DashStyle.Dash;
                                                    else if (nod3.InnerText == "DashDot")
                                                        objSen.m_PenDashStyle = DashStyle.DashDot;
                                                    else if (nod3.InnerText == "DashDotDot")
                                                        objSen.m_PenDashStyle = DashStyle.DashDotDot;
                                                    else
                                                        bVcFlag = false;
                                                }
                                                // InnerText includes any spaces written inside the
                                                // element, so <DashStyle> Solid </DashStyle> yields
                                                // " Solid ". That text fails every exact comparison
                                                // above and rejects the line.
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // The anchor names are lowercase and matched
                                                    // exactly. Any other spelling, including "LeftTop",
                                                    // rejects the item.
                                                    if (nod3.InnerText == "lefttop")
                                                        objSen.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objSen.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objSen.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objSen.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objSen.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objSen.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objSen.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objSen.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objSen.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bVcFlag = false;
                                                }

                                                // The count test only counts children and does not
                                                // check which names they have. An item with an
                                                // unknown element in place of, say, Haitikijun still
                                                // has 5 children and is accepted. The absent setting
                                                // then keeps whatever value the clsLine constructor
                                                // gave it.
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    // The coordinates are attributes of the single
                                                    // Position element and are read by the exact
                                                    // lowercase names sx, sy, ex and ey. Uppercase
                                                    // spellings such as SX count as absent.
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // Position must carry sx, sy, ex and ey together.
                                                    // Each is parsed independently, so no ordering such
                                                    // as sx < ex is required.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        // As in the colour block, these locals only capture
                                                        // TryParse results. The stored coordinates are
                                                        // parsed again from the same attribute strings
                                                        // below.
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        // All four values must parse as float in the current
                                                        // culture. One bad value, such as sx="10px", rejects
                                                        // the whole line even when the other three are
                                                        // valid.
                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // The start point takes sx and sy, and the end point
                                                            // takes ex and ey. For example, sx=10, sy=20, ex=110
                                                            // and ey=20 set m_ptStart to (10, 20) and m_ptEnd to
                                                            // (110, 20), and the values are stored exactly as
                                                            // read.
                                                            objSen.m_ptStart.X = float.Parse(X1.Value);
                                                            objSen.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objSen.m_ptEnd.X = float.Parse(X2.Value);
                                                            objSen.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                        else
                                                        {
                                                            // A Position element that has all four attributes,
                                                            // with at least one of them non-numeric, ends here.
                                                            bVcFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when any of sx, sy, ex or ey is absent.
                                                        // The line is then rejected even if every other
                                                        // child was valid.
                                                        bVcFlag = false;
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    // The break leaves the outer switch before Add, so a rejected
                                    // line is simply skipped, with no message.
                                    if (!bVcFlag)
                                        break;
                                    //図形リストに追加する
                                    lstFigure.Add(objSen);
                                }
                                // Leaves the Type switch and continues with the next ZukeiItem.
                                break;
                            //*********************
                            //四角形
                            //********************
                            case "四角形":
                                {
                                    // A rectangle needs exactly 8 children: Width, Color,
                                    // FillColor, FillFlag, LucidFlag, DashStyle, Haitikijun and
                                    // Position.
                                    clsRectangle objRect = new clsRectangle();
                                    // bSiFlag plays the same role for rectangles that bVcFlag
                                    // plays for lines. It starts true, a wrong child count or any
                                    // bad child clears it, and nothing sets it back to true.
                                    bool bSiFlag = true;
                                    // For items reaching this case the stored type is always
                                    // "四角形", copied from the attribute that selected this case.
                                    objRect.m_ZukeiType = xa1.Value;

                                    //タグの数
                                    if (nod2.ChildNodes.Count != 8)
                                        bSiFlag = false;

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {

                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];


                                        // Unlike the line switch, this one also recognises
                                        // FillColor, FillFlag and LucidFlag. The Width, Color,
                                        // DashStyle, Haitikijun and Position branches follow the
                                        // same parsing rules as for lines.
                                        switch (nod3.Name)
                                        {
                                            //線幅
                                            case "Width":
                                                {
                                                    // Width parsing matches the line block: it depends
                                                    // on the culture, allows a sign and an exponent, and
                                                    // applies no range check. A text such as "thin"
                                                    // rejects the rectangle.
                                                    float Wnum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Wnum))
                                                    {
                                                        objRect.m_PenWidth = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        bSiFlag = false;
                                                    }
                                                }

                                                // A duplicate Width is applied twice and the later
                                                // value wins. It also raises the child count past 8,
                                                // so the rectangle is dropped unless another
                                                // required element is absent.
                                                break;

                                            //線色
                                            case "Color":
                                                {
                                                    //RGB値
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // Color is one of two colour elements on a
                                                    // rectangle. FillColor below has the same R, G, B
                                                    // attribute form, and both must be present and valid
                                                    // for the rectangle to be kept.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objRect.m_PenColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // An outline colour with a non-numeric channel
                                                            // rejects the rectangle, even when its fill colour
                                                            // is valid.
                                                            bSiFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when the Color element lacks R, G or B.
                                                        bSiFlag = false;
                                                    }
                                                }
                                                break;

                                            //塗りつぶし色
                                            case "FillColor":
                                                {
                                                    //R
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // FillColor is checked whatever FillFlag says, so a
                                                    // rectangle whose FillFlag is false still needs
                                                    // three valid integer channels here.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objRect.m_FillColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // A fill colour that is present but has a
                                                            // non-numeric channel ends here and drops the
                                                            // rectangle.
                                                            bSiFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when the FillColor element lacks one of
                                                        // its three attributes.
                                                        bSiFlag = false;
                                                    }
                                                }
                                                break;

                                            //塗りつぶし有無
                                            case "FillFlag":
                                                {
                                                    // Fterue only captures the TryParse result. The
                                                    // stored flag comes from bool.Parse on the same
                                                    // text, which cannot fail once TryParse has
                                                    // succeeded on it.
                                                    bool Fterue = false;

                                                    // bool.TryParse accepts "true" and "false" in any
                                                    // case, with surrounding spaces. The table flags
                                                    // further down accept only the exact strings "True"
                                                    // and "False".
                                                    if (bool.TryParse(nod3.InnerText, out Fterue))
                                                    {
                                                        // Texts such as "1", "yes" or an empty element fail
                                                        // bool.TryParse, so any of them rejects the
                                                        // rectangle.
                                                        objRect.m_FillFlag = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // Clearing the flag here leaves m_FillFlag at its
                                                        // previous value, but the rectangle is dropped after
                                                        // the loop in any case.
                                                        bSiFlag = false;
                                                    }
                                                }
                                                break;


                                            //透過有無
                                            case "LucidFlag":
                                                {
                                                    // LucidFlag is read exactly like FillFlag and is
                                                    // independent of it. Both are stored as given, and
                                                    // nothing in this block ties one to the other.
                                                    bool Lterue = false;

                                                    if (bool.TryParse(nod3.InnerText, out Lterue))
                                                    {
                                                        objRect.m_LucidFlag = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A LucidFlag that is not a bool text rejects the
                                                        // rectangle, in the same way as a bad FillFlag.
                                                        bSiFlag = false;
                                                    }
                                                }
                                                break;

                                            //線種
                                            case "DashStyle":
                                                {
                                                    // The accepted names are four of the DashStyle
                                                    // member names, matched exactly. DashStyle.Dot and
                                                    // DashStyle.Custom have no spelling here, so "Dot"
                                                    // rejects the rectangle.
                                                    if (nod3.InnerText == "Solid")
                                                        objRect.m_PenDashStyle = DashStyle.Solid;
                                                    else if (nod3.InnerText == "Dash")
                                                        objRect.m_PenDashStyle = DashStyle.Dash;
                                                    else if (nod3.InnerText == "DashDot")
                                                        objRect.m_PenDashStyle = DashStyle.DashDot;
                                                    else if (nod3.InnerText == "DashDotDot")
                                                        objRect.m_PenDashStyle = DashStyle.DashDotDot;
                                                    else
                                                        bSiFlag = false;
                                                }
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // Nine anchor names are recognised, one for each
                                                    // pairing of left, center or right with top, center
                                                    // or bottom. The middle one is spelled "center", so
                                                    // "centercenter" rejects the item.
                                                    if (nod3.InnerText == "lefttop")
                                                        objRect.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objRect.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objRect.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objRect.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objRect.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objRect.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objRect.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objRect.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objRect.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bSiFlag = false;
                                                }
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    // The rectangle's Position uses the same four
                                                    // lowercase attribute names as a line's Position.
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        // All four values must parse as float. One
                                                        // unparsable coordinate rejects the rectangle, even
                                                        // though the other three may already have been
                                                        // checked.
                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // For example, sx=0, sy=0, ex=100 and ey=50 give
                                                            // m_ptStart (0, 0) and m_ptEnd (100, 50). Nothing
                                                            // here swaps or normalises the corners, so a value
                                                            // of ex smaller than sx is stored as written.
                                                            objRect.m_ptStart.X = float.Parse(X1.Value);
                                                            objRect.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objRect.m_ptEnd.X = float.Parse(X2.Value);
                                                            objRect.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                        else
                                                        {
                                                            // At least one coordinate attribute was present but
                                                            // not a number.
                                                            bSiFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Position lacks one or more of sx, sy,
                                                        // ex and ey.
                                                        bSiFlag = false;
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    // A rectangle with any rejected child is not added.
                                    if (!bSiFlag)
                                        break;

                                    // Because Add happens only after the loop, a rejected
                                    // rectangle never appears in lstFigure, even in part. Figures
                                    // added from earlier items are not affected.
                                    lstFigure.Add(objRect);
                                }
                                break;
                            //*******************
                            //円
                            //*******************
                            case "円":
                                {
                                    // An ellipse uses the same 8 children as a rectangle. Position
                                    // gives the corners of its bounding box.
                                    clsEllipse objMaru = new clsEllipse();
                                    // bMaFlag follows the same pattern for ellipses. It is set
                                    // true, cleared by a child count other than 8 or by any failed
                                    // child, and never reset.
                                    bool bMaFlag = true;
                                    // For items reaching this case the stored type is always "円".
                                    objMaru.m_ZukeiType = xa1.Value;

                                    //タグの数
                                    if (nod2.ChildNodes.Count != 8)
                                        bMaFlag = false;

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {

                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];


                                        // The ellipse switch handles the same eight element names
                                        // as the rectangle switch, with identical parsing. The two
                                        // blocks differ only in the object they fill and the flag
                                        // they clear, so a change to one usually needs the same
                                        // change in the other.
                                        switch (nod3.Name)
                                        {
                                            //線幅
                                            case "Width":
                                                {
                                                    // Two Width elements would both be applied in turn,
                                                    // with the later value kept. They also push the
                                                    // child count above 8, so the ellipse is dropped
                                                    // unless another element is absent.
                                                    float Wnum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Wnum))
                                                    {
                                                        objMaru.m_PenWidth = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        bMaFlag = false;
                                                    }
                                                }

                                                break;

                                            //線色
                                            case "Color":
                                                {
                                                    //RGB値
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // The outline and fill colour blocks both require
                                                    // all three attributes. An ellipse with a valid
                                                    // FillColor but an incomplete Color is still
                                                    // rejected.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objMaru.m_PenColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric outline channel ends here and drops
                                                            // the ellipse.
                                                            bMaFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Color lacks one of R, G or B.
                                                        bMaFlag = false;
                                                    }
                                                }

                                                break;

                                            //塗りつぶし色
                                            case "FillColor":
                                                {
                                                    //R
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // FillColor is validated even for an ellipse whose
                                                    // FillFlag is false.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objMaru.m_FillColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric fill channel ends here and drops the
                                                            // ellipse.
                                                            bMaFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when FillColor lacks one of its three
                                                        // attributes.
                                                        bMaFlag = false;
                                                    }
                                                }

                                                break;

                                            //塗りつぶし有無
                                            case "FillFlag":
                                                {
                                                    // As for rectangles, FillFlag must be a bool text.
                                                    // It is stored whether or not FillColor has been
                                                    // read yet, because the children may appear in any
                                                    // order.
                                                    bool Fterue = false;

                                                    if (bool.TryParse(nod3.InnerText, out Fterue))
                                                    {
                                                        objMaru.m_FillFlag = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        bMaFlag = false;
                                                    }
                                                }

                                                break;

                                            //透過有無
                                            case "LucidFlag":

                                                {
                                                    bool Lterue = false;

                                                    // LucidFlag has the same parsing as FillFlag, and a
                                                    // value such as "1" rejects the ellipse.
                                                    if (bool.TryParse(nod3.InnerText, out Lterue))
                                                    {
                                                        objMaru.m_LucidFlag = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        bMaFlag = false;
                                                    }
                                                }
                                                break;

                                            //線種
                                            case "DashStyle":
                                                {
                                                    // The same four dash names as for lines and
                                                    // rectangles. Any other text, including a lowercase
                                                    // "solid", drops the ellipse.
                                                    if (nod3.InnerText == "Solid")
                                                        objMaru.m_PenDashStyle = DashStyle.Solid;
                                                    else if (nod3.InnerText == "Dash")
                                                        objMaru.m_PenDashStyle = DashStyle.Dash;
                                                    else if (nod3.InnerText == "DashDot")
                                                        objMaru.m_PenDashStyle = DashStyle.DashDot;
                                                    else if (nod3.InnerText == "DashDotDot")
                                                        objMaru.m_PenDashStyle = DashStyle.DashDotDot;
                                                    else
                                                        bMaFlag = false;
                                                }

                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // The same nine anchor spellings are required here
                                                    // as for the other shapes, and an unknown one drops
                                                    // the ellipse.
                                                    if (nod3.InnerText == "lefttop")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objMaru.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bMaFlag = false;
                                                }
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // All four attributes must exist for the coordinates
                                                    // to be read at all.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // For example, sx=10, sy=10, ex=60 and ey=40 store
                                                            // (10, 10) and (60, 40). The coordinates are kept as
                                                            // written, whichever corner comes first.
                                                            objMaru.m_ptStart.X = float.Parse(X1.Value);
                                                            objMaru.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objMaru.m_ptEnd.X = float.Parse(X2.Value);
                                                            objMaru.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric coordinate ends here and drops the
                                                            // ellipse.
                                                            bMaFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Position lacks one of its four
                                                        // attributes.
                                                        bMaFlag = false;
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    // An ellipse with any rejected child is not added.
                                    if (!bMaFlag)
                                        break;

                                    // The ellipse is added only after all eight children were
                                    // parsed with bMaFlag still true.
                                    lstFigure.Add(objMaru);
                                }
                                break;
                            //***********************
                            //文字列
                            //***********************
                            case "任意文字":
                                {
                                    // Free text needs exactly 11 children: SelectChar, FontStyle,
                                    // FillColor, FontKind, FontSize, FontSpace, Fontdirection,
                                    // Fontangle, Haitikijun, Position, plus one more. The count is
                                    // checked, but a child outside these cases is not validated.
                                    clsArryChar objArryChar = new clsArryChar();
                                    // bMojiFlag starts true. A count other than 11 clears it, as
                                    // does any failure in FontStyle, FillColor, FontSize,
                                    // FontSpace, Fontdirection, Fontangle, Haitikijun or Position.
                                    // SelectChar and FontKind are copied as text and cannot clear
                                    // it.
                                    bool bMojiFlag = true;
                                    // The stored type is always "任意文字" here. The linked-text block
                                    // further down stores the same name on its own objects.
                                    objArryChar.m_ZukeiType = xa1.Value;

                                    //タグの数
                                    if (nod2.ChildNodes.Count != 11)
                                        bMojiFlag = false;

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {
                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];


                                        // A duplicate of a handled element counts toward the 11
                                        // and is applied a second time, so its later value is the
                                        // one kept.
                                        switch (nod3.Name)
                                        {
                                            //表示文字
                                            case "SelectChar":
                                                {
                                                    // The text is taken as written, and an empty
                                                    // SelectChar is accepted.
                                                    objArryChar.m_SelectChar = nod3.InnerText;
                                                }
                                                // InnerText joins the text of all descendants, so
                                                // markup inside SelectChar is flattened to its text
                                                // rather than rejected.
                                                break;

                                            //フォントスタイル
                                            case "FontStyle":
                                                {
                                                    // Font style names are lowercase, with "italic_bold"
                                                    // for the combination. Anything else rejects the
                                                    // item.
                                                    if (nod3.InnerText == "regular")
                                                        objArryChar.m_FontStyle = FONTSTYLEMODE.regular;
                                                    else if (nod3.InnerText == "italic")
                                                        objArryChar.m_FontStyle = FONTSTYLEMODE.italic;
                                                    else if (nod3.InnerText == "bold")
                                                        objArryChar.m_FontStyle = FONTSTYLEMODE.bold;
                                                    else if (nod3.InnerText == "italic_bold")
                                                        objArryChar.m_FontStyle = FONTSTYLEMODE.italic_bold;
                                                    else
                                                        bMojiFlag = false;
                                                }
                                                // The names here are all lowercase, while the dash
                                                // style names start with a capital and the direction
                                                // names below are "Hwrite", "Vwrite" and "rotation".
                                                // Each list is matched exactly, so copying a
                                                // spelling from one list to another rejects the
                                                // item.
                                                break;

                                            //文字色
                                            case "FillColor":
                                                {
                                                    //R
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // For free text, FillColor carries the text colour.
                                                    // This block reads no Color element, so an outline
                                                    // Color child would count toward the 11 without
                                                    // being read.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objArryChar.m_FillColor = Color.FromArgb(R, G, B);
                                                        }
                                                        else
                                                        {
                                                            // A text colour with a non-numeric channel drops the
                                                            // item.
                                                            bMojiFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when FillColor lacks R, G or B.
                                                        bMojiFlag = false;
                                                    }
                                                }
                                                break;

                                            //フォント
                                            case "FontKind":
                                                {
                                                    // FontKind is stored as given and is not checked
                                                    // against installed fonts here.
                                                    objArryChar.m_FontKind = nod3.InnerText;
                                                }

                                                break;

                                            //フォントサイズ
                                            case "FontSize":
                                                {
                                                    // Any float passes, so a font size of zero or a
                                                    // negative size is stored unchanged here. A text
                                                    // such as "12pt" fails and drops the item.
                                                    float Fnum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Fnum))
                                                    {
                                                        objArryChar.m_FontSize = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // Clearing the flag here drops the free text after
                                                        // the loop. The remaining children are still parsed
                                                        // first.
                                                        bMojiFlag = false;
                                                    }
                                                }
                                                break;

                                            //文字間
                                            case "FontSpace":
                                                {
                                                    // FontSpace follows the same float rules as
                                                    // FontSize, so a negative value such as "-1.5" is
                                                    // stored as written.
                                                    float Snum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Snum))
                                                    {
                                                        objArryChar.m_FontSpace = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-numeric spacing drops the item.
                                                        bMojiFlag = false;
                                                    }
                                                }
                                                break;

                                            //文字方向
                                            case "Fontdirection":
                                                {
                                                    // "rotation" is the mode where Fontangle presumably
                                                    // applies. The angle is stored for every direction.
                                                    if (nod3.InnerText == "Hwrite")
                                                        objArryChar.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                                    else if (nod3.InnerText == "Vwrite")
                                                        objArryChar.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                                    else if (nod3.InnerText == "rotation")
                                                        objArryChar.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                                    else
                                                        bMojiFlag = false;
                                                }
                                                break;

                                            //文字角度
                                            case "Fontangle":
                                                {
                                                    // The angle is a plain float with no wrapping, so
                                                    // "450" is stored as 450 rather than reduced to 90,
                                                    // and "-30" is stored as -30.
                                                    float Anum = 0.0f;

                                                    if (float.TryParse(nod3.InnerText, out Anum))
                                                    {
                                                        objArryChar.m_Fontangle = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-numeric angle drops the free text, whatever
                                                        // direction was given.
                                                        bMojiFlag = false;
                                                    }
                                                }
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // The same nine anchor spellings again. Here a
                                                    // failure drops the free text, unlike in the
                                                    // linked-text block below.
                                                    if (nod3.InnerText == "lefttop")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objArryChar.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bMojiFlag = false;
                                                }
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // All four Position attributes must be present, or
                                                    // the free text is dropped.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // For example, sx=5, sy=5, ex=205 and ey=25 store
                                                            // (5, 5) and (205, 25) without reordering.
                                                            objArryChar.m_ptStart.X = float.Parse(X1.Value);
                                                            objArryChar.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objArryChar.m_ptEnd.X = float.Parse(X2.Value);
                                                            objArryChar.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric coordinate drops the free text.
                                                            bMojiFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Position lacks one of its attributes.
                                                        bMojiFlag = false;
                                                    }
                                                }
                                                break;
                                        }

                                    }

                                    // Free text with any rejected child is not added.
                                    if (!bMojiFlag)
                                        break;

                                    // Free text is added only after all eleven children leave
                                    // bMojiFlag true.
                                    lstFigure.Add(objArryChar);
                                }
                                break;
                            //***********************
                            //連動項目
                            //***********************
                            case "連動項目":
                                {
                                    // A linked item has no validity flag and no child-count check,
                                    // so it is always added. Children that fail to parse leave the
                                    // clsArryChar defaults in place.
                                    clsArryChar objil = new clsArryChar();
                                    // The linked item is stored with the free-text type name, so
                                    // it is handled like ordinary text once built.
                                    objil.m_ZukeiType = "任意文字";

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {
                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];


                                        // This switch handles the same element names as the
                                        // free-text switch, but none of its branches can reject
                                        // the item. A value that fails to parse or match is
                                        // skipped, and the field keeps its earlier value.
                                        switch (nod3.Name)
                                        {
                                            //表示文字
                                            case "SelectChar":
                                                {
                                                    // KeyName starts as the key name written in the
                                                    // layout. The steps below may blank it or swap it
                                                    // for an order-form key before the ini lookup.
                                                    string KeyName = nod3.InnerText;
                                                    // m_DispValue always keeps the original key name
                                                    // from the layout, whatever KeyName becomes
                                                    // afterwards.
                                                    objil.m_DispValue = KeyName;

                                                    // The buffer capacity is also the size passed to
                                                    // GetPrivateProfileString, so an ini value longer
                                                    // than about 1023 characters is cut off.
                                                    StringBuilder sbValue = new StringBuilder(1024);

                                                    //発注書で工事名称を表示しない場合
                                                    if (nod3.InnerText == "工事名称" && FormKind == 2 && !m_HCDispKouji)
                                                        KeyName = "";

                                                    //発注書で出力日を表示しない場合
                                                    if (nod3.InnerText == "出力日" && FormKind == 2 && !m_HCDispDate)
                                                        KeyName = "";

                                                    //提案資料タイトル
                                                    if (nod3.InnerText == "提案資料タイトル")
                                                    {
                                                        // The proposal title comes from the proposal data
                                                        // file, not from LayoutData.ini. If that file is
                                                        // missing, m_SelectChar keeps its default.
                                                        if (File.Exists(TeianBuzaiDataPath))
                                                        {
                                                            // This reloads the shared XmlDocument with the
                                                            // proposal data file, replacing the layout document
                                                            // it held.
                                                            doc.Load(TeianBuzaiDataPath);

                                                            // The try covers only the walk over the proposal
                                                            // tree that the Load call just above has built.
                                                            try
                                                            {
                                                                // Because doc has just been reloaded,
                                                                // DocumentElement is now the root element of the
                                                                // proposal data file, not of the layout.
                                                                XmlElement teianRoot = doc.DocumentElement;

                                                                // Every Title under every Setting is visited, and
                                                                // each one overwrites the previous, so the last
                                                                // Title in document order wins.
                                                                XmlNodeList settingNodes = teianRoot.GetElementsByTagName("Setting");
                                                                // GetElementsByTagName searches all descendants, so
                                                                // Setting elements are found at any depth in the
                                                                // proposal file.
                                                                for (int s = 0; s < settingNodes.Count; s++)
                                                                {
                                                                    XmlNode settingNode = settingNodes[s];

                                                                    // Only the direct children of each Setting are
                                                                    // checked. A Title nested one level deeper inside a
                                                                    // Setting is not picked up.
                                                                    for (int t = 0; t < settingNode.ChildNodes.Count; t++)
                                                                    {
                                                                        // The InnerText of a Title includes the text of any
                                                                        // child elements it has, joined without separators.
                                                                        XmlNode titleNode = settingNode.ChildNodes[t];

                                                                        //タイトル
                                                                        if (titleNode.Name == "Title")
                                                                            objil.m_SelectChar = titleNode.InnerText;
                                                                    }
                                                                }
                                                            }
                                                            catch (XmlException ex)
                                                            {
                                                                // A malformed proposal file shows its message here,
                                                                // and the item is still added with whatever text it
                                                                // had.
                                                                MessageBox.Show(ex.Message);
                                                            }
                                                        }
                                                        // This break ends the SelectChar case, so the
                                                        // proposal title never goes through the ini lookup
                                                        // or the amount formatting.
                                                        break;
                                                    }

                                                    //発注書の場合は発注用の項目を参照する
                                                    if (FormKind == 2 && KeyName == "消費税額")
                                                        KeyName = "発注消費税額";

                                                    // The renames run after the display checks, and each
                                                    // applies only while KeyName still holds its
                                                    // original key. For FormKind 2, "消費税額" becomes
                                                    // "発注消費税額", which is also in the amount list below,
                                                    // so the tax amount still gets the backslash and
                                                    // hyphen wrapping.
                                                    if (FormKind == 2 && KeyName == "消費税コメント")
                                                        KeyName = "発注消費税コメント";

                                                    // The value comes from the LAYOUT section of
                                                    // Temp\LayoutData.ini under ProductPath, with an
                                                    // empty default. A missing key therefore yields an
                                                    // empty string rather than an error.
                                                    GetPrivateProfileString("LAYOUT", KeyName, "", sbValue, (uint)sbValue.Capacity, ProductPath + "\\Temp\\LayoutData.ini");

                                                    // m_SelectChar is overwritten here for every key
                                                    // except the proposal title. A key absent from the
                                                    // ini therefore leaves the item with empty text,
                                                    // while m_DispValue still holds the key name.
                                                    objil.m_SelectChar = sbValue.ToString();

                                                    //金額の場合
                                                    if (KeyName == "見積金額" ||
                                                        KeyName == "消費税額" ||
                                                        KeyName == "契約金額" ||
                                                        KeyName == "発注合計額" ||
                                                        KeyName == "発注消費税額")
                                                    {
                                                        // Amount keys are wrapped with a leading backslash
                                                        // and a trailing hyphen. For example, "12,000"
                                                        // becomes "\12,000-". The wrapping is applied even
                                                        // when the ini value is empty, which gives "\-".
                                                        objil.m_SelectChar = "\\" + objil.m_SelectChar + "-";
                                                    }
                                                }
                                                // A key outside the amount list, such as "工事名称",
                                                // keeps the ini text exactly as written.
                                                break;

                                            //フォントスタイル
                                            case "FontStyle":
                                                {
                                                    // Unlike free text, an unrecognised value here
                                                    // leaves the default style and does not reject the
                                                    // item.
                                                    if (nod3.InnerText == "regular")
                                                        objil.m_FontStyle = FONTSTYLEMODE.regular;
                                                    else if (nod3.InnerText == "italic")
                                                        objil.m_FontStyle = FONTSTYLEMODE.italic;
                                                    else if (nod3.InnerText == "bold")
                                                        objil.m_FontStyle = FONTSTYLEMODE.bold;
                                                    else if (nod3.InnerText == "italic_bold")
                                                        objil.m_FontStyle = FONTSTYLEMODE.italic_bold;
                                                }
                                                // No flag is cleared here, so an item whose
                                                // FontStyle is "Bold" keeps the style that
                                                // clsArryChar starts with instead of being dropped.
                                                break;

                                            //文字色
                                            case "FillColor":
                                                {
                                                    //R
                                                    XmlAttribute xr = nod3.Attributes["R"];
                                                    XmlAttribute xg = nod3.Attributes["G"];
                                                    // An absent or non-numeric channel is skipped
                                                    // without effect, and the text colour stays as it
                                                    // was.
                                                    XmlAttribute xb = nod3.Attributes["B"];

                                                    // A missing or non-numeric channel leaves the
                                                    // default text colour. An out-of-range channel still
                                                    // throws from FromArgb.
                                                    if (xr != null && xg != null && xb != null)
                                                    {
                                                        int r = 0;
                                                        int g = 0;
                                                        int b = 0;

                                                        if (int.TryParse(xr.Value, out r) &&
                                                            int.TryParse(xg.Value, out g) &&
                                                            int.TryParse(xb.Value, out b))
                                                        {
                                                            int R = int.Parse(xr.Value);
                                                            int G = int.Parse(xg.Value);
                                                            int B = int.Parse(xb.Value);

                                                            objil.m_FillColor = Color.FromArgb(R, G, B);
                                                        }
                                                    }
                                                }
                                                break;

                                            //フォント
                                            case "FontKind":
                                                {
                                                    // The font name is copied as text, and an empty
                                                    // element stores an empty string.
                                                    objil.m_FontKind = nod3.InnerText;
                                                }

                                                break;

                                            //フォントサイズ
                                            case "FontSize":
                                                {
                                                    // A bad FontSize such as "12pt" is ignored, and the
                                                    // size that clsArryChar starts with remains.
                                                    float Fnum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Fnum))
                                                    {
                                                        objil.m_FontSize = float.Parse(nod3.InnerText);
                                                    }
                                                }
                                                break;

                                            //文字間
                                            case "FontSpace":
                                                {
                                                    // A bad FontSpace is ignored in the same way, and a
                                                    // negative spacing is stored as written.
                                                    float Snum = 0;

                                                    if (float.TryParse(nod3.InnerText, out Snum))
                                                    {
                                                        objil.m_FontSpace = float.Parse(nod3.InnerText);
                                                    }
                                                }
                                                break;

                                            //文字方向
                                            case "Fontdirection":
                                                {
                                                    // An unrecognised direction leaves the direction
                                                    // unchanged instead of rejecting the item, unlike
                                                    // the free-text block.
                                                    if (nod3.InnerText == "Hwrite")
                                                        objil.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                                    else if (nod3.InnerText == "Vwrite")
                                                        objil.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
                                                    else if (nod3.InnerText == "rotation")
                                                        objil.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                                                }
                                                break;

                                            //文字角度
                                            case "Fontangle":
                                                {
                                                    float Anum = 0.0f;

                                                    // A non-numeric angle is ignored, so the angle keeps
                                                    // its earlier value.
                                                    if (float.TryParse(nod3.InnerText, out Anum))
                                                    {
                                                        objil.m_Fontangle = float.Parse(nod3.InnerText);
                                                    }
                                                }
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // The anchor uses the same nine lowercase spellings
                                                    // as elsewhere, but a misspelling here is ignored
                                                    // without any effect.
                                                    if (nod3.InnerText == "lefttop")
                                                        objil.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objil.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objil.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objil.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objil.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objil.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objil.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objil.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objil.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                }
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // Position is taken only when all four attributes
                                                    // are present and numeric. Otherwise both points
                                                    // keep their earlier values, and the item is still
                                                    // added with them.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // For example, sx=300, sy=40, ex=500 and ey=60 store
                                                            // (300, 40) and (500, 60), as for free text.
                                                            objil.m_ptStart.X = float.Parse(X1.Value);
                                                            objil.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objil.m_ptEnd.X = float.Parse(X2.Value);
                                                            objil.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                    }
                                                }
                                                break;
                                        }

                                    }

                                    // Always reached for a linked item, regardless of which
                                    // children were present or valid.
                                    lstFigure.Add(objil);
                                }
                                // After this break the loop moves on to the next ZukeiItem, with
                                // the linked item already in lstFigure.
                                break;

                            //*******************
                            //表
                            //********************
                            case "表":
                                {
                                    // A table is read from its single TableType child. That
                                    // element carries the TableType attribute, the per-mode
                                    // TableMode settings and the table-wide tags.
                                    clsTable objHyou = new clsTable();
                                    // bHyFlag is shared by every stage of the table block. The
                                    // TableMode loop, the TableType attribute check, both
                                    // child-count checks and the table-wide tags all clear the
                                    // same flag.
                                    bool bHyFlag = true;
                                    // The type name must be copied before xa1 is reused below for
                                    // the TableType attribute. After that reassignment, xa1 no
                                    // longer refers to the item's Type.
                                    objHyou.m_ZukeiType = xa1.Value;

                                    // Only the first TableType child is used. Any further
                                    // TableType elements are ignored.
                                    XmlNodeList childNodes4 = nod2.SelectNodes("TableType");

                                    XmlNode TableTypenod2 = null;

                                    if (childNodes4 != null)
                                    {
                                        TableTypenod2 = childNodes4[0];
                                    }
                                    else
                                    {
                                        bHyFlag = false;
                                    }

                                    //TableType
                                    xa1 = TableTypenod2.Attributes["TableType"];

                                    // TableType is an attribute on the TableType element and is
                                    // separate from the item's own Type attribute. Without it the
                                    // table is rejected.
                                    if (xa1 != null)
                                    {
                                        // The stored name drives both sets of count checks, which
                                        // compare exact Japanese strings. A name outside the six
                                        // listed types is kept, but neither count check applies to
                                        // it.
                                        objHyou.m_TableType = xa1.Value;
                                    }
                                    else
                                    {
                                        bHyFlag = false;
                                    }

                                    //タグ内のTableMode
                                    XmlNodeList Tnodes = TableTypenod2.SelectNodes("TableMode");

                                    // The required number of TableMode blocks depends on the table
                                    // type. 面積表, 特記事項 and 発注明細 need 1, 工事内訳 and 提案資料 need 3, and
                                    // 内訳明細 needs 6. Any other type name skips this check.
                                    if (objHyou.m_TableType == "面積表")
                                    {
                                        // SelectNodes with a bare element name returns only the
                                        // direct children called TableMode. A TableMode nested
                                        // deeper is neither counted nor read.
                                        if (Tnodes.Count != 1)
                                            bHyFlag = false;
                                    }
                                    else if (objHyou.m_TableType == "特記事項")
                                    {
                                        if (Tnodes.Count != 1)
                                            bHyFlag = false;
                                    }
                                    else if (objHyou.m_TableType == "工事内訳")
                                    {
                                        if (Tnodes.Count != 3)
                                            bHyFlag = false;
                                    }
                                    else if (objHyou.m_TableType == "内訳明細")
                                    {
                                        if (Tnodes.Count != 6)
                                            bHyFlag = false;
                                    }
                                    else if (objHyou.m_TableType == "提案資料")
                                    {
                                        if (Tnodes.Count != 3)
                                            bHyFlag = false;
                                    }
                                    else if (objHyou.m_TableType == "発注明細")
                                    {
                                        if (Tnodes.Count != 1)
                                            bHyFlag = false;
                                    }


                                    // TableMode blocks are numbered by position, 0, 1, 2 and so
                                    // on, and that index is the key in m_TableDic.
                                    for (int m = 0; m < Tnodes.Count; m++)
                                    {
                                        // Tnodes keeps document order, so the first TableMode
                                        // becomes key 0, and the sixth TableMode of a 内訳明細 table
                                        // becomes key 5.
                                        XmlNode TableTypeRoot = Tnodes[m];

                                        // A fresh clsTableSet is created for each mode, so
                                        // settings from one TableMode never carry into the next.
                                        // Anything a mode leaves out keeps the clsTableSet
                                        // default.
                                        clsTableSet objSet = new clsTableSet();

                                        // Each TableMode must have exactly 13 children, counting
                                        // comment nodes.
                                        if (TableTypeRoot.ChildNodes.Count != 13)
                                            bHyFlag = false;

                                        // Thirteen children are required, while the switch below
                                        // names twelve elements. The thirteenth child can be any
                                        // node, and a comment or an unknown element satisfies the
                                        // count without being read.
                                        for (int l = 0; l < TableTypeRoot.ChildNodes.Count; l++)
                                        {
                                            //タグ
                                            XmlNode nod3 = TableTypeRoot.ChildNodes[l];

                                            // Children are read in document order. ColumnWidth
                                            // relies on Column having been read before it.
                                            switch (nod3.Name)
                                            {
                                                //線色
                                                case "Color":
                                                    {
                                                        //RGB値
                                                        XmlAttribute xr = nod3.Attributes["R"];
                                                        XmlAttribute xg = nod3.Attributes["G"];
                                                        XmlAttribute xb = nod3.Attributes["B"];

                                                        // Like every colour in a TableMode, Color needs R, G
                                                        // and B attributes that parse as integers. A failure
                                                        // clears the shared flag, so it drops the whole
                                                        // table, not just this mode.
                                                        if (xr != null && xg != null && xb != null)
                                                        {
                                                            int r = 0;
                                                            int g = 0;
                                                            int b = 0;

                                                            if (int.TryParse(xr.Value, out r) &&
                                                                int.TryParse(xg.Value, out g) &&
                                                                int.TryParse(xb.Value, out b))
                                                            {
                                                                int R = int.Parse(xr.Value);
                                                                int G = int.Parse(xg.Value);
                                                                int B = int.Parse(xb.Value);

                                                                objSet.m_PenColor = Color.FromArgb(R, G, B);
                                                            }
                                                            else
                                                            {
                                                                // A non-numeric pen channel in any mode drops the
                                                                // table.
                                                                bHyFlag = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Reached when a mode's Color lacks one of its
                                                            // channels.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //列数
                                                case "Column":
                                                    {
                                                        int res = 0;
                                                        // Column must be an integer. "3" later gives three
                                                        // width slots in ColumnWidth, while "3.0" fails here
                                                        // and rejects the table.
                                                        if (int.TryParse(nod3.InnerText, out res))
                                                        {
                                                            // Zero is accepted here, but a column count of zero
                                                            // later rejects the table at ColumnWidth.
                                                            objSet.m_ColumnCount = int.Parse(nod3.InnerText);
                                                        }
                                                        else
                                                        {
                                                            // A non-integer column count drops the table and
                                                            // also leaves m_ColumnCount at its default for the
                                                            // ColumnWidth step.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //行数
                                                case "Row":
                                                    {
                                                        int res = 0;
                                                        // Row accepts any integer. Nothing here ties it to
                                                        // another value, and zero or negative counts are
                                                        // stored as read.
                                                        if (int.TryParse(nod3.InnerText, out res))
                                                        {
                                                            objSet.m_RowCount = int.Parse(nod3.InnerText);
                                                        }
                                                        else
                                                        {
                                                            // A non-integer row count drops the table.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //甲幅
                                                case "HeimenWidth":
                                                    {
                                                        float res = 0;
                                                        // HeimenWidth accepts any float, including zero and
                                                        // negatives, and is stored separately for each mode.
                                                        if (float.TryParse(nod3.InnerText, out res))
                                                        {
                                                            objSet.m_HeimenWidth = float.Parse(nod3.InnerText);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric HeimenWidth drops the table.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //タイトル行高
                                                case "TitleRowHeight":
                                                    {
                                                        float res = 0;
                                                        // The element is named TitleRowHeight and the field
                                                        // m_TitleRowheight. The link between them exists
                                                        // only in this case label, so renaming either side
                                                        // needs a matching change here.
                                                        if (float.TryParse(nod3.InnerText, out res))
                                                        {
                                                            objSet.m_TitleRowheight = float.Parse(nod3.InnerText);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric title row height drops the table.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //行高
                                                case "RowHeight":
                                                    {
                                                        float res = 0;
                                                        // RowHeight is parsed like TitleRowHeight into its
                                                        // own field, with no check against the title height.
                                                        if (float.TryParse(nod3.InnerText, out res))
                                                        {
                                                            objSet.m_Rowheight = float.Parse(nod3.InnerText);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric row height drops the table.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //タイトル背景色
                                                case "TitleBackColor":
                                                    {
                                                        //R
                                                        XmlAttribute xr = nod3.Attributes["R"];
                                                        XmlAttribute xg = nod3.Attributes["G"];
                                                        XmlAttribute xb = nod3.Attributes["B"];

                                                        // The three background colours and the font colour
                                                        // below repeat the Color parsing, each into its own
                                                        // field. One bad channel in any of them drops the
                                                        // table.
                                                        if (xr != null && xg != null && xb != null)
                                                        {
                                                            int r = 0;
                                                            int g = 0;
                                                            int b = 0;

                                                            if (int.TryParse(xr.Value, out r) &&
                                                                int.TryParse(xg.Value, out g) &&
                                                                int.TryParse(xb.Value, out b))
                                                            {
                                                                int R = int.Parse(xr.Value);
                                                                int G = int.Parse(xg.Value);
                                                                int B = int.Parse(xb.Value);

                                                                objSet.m_TitleBackColor = Color.FromArgb(R, G, B);
                                                            }
                                                            else
                                                            {
                                                                // A non-numeric channel in TitleBackColor drops the
                                                                // table.
                                                                bHyFlag = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Reached when TitleBackColor lacks a channel.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //名称背景色
                                                case "MeisyoBackColor":
                                                    {
                                                        //R
                                                        XmlAttribute xr = nod3.Attributes["R"];
                                                        XmlAttribute xg = nod3.Attributes["G"];
                                                        XmlAttribute xb = nod3.Attributes["B"];

                                                        // MeisyoBackColor needs all three channels, the same
                                                        // as the other colours in a mode.
                                                        if (xr != null && xg != null && xb != null)
                                                        {
                                                            int r = 0;
                                                            int g = 0;
                                                            int b = 0;

                                                            if (int.TryParse(xr.Value, out r) &&
                                                                int.TryParse(xg.Value, out g) &&
                                                                int.TryParse(xb.Value, out b))
                                                            {
                                                                int R = int.Parse(xr.Value);
                                                                int G = int.Parse(xg.Value);
                                                                int B = int.Parse(xb.Value);

                                                                objSet.m_MeisyoBackColor = Color.FromArgb(R, G, B);
                                                            }
                                                            else
                                                            {
                                                                bHyFlag = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //その他背景色
                                                case "OtherBackColor":
                                                    {
                                                        //R
                                                        XmlAttribute xr = nod3.Attributes["R"];
                                                        XmlAttribute xg = nod3.Attributes["G"];
                                                        XmlAttribute xb = nod3.Attributes["B"];

                                                        // OtherBackColor follows the same rule, with every
                                                        // channel required and numeric.
                                                        if (xr != null && xg != null && xb != null)
                                                        {
                                                            int r = 0;
                                                            int g = 0;
                                                            int b = 0;

                                                            if (int.TryParse(xr.Value, out r) &&
                                                                int.TryParse(xg.Value, out g) &&
                                                                int.TryParse(xb.Value, out b))
                                                            {
                                                                int R = int.Parse(xr.Value);
                                                                int G = int.Parse(xg.Value);
                                                                int B = int.Parse(xb.Value);

                                                                objSet.m_OtherBackColor = Color.FromArgb(R, G, B);
                                                            }
                                                            else
                                                            {
                                                                bHyFlag = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //文字色
                                                case "FontColor":
                                                    {
                                                        //R
                                                        XmlAttribute xr = nod3.Attributes["R"];
                                                        XmlAttribute xg = nod3.Attributes["G"];
                                                        XmlAttribute xb = nod3.Attributes["B"];

                                                        // FontColor is validated the same way, and an
                                                        // out-of-range channel throws from FromArgb just as
                                                        // it does for shapes.
                                                        if (xr != null && xg != null && xb != null)
                                                        {
                                                            int r = 0;
                                                            int g = 0;
                                                            int b = 0;

                                                            if (int.TryParse(xr.Value, out r) &&
                                                                int.TryParse(xg.Value, out g) &&
                                                                int.TryParse(xb.Value, out b))
                                                            {
                                                                int R = int.Parse(xr.Value);
                                                                int G = int.Parse(xg.Value);
                                                                int B = int.Parse(xb.Value);

                                                                objSet.m_FontColor = Color.FromArgb(R, G, B);
                                                            }
                                                            else
                                                            {
                                                                bHyFlag = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    break;

                                                //フォント
                                                case "FontKind":
                                                    {
                                                        // The font name is copied without checks, so an
                                                        // empty FontKind stores an empty string for this
                                                        // mode.
                                                        objSet.m_FontKind = nod3.InnerText;
                                                    }

                                                    break;

                                                //列幅設置
                                                case "ColumnWidth":
                                                    {
                                                        // SelectNodes returns only the direct Col children
                                                        // of ColumnWidth, in document order.
                                                        XmlNodeList Widthnodes = nod3.SelectNodes("Col");

                                                        // The width array is sized from m_ColumnCount as it
                                                        // stands at this point. If ColumnWidth comes before
                                                        // Column, the count is still 0 and the table is
                                                        // rejected.
                                                        objSet.m_ColumnWidth = new float[objSet.m_ColumnCount];

                                                        // A negative Column value never reaches this test.
                                                        // Creating the array just above with a negative size
                                                        // throws OverflowException, which the XmlException
                                                        // handler at the end does not catch.
                                                        if (objSet.m_ColumnCount == 0)
                                                            bHyFlag = false;
                                                        else
                                                        {
                                                            // Each Col fills the next slot in order. Fewer Col
                                                            // entries than columns leave the remaining widths at
                                                            // 0. More Col entries than columns throw an
                                                            // IndexOutOfRangeException, which is not caught
                                                            // here.
                                                            for (int n = 0; n < Widthnodes.Count; n++)
                                                            {
                                                                // For example, with Column 3 and Col values 50, 80
                                                                // and 120, m_ColumnWidth becomes {50, 80, 120}. With
                                                                // only 50 and 80, it becomes {50, 80, 0}.
                                                                float res = 0;

                                                                if (float.TryParse(Widthnodes[n].InnerText, out res))
                                                                {
                                                                    objSet.m_ColumnWidth[n] = float.Parse(Widthnodes[n].InnerText);
                                                                }
                                                                else
                                                                {
                                                                    // A non-numeric Col such as "auto" leaves its slot
                                                                    // at 0 and drops the table. Later Col entries are
                                                                    // still parsed.
                                                                    bHyFlag = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }

                                        // After the flag goes false, this mode and every later
                                        // mode are left out of m_TableDic, while the earlier modes
                                        // remain.
                                        if (bHyFlag)
                                        {
                                            // Dictionary.Add with the loop index cannot collide,
                                            // because each index occurs once.
                                            objHyou.m_TableDic.Add(m, objSet);
                                        }
                                    }

                                    //面積表の場合
                                    if (objHyou.m_TableType == "面積表")
                                    {
                                        //タグの数
                                        if (TableTypenod2.ChildNodes.Count != 13)
                                            bHyFlag = false;
                                    }
                                    //特記事項の場合
                                    else if (objHyou.m_TableType == "特記事項")
                                    {
                                        //タグの数
                                        if (TableTypenod2.ChildNodes.Count != 13)
                                            bHyFlag = false;
                                    }
                                    //工事内訳の場合
                                    else if (objHyou.m_TableType == "工事内訳")
                                    {
                                        //タグの数
                                        if (TableTypenod2.ChildNodes.Count != 15)
                                            bHyFlag = false;
                                    }
                                    //内訳明細の場合
                                    else if (objHyou.m_TableType == "内訳明細")
                                    {
                                        //タグの数
                                        if (TableTypenod2.ChildNodes.Count != 18)
                                            bHyFlag = false;
                                    }
                                    //提案資料の場合
                                    else if (objHyou.m_TableType == "提案資料")
                                    {
                                        //タグの数
                                        if (TableTypenod2.ChildNodes.Count != 15)
                                            bHyFlag = false;
                                    }
                                    //発注内訳明細の場合
                                    else if (objHyou.m_TableType == "発注明細")
                                    {
                                        // Besides its TableMode blocks, the TableType element must
                                        // have a fixed number of children for each type: 13 for
                                        // 面積表, 特記事項 and 発注明細, 15 for 工事内訳 and 提案資料, and 18 for
                                        // 内訳明細. In each case this is the TableMode count plus 12
                                        // other tags.
                                        if (TableTypenod2.ChildNodes.Count != 13)
                                            bHyFlag = false;
                                    }


                                    //タグ毎の解析をします
                                    for (int k = 0; k < TableTypenod2.ChildNodes.Count; k++)
                                    {
                                        //タグ
                                        XmlNode nod3 = TableTypenod2.ChildNodes[k];

                                        // These table-wide tags are direct children of the
                                        // TableType element and siblings of the TableMode blocks.
                                        // The TableMode elements themselves match none of these
                                        // labels and are skipped in this loop.
                                        switch (nod3.Name)
                                        {
                                            //ページ内での表示モード
                                            case "CurrentTableMode":
                                                {
                                                    int res = 0;
                                                    // Any integer passes, including negatives. With
                                                    // three TableMode blocks, m_TableDic has keys 0 to
                                                    // 2, so a value of 3 is stored although no mode has
                                                    // that key.
                                                    if (int.TryParse(nod3.InnerText, out res))
                                                    {
                                                        // The mode index is stored without being checked
                                                        // against the number of TableMode blocks actually
                                                        // read.
                                                        objHyou.m_CurrentTableMode = int.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-integer mode index drops the table.
                                                        bHyFlag = false;
                                                    }
                                                }
                                                break;

                                            //合計表示フラグ
                                            case "GoukeiDisp":
                                                {
                                                    // Only the exact strings "True" and "False" are
                                                    // accepted. "true" rejects the table here, although
                                                    // TeianGtategu below accepts it.
                                                    if (nod3.InnerText == "True")
                                                        objHyou.m_GoukeiDisp = true;
                                                    else if (nod3.InnerText == "False")
                                                        objHyou.m_GoukeiDisp = false;
                                                    else
                                                        bHyFlag = false;
                                                }
                                                break;

                                            //工事の合計表示フラグ
                                            case "KoujiGoukei":
                                                {
                                                    // KoujiGoukei follows the same exact "True" or
                                                    // "False" rule as GoukeiDisp, and its value is
                                                    // stored in m_KoujiGoukeiDisp.
                                                    if (nod3.InnerText == "True")
                                                        objHyou.m_KoujiGoukeiDisp = true;
                                                    else if (nod3.InnerText == "False")
                                                        objHyou.m_KoujiGoukeiDisp = false;
                                                    else
                                                        bHyFlag = false;
                                                }
                                                break;

                                            //提案資料の左から右へのタイプ
                                            case "TeianGtategu":
                                                {
                                                    bool bLFlag = false;

                                                    // TeianGtategu goes through bool.TryParse, so unlike
                                                    // the two flags above it accepts any letter case and
                                                    // surrounding spaces.
                                                    if (bool.TryParse(nod3.InnerText, out bLFlag))
                                                    {
                                                        objHyou.m_TeianGtategu = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A TeianGtategu text such as "yes" drops the table.
                                                        bHyFlag = false;
                                                    }
                                                }
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    // An anchor outside the nine names drops the table,
                                                    // even when every TableMode passed its checks.
                                                    if (nod3.InnerText == "lefttop")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objHyou.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bHyFlag = false;
                                                }

                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // The table's Position uses the same four attributes
                                                    // as the shapes, and all of them are required.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // For example, sx=20, sy=30, ex=180 and ey=130 store
                                                            // start (20, 30) and end (180, 130).
                                                            objHyou.m_ptStart.X = float.Parse(X1.Value);
                                                            objHyou.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objHyou.m_ptEnd.X = float.Parse(X2.Value);
                                                            objHyou.m_ptEnd.Y = float.Parse(Y2.Value);
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric coordinate drops the table.
                                                            bHyFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Position lacks one of its four
                                                        // attributes.
                                                        bHyFlag = false;
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    // Any failure, whether in a TableMode or in a table-wide tag,
                                    // drops the whole table, even though some modes may already be
                                    // in m_TableDic.
                                    if (!bHyFlag)
                                        break;

                                    // A table reaches this line only if bHyFlag stayed true
                                    // through every stage. Its m_TableDic then holds one entry for
                                    // each TableMode block read.
                                    lstFigure.Add(objHyou);
                                }
                                break;
                            //*************************************
                            //画像
                            //*************************************
                            case "画像":
                                {
                                    // An image needs exactly 15 children, counting comment nodes.
                                    clsPicture objPicChar = new clsPicture();
                                    // bChaFlag starts true. It is cleared by a child count other
                                    // than 15 or by any failed numeric, flag or mode value.
                                    // FilePath, WorkFolder and SaveFolder are copied as text and
                                    // cannot clear it.
                                    bool bChaFlag = true;
                                    // The stored type is always "画像" for items reaching this case.
                                    objPicChar.m_ZukeiType = xa1.Value;

                                    //タグの数
                                    if (nod2.ChildNodes.Count != 15)
                                        bChaFlag = false;

                                    //タグ毎の解析をします
                                    for (int k = 0; k < nod2.ChildNodes.Count; k++)
                                    {

                                        //タグ
                                        XmlNode nod3 = nod2.ChildNodes[k];

                                        // Twelve element names are handled while 15 children are
                                        // required, so three further children are counted but not
                                        // read.
                                        switch (nod3.Name)
                                        {
                                            //ファイル名
                                            case "FilePath":
                                                {
                                                    // This is a bare file name. It is looked up in the
                                                    // Temp folder under ProductPath when the size is
                                                    // fitted below.
                                                    objPicChar.m_FileName = nod3.InnerText;
                                                }
                                                break;

                                            //ファイル位置
                                            case "FileIndex":
                                                {
                                                    // FileIndex may be any integer and is stored without
                                                    // a range check.
                                                    int res = 0;
                                                    if (int.TryParse(nod3.InnerText, out res))
                                                    {
                                                        objPicChar.m_FileIndex = int.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-integer FileIndex drops the image.
                                                        bChaFlag = false;
                                                    }
                                                }
                                                break;

                                            //作業フォルダ名
                                            case "WorkFolder":
                                                {
                                                    // WorkFolder is copied as text. A SaveFolder element
                                                    // later in the item replaces it.
                                                    objPicChar.m_WorkFolder = nod3.InnerText;
                                                }

                                                break;

                                            //保存フォルダ名
                                            case "SaveFolder":
                                                {
                                                    // SaveFolder text is stored unchanged, with no check
                                                    // that the folder exists.
                                                    objPicChar.m_SaveFolder = nod3.InnerText;

                                                    // SaveFolder also overwrites WorkFolder, so the two
                                                    // end up equal unless a WorkFolder element comes
                                                    // after SaveFolder in the document.
                                                    objPicChar.m_WorkFolder = objPicChar.m_SaveFolder;
                                                }

                                                break;

                                            //画像塗り方
                                            case "ImagePaintmode":
                                                {
                                                    // "regular" maps to IMGPAINTMODE.regular, the only paint
                                                    // mode that triggers the size fitting under
                                                    // Position.
                                                    if (nod3.InnerText == "regular")
                                                        objPicChar.m_ImagePaintmode = IMGPAINTMODE.regular;
                                                    else if (nod3.InnerText == "gridpaint")
                                                        objPicChar.m_ImagePaintmode = IMGPAINTMODE.gridpaint;
                                                    else if (nod3.InnerText == "formpaint")
                                                        objPicChar.m_ImagePaintmode = IMGPAINTMODE.formpaint;
                                                    else
                                                        bChaFlag = false;
                                                }

                                                break;

                                            //画像表示
                                            case "ImageDispmode":
                                                {
                                                    // The display mode must be "normal" or "stretch" in
                                                    // lowercase, so "Stretch" drops the image.
                                                    if (nod3.InnerText == "normal")
                                                        objPicChar.m_ImageDispmode = IMGDISPMODE.normal;
                                                    else if (nod3.InnerText == "stretch")
                                                        objPicChar.m_ImageDispmode = IMGDISPMODE.stretch;
                                                    else
                                                        bChaFlag = false;
                                                }
                                                break;

                                            //画像選択
                                            case "ImageSelectmode":
                                                {
                                                    // The selection mode spellings are exact and mixed
                                                    // in case, "OptionalFileName" and "hyousigazou". Any
                                                    // other form drops the image.
                                                    if (nod3.InnerText == "OptionalFileName")
                                                        objPicChar.m_ImageSelectmode = IMGSELECTMODE.OptionalFileName;
                                                    else if (nod3.InnerText == "hyousigazou")
                                                        objPicChar.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
                                                    else
                                                        bChaFlag = false;
                                                }
                                                break;

                                            case "SetHyousiexist":
                                                {
                                                    bool Cterue = false;

                                                    // SetHyousiexist is read like the other bool flags
                                                    // through bool.TryParse and then bool.Parse, so any
                                                    // letter case is accepted.
                                                    if (bool.TryParse(nod3.InnerText, out Cterue))
                                                    {
                                                        objPicChar.m_SetHyousiexist = bool.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A flag text such as "1" drops the image.
                                                        bChaFlag = false;
                                                    }
                                                }
                                                break;

                                            //画像幅
                                            case "ImageWidth":
                                                {
                                                    // A width of zero or a negative width is accepted
                                                    // here and stored unchanged.
                                                    float res = 0;
                                                    if (float.TryParse(nod3.InnerText, out res))
                                                    {
                                                        // ImageWidth and ImageHeight from the layout hold
                                                        // only when the size fitting under Position does not
                                                        // run.
                                                        objPicChar.m_ImageWidth = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-numeric width drops the image.
                                                        bChaFlag = false;
                                                    }
                                                }
                                                break;

                                            //画像高さ
                                            case "ImageHeight":
                                                {
                                                    // An ImageWidth or ImageHeight that comes after
                                                    // Position in the item overwrites the fitted size,
                                                    // because the children are applied in document
                                                    // order.
                                                    float res = 0;
                                                    if (float.TryParse(nod3.InnerText, out res))
                                                    {
                                                        objPicChar.m_ImageHeight = float.Parse(nod3.InnerText);
                                                    }
                                                    else
                                                    {
                                                        // A non-numeric height drops the image.
                                                        bChaFlag = false;
                                                    }
                                                }
                                                break;

                                            //配置起点
                                            case "Haitikijun":
                                                {
                                                    if (nod3.InnerText == "lefttop")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.lefttop;
                                                    else if (nod3.InnerText == "leftcenter")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.leftcenter;
                                                    else if (nod3.InnerText == "leftbottom")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.leftbottom;
                                                    else if (nod3.InnerText == "centertop")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.centertop;
                                                    else if (nod3.InnerText == "center")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.center;
                                                    else if (nod3.InnerText == "centerbottom")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.centerbottom;
                                                    else if (nod3.InnerText == "righttop")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.righttop;
                                                    else if (nod3.InnerText == "rightcenter")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.rightcenter;
                                                    else if (nod3.InnerText == "rightbottom")
                                                        objPicChar.m_Haitikijun = HAITIKIJUN.rightbottom;
                                                    else
                                                        bChaFlag = false;
                                                }
                                                break;

                                            //位置
                                            case "Position":
                                                {
                                                    XmlAttribute X1 = nod3.Attributes["sx"];
                                                    XmlAttribute Y1 = nod3.Attributes["sy"];
                                                    XmlAttribute X2 = nod3.Attributes["ex"];
                                                    // The fitting test builds its path from ProductPath,
                                                    // "\Temp\" and the FilePath text. WorkFolder and
                                                    // SaveFolder play no part in it.
                                                    XmlAttribute Y2 = nod3.Attributes["ey"];
                                                    // The size fitting below depends on FilePath and
                                                    // ImagePaintmode having been read first, so they
                                                    // must come before Position in the item.
                                                    if (X1 != null && Y1 != null && X2 != null && Y2 != null)
                                                    {
                                                        float x1 = 0;
                                                        float y1 = 0;
                                                        float x2 = 0;
                                                        float y2 = 0;

                                                        if (float.TryParse(X1.Value, out x1) &&
                                                            float.TryParse(Y1.Value, out y1) &&
                                                            float.TryParse(X2.Value, out x2) &&
                                                            float.TryParse(Y2.Value, out y2))
                                                        {
                                                            // All four coordinates are stored before any
                                                            // fitting, so the box used for scaling is the one
                                                            // just read from this Position.
                                                            objPicChar.m_ptStart.X = float.Parse(X1.Value);
                                                            objPicChar.m_ptStart.Y = float.Parse(Y1.Value);
                                                            objPicChar.m_ptEnd.X = float.Parse(X2.Value);
                                                            // When the file exists in Temp and the paint mode is
                                                            // regular, the image's pixel size replaces the
                                                            // layout's width and height. The size is then scaled
                                                            // to fit the Position box while keeping the aspect
                                                            // ratio.
                                                            objPicChar.m_ptEnd.Y = float.Parse(Y2.Value);

                                                            //Tempフォルダにファイルがあり塗り方が通常の場合
                                                            if (File.Exists(ProductPath + "\\Temp\\" + objPicChar.m_FileName) &&
                                                                 objPicChar.m_ImagePaintmode == IMGPAINTMODE.regular)
                                                            {
                                                                //画像のサイズを取得する

                                                                //clsLead16Netクラスインスタンス化
                                                                clsLead16Net L16D = new clsLead16Net();

                                                                //画像表示
                                                                L16D.LoadImage(ProductPath + "\\Temp\\" + objPicChar.m_FileName);

                                                                //画像のサイズを取得
                                                                L16D.GetImageSize(ref objPicChar.m_ImageWidth, ref objPicChar.m_ImageHeight);

                                                                //スケール値の取得

                                                                //X値
                                                                double Xvalue = (Math.Abs(objPicChar.m_ptEnd.X - objPicChar.m_ptStart.X) / (double)objPicChar.m_ImageWidth);

                                                                //Y値
                                                                double Yvalue = (Math.Abs(objPicChar.m_ptEnd.Y - objPicChar.m_ptStart.Y) / (double)objPicChar.m_ImageHeight);


                                                                //スケール値が必要領域のより小さいか確認
                                                                if (Xvalue < Yvalue)
                                                                {
                                                                    //スケール値を求める
                                                                    objPicChar.m_ImageWidth = (float)(objPicChar.m_ImageWidth * Xvalue);
                                                                    // The smaller of the two ratios is used so that the
                                                                    // whole image fits the box. For example, with a 200
                                                                    // × 100 box and a 400 × 100 image, Xvalue is 0.5 and
                                                                    // Yvalue is 1, so the size becomes 200 × 50.
                                                                    objPicChar.m_ImageHeight = (float)(objPicChar.m_ImageHeight * Xvalue);
                                                                }
                                                                else
                                                                {
                                                                    //スケール値を求める
                                                                    objPicChar.m_ImageWidth = (float)(objPicChar.m_ImageWidth * Yvalue);
                                                                    // Here the height is the limiting side. For example,
                                                                    // with a 200 × 100 box and a 100 × 200 image, Yvalue
                                                                    // is 0.5 and the size becomes 50 × 100.
                                                                    objPicChar.m_ImageHeight = (float)(objPicChar.m_ImageHeight * Yvalue);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A non-numeric coordinate drops the image, and the
                                                            // size fitting is skipped.
                                                            bChaFlag = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached when Position lacks one of its attributes.
                                                        // The fitting does not run, and the image is
                                                        // dropped.
                                                        bChaFlag = false;
                                                    }
                                                }

                                                break;
                                        }
                                    }

                                    // An image with any rejected child is not added, even after
                                    // its size has been fitted.
                                    if (!bChaFlag)
                                        break;

                                    // This is the only place where an image enters lstFigure. An
                                    // image whose file is absent from Temp is still added with the
                                    // layout's own width and height.
                                    lstFigure.Add(objPicChar);
                                }
                                // After this break the item loop continues with the next
                                // ZukeiItem.
                                break;
                        }    // switch
                    }
                }
                catch (XmlException e)
                {
                    // Only XML parse errors raised inside this block reach this handler. The
                    // figures added before the error stay in lstFigure.
                    MessageBox.Show(e.Message);
                }
            }
        }
    }
}
