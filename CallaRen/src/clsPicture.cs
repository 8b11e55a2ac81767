/*
 * Represents a picture item on a page: a box from m_ptStart to m_ptEnd, an image file name, an
 * image size and one of nine anchor positions (m_Haitikijun) that place the image inside the box.
 * The item's fields are filled by the copy constructor or init, and SetPicPoint or SetPicPointPDF
 * can then scale the stored image size to fit the box and move the start point. DispZukei loads
 * the file through mclsLead and paints it at the chosen anchor, or draws a labelled placeholder
 * when the file is missing, and DispSelectedMode draws the selection outline and handles.
 * Write_XML and WritePDF_XML write a figure's fields into an XmlDocument. Every drawing method
 * converts stored coordinates to pixels as value * zoom * DPI / 25.4, which treats them as
 * millimetres.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;

namespace CallaRen
{
    /// <summary>
    /// ài[Ν
    /// </summary>
    public class clsPicture : clsFigure
    {
        #region óú
        /// <summary>
        /// Loader and painter used by DispZukei. Each call loads the file into it before painting,
        /// so the paint calls in that method always work on the file chosen in the same call.
        /// </summary>
        public clsLead16Net mclsLead = new clsLead16Net();
        #endregion

        #region RXgN^
        /// <summary>
        /// Leaves every field at its initialiser or base-class value. Callers can fill the picture
        /// fields afterwards with init.
        /// </summary>
        public clsPicture()
        { 
        }

        /// <summary>
        /// This copies all of d's fields. Table entries are rebuilt as new clsTableSet objects, so
        /// editing the copy's tables does not change d. The mclsLead instance is not copied; each
        /// copy gets its own loader.
        /// </summary>
        public clsPicture(clsPicture d)
        {
            // Points and colours are structs, so the copy's m_ptStart and m_ptEnd can be moved
            // later without touching d's.
            m_PenColor = d.m_PenColor;
            m_PenWidth = d.m_PenWidth;
            m_PenDashStyle = d.m_PenDashStyle;
            m_PenStartcap = d.m_PenStartcap;
            m_PenEndcap = d.m_PenEndcap;
            m_PenStartcapWidth = d.m_PenStartcapWidth;
            m_PenEndcapWidth = d.m_PenEndcapWidth;
            m_FillColor = d.m_FillColor;
            m_FillFlag = d.m_FillFlag;
            m_LucidFlag = d.m_LucidFlag;
            m_MentoriFlag = d.m_MentoriFlag;
            m_ptStart = d.m_ptStart;
            m_ptEnd = d.m_ptEnd;
            
            m_ptStartWork = d.m_ptStartWork;
            m_ptEndWork = d.m_ptEndWork;
            m_ZukeiType = d.m_ZukeiType;
            m_Selectedflag = d.m_Selectedflag;
            m_SelectChar = d.m_SelectChar;
            m_DispValue = d.m_DispValue;
            m_DispMode = d.m_DispMode;
            m_FontKind = d.m_FontKind;
            m_FontSize = d.m_FontSize;
            m_FontSpace = d.m_FontSpace;
            m_FontStyle = d.m_FontStyle;
            m_Fontdirection = d.m_Fontdirection;
            m_Fontangle = d.m_Fontangle;
            m_UnderLineflag = d.m_UnderLineflag;
            m_ptLtop = d.m_ptLtop;
            m_ptLcenter = d.m_ptLcenter;
            m_ptLbottom = d.m_ptLbottom;
            m_ptCtop = d.m_ptCtop;
            m_ptCbottom = d.m_ptCbottom;
            m_ptRtop = d.m_ptRtop;
            m_ptRcenter = d.m_ptRcenter;
            m_ptRbottom = d.m_ptRbottom;
            m_ptCenter = d.m_ptCenter;
            m_TitleRowheight = d.m_TitleRowheight;
            m_Rowheight = d.m_Rowheight;
            m_RowCount = d.m_RowCount;
            m_ColumnCount = d.m_ColumnCount;
            m_HeimenWidth = d.m_HeimenWidth;
            m_TitleBackColor = d.m_TitleBackColor;
            m_MeisyoBackColor = d.m_MeisyoBackColor;
            m_OtherBackColor = d.m_OtherBackColor;
            m_ColumnWidth = d.m_ColumnWidth;
            m_TableType = d.m_TableType;
            m_CurrentTableMode = d.m_CurrentTableMode;
            m_GoukeiDisp = d.m_GoukeiDisp;
            m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;
            //e[u
            m_TableDic.Clear();
            // The dictionary was cleared just above, so after this loop it holds exactly d's keys,
            // and Add cannot meet a duplicate key because d's keys are already unique.
            clsTableSet cts;
            foreach (int r in d.m_TableDic.Keys)
            {
                cts = new clsTableSet(d.m_TableDic[r]);
                m_TableDic.Add(r, cts);
            }
            // These file, folder, size and mode fields are the ones DispZukei, SetPicPoint and the
            // XML writers read, so a copy draws and saves like d.
            m_FileName = d.m_FileName;
            m_FileIndex = d.m_FileIndex;
            m_WorkFolder = d.m_WorkFolder;
            m_SaveFolder = d.m_SaveFolder;
            m_SetptStart = d.m_SetptStart;
            m_SetptEnd = d.m_SetptEnd;
            m_ImageWidth = d.m_ImageWidth; 
            m_ImageHeight = d.m_ImageHeight;
            m_ImgFlameWidth = d.m_ImgFlameWidth;
            m_ImgFlameHeight = d.m_ImgFlameHeight;
            m_DImageWidth = d.m_DImageWidth;
            m_DImageHeight = d.m_DImageHeight;
            m_DFlameWidth = d.m_DFlameWidth;
            m_DFlameHeight = d.m_DFlameHeight;
            m_ImagePaintmode = d.m_ImagePaintmode;
            m_ImageDispmode = d.m_ImageDispmode;
            m_ImageSelectmode = d.m_ImageSelectmode;
            m_SetHyousiexist = d.m_SetHyousiexist;
            m_ThumbnailName = d.m_ThumbnailName;
            // Copying this flag keeps the copy's painting mode: when it is true, DispZukei paints
            // white as transparent.
            m_TeianImgData = d.m_TeianImgData;
            m_ImgCount = d.m_ImgCount;
            m_TeianGtategu = d.m_TeianGtategu;
            m_Haitikijun = d.m_Haitikijun;
            m_blnLineVisible = d.m_blnLineVisible;
            m_blnPageChange = d.m_blnPageChange;
            m_SetPageNumDisp = d.m_SetPageNumDisp;
            m_strPageNum = d.m_strPageNum;
            m_strAllPageNum = d.m_strAllPageNum;
            m_NinniCount = d.m_NinniCount;
        }

        /// <summary>
        /// This stores the given values as they are, with no fitting or normalising. SetPicPoint
        /// must be called afterwards if the size should fit the frame.
        /// </summary>
        public void init(string FileName, string ThumbnailName, int FileIndex, IMGPAINTMODE ImagePaintmode
                                , IMGDISPMODE ImageDispmode, IMGSELECTMODE ImageSelectmode, float ImageWidth, bool SetHyousiexist
                                ,float ImageHeight, float FlameWidth, float FlameHeight, float DImageWidth
                                , float DImageHeight, float DFlameWidth, float DFlameHeight, int ImgCount, PointF ptStart, PointF ptEnd
                                ,HAITIKIJUN Haitikijun, bool Selectedflag, string ZukeiType)
        {
            // Each parameter maps onto one field. In the parameter list, SetHyousiexist sits
            // between ImageWidth and ImageHeight, so positional callers must keep that order.
            // FlameWidth and FlameHeight are stored as m_ImgFlameWidth and m_ImgFlameHeight.
            m_FileName = FileName;
            m_ThumbnailName = ThumbnailName;
            m_FileIndex = FileIndex;
            m_ImagePaintmode = ImagePaintmode;
            m_ImageDispmode = ImageDispmode;
            m_ImageSelectmode = ImageSelectmode;
            m_SetHyousiexist = SetHyousiexist;
            m_ImageWidth = ImageWidth;   
            m_ImageHeight = ImageHeight;
            m_ImgFlameWidth = FlameWidth;
            m_ImgFlameHeight = FlameHeight;
            m_DImageWidth = DImageWidth;
            m_DImageHeight = DImageHeight;
            m_DFlameWidth = DFlameWidth;
            m_DFlameHeight = DFlameHeight;
            m_ImgCount = ImgCount;
            // The two points are stored as given, not normalised. DispZukei's anchor formulas take
            // the left and top edges from m_ptStart and the right and bottom edges from m_ptEnd.
            m_ptStart = ptStart;
            m_ptEnd = ptEnd;
            m_Haitikijun = Haitikijun;
            m_Selectedflag = Selectedflag;
            m_ZukeiType = ZukeiType;
        }
        #endregion
        #region }`ζΚψΜΘΔ
        /// <summary>
        /// Draws the item into m_g at zoomratio. PrintPosGap_X and PrintPosGap_Y are subtracted
        /// only from the image position. PreviewMode decides whether the frame and the placeholder
        /// are drawn, and ColorDisp is passed through to every paint call.
        /// </summary>
        public void DispZukei(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight,
                                string strImgFolderPath, int PreviewMode, float PrintPosGap_X, float PrintPosGap_Y, bool ColorDisp)
        {
            // The thumbnail takes priority when it is set. The full file name is used only when
            // m_ThumbnailName is empty.
            String sTargetFileName = "";
            if (m_ThumbnailName != "")
            {
                sTargetFileName = m_ThumbnailName;
            }
            else
            {
                sTargetFileName = m_FileName;
            }
            // If both names are empty, nothing is drawn at all, not even the placeholder frame.
            if (sTargetFileName != "")
            {
                // This holds the inverse of the zoom, so dividing by it below multiplies by
                // zoomratio. A zoomratio of 0 makes it infinite, and every size then collapses to
                // 0.
                float m_zoomratio = (float)(1 / zoomratio);
                // When the file is absent, the else branch draws a labelled placeholder frame
                // instead of the picture.
                if (File.Exists(strImgFolderPath + "\\" + sTargetFileName) == true)
                {
                    //Ψζp(zΤΝΆρ(ΰ))
                    mclsLead.LoadImage(strImgFolderPath + "\\" + sTargetFileName);
                    //ζΚΙζ`
                    //wΘ΅ΜΘ΅`Ζ―]Πέθ
                    if (m_ImageSelectmode == IMGSELECTMODE.hyousigazou && m_SetHyousiexist == false)
                    {
                        //g éΝΜIΡl`
                        float Sp_X = 0;
                        float Sp_Y = 0;
                        float Ep_X = 0;
                        float Ep_Y = 0;
                        // The cover-image path ignores PreviewMode and m_TeianImgData. It always
                        // fills the frame white, outlines it, paints the image opaque, and
                        // outlines it once more.
                        Pen pen = new Pen(Color.Black);
                        SolidBrush br = new SolidBrush(Color.White);
                        pen.DashStyle = DashStyle.Solid;
                        
                        //g`ΜΆΜΐWiX, YjπιΙ`
                        if (m_ptStart.X < m_ptEnd.X)
                        {
                            Sp_X = m_ptStart.X;
                        }
                        else
                        {
                            Sp_X = m_ptEnd.X;
                        }
                        if (m_ptStart.Y < m_ptEnd.Y)
                        {
                            Sp_Y = m_ptStart.Y;
                        }
                        else
                        {
                            Sp_Y = m_ptEnd.Y;
                        }
                        // Sp holds the smaller coordinate and Ep the absolute extent, so the frame
                        // comes out right for a box dragged in any direction. For example, start
                        // (50, 20) and end (10, 80) give corner (10, 20) and a size of 40 by 60.
                        Ep_X = Math.Abs(m_ptEnd.X - m_ptStart.X);
                        Ep_Y = Math.Abs(m_ptEnd.Y - m_ptStart.Y);
                        //wΌοw sΤΝΏ`ΜήεA}`π\¦·ιΆζΙΰΔή·ΚΛu}`π`ζ·ι­Α΅Δ­ΰ³ΙΘι?
                        m_g.FillRectangle(br, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);
                        // Each value goes to pixels as value / m_zoomratio * Dpi / 25.4. At zoom 2
                        // and 96 DPI, 25.4 becomes 25.4 / 0.5 * 96 / 25.4 = 192 pixels. The white
                        // fill is drawn before this outline so that the outline is not covered.
                        m_g.DrawRectangle(pen, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);

                        // The destination rectangle places an image of m_ImageWidth x
                        // m_ImageHeight at one of nine anchors inside the start/end box. Left and
                        // top edges use the start point, right and bottom edges use the end point,
                        // and centres use start + (end - start) / 2 - size / 2. This assumes the
                        // start point is the top-left corner. PrintPosGap is subtracted from the
                        // image position only, not from the frame. If m_Haitikijun matches none of
                        // the nine anchors, destrect stays empty.
                        RectangleF destrect = new RectangleF();
                        //Ε[gΙ­
                        if (m_Haitikijun == HAITIKIJUN.lefttop)
                        {
                            // The lefttop anchor does not use m_ptEnd at all, so an image larger
                            // than the box runs past the box's right and bottom edges.
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f, (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                                        , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.leftcenter)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.leftbottom)
                        {
                            // Bottom anchors put the image's lower edge on m_ptEnd.Y. For example,
                            // end Y 90 and image height 30 give a top of 60.
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.centertop)
                        {
                            // Example: start X 10, end X 110 and image width 40 give 10 + 50 - 20
                            // = 40, so the image spans 40 to 80.
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.center)
                        {
                            // Both axes are centred. A box from (10, 20) to (110, 80) with a 40 by
                            // 30 image gives a top-left of (40, 35).
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.centerbottom)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.righttop)
                        {
                            // Right anchors put the image's right edge on m_ptEnd.X. For example,
                            // end X 110 and image width 40 give a left edge of 70.
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f, (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.rightcenter)
                        {
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.rightbottom)
                        {
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        // The image is painted after the white fill, so any part of the frame the
                        // image leaves uncovered stays white. The outline drawn next lies on top
                        // of the image's edges.
                        mclsLead.PaintImageF(m_g, destrect, Leadtools.RasterPaintProperties.Default, ColorDisp);

                        //g `Ν
                        m_g.DrawRectangle(pen, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);
                    }
                    else
                    {
                        //g`
                        float Sp_X = 0;
                        float Sp_Y = 0;
                        float Ep_X = 0;
                        float Ep_Y = 0;
                        // PreviewMode 0 draws the white frame and border. Any other mode draws the
                        // image alone, with no frame.
                        if (PreviewMode == 0)
                        {
                            // The pen and brush are created only when the frame is drawn, that is,
                            // in PreviewMode 0.
                            Pen pen = new Pen(Color.Black);
                            SolidBrush br = new SolidBrush(Color.White);
                            pen.DashStyle = DashStyle.Solid;

                            //g`ΜΆΜΐWiX, YjπιΙ`
                            if (m_ptStart.X < m_ptEnd.X)
                            {
                                Sp_X = m_ptStart.X;
                            }
                            else
                            {
                                Sp_X = m_ptEnd.X;
                            }
                            if (m_ptStart.Y < m_ptEnd.Y)
                            {
                                Sp_Y = m_ptStart.Y;
                            }
                            else
                            {
                                Sp_Y = m_ptEnd.Y;
                            }
                            Ep_X = Math.Abs(m_ptEnd.X - m_ptStart.X);
                            Ep_Y = Math.Abs(m_ptEnd.Y - m_ptStart.Y);
                            //wΌοw sΤΝΏ`ΜήεA}`π\¦·ιΆζΙΰΔή·ΚΛu}`π`ζ·ι­Α΅Δ­ΰ³ΙΘι?
                            m_g.FillRectangle(br, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);
                            m_g.DrawRectangle(pen, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);
                        }

                        // These nine anchor formulas are the same as in the cover-image path
                        // above. A change to one list needs the same change in the other for both
                        // paths to place images alike.
                        RectangleF destrect = new RectangleF();
                        //Ε[gΙ­
                        if (m_Haitikijun == HAITIKIJUN.lefttop)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f, (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                                        , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.leftcenter)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.leftbottom)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.centertop)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.center)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.centerbottom)
                        {
                            destrect = new RectangleF((m_ptStart.X - PrintPosGap_X + (m_ptEnd.X - m_ptStart.X) / 2 - m_ImageWidth / 2) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.righttop)
                        {
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f, (m_ptStart.Y - PrintPosGap_Y) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.rightcenter)
                        {
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptStart.Y - PrintPosGap_Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - m_ImageHeight / 2) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                        else if (m_Haitikijun == HAITIKIJUN.rightbottom)
                        {
                            destrect = new RectangleF((m_ptEnd.X - PrintPosGap_X - m_ImageWidth) / m_zoomratio * m_g.DpiX / 25.4f
                                , (m_ptEnd.Y - PrintPosGap_Y - m_ImageHeight) / m_zoomratio * m_g.DpiY / 25.4f
                                , m_ImageWidth / m_zoomratio * m_g.DpiX / 25.4f, m_ImageHeight / m_zoomratio * m_g.DpiY / 25.4f);
                        }

                        // For m_TeianImgData items, white pixels are painted as transparent, so
                        // content under the frame shows through.
                        if (m_TeianImgData == true)
                        {
                            //Ρζp(ζρΝΆρ(ΰ))
                            mclsLead.PaintImageTransparentF(m_g, destrect, Leadtools.RasterPaintProperties.Default, Color.White, ColorDisp);
                        }
                        else
                        {
                            //Ρζp(ζρΝΆρ(ΰ))
                            mclsLead.PaintImageF(m_g, destrect, Leadtools.RasterPaintProperties.Default, ColorDisp);
                        }
                        //g `Ν
                        if (PreviewMode == 0)
                        {
                            // The frame is recomputed from the same fields, so this second outline
                            // matches the first one exactly. It is drawn with no fill, so it
                            // frames the painted picture without hiding it.
                            float Sp_X2 = 0;
                            float Sp_Y2 = 0;
                            float Ep_X2 = 0;
                            float Ep_Y2 = 0;
                            Pen pen2 = new Pen(Color.Black);
                            SolidBrush br2 = new SolidBrush(Color.White);
                            pen2.DashStyle = DashStyle.Solid;

                            //g`ΜΆΜΐWiX, YjπιΙ`
                            if (m_ptStart.X < m_ptEnd.X)
                            {
                                Sp_X2 = m_ptStart.X;
                            }
                            else
                            {
                                Sp_X2 = m_ptEnd.X;
                            }
                            if (m_ptStart.Y < m_ptEnd.Y)
                            {
                                Sp_Y2 = m_ptStart.Y;
                            }
                            else
                            {
                                Sp_Y2 = m_ptEnd.Y;
                            }
                            Ep_X2 = Math.Abs(m_ptEnd.X - m_ptStart.X);
                            Ep_Y2 = Math.Abs(m_ptEnd.Y - m_ptStart.Y);
                            // The outline is drawn after the image, so it stays visible where the
                            // image overlaps the frame's edge.
                            m_g.DrawRectangle(pen2, Sp_X2 / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y2 / m_zoomratio * m_g.DpiY / 25.4f, Ep_X2 / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y2 / m_zoomratio * m_g.DpiY / 25.4f);
                        }
                    }
                }
                else
                {
                    // In PreviewMode 1, a missing file draws nothing at all, so no placeholder
                    // appears in the preview.
                    if (PreviewMode == 1)
                    {
                        return;
                    }
                    //g éΝΜIΡl`
                    float Sp_X = 0;
                    float Sp_Y = 0;
                    float Ep_X = 0;
                    float Ep_Y = 0;
                    // Any PreviewMode other than 1 reaches this placeholder, including modes that
                    // draw no frame when the file exists.
                    Pen pen = new Pen(Color.Black);
                    SolidBrush br = new SolidBrush(Color.White);
                    pen.DashStyle = DashStyle.Solid;

                    //g`ΜΆΜΐWiX, YjπιΙ`
                    if (m_ptStart.X < m_ptEnd.X)
                    {
                        Sp_X = m_ptStart.X;
                    }
                    else
                    {
                        Sp_X = m_ptEnd.X;
                    }
                    if (m_ptStart.Y < m_ptEnd.Y)
                    {
                        Sp_Y = m_ptStart.Y;
                    }
                    else
                    {
                        Sp_Y = m_ptEnd.Y;
                    }
                    Ep_X = Math.Abs(m_ptEnd.X - m_ptStart.X);
                    Ep_Y = Math.Abs(m_ptEnd.Y - m_ptStart.Y);
                    //wΌοw sΤΝΏ`ΜήεA}`π\¦·ιΆζΙΰΔή·ΚΛu}`π`ζ·ι­Α΅Δ­ΰ³ΙΘι?
                    m_g.FillRectangle(br, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);
                    m_g.DrawRectangle(pen, Sp_X / m_zoomratio * m_g.DpiX / 25.4f, Sp_Y / m_zoomratio * m_g.DpiY / 25.4f, Ep_X / m_zoomratio * m_g.DpiX / 25.4f, Ep_Y / m_zoomratio * m_g.DpiY / 25.4f);

                    //‘‚·ι6|CgΕ΅Δ‘³‘ξ[πg§ΐ΅½¨
                    Font font;
                    // Both label branches use the same font, and only the text differs, with the
                    // hyousigazou mode getting its own label. The size in points is 4 /
                    // m_zoomratio / 0.352, rounded half away from zero. Zoom 1 gives 11.36, so 11,
                    // and zoom 0.5 gives 5.68, so 6.
                    if (m_ImageSelectmode == IMGSELECTMODE.hyousigazou)
                    {
                        //pOSSVbN_Kp, ‘}@@
                        font = new Font("ＭＳ ゴシック", (float)Math.Round((4 / m_zoomratio / 0.352f), 0, MidpointRounding.AwayFromZero), FontStyle.Regular);
                        // The label is set 0.5 mm below the frame's start point. It is placed from
                        // m_ptStart, not from the normalised corner.
                        m_g.DrawString("表紙画像", font, Brushes.Black, (float)m_ptStart.X / m_zoomratio * m_g.DpiX / 25.4f, ((float)m_ptStart.Y + 0.5f) / m_zoomratio * m_g.DpiY / 25.4f);
                    }
                    else
                    {
                        //pOSSVbN_Kp, ‘}@@
                        font = new Font("ＭＳ ゴシック", (float)Math.Round((4 / m_zoomratio / 0.352f), 0, MidpointRounding.AwayFromZero), FontStyle.Regular);
                        // Neither the placeholder frame nor this label is shifted by PrintPosGap_X
                        // or PrintPosGap_Y, unlike the painted image.
                        m_g.DrawString("画像", font, Brushes.Black, (float)m_ptStart.X / m_zoomratio * m_g.DpiX / 25.4f, ((float)m_ptStart.Y + 0.5f) / m_zoomratio * m_g.DpiY / 25.4f);
                    }
                }
            }
        }
        #endregion
        #region }`Wς»(xζοK―[h²Ζ)
        /// <summary>
        /// This scales m_ImageWidth and m_ImageHeight to fit inside the item's frame, and it can
        /// move m_ptStart. It works only in IMGPAINTMODE.regular, and it reads and writes fields
        /// only; the ref parameters are never touched. Calling it again scales the already-scaled
        /// size once more.
        /// </summary>
        public void SetPicPoint(string FileName, int FileIndex, IMGPAINTMODE ImagePaintmode
                                , IMGSELECTMODE ImageSelectmode, ref float ImageWidth, ref float ImageHeight
                                , int ImgCount, ref PointF ptStart, ref PointF ptEnd, HAITIKIJUN Haitikijun, bool Selectedflag, string ZukeiType, bool blnSetPt
                                , bool TeianGtategu, int BuzaiImgStyle, float BuzaiImgScale)
        {
            // The check uses the stored m_ImagePaintmode, not the ImagePaintmode argument, and in
            // any other mode no field changes. Besides the stored fields, only BuzaiImgStyle,
            // BuzaiImgScale and blnSetPt affect the result.
            if (m_ImagePaintmode == IMGPAINTMODE.regular)
            {
                float wRatio = 1;
                float hRatio = 1;
                float GazouWidth = 0;
                float GazouHeight = 0;
                // The usable area is the frame minus a margin, 1 for style 0 and 1.5 otherwise,
                // multiplied by BuzaiImgScale percent. For example, a 101-wide frame at scale 100
                // with style 0 leaves 100.
                if (BuzaiImgStyle == 0)
                {
                    // With scale 50, the same 101-wide frame leaves 50. A frame narrower than the
                    // margin gives a negative area, and so negative ratios and sizes below.
                    GazouWidth = (Math.Abs(m_ptEnd.X - m_ptStart.X) - 1f) * (BuzaiImgScale / 100);
                    GazouHeight = (Math.Abs(m_ptEnd.Y - m_ptStart.Y) - 1f) * (BuzaiImgScale / 100);
                }
                else
                {
                    GazouWidth = (Math.Abs(m_ptEnd.X - m_ptStart.X) - 1.5f) * (BuzaiImgScale / 100);
                    GazouHeight = (Math.Abs(m_ptEnd.Y - m_ptStart.Y) - 1.5f) * (BuzaiImgScale / 100);
                }

                //s‘‡π³
                wRatio = (float)Math.Floor(GazouWidth / m_ImageWidth * 1000);
                // Multiplying by 1000, flooring, then dividing truncates the ratio to three
                // decimals, rounding down. For example, an area of 100 over an image width of 300
                // gives 333.33, which floors to 333, so the ratio is 0.333 and the width becomes
                // 99.9. Ratios above 1 enlarge: an area of 200 over an image of 100 gives 2.
                wRatio = wRatio / 1000;
                hRatio = (float)Math.Floor(GazouHeight / m_ImageHeight * 1000);
                hRatio = hRatio / 1000;

                //‚ΖΗΑ]@(x,t[,zꬼΔΆζΜΐ[W]π?¬ΔoiC)
                PointF tmpStart = new PointF(m_ptStart.X, m_ptStart.Y);
                // The frame corners are saved here because m_ptStart is overwritten during
                // centring, and the centring formula must measure the original frame.
                PointF tmpEnd = new PointF(m_ptEnd.X, m_ptEnd.Y);

                //tUΙ΅ΌqΗΝ³·»ι(·Ήωt[€qΗΝ―)
                if (BuzaiImgStyle == 0)
                {
                    // Style 0 fits the whole image by applying the smaller ratio to both sides,
                    // which keeps the aspect ratio. An area of 100 by 50 and an image of 200 by
                    // 200 give wRatio 0.5 and hRatio 0.25, so the image becomes 50 by 50. The
                    // three ifs are exclusive because their conditions read only the ratios, not
                    // the sizes being changed.
                    if (wRatio > hRatio)
                    {
                        m_ImageHeight = m_ImageHeight * hRatio;
                        m_ImageWidth = m_ImageWidth * hRatio;
                    }
                    if (wRatio < hRatio)
                    {
                        //iCζζ€k³π[dflk ‘ξ³ηΘ’ArgbBν}
                        m_ImageWidth = m_ImageWidth * wRatio;
                        m_ImageHeight = m_ImageHeight * wRatio;
                    }
                    if (wRatio == hRatio)
                    {
                        m_ImageHeight = m_ImageHeight * wRatio;
                        m_ImageWidth = m_ImageWidth * wRatio;
                    }
                }
                else if (BuzaiImgStyle == 1)
                {
                    //iCζζ€k³π[dflk ‘ξ³ηΘ’ArgbBν}
                    m_ImageWidth = m_ImageWidth * wRatio;
                    // Style 1 fits the width only. The height follows the same ratio, so a tall
                    // image can extend past the frame vertically.
                    m_ImageHeight = m_ImageHeight * wRatio;
                }
                else if (BuzaiImgStyle == 2)
                {
                    // Style 2 fits the height only, and the width may extend past the frame.
                    // Styles other than 0, 1 and 2 leave the size as it was.
                    m_ImageHeight = m_ImageHeight * hRatio;
                    m_ImageWidth = m_ImageWidth * hRatio;
                }
                //π³ΕΙo^
                if (blnSetPt && BuzaiImgScale <= 100)
                {
                    // Centring runs only when the scale is 100 or below. For example, a 100-wide
                    // frame starting at X 10 with a 60-wide image gives a start X of 10 + (100 -
                    // 60) / 2 = 30. m_ptEnd keeps the frame's end, so afterwards the stored box
                    // runs from the image's start to the old frame end.
                    m_ptStart.X = tmpStart.X + (Math.Abs(tmpEnd.X - tmpStart.X) - m_ImageWidth) / 2;
                    m_ptStart.Y = tmpStart.Y + (Math.Abs(tmpEnd.Y - tmpStart.Y) - m_ImageHeight) / 2;                    
                }
                //^·Ι΅Άqπu}`̐u³ΙΨιΙos @[gΙΦπ­
                if (BuzaiImgStyle == 1 || BuzaiImgStyle == 2 || (BuzaiImgStyle == 0 && BuzaiImgScale > 100))
                {
                    // This runs after centring, so for styles 1 and 2 the shift is added to the
                    // centred start. For example, 30 becomes 30.5.
                    m_ptStart.X = m_ptStart.X + 0.5f;
                    m_ptStart.Y = m_ptStart.Y + 0.5f;
                }
               
             }
        }
        #endregion
        #region PDFpf[^[pĚ
        /// <summary>
        /// This is the same fitting as SetPicPoint, used for the PDF data. Here centring is applied
        /// at any scale when blnSetPt is true. m_ptEnd is also moved to start + size, so the stored
        /// box becomes the image's own bounds rather than the original frame.
        /// </summary>
        public void SetPicPointPDF(string FileName, int FileIndex, IMGPAINTMODE ImagePaintmode
                                , IMGSELECTMODE ImageSelectmode, ref float ImageWidth, ref float ImageHeight
                                , int ImgCount, ref PointF ptStart, ref PointF ptEnd, HAITIKIJUN Haitikijun, bool Selectedflag, string ZukeiType, bool blnSetPt
                                , bool TeianGtategu, int BuzaiImgStyle, float BuzaiImgScale)
        {
            // The area, ratio and style rules below are the same as in SetPicPoint, line for line.
            // Only the centring step differs, so a rule change here usually needs the same change
            // there.
            if (m_ImagePaintmode == IMGPAINTMODE.regular)
            {
                float wRatio = 1;
                float hRatio = 1;
                float GazouWidth = 0;
                float GazouHeight = 0;
                if (BuzaiImgStyle == 0)
                {
                    GazouWidth = (Math.Abs(m_ptEnd.X - m_ptStart.X) - 1f) * (BuzaiImgScale / 100);
                    GazouHeight = (Math.Abs(m_ptEnd.Y - m_ptStart.Y) - 1f) * (BuzaiImgScale / 100);
                }
                else
                {
                    GazouWidth = (Math.Abs(m_ptEnd.X - m_ptStart.X) - 1.5f) * (BuzaiImgScale / 100);
                    GazouHeight = (Math.Abs(m_ptEnd.Y - m_ptStart.Y) - 1.5f) * (BuzaiImgScale / 100);
                }

                //s‘‡π³
                wRatio = (float)Math.Floor(GazouWidth / m_ImageWidth * 1000);
                wRatio = wRatio / 1000;
                hRatio = (float)Math.Floor(GazouHeight / m_ImageHeight * 1000);
                // Same three-decimal truncation as in SetPicPoint: an area of 100 over an image of
                // 300 gives 0.333.
                hRatio = hRatio / 1000;

                //‚ΖΗΑ]@(x,t[,zꬼΔΆζΜΐ[W]π?¬ΔoiC)
                PointF tmpStart = new PointF(m_ptStart.X, m_ptStart.Y);
                PointF tmpEnd = new PointF(m_ptEnd.X, m_ptEnd.Y);

                //tUΙ΅ΌqΗΝ³·»ι(·Ήωt[€qΗΝ―)
                if (BuzaiImgStyle == 0)
                {
                    if (wRatio > hRatio)
                    {
                        m_ImageHeight = m_ImageHeight * hRatio;
                        m_ImageWidth = m_ImageWidth * hRatio;
                    }
                    if (wRatio < hRatio)
                    {
                        //iCζζ€k³π[dflk ‘ξ³ηΘ’ArgbBν}
                        m_ImageWidth = m_ImageWidth * wRatio;
                        m_ImageHeight = m_ImageHeight * wRatio;
                    }
                    if (wRatio == hRatio)
                    {
                        m_ImageHeight = m_ImageHeight * wRatio;
                        m_ImageWidth = m_ImageWidth * wRatio;
                    }
                }
                else if (BuzaiImgStyle == 1)
                {
                    //iCζζ€k³π[dflk ‘ξ³ηΘ’ArgbBν}
                    m_ImageWidth = m_ImageWidth * wRatio;
                    m_ImageHeight = m_ImageHeight * wRatio;
                }
                else if (BuzaiImgStyle == 2)
                {
                    m_ImageHeight = m_ImageHeight * hRatio;
                    m_ImageWidth = m_ImageWidth * hRatio;
                }
                //π³ΕΙo^
                if (blnSetPt)
                {
                    // This centring has no scale limit. A frame from 10 to 110 with a 60-wide
                    // image gives a start of 30 and an end of 90. A 120-wide image, larger than
                    // the frame, gives a start of 0, before the frame's corner, and an end of 120.
                    m_ptStart.X = tmpStart.X + (Math.Abs(tmpEnd.X - tmpStart.X) - m_ImageWidth) / 2;
                    m_ptStart.Y = tmpStart.Y + (Math.Abs(tmpEnd.Y - tmpStart.Y) - m_ImageHeight) / 2;
                    // m_ptEnd is derived from the centred start, before the 0.5 shift below. After
                    // that shift, the box no longer exactly equals start + size.
                    m_ptEnd.X = m_ptStart.X + m_ImageWidth;
                    m_ptEnd.Y = m_ptStart.Y + m_ImageHeight;
                }
                //^·Ι΅Άqπu}`̐u³ΙΨιΙos @[gΙΦπ­
                if (BuzaiImgStyle == 1 || BuzaiImgStyle == 2 || (BuzaiImgStyle == 0 && BuzaiImgScale > 100))
                {
                    // For example, start 30 and end 90 become start 30.5 and end 90, so the stored
                    // width is 59.5 while m_ImageWidth stays 60.
                    m_ptStart.X = m_ptStart.X + 0.5f;
                    m_ptStart.Y = m_ptStart.Y + 0.5f;
                }

            }
        }
        #endregion
        #region lIIΉΦ
        /// <summary>
        /// This draws the selection outline and nine 7-pixel handles. The handle for the current
        /// m_Haitikijun anchor is filled red, and all others are white. As a side effect, it also
        /// refreshes the cached m_ptLtop through m_ptCenter handle points.
        /// </summary>
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth,
                                 int ViewHeight)
        {
            float m_X;
            float m_Y;
            float m_W;
            float m_H;
            // Same inverse-zoom form as DispZukei, so every dividing step below multiplies by
            // zoomratio.
            float m_zoomratio = (float)(1 / zoomratio);
            // The pen width is converted from the item's units to pixels in the same way as the
            // coordinates.
            Pen m_Pen = new Pen(m_PenColor, m_PenWidth / m_zoomratio * m_g.DpiX / 25.4f);
            SolidBrush m_Brush = new SolidBrush(m_FillColor);
            // This light grey pen is used only for the centre handle's outline.
            Pen m_Pen_HenNashi = new Pen(Color.FromArgb(255, 230, 230, 230));
            PointF ptWorkLtop = new PointF();
            PointF ptWorkRbottom = new PointF();
            // GetPoint gives the normalised corners, so the handles stay correct whichever way the
            // box was dragged.
            GetPoint(m_ptStart, m_ptEnd, ref ptWorkLtop, ref ptWorkRbottom);
            // These handle fields are overwritten on every call, so they describe the box as of
            // the latest draw of the selection.
            m_ptLtop = new PointF(ptWorkLtop.X, ptWorkLtop.Y);
            m_ptLbottom = new PointF(ptWorkLtop.X, ptWorkRbottom.Y);
            m_ptRtop = new PointF(ptWorkRbottom.X, ptWorkLtop.Y);
            // The midpoints are the corner plus half the extent. Math.Abs only changes the result
            // when the midpoint coordinate is negative.
            m_ptLcenter = new PointF(ptWorkLtop.X, Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));
            // Example: a top of 20 and a bottom of 80 put the left and right edge midpoints at Y
            // 20 + 30 = 50.
            m_ptRcenter = new PointF(ptWorkRbottom.X, Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));
            m_ptRbottom = new PointF(ptWorkRbottom.X, ptWorkRbottom.Y);
            m_ptCtop = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), ptWorkLtop.Y);
            m_ptCbottom = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), ptWorkRbottom.Y);
            m_ptCenter = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));
            
            // The outline is computed from m_ptStart and m_ptEnd directly, which gives the same
            // rectangle as the normalised handle points. Multiplying by Dpi / 25.4 before dividing
            // by m_zoomratio gives the same pixel values as DispZukei's order.
            if (m_ptStart.X < m_ptEnd.X)
            {
                m_X = m_ptStart.X * m_g.DpiX / 25.4f / m_zoomratio;
            }
            else
            {
                m_X = m_ptEnd.X * m_g.DpiX / 25.4f / m_zoomratio;
            }
            if (m_ptStart.Y < m_ptEnd.Y)
            {
                m_Y = m_ptStart.Y * m_g.DpiY / 25.4f / m_zoomratio;
            }
            else
            {
                m_Y = m_ptEnd.Y * m_g.DpiY / 25.4f / m_zoomratio;
            }
            m_W = Math.Abs(m_ptEnd.X - m_ptStart.X) * m_g.DpiX / 25.4f / m_zoomratio;
            // The outline uses the 1-pixel stock black pen, not the item's pen, so its thickness
            // does not change with zoom or m_PenWidth.
            m_H = Math.Abs(m_ptEnd.Y - m_ptStart.Y) * m_g.DpiY / 25.4f / m_zoomratio;
            //hλ`ζ
            //Ngζζπ\Ά΅Δ΅Άβ·΅Ε·ΜΕlCvr[gͺπ\¦
            m_g.DrawRectangle(Pens.Black, m_X, m_Y, m_W, m_H);
           
            //*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-
            float FontSize = m_FontSize / 10;
            //llfXvCΜκͺΙ
            //F m_Haitikijun -> enum ―λ«`Ze[Uij
            if (m_Haitikijun == HAITIKIJUN.lefttop)
            {
                // Each handle is offset by 3.3 px so that the 7 px square sits roughly centred on
                // its point. Only the position scales with zoom; the handle size stays fixed in
                // pixels.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                // Each handle is filled first and outlined second, so the black border lies over
                // the white or red fill.
                m_g.FillRectangle(Brushes.White, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //Ev}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.rightbottom)
            {
                // This handle sits on the normalised bottom-right corner, which is m_ptEnd only
                // when the box was dragged down and to the right.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //¨Cγ}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.leftcenter)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //¨Cΐ}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.leftbottom)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //É³}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.centertop)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //É΅}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.centerbottom)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //Το³}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.righttop)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //EΦ}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.rightcenter)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            //^π}`Ζ|CgΜζ`
            if (m_Haitikijun == HAITIKIJUN.center)
            {
                // The centre handle is drawn last, so when the box is small enough for handles to
                // overlap, it lies on top of the others.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            else
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
            }
            // The centre handle is outlined in light grey rather than black, unlike the other
            // eight.
            m_g.DrawRectangle(m_Pen_HenNashi, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / m_zoomratio - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / m_zoomratio - 3.3), 7, 7);
        }
        #endregion

        #region -*-*-*-*-*-*-  Write_XMLΦ  -*-*-*-*-*-*-
        /// <summary>
        /// This appends a ZukeiItem for Fig under elem and then saves the whole document to path,
        /// so each call rewrites the file. Values are written from Fig, not from this object.
        /// Numbers use ToString with the current culture, and enums are written by name.
        /// </summary>
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            // Type_elem and the other element and node fields are reassigned on each call, so
            // afterwards they refer to the item just written.
            Type_elem = xmlDocument.CreateElement("ZukeiItem");
            // The item's type attribute comes from Fig, not from this object, so one clsPicture
            // can write any figure passed to it.
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType );
            elem.AppendChild(Type_elem);

            FilePath_elem = xmlDocument.CreateElement("FilePath");
            Type_elem.AppendChild(FilePath_elem);
            // Each value goes into its own child element as a text node. Children are appended in
            // the order shown, so that is their order in the saved file.
            FilePath_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FilePath_node.Value = Fig.m_FileName;
            FilePath_elem.AppendChild(FilePath_node);

            ThumbnailName_elem = xmlDocument.CreateElement("ThumbnailName");
            Type_elem.AppendChild(ThumbnailName_elem);
            ThumbnailName_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            ThumbnailName_node.Value = Fig.m_ThumbnailName;     
            ThumbnailName_elem.AppendChild(ThumbnailName_node);

            FileIndex_elem = xmlDocument.CreateElement("FileIndex");
            Type_elem.AppendChild(FileIndex_elem);
            FileIndex_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // The index is written in decimal. Like the other numbers, it uses the current
            // culture.
            FileIndex_node.Value = Fig.m_FileIndex.ToString();
            FileIndex_elem.AppendChild(FileIndex_node);

            ImagePaintmode_elem = xmlDocument.CreateElement("ImagePaintmode");
            Type_elem.AppendChild(ImagePaintmode_elem);
            ImagePaintmode_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            ImagePaintmode_node.Value = Fig.m_ImagePaintmode.ToString();
            ImagePaintmode_elem.AppendChild(ImagePaintmode_node);

            ImageDispmode_elem = xmlDocument.CreateElement("ImageDispmode");
            Type_elem.AppendChild(ImageDispmode_elem);
            ImageDispmode_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            ImageDispmode_node.Value = Fig.m_ImageDispmode.ToString();
            ImageDispmode_elem.AppendChild(ImageDispmode_node);

            ImageSelect_elem = xmlDocument.CreateElement("ImageSelectmode");
            Type_elem.AppendChild(ImageSelect_elem);
            ImageSelect_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            ImageSelect_node.Value = Fig.m_ImageSelectmode.ToString();
            ImageSelect_elem.AppendChild(ImageSelect_node);

            SetHyousiexist_elem = xmlDocument.CreateElement("SetHyousiexist");
            Type_elem.AppendChild(SetHyousiexist_elem);
            SetHyousiexist_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // bool.ToString writes True or False.
            SetHyousiexist_node.Value = Fig.m_SetHyousiexist.ToString();
            SetHyousiexist_elem.AppendChild(SetHyousiexist_node);

            ImageWidth_elem = xmlDocument.CreateElement("ImageWidth");
            Type_elem.AppendChild(ImageWidth_elem);
            ImageWidth_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // The sizes written are whatever m_ImageWidth and m_ImageHeight hold now, so after
            // SetPicPoint they are the fitted sizes. On a culture whose decimal separator is a
            // comma, 12.5 is written as 12,5.
            ImageWidth_node.Value = Fig.m_ImageWidth.ToString();
            ImageWidth_elem.AppendChild(ImageWidth_node);

            ImageHeight_elem = xmlDocument.CreateElement("ImageHeight");
            Type_elem.AppendChild(ImageHeight_elem);
            ImageHeight_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            ImageHeight_node.Value = Fig.m_ImageHeight.ToString();
            ImageHeight_elem.AppendChild(ImageHeight_node);

            DImageWidth_elem = xmlDocument.CreateElement("DImageWidth");
            Type_elem.AppendChild(DImageWidth_elem);
            DImageWidth_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DImageWidth_node.Value = Fig.m_DImageWidth.ToString();
            DImageWidth_elem.AppendChild(DImageWidth_node);

            DImageHeight_elem = xmlDocument.CreateElement("DImageHeight");
            Type_elem.AppendChild(DImageHeight_elem);
            DImageHeight_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DImageHeight_node.Value = Fig.m_DImageHeight.ToString();
            DImageHeight_elem.AppendChild(DImageHeight_node);

            DFlameWidth_elem = xmlDocument.CreateElement("DFlameWidth");
            Type_elem.AppendChild(DFlameWidth_elem);
            DFlameWidth_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DFlameWidth_node.Value = Fig.m_DFlameWidth.ToString();
            DFlameWidth_elem.AppendChild(DFlameWidth_node);

            DFlameHeight_elem = xmlDocument.CreateElement("DFlameHeight");
            Type_elem.AppendChild(DFlameHeight_elem);
            DFlameHeight_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DFlameHeight_node.Value = Fig.m_DFlameHeight.ToString();
            DFlameHeight_elem.AppendChild(DFlameHeight_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            Type_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);

            //Position
            Position_elem = xmlDocument.CreateElement("Position");
            // Start and end are written as stored, not normalised, and the attributes appear in
            // the saved file in the order they are set here.
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Type_elem.AppendChild(Position_elem);
            Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Position_elem.AppendChild(Position_node);

            // Because the save happens inside this method, the file is rewritten once for each
            // item appended. If Save throws, the new item is still in xmlDocument.
            xmlDocument.Save(path);
        }
        #endregion
        #region -*-*-*-*-*-*-  YAR[h@Φ  -*-*-*-*-*-*-
        /// <summary>
        /// This adds PageName_elem to elem and then writes one image item under it. disp is always
        /// written as 0. stretch is 0 only for IMGDISPMODE.normal and 1 for every other mode.
        /// </summary>
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder,Graphics g,string ProductFolder, bool ColorDisp)
        {

            // XmlNode.AppendChild moves a node that is already in the tree. So when PageName_elem
            // is passed again, it stays a single child of elem and moves to the end.
            elem.AppendChild(PageName_elem);
            Type_elem = xmlDocument.CreateElement("item");
            Type_elem.SetAttribute("type", "image");
            // disp is built from a local that is always 0, so every image item is written with
            // disp 0.
            int flag = 0;
            Type_elem.SetAttribute("disp", flag.ToString());
            PageName_elem.AppendChild(Type_elem);

            //Position
            Position_elem = xmlDocument.CreateElement("position");
            // The coordinates are written as stored. After SetPicPointPDF, they are the fitted
            // image's box rather than the original frame.
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Type_elem.AppendChild(Position_elem);

            ImageDispmode_elem = xmlDocument.CreateElement("stretch");
            // Only IMGDISPMODE.normal gives 0. Every other mode, including any added later, gives
            // 1.
            if (Fig.m_ImageDispmode == IMGDISPMODE.normal)
            {
                ImageDispmode_elem.SetAttribute("value", "0");
            }
            else
            {
                ImageDispmode_elem.SetAttribute("value", "1");
            }
             Type_elem.AppendChild(ImageDispmode_elem);

             //ζ
             if (Fig.m_ImageSelectmode == IMGSELECTMODE.OptionalFileName)
             {
                 // The folder and file name are joined with a single backslash, so a NinniImgPath
                 // that already ends in a backslash gives two.
                 FilePath_elem = xmlDocument.CreateElement("file");
                 Type_elem.AppendChild(FilePath_elem);
                 FilePath_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
                 FilePath_node.Value = NinniImgPath + "\\" + Fig.m_FileName;
                 FilePath_elem.AppendChild(FilePath_node);
             }
             else
             {
                 FilePath_elem = xmlDocument.CreateElement("file");
                 Type_elem.AppendChild(FilePath_elem);
                 FilePath_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
                 // Every mode other than OptionalFileName points into the Temp subfolder of
                 // ProductFolder. This uses m_FileName, not the thumbnail that DispZukei prefers.
                 FilePath_node.Value = ProductFolder + "\\Temp\\" + Fig.m_FileName;
                 FilePath_elem.AppendChild(FilePath_node);
             }
        }

        #endregion

        //‘π(Ζ))π(x,y)ΙΟ·(xβΊ)π(xs,ys)Ι€l(ECs,t[)
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            // Each axis is ordered separately, and equal values keep sp's value in both outputs.
            // Example: sp (50, 20) and ep (10, 80) give ptWorkLtop (10, 20) and ptWorkRbottom (50,
            // 80). Both ref outputs are fully overwritten, so their incoming values do not matter.
            if (sp.X <= ep.X)
            {
                ptWorkLtop.X = sp.X;
                ptWorkRbottom.X = ep.X;
            }
            else
            {
                ptWorkLtop.X = ep.X;
                ptWorkRbottom.X = sp.X;
            }

            if (sp.Y <= ep.Y)
            {
                ptWorkLtop.Y = sp.Y;
                ptWorkRbottom.Y = ep.Y;
            }
            else
            {
                ptWorkLtop.Y = ep.Y;
                ptWorkRbottom.Y = sp.Y;
            }
        }
    }
}
