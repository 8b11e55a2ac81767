/*
 * Holds the complete state of one drawn item in public fields: pen and fill styling, text font and
 * layout, points, table geometry and cell sets, image sizes and page-number settings. It also
 * declares virtual drawing, init and writing hooks whose base bodies are empty. A figure can be
 * cloned through the copy constructor, which transfers almost all state and rebuilds the table
 * dictionary, while Copy transfers only the pen, fill, point, shape-type and font basics. Report
 * output follows a fixed order: Write_XMLDocument creates a document with a Report root and
 * returns both through ref parameters, then Write_XMLPageSize adds paper, margin, grid and
 * page-output elements to that root and saves the file. Read_XML reads a fixed file and shows one
 * element's text in a message box.
 */
namespace CallaRen
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml;
    using BribeRio;

    /// <summary>
    /// All figure state lives in public fields with no property wrappers or checks, so any caller
    /// can change it directly. The copy constructor and Copy are the only members here that read
    /// these fields in bulk.
    /// </summary>
    public class clsFigure
    {
        public Color m_PenColor;
        public float m_PenWidth;
        public DashStyle m_PenDashStyle;
        /// <summary>
        /// The cap styles and their widths are carried over by the copy constructor but not by
        /// Copy.
        /// </summary>
        public PENSTARTCAP m_PenStartcap;
        public PENENDCAP m_PenEndcap;
        public float m_PenStartcapWidth;
        public float m_PenEndcapWidth;
        public Color m_FillColor;
        public bool m_FillFlag;
        public bool m_LucidFlag;
        public bool m_MentoriFlag;
        public PointF m_ptStart;
        public PointF m_ptEnd;
        public PointF m_ptStartWork;
        public PointF m_ptEndWork;
        public string m_ZukeiType;
        public bool m_Selectedflag;
        public string m_SelectChar;
        public string m_DispValue;
        public RENDODISPMODE m_DispMode;
        public string m_FontKind;
        /// <summary>
        /// A figure built with the parameterless constructor starts with a font size of 10. The
        /// copy constructor overwrites it with the source's value, so a copy keeps 10 only if the
        /// source had it.
        /// </summary>
        public float m_FontSize = 10f;
        public float m_FontSpace;
        public FONTSTYLEMODE m_FontStyle;
        public FONTDIRECTIONMODE m_Fontdirection;
        public float m_Fontangle;
        public bool m_UnderLineflag;
        public PointF m_ptLtop;
        public PointF m_ptLcenter;
        public PointF m_ptLbottom;
        public PointF m_ptCtop;
        public PointF m_ptCbottom;
        public PointF m_ptRtop;
        public PointF m_ptRcenter;
        public PointF m_ptRbottom;
        public PointF m_ptCenter;
        public float m_TitleRowheight;
        public float m_Rowheight;
        public int m_RowCount;
        public int m_ColumnCount;
        public float m_HeimenWidth;
        public Color m_TitleBackColor;
        public Color m_MeisyoBackColor;
        public Color m_OtherBackColor;
        /// <summary>
        /// This is an array reference that the copy constructor assigns directly. A figure and its
        /// copy therefore share one array, and writing an element through either one changes both.
        /// </summary>
        public float[] m_ColumnWidth;
        public string m_TableType;
        public int m_CurrentTableMode;
        public bool m_GoukeiDisp;
        public bool m_KoujiGoukeiDisp;
        public string m_FileName;
        public int m_FileIndex;
        public string m_WorkFolder;
        public string m_SaveFolder;
        public PointF m_SetptStart;
        public PointF m_SetptEnd;
        public float m_ImageWidth;
        public float m_ImageHeight;
        public float m_ImgFlameWidth;
        public float m_ImgFlameHeight;
        public float m_DImageWidth;
        public float m_DImageHeight;
        public float m_DFlameWidth;
        public float m_DFlameHeight;
        public IMGPAINTMODE m_ImagePaintmode;
        public IMGDISPMODE m_ImageDispmode;
        public IMGSELECTMODE m_ImageSelectmode;
        public bool m_SetHyousiexist;
        public bool m_TeianImgData;
        public int m_ImgCount;
        public bool m_TeianGtategu;
        public HAITIKIJUN m_Haitikijun;
        public bool m_blnLineVisible;
        public bool m_blnPageChange;
        public PAGENUM m_SetPageNumDisp;
        public string m_strPageNum;
        public string m_strAllPageNum;
        public int m_NinniCount;
        /// <summary>
        /// xmlDocument, declaration and elem are set by Write_XMLDocument, and Size_elem,
        /// Space_elem, Grid_elem and Page_elem by Write_XMLPageSize. Each holds the last object
        /// built, and none of these XML fields is copied by the copy constructor.
        /// </summary>
        public XmlDocument xmlDocument;
        public XmlDeclaration declaration;
        public XmlElement elem;
        public XmlElement Type_elem;
        public XmlElement Size_elem;
        public XmlElement Space_elem;
        public XmlElement Grid_elem;
        public XmlElement Page_elem;
        public XmlElement Width_elem;
        public XmlNode Width_node;
        public XmlElement Color_elem;
        public XmlNode Color_node;
        public XmlElement FillColor_elem;
        public XmlNode FillColor_node;
        public XmlElement FontVector_elem;
        public XmlNode FontVector_node;
        public XmlElement FillFlag_elem;
        public XmlNode FillFlag_node;
        public XmlElement drawlucidFlag_elem;
        public XmlNode drawlucidFlag_node;
        public XmlElement LucidFlag_elem;
        public XmlNode LucidFlag_node;
        public XmlElement DashStyle_elem;
        public XmlNode DashStyle_node;
        public XmlElement Position_elem;
        public XmlNode Position_node;
        public XmlElement SelectChar_elem;
        public XmlNode SelectChar_node;
        public XmlElement CharStyle_elem;
        public XmlNode CharStyle_node;
        public XmlElement CharKind_elem;
        public XmlNode CharKind_node;
        public XmlElement CharSize_elem;
        public XmlNode CharSize_node;
        public XmlElement CharSpace_elem;
        public XmlNode CharSpace_node;
        public XmlElement Chardirection_elem;
        public XmlNode Chardirection_node;
        public XmlElement Charangle_elem;
        public XmlNode Charangle_node;
        public XmlElement CharPosition_elem;
        public XmlNode CharPosition_node;
        public XmlElement RendoDispMode_elem;
        public XmlNode RendoDispMode_node;
        public XmlElement Flameflag_elem;
        public XmlNode Flameflag_node;
        public XmlElement stringSize_elem;
        public XmlNode stringSize_node;
        public XmlElement TableType_elem;
        public XmlNode TableType_node;
        public XmlElement TableMode_elem;
        public XmlNode TableMode_node;
        public XmlElement LineVisible_elem;
        public XmlNode LineVisible_node;
        public XmlElement SetPageNumDisp_elem;
        public XmlNode SetPageNumDisp_node;
        public XmlElement StrPageNum_elem;
        public XmlNode StrPageNum_node;
        public XmlElement StrAllPageNum_elem;
        public XmlNode StrAllPageNum_node;
        public XmlElement NinniCount_elem;
        public XmlNode NinniCount_node;
        public XmlElement GoukeiDisp_elem;
        public XmlNode GoukeiDisp_node;
        public XmlElement KoujiGoukeiDisp_elem;
        public XmlNode KOujiGoukeiDisp_node;
        public XmlElement ColumnCount_elem;
        public XmlNode ColumnCount_node;
        public XmlElement RowCount_elem;
        public XmlNode RowCount_node;
        public XmlElement HeimenWidth_elem;
        public XmlNode HeimenWidth_node;
        public XmlElement TitleRowHeight_elem;
        public XmlNode TitleRowHeight_node;
        public XmlElement RowHeight_elem;
        public XmlNode RowHeight_node;
        public XmlElement TitleBackColor_elem;
        public XmlNode TitleBackColor_node;
        public XmlElement MeisyoBackColor_elem;
        public XmlNode MeisyoBackColor_node;
        public XmlElement OtherBackColor_elem;
        public XmlNode OtherBackColor_node;
        public XmlElement FntColor_elem;
        public XmlNode FntColor_node;
        public XmlElement ColumnWidth_elem;
        public XmlNode ColumnWidth_node;
        public XmlElement Col_elem;
        public XmlNode Col_node;
        public XmlElement CellData_elem;
        public XmlNode CellData_node;
        public XmlElement CellValue_elem;
        public XmlNode CellValue_node;
        public XmlElement CellRow_elem;
        public XmlElement CellItem_elem;
        public XmlNode CellItem_node;
        public XmlNode CellRow_node;
        public XmlElement CellCol_elem;
        public XmlNode CellCol_node;
        public XmlElement FuzokuImage_elem;
        public XmlNode FuzokuImage_node;
        public XmlElement NinniNumber_elem;
        public XmlNode NinniNumber_node;
        public XmlElement Ninniszw_elem;
        public XmlNode Ninniszw_node;
        public XmlElement Ninniszh_elem;
        public XmlNode Ninniszh_node;
        public XmlElement NinniposX_elem;
        public XmlNode NinniposX_node;
        public XmlElement NinniposY_elem;
        public XmlNode NinniposY_node;
        public XmlElement Ninniforecolor_elem;
        public XmlNode Ninniforecolor_node;
        public XmlElement Ninnibackcolor_elem;
        public XmlNode Ninnibackcolor_node;
        public XmlElement FilePath_elem;
        public XmlNode FilePath_node;
        public XmlElement ThumbnailName_elem;
        public XmlNode ThumbnailName_node;
        public XmlElement FolderPath_elem;
        public XmlNode FolderPath_node;
        public XmlElement FileIndex_elem;
        public XmlNode FileIndex_node;
        public XmlElement WorkFolder_elem;
        public XmlNode WorkFolder_node;
        public XmlElement SaveFolder_elem;
        public XmlNode SaveFolder_node;
        public XmlElement ImagePaintmode_elem;
        public XmlNode ImagePaintmode_node;
        public XmlElement ImageDispmode_elem;
        public XmlNode ImageDispmode_node;
        public XmlElement ImageSelect_elem;
        public XmlNode ImageSelect_node;
        public XmlElement SetHyousiexist_elem;
        public XmlNode SetHyousiexist_node;
        public XmlElement TeianImgData_elem;
        public XmlNode TeianImgData_node;
        public XmlElement ImageWidth_elem;
        public XmlNode ImageWidth_node;
        public XmlElement ImageHeight_elem;
        public XmlNode ImageHeight_node;
        public XmlElement DImageWidth_elem;
        public XmlNode DImageWidth_node;
        public XmlElement DImageHeight_elem;
        public XmlNode DImageHeight_node;
        public XmlElement DFlameWidth_elem;
        public XmlNode DFlameWidth_node;
        public XmlElement DFlameHeight_elem;
        public XmlNode DFlameHeight_node;
        public XmlElement SetPosition_elem;
        public XmlNode SetPosition_node;
        public XmlElement TeianGtategu_elem;
        public XmlNode TeianGtategu_node;
        public XmlElement Haitikijun_elem;
        public XmlNode Haitikijun_node;
        /// <summary>
        /// The two arrays are created fresh for every instance by their initializers, copies
        /// included, since the copy constructor does not assign them. A change to one figure's
        /// array therefore never reaches its copies.
        /// </summary>
        public int[] intKoujiTableVFntCnt = new int[] { 9, 12, 10 };
        public int[] intUtiwakeTableVFntCnt = new int[] { 30, 9, 6 };
        public string m_ThumbnailName = "";
        /// <summary>
        /// Each instance gets its own dictionary. The copy constructor fills it with new
        /// clsTableSet objects instead of sharing the source's entries, unlike m_ColumnWidth.
        /// </summary>
        public Dictionary<int, clsTableSet> m_TableDic = new Dictionary<int, clsTableSet>();

        /// <summary>
        /// Leaves every field at its type default except those with initializers: m_FontSize 10,
        /// the two count arrays, m_ThumbnailName and an empty m_TableDic. Enum fields hold zero,
        /// which for m_SetPageNumDisp is PAGENUM.nothing.
        /// </summary>
        public clsFigure()
        {
        }

        /// <summary>
        /// Copies the source field by field. Colors, points, floats and enums become independent
        /// values, strings are shared but immutable, m_ColumnWidth is shared by reference and
        /// m_TableDic is rebuilt. A null d throws NullReferenceException at the first field read.
        /// </summary>
        public clsFigure(clsFigure d)
        {
            this.m_PenColor = d.m_PenColor;
            this.m_PenWidth = d.m_PenWidth;
            this.m_PenDashStyle = d.m_PenDashStyle;
            this.m_PenStartcap = d.m_PenStartcap;
            this.m_PenEndcap = d.m_PenEndcap;
            this.m_PenStartcapWidth = d.m_PenStartcapWidth;
            this.m_PenEndcapWidth = d.m_PenEndcapWidth;
            this.m_FillColor = d.m_FillColor;
            this.m_FillFlag = d.m_FillFlag;
            this.m_LucidFlag = d.m_LucidFlag;
            this.m_MentoriFlag = d.m_MentoriFlag;
            this.m_ptStart = d.m_ptStart;
            this.m_ptEnd = d.m_ptEnd;
            this.m_ptStartWork = d.m_ptStartWork;
            this.m_ptEndWork = d.m_ptEndWork;
            this.m_ZukeiType = d.m_ZukeiType;
            this.m_Selectedflag = d.m_Selectedflag;
            this.m_SelectChar = d.m_SelectChar;
            this.m_DispValue = d.m_DispValue;
            this.m_DispMode = d.m_DispMode;
            this.m_FontKind = d.m_FontKind;
            this.m_FontSize = d.m_FontSize;
            this.m_FontSpace = d.m_FontSpace;
            this.m_FontStyle = d.m_FontStyle;
            this.m_Fontdirection = d.m_Fontdirection;
            this.m_Fontangle = d.m_Fontangle;
            this.m_UnderLineflag = d.m_UnderLineflag;
            this.m_ptLtop = d.m_ptLtop;
            this.m_ptLcenter = d.m_ptLcenter;
            this.m_ptLbottom = d.m_ptLbottom;
            this.m_ptCtop = d.m_ptCtop;
            this.m_ptCbottom = d.m_ptCbottom;
            this.m_ptRtop = d.m_ptRtop;
            this.m_ptRcenter = d.m_ptRcenter;
            this.m_ptRbottom = d.m_ptRbottom;
            this.m_ptCenter = d.m_ptCenter;
            this.m_TitleRowheight = d.m_TitleRowheight;
            this.m_Rowheight = d.m_Rowheight;
            this.m_RowCount = d.m_RowCount;
            this.m_ColumnCount = d.m_ColumnCount;
            this.m_HeimenWidth = d.m_HeimenWidth;
            this.m_TitleBackColor = d.m_TitleBackColor;
            this.m_MeisyoBackColor = d.m_MeisyoBackColor;
            this.m_OtherBackColor = d.m_OtherBackColor;
            this.m_ColumnWidth = d.m_ColumnWidth;
            this.m_TableType = d.m_TableType;
            this.m_CurrentTableMode = d.m_CurrentTableMode;
            this.m_GoukeiDisp = d.m_GoukeiDisp;
            this.m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;
            // The dictionary is already empty here, because field initializers run before the
            // constructor body; Clear keeps the rebuild starting from no entries either way.
            this.m_TableDic.Clear();
            // Enumerates the source's keys and looks each one up, so the copy ends with the same
            // key set. Each value goes through clsTableSet's copy constructor, so the two figures
            // hold distinct clsTableSet objects.
            foreach (int num2 in d.m_TableDic.Keys)
            {
                clsTableSet set = new clsTableSet(d.m_TableDic[num2]);
                this.m_TableDic.Add(num2, set);
            }
            this.m_FileName = d.m_FileName;
            this.m_FileIndex = d.m_FileIndex;
            this.m_WorkFolder = d.m_WorkFolder;
            this.m_SaveFolder = d.m_SaveFolder;
            this.m_SetptStart = d.m_SetptStart;
            this.m_SetptEnd = d.m_SetptEnd;
            this.m_ImageWidth = d.m_ImageWidth;
            this.m_ImageHeight = d.m_ImageHeight;
            this.m_ImgFlameWidth = d.m_ImgFlameWidth;
            this.m_ImgFlameHeight = d.m_ImgFlameHeight;
            this.m_DImageWidth = d.m_DImageWidth;
            this.m_DImageHeight = d.m_DImageHeight;
            this.m_DFlameWidth = d.m_DFlameWidth;
            this.m_DFlameHeight = d.m_DFlameHeight;
            this.m_ImagePaintmode = d.m_ImagePaintmode;
            this.m_ImageDispmode = d.m_ImageDispmode;
            this.m_ImageSelectmode = d.m_ImageSelectmode;
            this.m_SetHyousiexist = d.m_SetHyousiexist;
            this.m_ThumbnailName = d.m_ThumbnailName;
            this.m_TeianImgData = d.m_TeianImgData;
            this.m_ImgCount = d.m_ImgCount;
            this.m_TeianGtategu = d.m_TeianGtategu;
            this.m_Haitikijun = d.m_Haitikijun;
            this.m_blnLineVisible = d.m_blnLineVisible;
            this.m_blnPageChange = d.m_blnPageChange;
            this.m_SetPageNumDisp = d.m_SetPageNumDisp;
            this.m_strPageNum = d.m_strPageNum;
            this.m_strAllPageNum = d.m_strAllPageNum;
            this.m_NinniCount = d.m_NinniCount;
        }

        /// <summary>
        /// Copies a smaller set than the constructor: pen color, width and dash style, fill color,
        /// lucid flag, start and end points, shape type, selected char, and font kind, size,
        /// direction and angle. Everything else on this object keeps its current value, including
        /// m_FillFlag, caps, table data, image sizes and page settings. Because the method is
        /// virtual, a derived type can override it to copy more.
        /// </summary>
        public virtual void Copy(clsFigure figure)
        {
            this.m_PenColor = figure.m_PenColor;
            this.m_PenWidth = figure.m_PenWidth;
            this.m_FillColor = figure.m_FillColor;
            this.m_LucidFlag = figure.m_LucidFlag;
            this.m_PenDashStyle = figure.m_PenDashStyle;
            this.m_ptStart = figure.m_ptStart;
            this.m_ptEnd = figure.m_ptEnd;
            this.m_ZukeiType = figure.m_ZukeiType;
            this.m_SelectChar = figure.m_SelectChar;
            this.m_FontKind = figure.m_FontKind;
            this.m_FontSize = figure.m_FontSize;
            this.m_Fontdirection = figure.m_Fontdirection;
            this.m_Fontangle = figure.m_Fontangle;
        }

        /// <summary>
        /// The base body is empty, so calling this on a plain clsFigure draws nothing.
        /// </summary>
        public virtual void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
        }

        /// <summary>
        /// The base body is empty; the zoom, view size and print offsets are unused here and
        /// nothing is drawn.
        /// </summary>
        public virtual void DispZukei(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight, float PrintPosGap_X, float PrintPosGap_Y)
        {
        }

        /// <summary>
        /// The base body is empty, so calling init on a plain clsFigure changes no field.
        /// </summary>
        public virtual void init()
        {
        }

        /// <summary>
        /// Loads sample.xml, resolved against the process's current directory, with XmlResolver
        /// null so the parser fetches no external resources such as a DTD. The Load call sits
        /// outside the try, so a missing file or malformed XML propagates to the caller and never
        /// reaches the message box.
        /// </summary>
        public virtual void Read_XML()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load("sample.xml");
            try
            {
                XmlElement documentElement = document.DocumentElement;
                // GetElementsByTagName searches the whole tree in document order, and Item is
                // zero-based, so this takes the second Width element. With fewer than two such
                // elements, Item returns null and the InnerText read throws
                // NullReferenceException, which the XmlException handler does not catch.
                XmlElement element2 = (XmlElement)documentElement.GetElementsByTagName("Width").Item(1);
                MessageBox.Show(element2.InnerText);
            }
            catch (XmlException exception)
            {
                // Only XmlException is caught here; it is reported to the user in a message box
                // and not rethrown.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// The base body is empty, so nothing is added to elem and no file is written at path.
        /// </summary>
        public virtual void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
        }

        /// <summary>
        /// Starts a new output document: an XML 1.0 UTF-8 declaration followed by a Report root
        /// carrying Ver="1.0". The declaration is appended first because XmlDocument requires it to
        /// be the first node. The document and root are stored in this figure's fields and handed
        /// back through the ref parameters, so callers can pass them on to Write_XMLPageSize and
        /// the other writers. Each call replaces whatever document the fields held before.
        /// </summary>
        public void Write_XMLDocument(ref XmlDocument _xmlDocument, ref XmlElement _elem)
        {
            this.xmlDocument = new XmlDocument();
            this.declaration = this.xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            this.xmlDocument.AppendChild(this.declaration);
            this.elem = this.xmlDocument.CreateElement("Report");
            this.elem.SetAttribute("Ver", "1.0");
            this.xmlDocument.AppendChild(this.elem);
            _xmlDocument = this.xmlDocument;
            _elem = this.elem;
        }

        /// <summary>
        /// Appends four children to elem (paper size, margins, grid settings and page-output flag),
        /// then saves the whole document to path, replacing any file already there. Nodes are
        /// created from the xmlDocument parameter, so elem must belong to that same document or
        /// AppendChild throws.
        /// </summary>
        public void Write_XMLPageSize(XmlDocument xmlDocument, XmlElement elem, string SheetKind,
         float TopSpace, float BottomSpace, float LeftSpace, float RightSpace, Color GridColor, float GridWidth, DashStyle GridDashStyle, float Gridpartition, DashStyle m_Partitiondashstyle, Color m_PartitionLineColor, int DispFlag, bool GridDispMode, string path)
        {
            this.Size_elem = xmlDocument.CreateElement("用紙サイズ");
            // Both lengths start at 0 and change only when SheetKind equals one of the twelve
            // listed names. The final false argument selects a binary, case-sensitive comparison,
            // so any other value leaves both at 0 and 0 is what gets written.
            int num = 0;
            int num2 = 0;
            // Each paper kind comes as a 横 and 縦 pair that swaps the two values. For A4-横, num is
            // 297 (0x129) and num2 is 210; for A4-縦, num is 210 and num2 is 297.
            if (Operators.CompareString(SheetKind, "A3-横", false) == 0)
            {
                num = 420;
                num2 = 0x129;
            }
            else if (Operators.CompareString(SheetKind, "A3-縦", false) == 0)
            {
                num = 0x129;
                num2 = 420;
            }
            else if (Operators.CompareString(SheetKind, "A4-横", false) == 0)
            {
                num = 0x129;
                num2 = 210;
            }
            else if (Operators.CompareString(SheetKind, "A4-縦", false) == 0)
            {
                num = 210;
                num2 = 0x129;
            }
            else if (Operators.CompareString(SheetKind, "A5-横", false) == 0)
            {
                num = 210;
                num2 = 0x94;
            }
            else if (Operators.CompareString(SheetKind, "A5-縦", false) == 0)
            {
                num = 0x94;
                num2 = 210;
            }
            else if (Operators.CompareString(SheetKind, "B3-横", false) == 0)
            {
                num = 0x203;
                num2 = 0x16c;
            }
            else if (Operators.CompareString(SheetKind, "B3-縦", false) == 0)
            {
                num = 0x16c;
                num2 = 0x203;
            }
            else if (Operators.CompareString(SheetKind, "B4-横", false) == 0)
            {
                num = 0x16c;
                num2 = 0x101;
            }
            else if (Operators.CompareString(SheetKind, "B4-縦", false) == 0)
            {
                num = 0x101;
                num2 = 0x16c;
            }
            else if (Operators.CompareString(SheetKind, "B5-横", false) == 0)
            {
                num = 0x101;
                num2 = 0xb6;
            }
            else if (Operators.CompareString(SheetKind, "B5-縦", false) == 0)
            {
                num = 0xb6;
                num2 = 0x101;
            }
            // num2 goes to 縦の長さ and num to 横の長さ. For A3-横 (num 420, num2 0x129) the output is
            // 縦の長さ="297" and 横の長さ="420".
            this.Size_elem.SetAttribute("縦の長さ", Conversions.ToString(num2));
            this.Size_elem.SetAttribute("横の長さ", Conversions.ToString(num));
            this.Size_elem.SetAttribute("用紙の種類", SheetKind);
            elem.AppendChild(this.Size_elem);
            this.Space_elem = xmlDocument.CreateElement("用紙の余白");
            // Each margin is written from its matching parameter. New attributes are added at the
            // end of the collection, so the saved order is 右, 左, 下, 上, following these calls.
            this.Space_elem.SetAttribute("右", Conversions.ToString(RightSpace));
            this.Space_elem.SetAttribute("左", Conversions.ToString(LeftSpace));
            this.Space_elem.SetAttribute("下", Conversions.ToString(BottomSpace));
            this.Space_elem.SetAttribute("上", Conversions.ToString(TopSpace));
            elem.AppendChild(this.Space_elem);
            this.Grid_elem = xmlDocument.CreateElement("グリッド");
            // Colors are stored as separate B, G and R attributes, each a byte from 0 to 255; the
            // alpha channel is not written.
            this.Grid_elem.SetAttribute("GridColor_B", Conversions.ToString(GridColor.B));
            this.Grid_elem.SetAttribute("GridColor_G", Conversions.ToString(GridColor.G));
            this.Grid_elem.SetAttribute("GridColor_R", Conversions.ToString(GridColor.R));
            this.Grid_elem.SetAttribute("GridWidth", Conversions.ToString(GridWidth));
            // Dash styles are written as enum member names through ToString, so DashStyle.Dash
            // becomes "Dash". Reading them back needs a name parse, not a number conversion.
            this.Grid_elem.SetAttribute("GridDashStyle", GridDashStyle.ToString());
            this.Grid_elem.SetAttribute("Gridpartition", Conversions.ToString(Gridpartition));
            this.Grid_elem.SetAttribute("GridpartitionDashStyle", m_Partitiondashstyle.ToString());
            this.Grid_elem.SetAttribute("partitionLineColor_B", Conversions.ToString(m_PartitionLineColor.B));
            this.Grid_elem.SetAttribute("partitionLineColor_G", Conversions.ToString(m_PartitionLineColor.G));
            this.Grid_elem.SetAttribute("partitionLineColor_R", Conversions.ToString(m_PartitionLineColor.R));
            this.Grid_elem.SetAttribute("GridDispMode", Conversions.ToString(GridDispMode));
            elem.AppendChild(this.Grid_elem);
            this.Page_elem = xmlDocument.CreateElement("ページ出力設定");
            // DispFlag is written as the number passed in; no range is checked.
            this.Page_elem.SetAttribute("ページ出力", Conversions.ToString(DispFlag));
            elem.AppendChild(this.Page_elem);
            // Save writes the document as it stands, including anything appended to elem earlier.
            // Output from other writers must therefore be in place before this call to appear in
            // the saved file.
            xmlDocument.Save(path);
        }

        /// <summary>
        /// The base body is empty, so nothing is appended and no file is written.
        /// </summary>
        public virtual void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
        }

        /// <summary>
        /// The base body is empty: none of the paths, the Graphics or the color flag is used, and
        /// no element is added under PageName_elem.
        /// </summary>
        public virtual void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
        {
        }

        /// <summary>
        /// Values 0 to 6 follow declaration order, so nothing is 0 and a new figure's
        /// m_SetPageNumDisp starts there. Each of the center, right and left positions has one
        /// member for the page number alone and one for the page number with the total.
        /// </summary>
        public enum PAGENUM
        {
            nothing,
            centerpagenumonly,
            centerpagenumandallnum,
            rightpagenumonly,
            rightpagenumandallnum,
            leftpagenumonly,
            leftpagenumandallnum
        }
    }
}
