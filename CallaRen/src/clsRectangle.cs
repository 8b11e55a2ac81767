/*
 * Draws, selects and serializes an axis-aligned rectangle figure given by two corner points,
 * m_ptStart and m_ptEnd, which may come in any order. The drawing methods first reduce the two
 * points to a top-left origin plus a non-negative width and height. They then scale those
 * millimeter values by the zoom ratio and the device DPI to get pixels. DispSelectedMode rebuilds
 * the nine inherited anchor points (corners, edge midpoints, center) from the current points and
 * marks the one chosen by m_Haitikijun in red. Three writers put the same pen, fill, dash and
 * position data into different XML shapes: a saved figure record, a style-only record, and a page
 * item using numeric codes.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CallaRen
{
    /// <summary>
    /// A clsFigure that declares only drawing scratch fields itself; all style, position, anchor
    /// and other data lives in inherited m_ fields, which the constructors and init fill.
    /// </summary>
    public class clsRectangle : clsFigure
    {
        /// <summary>
        /// Origin and size of the last normalized rectangle, in millimeters. Every DispZukei and
        /// DispSelectedMode call overwrites them, so they hold whichever ran last. In DispZukei m_x
        /// and m_y already have PrintPosGap subtracted; in DispSelectedMode they do not.
        /// </summary>
        float m_x;
        float m_y;
        float m_w;
        float m_h;

        public clsRectangle()
        {
            // Defaults give a thin black solid outline and an opaque white fill color. Fill is
            // off, so a fresh rectangle draws as an outline only until m_FillFlag is set.
            m_PenColor = System.Drawing.Color.Black;
            m_PenWidth = 0.1f;
            m_FillColor = System.Drawing.Color.White;
            m_LucidFlag = false;
            m_PenDashStyle = DashStyle.Solid;
            m_FillFlag = false;
            m_MentoriFlag = false;
            m_Haitikijun = HAITIKIJUN.leftbottom;
            // Fixed type string that Write_XML and WriteObjInputData_XML emit as the Type
            // attribute.
            m_ZukeiType = "四角形";
            // Both points start at the origin, so until they are set the rectangle has zero width
            // and height and draws at (0,0).
            m_ptStart = new System.Drawing.PointF(0, 0);
            m_ptEnd = new System.Drawing.PointF(0, 0);
        }

        /// <summary>
        /// Field-by-field copy of another rectangle, including inherited text, table, image and
        /// page fields that this class never reads itself. m_x to m_h are not copied because each
        /// draw recomputes them.
        /// </summary>
        public clsRectangle(clsRectangle d)
        {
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
            // PointF and Color are structs, so the copy's points and colors are separate values
            // from the source's.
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

            // The table dictionary is rebuilt rather than assigned. Each entry becomes a new
            // clsTableSet built from the source entry under the same key, so adding or removing
            // entries in the copy does not change the source's dictionary. Clearing first drops
            // any entries this object already held.
            m_TableDic.Clear();
            clsTableSet TableSet_List;
            foreach (int i in d.m_TableDic.Keys)
            {
                TableSet_List = new clsTableSet(d.m_TableDic[i]);
                m_TableDic.Add(i, TableSet_List);
            }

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
        /// Sets the style, position, selection and type fields in one call. Pen caps, font, table
        /// and image fields keep whatever they held before. Points are stored unchecked and in any
        /// order, since every drawing method normalizes them.
        /// </summary>
        public void init(
        System.Drawing.Color PenColor,     //ペン色
        float PenWidth,             //ペン幅
        Color FillColor,            //塗り潰し色
        bool LucidFlag,             //透明フラグ
        DashStyle PenDashStyle,     //ペンの種類
        bool Fillflag,              //Fill Flag
        bool MentoriFlag,           //面取りFlag
        PointF ptStart,             //StartPoint
        PointF ptEnd,               //EndPoint
        HAITIKIJUN Haitikijun,      //配置基準
        bool Selectedflag,          //選択フラグ
        string ZukeiType            //図形タイプ
        )
        {
            m_PenColor = PenColor;
            m_PenWidth = PenWidth;
            m_FillColor = FillColor;
            m_LucidFlag = LucidFlag;
            m_PenDashStyle = PenDashStyle;
            m_FillFlag = Fillflag;
            m_MentoriFlag = MentoriFlag;
            m_ptStart = ptStart;
            m_ptEnd = ptEnd;
            m_Haitikijun = Haitikijun;
            m_Selectedflag = Selectedflag;
            m_ZukeiType = ZukeiType;
        }

        /// <summary>
        /// Renders the rectangle at the given zoom. Dividing by zoomratio_l is the same as
        /// multiplying by zoomratio, and DpiX / 25.4 turns millimeters into pixels. Example at
        /// zoomratio 2 and 96 DPI: a 10 mm side gives 10 / 0.5 * 96 / 25.4 ≈ 75.6 px. ViewWidth and
        /// ViewHeight do not enter the calculation.
        /// </summary>
        public override void DispZukei(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight, float PrintPosGap_X, float PrintPosGap_Y)
        {
            float zoomratio_l = (float)(1 / zoomratio);//拡大率逆算

            // Pen width scales with zoom and DPI just like the coordinates, so a 0.1 mm line at
            // zoomratio 1 and 96 DPI is about 0.38 px wide.
            Pen dpen = new Pen(m_PenColor, m_PenWidth / zoomratio_l * m_g.DpiX / 25.4F);  //ペン            
            // This white brush is always replaced by one of the two branches below, because
            // m_LucidFlag is either false or true.
            SolidBrush dBrush = new SolidBrush(Color.White);  //塗り潰し

            // Round joins and caps are the default look; a set m_MentoriFlag changes only the join
            // to bevel.
            dpen.LineJoin = LineJoin.Round;
            dpen.StartCap = LineCap.Round;
            dpen.EndCap = LineCap.Round;

            if (m_LucidFlag == false)
            {
                dBrush = new SolidBrush(m_FillColor);
            }
            else if (m_LucidFlag == true)
            {
                // Translucent mode keeps the fill's RGB but forces alpha to 128, about half
                // opacity, whatever alpha m_FillColor had.
                dBrush = new SolidBrush(Color.FromArgb(128, m_FillColor));
            }

            if (m_MentoriFlag == true)
            {
                dpen.LineJoin = LineJoin.Bevel;
            }

            // Only the three dashed styles get explicit patterns; Solid and any other style keep
            // the pen's built-in pattern. GDI+ dash pattern entries are multiples of the pen
            // width, so dash lengths grow with the zoomed pen width.
            dpen.DashStyle = m_PenDashStyle;
            if (dpen.DashStyle == DashStyle.Dash)
            {
                dpen.DashOffset = 2.0F;
                dpen.DashPattern = new float[] { 2.0F, 1.5F };
            }
            else if (dpen.DashStyle == DashStyle.DashDot)
            {
                dpen.DashOffset = 2.0F;
                // Entries alternate dash and gap lengths: a short dash, a gap, a long dash, a gap.
                dpen.DashPattern = new float[] { 2.0F, 2.0F, 14.0F, 2.0F };
            }
            else if (dpen.DashStyle == DashStyle.DashDotDot)
            {
                dpen.DashOffset = 2.0F;
                dpen.DashPattern = new float[] { 2.0F, 2.0F, 2.0F, 2.0F, 14.0F, 2.0F };
            }
            dpen.DashCap = DashCap.Round;

            // The smaller X and the smaller Y become the origin, so the rectangle draws the same
            // whichever corner m_ptStart is. PrintPosGap shifts only the origin, not the size.
            // Example: start (30,5), end (10,20), gap (2,1) give m_x 8, m_y 4, m_w 20, m_h 15.
            if (m_ptStart.X < m_ptEnd.X)
            {
                m_x = m_ptStart.X - PrintPosGap_X;
            }
            else
            {
                m_x = m_ptEnd.X - PrintPosGap_X;
            }

            if (m_ptStart.Y < m_ptEnd.Y)
            {
                m_y = m_ptStart.Y - PrintPosGap_Y;
            }
            else
            {
                m_y = m_ptEnd.Y - PrintPosGap_Y;
            }

            // Width and height are absolute differences, so they are never negative; equal points
            // give zero size.
            m_w = Math.Abs(m_ptEnd.X - m_ptStart.X);
            m_h = Math.Abs(m_ptEnd.Y - m_ptStart.Y);

            // The fill is painted before the outline so the border lies on top of the fill instead
            // of being half covered by it.
            if (m_FillFlag == true)
            {
                m_g.FillRectangle(dBrush,
                    m_x / zoomratio_l * m_g.DpiX / 25.4F,
                    m_y / zoomratio_l * m_g.DpiY / 25.4F,
                    m_w / zoomratio_l * m_g.DpiX / 25.4F,
                    m_h / zoomratio_l * m_g.DpiY / 25.4F);                
            }

            // The outline is drawn whether or not fill is on. X values scale with DpiX and Y
            // values with DpiY, so devices with different horizontal and vertical resolution keep
            // the right proportions.
            m_g.DrawRectangle(dpen,
                m_x / zoomratio_l * m_g.DpiX / 25.4F,
                m_y / zoomratio_l * m_g.DpiY / 25.4F,
                m_w / zoomratio_l * m_g.DpiX / 25.4F,
                m_h / zoomratio_l * m_g.DpiY / 25.4F);
              

        }

        /// <summary>
        /// Draws only the selection handles, not the outline or fill, and refreshes the nine anchor
        /// fields from the current points. Unlike DispZukei it applies no print offset. Handle
        /// positions use the same millimeter-to-pixel scaling as DispZukei.
        /// </summary>
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
            float zoomratio_l = (float)(1 / zoomratio);//拡大率逆算

            Pen dpen = new Pen(m_PenColor, m_PenWidth / zoomratio_l * m_g.DpiX / 25.4F);  //ペン
            SolidBrush dBrush = new SolidBrush(m_FillColor);  //塗り潰し

            dpen.DashStyle = m_PenDashStyle;
            // Light gray pen used only for the center handle's border, which makes that handle
            // look different from the eight on the edges.
            Pen boder = new Pen(Color.FromArgb(255, 230, 230, 230));

            // m_x to m_h are refreshed here from the raw points, without any print offset.
            if (m_ptStart.X < m_ptEnd.X)
            {
                m_x = m_ptStart.X;
            }
            else
            {
                m_x = m_ptEnd.X;
            }

            if (m_ptStart.Y < m_ptEnd.Y)
            {
                m_y = m_ptStart.Y;
            }
            else
            {
                m_y = m_ptEnd.Y;
            }

            m_w = Math.Abs(m_ptEnd.X - m_ptStart.X);
            m_h = Math.Abs(m_ptEnd.Y - m_ptStart.Y);

            //任意の２点から座標位置取得
            PointF ptWorkLtop = new PointF();   //左上
            PointF ptWorkRbottom = new PointF();//右下
            // GetPoint sorts the two points into top-left and bottom-right, and every anchor below
            // is derived from that pair.
            GetPoint(m_ptStart, m_ptEnd, ref ptWorkLtop, ref ptWorkRbottom);

            m_ptLtop = new PointF(ptWorkLtop.X, ptWorkLtop.Y);
            m_ptLbottom = new PointF(ptWorkLtop.X, ptWorkRbottom.Y);
            m_ptRtop = new PointF(ptWorkRbottom.X, ptWorkLtop.Y);

            // Edge midpoints and the center are the averages of the sorted extremes. Example: Ltop
            // (10,5) and Rbottom (30,20) give Lcenter (10,12.5), Ctop (20,5) and Center (20,12.5).
            m_ptLcenter = new PointF(ptWorkLtop.X, Math.Abs((ptWorkLtop.Y) + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2.0F));
            m_ptRcenter = new PointF(ptWorkRbottom.X, Math.Abs((ptWorkLtop.Y) + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2.0F));

            m_ptRbottom = new PointF(ptWorkRbottom.X, ptWorkRbottom.Y);


            m_ptCtop = new PointF(Math.Abs((ptWorkLtop.X) + (ptWorkRbottom.X - ptWorkLtop.X) / 2.0F), ptWorkLtop.Y);
            m_ptCbottom = new PointF(Math.Abs((ptWorkLtop.X) + (ptWorkRbottom.X - ptWorkLtop.X) / 2.0F), ptWorkRbottom.Y);

            m_ptCenter = new PointF(
                Math.Abs((ptWorkLtop.X) + (ptWorkRbottom.X - ptWorkLtop.X) / 2.0F),
                Math.Abs((ptWorkLtop.Y) + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2.0F));

            float froatsize = m_FontSize / 10.0F;

            // First handle pass: each anchor except the one matching m_Haitikijun gets a white 7×7
            // square. Each square starts 3.3 px left of and above the anchor's pixel position, so
            // it sits roughly centered on it. The size is in pixels, so handles keep the same size
            // at any zoom.
            if (m_Haitikijun != HAITIKIJUN.lefttop)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.rightbottom)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.leftcenter)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.leftbottom)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.centertop)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.centerbottom)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.righttop)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.rightcenter)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun != HAITIKIJUN.center)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(boder, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            // Second handle pass: the anchor equal to m_Haitikijun is drawn red. Since the first
            // pass skipped that anchor, one red square appears for each of the nine values tested
            // here. A value matching none of them leaves all nine handles white.
            if (m_Haitikijun == HAITIKIJUN.lefttop)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.rightbottom)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.leftcenter)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.leftbottom)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.centertop)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.centerbottom)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.righttop)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            if (m_Haitikijun == HAITIKIJUN.rightcenter)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }

            // The center handle keeps its light gray border even when it is the red one.
            if (m_Haitikijun == HAITIKIJUN.center)
            {
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
                m_g.DrawRectangle(boder, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / zoomratio_l - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / zoomratio_l - 3.3), 7, 7);
            }
        }


        /// <summary>
        /// Appends a ZukeiItem element for Fig under elem and then saves the whole xmlDocument to
        /// path, so each call rewrites the file. Values come from Fig, not from this object.
        /// Numbers go through ToString, so they follow the current culture's number format. The
        /// element and node references are kept in inherited fields and point at this figure's
        /// nodes afterward.
        /// </summary>
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            Type_elem = xmlDocument.CreateElement("ZukeiItem");
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            elem.AppendChild(Type_elem);

            Width_elem = xmlDocument.CreateElement("Width");
            Type_elem.AppendChild(Width_elem);
            Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Width_node.Value = Fig.m_PenWidth.ToString();
            Width_elem.AppendChild(Width_node);

            // Colors are written as a name plus R, G and B attributes. Alpha is not stored, so
            // translucency survives only through LucidFlag.
            Color_elem = xmlDocument.CreateElement("Color");
            Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name);
            Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());
            Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());
            Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());
            Type_elem.AppendChild(Color_elem);
            // The empty text node adds no content; all of the color's data is in its attributes.
            Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Color_elem.AppendChild(Color_node);

            FillColor_elem = xmlDocument.CreateElement("FillColor");
            FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name);
            FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            Type_elem.AppendChild(FillColor_elem);
            FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FillColor_elem.AppendChild(FillColor_node);

            FillFlag_elem = xmlDocument.CreateElement("FillFlag");
            Type_elem.AppendChild(FillFlag_elem);
            FillFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FillFlag_node.Value = Fig.m_FillFlag.ToString();
            FillFlag_elem.AppendChild(FillFlag_node);

            LucidFlag_elem = xmlDocument.CreateElement("LucidFlag");
            Type_elem.AppendChild(LucidFlag_elem);
            LucidFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            LucidFlag_node.Value = Fig.m_LucidFlag.ToString();
            LucidFlag_elem.AppendChild(LucidFlag_node);

            DashStyle_elem = xmlDocument.CreateElement("DashStyle");
            Type_elem.AppendChild(DashStyle_elem);
            DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Enum values are written by member name, for example Dash or leftbottom, so renaming
            // an enum member changes what is written.
            DashStyle_node.Value = Fig.m_PenDashStyle.ToString();
            DashStyle_elem.AppendChild(DashStyle_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            Type_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);

            // The points are written as stored, without sorting, so the start/end order is kept in
            // the file.
            Position_elem = xmlDocument.CreateElement("Position");
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Type_elem.AppendChild(Position_elem);
            Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Position_elem.AppendChild(Position_node);

            // 設定ファイル配存
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Same record shape as Write_XML but under an ObjType element and without Position, so
        /// only the figure's style is stored. It also saves the whole document to path on each
        /// call.
        /// </summary>
        public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            Type_elem = xmlDocument.CreateElement("ObjType");
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            elem.AppendChild(Type_elem);

            Width_elem = xmlDocument.CreateElement("Width");
            Type_elem.AppendChild(Width_elem);
            Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Width_node.Value = Fig.m_PenWidth.ToString();
            Width_elem.AppendChild(Width_node);

            Color_elem = xmlDocument.CreateElement("Color");
            Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name);
            Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());
            Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());
            Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());
            Type_elem.AppendChild(Color_elem);
            Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Color_elem.AppendChild(Color_node);

            FillColor_elem = xmlDocument.CreateElement("FillColor");
            FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name);
            FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            Type_elem.AppendChild(FillColor_elem);
            FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FillColor_elem.AppendChild(FillColor_node);

            FillFlag_elem = xmlDocument.CreateElement("FillFlag");
            Type_elem.AppendChild(FillFlag_elem);
            FillFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FillFlag_node.Value = Fig.m_FillFlag.ToString();
            FillFlag_elem.AppendChild(FillFlag_node);

            LucidFlag_elem = xmlDocument.CreateElement("LucidFlag");
            Type_elem.AppendChild(LucidFlag_elem);
            LucidFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            LucidFlag_node.Value = Fig.m_LucidFlag.ToString();
            LucidFlag_elem.AppendChild(LucidFlag_node);

            DashStyle_elem = xmlDocument.CreateElement("DashStyle");
            Type_elem.AppendChild(DashStyle_elem);
            DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DashStyle_node.Value = Fig.m_PenDashStyle.ToString();
            DashStyle_elem.AppendChild(DashStyle_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            Type_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);


            // 設定ファイル配存
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Builds an item element with lowercase names and numeric codes under PageName_elem, and
        /// does not save the document. PageName_elem is appended to elem first. In System.Xml,
        /// appending a node that already has a parent moves it, so reusing one page element for
        /// several figures keeps it in one place.
        /// </summary>
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem,string ObjName, int LandScape,string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
        {
            elem.AppendChild(PageName_elem);

            Type_elem = xmlDocument.CreateElement("item");
            Type_elem.SetAttribute("type", "rect");
            // The disp attribute is always written as 0.
            int wk = 0;
            Type_elem.SetAttribute("disp", wk.ToString());
            PageName_elem.AppendChild(Type_elem);

            Position_elem = xmlDocument.CreateElement("position");
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Type_elem.AppendChild(Position_elem);

            // 線色属性の設定
            Color_elem = xmlDocument.CreateElement("color");
            // Pen color as separate r, g and b attributes, with no name and no alpha.
            Color_elem.SetAttribute("r", Fig.m_PenColor.R.ToString());
            Color_elem.SetAttribute("g", Fig.m_PenColor.G.ToString());
            Color_elem.SetAttribute("b", Fig.m_PenColor.B.ToString());
            Type_elem.AppendChild(Color_elem);

            // 線種属性の設定
            DashStyle_elem = xmlDocument.CreateElement("type");
            // Dash codes: Solid 0, Dash 1, DashDot 2, DashDotDot 3. Any other style still gets a
            // type element, but without a value attribute.
            if (Fig.m_PenDashStyle == DashStyle.Solid)
            {
                DashStyle_elem.SetAttribute("value", "0");
            }
            else if (Fig.m_PenDashStyle == DashStyle.Dash)
            {
                DashStyle_elem.SetAttribute("value", "1");
            }
            else if (Fig.m_PenDashStyle == DashStyle.DashDot)
            {
                DashStyle_elem.SetAttribute("value", "2");
            }
            else if (Fig.m_PenDashStyle == DashStyle.DashDotDot)
            {
                DashStyle_elem.SetAttribute("value", "3");
            }
            Type_elem.AppendChild(DashStyle_elem);

            // 線幅属性の設定
            Width_elem = xmlDocument.CreateElement("width");
            // The width is the raw millimeter value, with no zoom or DPI scaling.
            Width_elem.SetAttribute("value", Fig.m_PenWidth.ToString());
            Type_elem.AppendChild(Width_elem);

            // 塗り色
            FillColor_elem = xmlDocument.CreateElement("backcolor");
            FillColor_elem.SetAttribute("r", Fig.m_FillColor.R.ToString());
            FillColor_elem.SetAttribute("g", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("b", Fig.m_FillColor.B.ToString());

            // The fill attribute ends as 0 when fill is off, 1 for an opaque fill and 2 for a
            // translucent one. The first block writes 0 or 1, and the second overwrites it only
            // when fill is on, so LucidFlag has no effect without fill.
            int intFillFlag = 0;
            if (Fig.m_FillFlag == true )
            {
                intFillFlag = 1;
                FillColor_elem.SetAttribute("fill", intFillFlag.ToString());
            }
            else
            {
                intFillFlag = 0;
                FillColor_elem.SetAttribute("fill", intFillFlag.ToString());
            }

            int intLucidFlag = 0;
            if (Fig.m_FillFlag == true)
            {
                if (Fig.m_LucidFlag == true)
                {
                    intLucidFlag = 2;
                    FillColor_elem.SetAttribute("fill", intLucidFlag.ToString());
                }
                else
                {
                    intLucidFlag = 1;
                    FillColor_elem.SetAttribute("fill", intLucidFlag.ToString());
                }
            }
            Type_elem.AppendChild(FillColor_elem);

        }


        /// <summary>
        /// 任意の２点から座標位置取得
        /// </summary>
        /// <param name="sp">始点座標値</param>
        /// <param name="ep">終点座標値</param>
        /// <param name="ptWorkLtop">左上点</param>
        /// <param name="ptWorkRbottom">右下点</param>
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            // Each axis is sorted on its own, so the result is the same box whichever diagonal the
            // points form. Example: sp (30,5) and ep (10,20) give ptWorkLtop (10,5) and
            // ptWorkRbottom (30,20). Equal coordinates take the sp branch, which gives the same
            // values. Top means the smaller Y, matching GDI+ where Y grows downward.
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
