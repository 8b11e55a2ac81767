/*
 * Models one straight-line figure on a drawing sheet, with start and end points in millimetres.
 * The points and pen settings are set by the default constructor, by init or by the copy
 * constructor. DispZukei then draws the line on a Graphics, scaling millimetres by the zoom ratio
 * and the device DPI and shifting by a print offset. DispSelectedMode works out the bounding-box
 * handle points from the two endpoints, stores them in the m_pt handle fields and draws the
 * outline and handles, with the placement reference point in red. Write_XML, WriteObjInputData_XML
 * and WritePDF_XML copy the same pen and point values into XML elements in three different
 * layouts.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;

namespace CallaRen
{
    /// <summary>
    /// Derives from clsFigure and overrides its drawing and XML writers for a two-point line; its
    /// own logic reads the start and end points, the pen settings and the placement reference
    /// point, and the copy constructor is the only place that touches the inherited fill, font,
    /// table and image fields.
    /// </summary>
    public class clsLine : clsFigure
    {
        /// <summary>
        /// The start cap, end cap and cap widths are not set here, so they keep whatever value they
        /// already hold when the object is created.
        /// </summary>
        public clsLine()
        { // CONSTRUCTOR
            // このオブジェクトが生成された場合
            // Default Value
            m_PenColor = Color.Black;           // 線の色
            // Width is in the same millimetre units that DispZukei converts, so 0.1 at zoom 1 on a
            // 96 dpi surface draws about 0.1*96/25.4, roughly 0.38 pixels wide.
            m_PenWidth = 0.1F;                    // 線の太さ
            m_PenDashStyle = DashStyle.Solid;   // 線の種類
            // leftbottom is the handle DispSelectedMode paints red for a new line until init or a
            // copy changes the reference point.
            m_Haitikijun = HAITIKIJUN.leftbottom;           // 配置基準点
            // This string is written out as the Type attribute by Write_XML and
            // WriteObjInputData_XML, so it names the figure kind in saved files.
            m_ZukeiType = "直線";
            // With both points at (0,0) a line used before init has zero length, and
            // DispSelectedMode would give a zero-size outline with all nine handles on one spot.
            m_ptStart = new PointF(0,0);           // 開始座標
            m_ptEnd = new PointF(0,0);             // 終了座標
            // The work points are kept equal to the real points here and in init; only the copy
            // constructor copies them separately, so a copy keeps any difference between them.
            m_ptStartWork = new PointF(0,0);           // 開始座標
            m_ptEndWork = new PointF(0,0);             // 終了座標
        }

        /// <summary>
        /// Overwrites the pen, cap, point, reference point, selection and type values in one call,
        /// and leaves the fill, font and other inherited fields unchanged. PointF is a struct, so
        /// the stored points do not change if the caller later changes its own variables.
        /// </summary>
        public void init(Color PenColor, float PenWidth, DashStyle PenDashStyle,
                     PENSTARTCAP PenStartcap, PENENDCAP PenEndcap,
                     float PenStartcapWidth, float PenEndcapWidth,
                     PointF ptStart, PointF ptEnd, HAITIKIJUN Haitikijun, bool Selectedflag, string ZukeiType)
        { // INITIALIZE
            //Pen（線）情報
            m_PenColor = PenColor;
            m_PenWidth = PenWidth;
            m_PenDashStyle = PenDashStyle;
            m_PenStartcap = PenStartcap;
            m_PenEndcap = PenEndcap;
            // Cap widths are stored here and carried by the copy constructor, but DispZukei draws
            // the end circles at a fixed 10 by 10 device units, so these widths do not change what
            // this class draws.
            m_PenStartcapWidth = PenStartcapWidth;
            m_PenEndcapWidth = PenEndcapWidth;
            m_ptStart = ptStart;
            m_ptEnd = ptEnd;
            //図形情報
            m_Haitikijun = Haitikijun;                        // 配置基準点
            // The flag is stored as given; DispSelectedMode does not read it, so it does not by
            // itself turn the handles on or off.
            m_Selectedflag = Selectedflag;                // 選択状態フラグ
            m_ZukeiType = ZukeiType;
            // Resetting the work points to the new start and end drops any earlier difference
            // between them and the real points.
            m_ptStartWork = ptStart;
            m_ptEndWork = ptEnd;
        }

        /// <summary>
        /// Builds an independent copy of another line by assigning every field in turn, including
        /// fill, font, table, image and page values that a plain line never draws. Value fields and
        /// strings are copied by assignment, while the table dictionary is rebuilt entry by entry
        /// so the two objects do not hold the same table set objects.
        /// </summary>
        public clsLine(clsLine d)
        { // ADDED FOR INHERITANCE COPY
            //Pen（線）情報
            this.m_PenColor = d.m_PenColor;             // 線の色
            this.m_PenWidth = d.m_PenWidth;             // 線の太さ
            this.m_PenDashStyle = d.m_PenDashStyle;     // 線の種類
            this.m_PenStartcap = d.m_PenStartcap;       // 開始点の形状
            this.m_PenEndcap = d.m_PenEndcap;           // 終了点の形状
            this.m_PenStartcapWidth = d.m_PenStartcapWidth;
            this.m_PenEndcapWidth = d.m_PenEndcapWidth;
            //Brush（塗りつぶし）情報
            this.m_FillColor = d.m_FillColor;           // 塗りつぶし色
            this.m_FillFlag = d.m_FillFlag;             // 塗りつぶしフラグ
            this.m_LucidFlag = d.m_LucidFlag;           // 透過フラグ
            this.m_MentoriFlag = d.m_MentoriFlag;       // 面取りフラグ
            this.m_ptStart = d.m_ptStart;               // 開始座標
            this.m_ptEnd = d.m_ptEnd;                   // 終了座標
            this.m_ptStartWork = d.m_ptStartWork;
            this.m_ptEndWork = d.m_ptEndWork;
            this.m_ZukeiType = d.m_ZukeiType;
            this.m_Selectedflag = d.m_Selectedflag;     // 選択状態フラグ
            // The text and font fields are carried over unchanged so that a copy matches its
            // source field for field.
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
            // The handle points are copied as they were last calculated in the source; they stay
            // as they are until DispSelectedMode runs on the copy and recalculates them from its
            // own endpoints.
            this.m_ptLtop = d.m_ptLtop;                 // 図形の各頂点座標（図形の外接する四角の左上）
            this.m_ptLcenter = d.m_ptLcenter;           // 図形の各頂点座標（図形の外接する四角の左中）
            this.m_ptLbottom = d.m_ptLbottom;           // 図形の各頂点座標（図形の外接する四角の左下）
            this.m_ptCtop = d.m_ptCtop;                 // 図形の各頂点座標（図形の外接する四角の中上）
            this.m_ptCbottom = d.m_ptCbottom;           // 図形の各頂点座標（図形の外接する四角の中下）
            this.m_ptRtop = d.m_ptRtop;                 // 図形の各頂点座標（図形の外接する四角の右上）
            this.m_ptRcenter = d.m_ptRcenter;           // 図形の各頂点座標（図形の外接する四角の右中）
            this.m_ptRbottom = d.m_ptRbottom;           // 図形の各頂点座標（図形の外接する四角の右下）
            this.m_ptCenter = d.m_ptCenter;             // 図形の各頂点座標（図形の外接する四角の中心）
            // The table layout fields are copied by plain assignment, before the dictionary below
            // is rebuilt entry by entry.
            this.m_TitleRowheight =d.m_TitleRowheight;	//タイトル行の高さ
            this.m_Rowheight = d.m_Rowheight;	        //行高さ
            this.m_RowCount = d.m_RowCount;	            //行数
            this.m_ColumnCount = d.m_ColumnCount;	    //列数
            this.m_HeimenWidth = d.m_HeimenWidth;	    //塀面の長さ
            this.m_TitleBackColor = d.m_TitleBackColor;	//タイトルの背景色
            this.m_MeisyoBackColor = d.m_MeisyoBackColor;//名称列の背景色
            this.m_OtherBackColor = d.m_OtherBackColor;//その他の背景色
            this.m_ColumnWidth = d.m_ColumnWidth;	    //各列の幅
            this.m_TableType = d.m_TableType;	        //表の種類
            this.m_CurrentTableMode = d.m_CurrentTableMode;
            this.m_GoukeiDisp = d.m_GoukeiDisp;	        //再構成のタイプで計算した合計無し,大,中を選択
            this.m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;	        //再構成のタイプで計算した合計無し,大,中を選択
            // This object's dictionary must already exist, because this constructor never creates
            // it. Clearing it first means the Add calls below never meet a key that is already
            // present.
            m_TableDic.Clear();
            foreach (int k in d.m_TableDic.Keys)
            {
                // A new clsTableSet is made from each source entry, so the two dictionaries hold
                // different objects under the same integer keys.
                clsTableSet clT = new clsTableSet(d.m_TableDic[k]);
                this.m_TableDic.Add(k, clT);
            }
            // File and folder names are copied as strings, so the copy points to the same file
            // locations as its source.
            this.m_FileName = d.m_FileName;
            this.m_FileIndex = d.m_FileIndex;
            this.m_WorkFolder = d.m_WorkFolder;
            this.m_SaveFolder = d.m_SaveFolder;
            // フォームに図形が張り付くときのポインタをためるワーク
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
            // The reference point is copied so that the copy marks the same handle in red in
            // DispSelectedMode.
            this.m_Haitikijun = d.m_Haitikijun;                        // 配置基準点
            this.m_blnLineVisible = d.m_blnLineVisible;
            this.m_blnPageChange = d.m_blnPageChange;                  // フォルダチェンジ
            this.m_SetPageNumDisp = d.m_SetPageNumDisp;                // ページ番号表示位置
            this.m_strPageNum = d.m_strPageNum;
            this.m_strAllPageNum = d.m_strAllPageNum;
            // This is the last field copied; no validation of the source values is done anywhere
            // in this constructor.
            this.m_NinniCount = d.m_NinniCount;
        }

        // 図形表記メソッド
        public override void DispZukei(Graphics m_g,float zoomratio, int ViewWidth,int ViewHeight, float PrintPosGap_X,float PrintPosGap_Y)
        {
            // zoomratio must be non-zero; a zero ratio makes Zoomnuq infinite and every converted
            // length zero or undefined.
            float Zoomnuq = 1F / zoomratio;

            // Stored coordinates and width are in millimetres; dividing by Zoomnuq (1/zoomratio)
            // multiplies by the zoom, and DpiX/25.4 turns millimetres into device pixels. Example:
            // width 0.1 at zoom 2 on a 96 dpi surface gives 0.1*2*96/25.4, about 0.76 pixels.
            Pen myPen = new Pen(m_PenColor, m_PenWidth / Zoomnuq * m_g.DpiX / 25.4F);
            // DashStyle is set on the pen first because the if chain below tests the pen's style,
            // not the field, to choose a custom pattern.
            myPen.DashStyle = m_PenDashStyle;

            // Round caps are forced here whatever m_PenStartcap and m_PenEndcap hold; those two
            // fields only decide whether the extra circle below is drawn.
            myPen.StartCap = LineCap.Round;
            myPen.EndCap = LineCap.Round;

            // Custom dash patterns replace the GDI+ defaults for these three styles only; Dot and
            // other styles keep the library pattern. Pattern entries are multiples of the pen
            // width, so the dashes grow with zoom along with the line.
            if (myPen.DashStyle == DashStyle.Dash)
            {
                // The offset moves the start of the pattern two pen widths along the line, so the
                // line does not have to begin at the start of a dash.
                myPen.DashOffset = 2;
                // The dash is 2 pen widths and the gap 1.5; with the 0.76 pixel pen from the
                // example above this is about 1.5 pixels of dash and 1.1 pixels of gap.
                myPen.DashPattern = new float[] { 2, 1.5f };
            }
            else if (myPen.DashStyle == DashStyle.DashDot)
            {
                myPen.DashOffset = 2;
                // For DashDot the pattern reads dash 2, gap 2, long dash 14, gap 2, each in pen
                // widths.
                myPen.DashPattern = new float[] { 2, 2, 14, 2 };
            }
            else if (myPen.DashStyle == DashStyle.DashDotDot)
            {
                // Uses the same offset of 2 as the Dash and DashDot branches, so all three custom
                // styles start their patterns alike.
                myPen.DashOffset = 2;
                // For DashDotDot two short dashes come before the long one: 2,2,2,2 then 14,2.
                myPen.DashPattern = new float[] { 2, 2, 2, 2, 14, 2 };

            }

            // DashCap must be set after DashStyle and DashPattern so each dash segment ends
            // rounded.
            myPen.DashCap = DashCap.Round;

            //SI単位系に直して描画する
            m_g.DrawLine(myPen, (m_ptStart.X - PrintPosGap_X) / Zoomnuq * m_g.DpiX / 25.4F, (m_ptStart.Y - PrintPosGap_Y) / Zoomnuq * m_g.DpiY / 25.4F, (m_ptEnd.X - PrintPosGap_X) / Zoomnuq * m_g.DpiX / 25.4F, (m_ptEnd.Y - PrintPosGap_Y) / Zoomnuq * m_g.DpiY / 25.4F);

            // 線の両端を描く
            Pen pStroke = new Pen(m_PenColor,
                                  m_PenWidth / Zoomnuq * m_g.DpiX / 25.4F);

            // The end circles are placed without the PrintPosGap offset, so on a shifted print
            // they do not follow the shifted line.
            if (m_PenStartcap != PENSTARTCAP.regular)
            {
                // Only the circle start shape adds drawing; any other value that is not regular
                // falls through and draws nothing extra.
                if (m_PenStartcap == PENSTARTCAP.circle)
                {
                    // The circle's top-left corner sits on the start point and its size stays 10
                    // by 10 device units at every zoom, unlike the line width.
                    m_g.DrawEllipse(pStroke,
                                    m_ptStart.X / Zoomnuq * m_g.DpiX / 25.4F, m_ptStart.Y / Zoomnuq * m_g.DpiY / 25.4F,
                                    10, 10); // ペン、楕円左上、楕円サイズ
                }
            }

            // Only the circle end shape is drawn; any other non-regular value draws nothing extra.
            if (this.m_PenEndcap != PENENDCAP.regular)
            {
                if (this.m_PenEndcap == PENENDCAP.circle)
                {
                    // The ellipse's top-left corner is placed on the end point, so the circle sits
                    // to the right of and below it rather than centred. Example: end (30,20) at
                    // zoom 1 on 96 dpi gives a top-left of about (113.4,75.6), and the circle
                    // reaches to (123.4,85.6).
                    m_g.DrawEllipse(pStroke,
                                    (float)m_ptEnd.X / Zoomnuq * m_g.DpiX / 25.4F, (float)m_ptEnd.Y / Zoomnuq * m_g.DpiY / 25.4F,
                                    10, 10); // ペン、楕円左上、楕円サイズ
                }
            }
        }

        // 選択されているときの各種枠を書く
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
            // Same reciprocal as in DispZukei; every length below is divided by it, which is the
            // same as multiplying by zoomratio.
            float Zoomnuq =1F / zoomratio;

            // This fully opaque light grey pen (alpha 255) draws only the border of the centre
            // handle.
            Pen mygraypen = new Pen(
                Color.FromArgb(255,230,230,230)
                );
            // Both points start at (0,0) and are fully overwritten through the ref parameters of
            // GetPoint, so their starting value does not matter.
            PointF pLtop = new PointF();
            PointF pRbottom = new PointF();
            // GetPoint orders the two endpoints so pLtop holds the smaller X and Y and pRbottom
            // the larger, whichever direction the line was drawn.
            GetPoint(m_ptStart, m_ptEnd, ref pLtop, ref pRbottom);

            // 各頂点座標（図形の外接する四角の各位置座標）を求める
            m_ptLtop = new PointF(pLtop.X, pLtop.Y);              // Point（左上座標）プロパティ値を返す(図形の外接する四角の左上）
            // The handle points are stored in fields, not just drawn, so they stay available after
            // this call. In this class they are recalculated only here, so after the endpoints
            // move they hold the old box until this method runs again.
            m_ptLbottom = new PointF(pLtop.X, pRbottom.Y);        // Point（左下座標）プロパティ値を返す(図形の外接する四角の左下）
            m_ptRtop = new PointF(pRbottom.X, pLtop.Y);           // Point（右上座標）プロパティ値を返す(図形の外接する四角の右上）
            // Math.Abs only changes the result when the midpoint is negative; coordinates are
            // expected to be on the sheet, so it normally returns the plain midpoint.
            m_ptLcenter = new PointF(
                pLtop.X, Math.Abs((pLtop.Y + (pRbottom.Y - pLtop.Y) / 2))
                );              // Point（左中座標）プロパティ値を返す(図形の外接する四角の左中）
            // The right-centre handle uses the same Y midpoint as the left-centre one; with Ltop
            // (10,20) and Rbottom (30,40) they are (10,30) and (30,30).
            m_ptRcenter = new PointF
                (
                    pRbottom.X, Math.Abs((pLtop.Y + (pRbottom.Y - pLtop.Y) / 2))
                );              // Point（右中座標）プロパティ値を返す(図形の外接する四角の右中）
            m_ptRbottom = new PointF(pRbottom.X, pRbottom.Y);     // Point（右下座標）プロパティ値を返す(図形の外接する四角の右下）
            // The X midpoint is shared by the top and bottom centre handles; with the same box
            // Ctop is (20,20) and Cbottom is (20,40).
            m_ptCtop = new PointF(Math.Abs((pLtop.X + (pRbottom.X - pLtop.X) / 2)), pLtop.Y); // Point（中上座標）プロパティ値を返す(図形の外接する四角の中上）
            m_ptCbottom = new PointF(
                Math.Abs((pLtop.X + (pRbottom.X - pLtop.X) / 2)), pRbottom.Y
                ); // Point（中下座標）プロパティ値を返す(図形の外接する四角の中下）

            // Example: start (10,40) and end (30,20) give Ltop (10,20), Rbottom (30,40) and Center
            // (20,30).
            m_ptCenter = new PointF(
              Math.Abs((pLtop.X + (pRbottom.X - pLtop.X) / 2)), Math.Abs((pLtop.Y + (pRbottom.Y - pLtop.Y) / 2))
              );                                                // Point（中心座標）プロパティ値を返す(図形の外接する四角の中心）

            // 図形を囲む線を書く（図形が見えない時）
            float startpointx;
            // Despite the names, the last two of these four values hold the outline's width and
            // height in device pixels, not an end corner.
            float startpointy;
            float EndPointx;
            float EndPointy;
            // This outline uses the smaller corner and the absolute size, so it matches the box
            // from GetPoint. A horizontal or vertical line gives a rectangle of zero height or
            // width.
            if (m_ptStart.X < m_ptEnd.X)
            {
                // DPI and zoom are applied in the opposite order to DispZukei, but multiplying and
                // dividing commute, so both give the same pixel positions apart from float
                // rounding.
                startpointx = (m_ptStart.X) * m_g.DpiX / 25.4F / Zoomnuq;
            }
            else
            {
                startpointx = (m_ptEnd.X) * m_g.DpiX / 25.4F / Zoomnuq;
            }

            // When the two Y values are equal the else branch takes the end Y, which is the same
            // number, so either branch gives the same top edge.
            if (m_ptStart.Y < m_ptEnd.Y)
            {
                startpointy = m_ptStart.Y * m_g.DpiY / 25.4F / Zoomnuq;
            }
            else
            {
                startpointy = m_ptEnd.Y * m_g.DpiY / 25.4F / Zoomnuq;
            }

            // Example: start (10,40) and end (30,20) at zoom 1 on 96 dpi give a left of 37.8, a
            // top of 75.6 and a width and height of about 75.6 pixels each.
            EndPointx = Math.Abs(m_ptEnd.X - m_ptStart.X) * m_g.DpiX / 25.4F / Zoomnuq;
            EndPointy = Math.Abs(m_ptEnd.Y - m_ptStart.Y) * m_g.DpiY / 25.4F / Zoomnuq;
            // The outline is drawn without the PrintPosGap offset, since DispSelectedMode works
            // only in screen space.
            m_g.DrawRectangle(Pens.Black, startpointx, startpointy, EndPointx, EndPointy);

            // 配置基準点を白（選択状態）に
            //配置基準点を選択にしたときにだけ塗る
            //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
            if (this.m_Haitikijun != HAITIKIJUN.lefttop)
            {
                // Each handle is a 7 by 7 square whose corner sits 3.3 pixels up and left of the
                // point, so it is nearly centred on it (7/2 is 3.5). Its size stays 7 device units
                // at every zoom. Each white block skips the one handle that equals m_Haitikijun;
                // if that field held a value other than these nine, every handle would be white
                // and none red.
                m_g.FillRectangle(
                        Brushes.White,
                        (float)((this.m_ptLtop.X) * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)((this.m_ptLtop.Y) * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        );
                // The border is drawn after the white fill so the black edge stays visible on top
                // of it.
                m_g.DrawRectangle(Pens.Black,
                        (float)((this.m_ptLtop.X) * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)((this.m_ptLtop.Y) * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        );
            }

            // Same white-then-border pattern for the right-bottom corner, skipped when that corner
            // is the reference point.
            if (this.m_Haitikijun != HAITIKIJUN.rightbottom)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                        (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                        (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        ); // 白い四角を描く
            }

            // The left-centre handle uses the Y midpoint calculated above, so it sits halfway down
            // the left edge of the box.
            if (this.m_Haitikijun != HAITIKIJUN.leftcenter)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                     (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                     (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                     7, 7
                     ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                     (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                     (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                     7, 7
                     ); // 白い四角を描く
            }

            // The left-bottom corner is the default reference point from the constructor, so for a
            // new line this block is skipped and the red block below draws it instead.
            if (this.m_Haitikijun != HAITIKIJUN.leftbottom)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                    (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                    (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }

            // The top-centre handle uses the shared X midpoint on the top edge of the box.
            if (this.m_Haitikijun != HAITIKIJUN.centertop)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                    (float)(m_ptCtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                    (float)(m_ptCtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }

            // The bottom-centre handle uses the shared X midpoint on the bottom edge of the box.
            if (this.m_Haitikijun != HAITIKIJUN.centerbottom)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                    (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                    (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }

            // The right-top corner combines the right X with the top Y from GetPoint.
            if (this.m_Haitikijun != HAITIKIJUN.righttop)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                    (float)(m_ptRtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                    (float)(m_ptRtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }

            // The right-centre handle pairs the right X with the shared Y midpoint.
            if (this.m_Haitikijun != HAITIKIJUN.rightcenter)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                    (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                    (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }

            // The centre handle uses a light grey border instead of black, both in the white
            // branch and the red branch, so it stands apart from the edge handles.
            if (this.m_Haitikijun != HAITIKIJUN.center)
            {
                //配置基準点を選択にしたときにだけ塗る
                //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
                m_g.FillRectangle(Brushes.White,
                        (float)(m_ptCenter.X * m_g.DpiX   / 25.4F / Zoomnuq - 3.3),
                        (float)(m_ptCenter.Y * m_g.DpiY   / 25.4F / Zoomnuq - 3.3),
                        7, 7
                    ); // ペン、楕円左上、楕円サイズ

                // For a horizontal or vertical line the centre lies on the line itself, so this
                // grey-bordered square is drawn over the line's outline.
                m_g.DrawRectangle(mygraypen,
                    (float)(m_ptCenter.X * m_g.DpiX   / 25.4F / Zoomnuq - 3.3),
                    (float)(m_ptCenter.Y * m_g.DpiY   / 25.4F / Zoomnuq - 3.3),
                    7, 7
                    ); // 白い四角を描く
            }


            //配置基準点を赤（選択状態）に
            //配置基準点を選択にしたときにだけ塗る
            //配置基準点を選択にしたときの、配置基準点を塗る色の設定。
            if (this.m_Haitikijun == HAITIKIJUN.lefttop)
            {
                // The red blocks run after all the white ones, and only the block whose value
                // equals m_Haitikijun draws, so exactly one handle is red when the field holds one
                // of the nine values.
                m_g.FillRectangle(Brushes.Red,
                                (float)(m_ptLtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                                (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                                7, 7
                                ); // ペン、楕円左上、楕円サイズ

                // The red handles keep a black border like the white ones; only the centre handle
                // uses the grey pen.
                m_g.DrawRectangle(Pens.Black,
                                (float)(m_ptLtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                                (float)(m_ptLtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                                7, 7
                                ); // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.rightbottom)
            {
                // Uses the same 3.3 offset and 7 by 7 size as the white handles, so the red square
                // sits exactly where the white one would have been.
                m_g.FillRectangle(Brushes.Red,
                                (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                                7, 7
                                ); // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                                (float)(m_ptRbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                                7, 7
                                ); // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.leftcenter)
            {
                // Uses the stored left-centre point, so the red mark follows the box calculated at
                // the top of this method.
                m_g.FillRectangle(Brushes.Red,
                            (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                            (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                            7, 7
                            );                // ペン、楕円左上、楕円サイズ

                m_g.DrawRectangle(Pens.Black,
                            (float)(m_ptLcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                            (float)(m_ptLcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                            7, 7
                            );                // 白い四角を描く）
            }

            if (this.m_Haitikijun == HAITIKIJUN.leftbottom)
            {
                // This is the branch taken for a new line, because the constructor sets leftbottom
                // as the reference point.
                m_g.FillRectangle(Brushes.Red,
                            (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                            (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                            7, 7
                            );                // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(Pens.Black,
                            (float)(m_ptLbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                            (float)(m_ptLbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                            7, 7
                            );                // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.centertop)
            {
                // The top-centre red handle uses the same shared X midpoint as its white version.
                m_g.FillRectangle(Brushes.Red,
                        (float)(m_ptCtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        );                // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(Pens.Black,
                        (float)(m_ptCtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3),
                        (float)(m_ptCtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3),
                        7, 7
                        );                // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.centerbottom)
            {
                // Same fill and border pair as the other red handles, written on single lines.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.righttop)
            {
                // The right-top red handle is placed at the right X and top Y of the box.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.rightcenter)
            {
                // The right-centre red handle uses the shared Y midpoint.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // 白い四角を描く
            }

            if (this.m_Haitikijun == HAITIKIJUN.center)
            {
                // For the centre point the fill is red but the border keeps the grey pen, as in
                // the white branch.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // ペン、楕円左上、楕円サイズ
                m_g.DrawRectangle(mygraypen, (float)(m_ptCenter.X * m_g.DpiX / 25.4F / Zoomnuq - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4F / Zoomnuq - 3.3), 7, 7); // 白い四角を描く
            }
        }

        // 現在の状態をＸＭＬファイルに書き込む
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            // Reads every value from Fig, not from this object, so any clsFigure passed in is
            // written in line form. The element and node fields are reassigned on each call, so
            // after it returns they point only at the nodes just written. The output is a
            // ZukeiItem element under elem holding Width, Color, DashStyle, Haitikijun and
            // Position children.
            Type_elem = xmlDocument.CreateElement("ZukeiItem");            // "ZukeiItem"ノードを作成する
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);            // "Type"属性を追加する
            elem.AppendChild(Type_elem);                              // Type_elemエレメントをaddChildメソッドで"Fig"ノード直下に追加する

            Width_elem = xmlDocument.CreateElement("Width");     // "Width"ノードを作成する
            Type_elem.AppendChild(Width_elem);                  // Width_elemエレメントをaddChildメソッドで"ZukeiItem"ノード直下に追加する
            // A text node has no name, so the name and namespace are empty; its value is filled in
            // on the next line.
            Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Numbers use the current culture's ToString, so the decimal separator in the file
            // follows the machine's regional settings.
            Width_node.Value = Fig.m_PenWidth.ToString();          // 文字列を要素に追加
            Width_elem.AppendChild(Width_node);

            Color_elem = xmlDocument.CreateElement("Color");     // "Color"ノードを作成する
            // ColorName is written next to the R, G and B values; alpha is not written, so a
            // translucent colour loses its transparency when saved.
            Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name);        // Fig.m_PenColor.Name（色の名前）を取り出す。
            Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());        // Fig.m_PenColor.B（色のBの値）を取り出す。
            Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());        // Fig.m_PenColor.G（色のGの値）を取り出す。
            Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());        // Fig.m_PenColor.R（色のRの値）を取り出す。
            Type_elem.AppendChild(Color_elem);                  // Color_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            // The empty text child makes the Color element serialize with a start and an end tag
            // instead of a self-closing tag; all of its data is in the attributes.
            Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Color_elem.AppendChild(Color_node);

            DashStyle_elem = xmlDocument.CreateElement("DashStyle");     // "DashStyle"ノードを作成する
            Type_elem.AppendChild(DashStyle_elem);                  // DashStyle_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // The dash style is stored by enum name, for example "DashDot", so renaming enum
            // members would break reading older files.
            DashStyle_node.Value = Fig.m_PenDashStyle.ToString();    // 文字列を要素に追加
            DashStyle_elem.AppendChild(DashStyle_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");     // "Haitikijun"ノードを作成する
            Type_elem.AppendChild(Haitikijun_elem);                  // Haitikijun_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // The reference point is written by enum name, in the same way as the dash style
            // above.
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();    // 文字列を要素に追加
            Haitikijun_elem.AppendChild(Haitikijun_node);

            // Attributes go in the order ey, ex, sy, sx; readers should look them up by name, not
            // by position.
            Position_elem = xmlDocument.CreateElement("Position");     // "Position"ノードを作成する
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Type_elem.AppendChild(Position_elem);                  // Position_elemエレメントをaddChildメソッドで"ZukeiItem"ノード直下に追加する
            // Position also gets an empty text child, as Color does, so it too is written with a
            // start and an end tag.
            Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Position_elem.AppendChild(Position_node);

            // ＸＭＬファイルを出力する
            xmlDocument.Save(path);
        }

        //現在の状態をＸＭＬファイルに書き込む
        public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            // Writes the same Width, Color, DashStyle and Haitikijun children as Write_XML but
            // under an ObjType element and without Position, so this output holds the line's style
            // but not its coordinates.
            Type_elem = xmlDocument.CreateElement("ObjType");            // "ObjType"ノードを作成する

            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);            // "Type"属性を追加する
            elem.AppendChild(Type_elem);                              // Type_elemエレメントをaddChildメソッドで"Fig"ノード直下に追加する

            Width_elem = xmlDocument.CreateElement("Width");     // "Width"ノードを作成する
            Type_elem.AppendChild(Width_elem);                  // Width_elemエレメントをaddChildメソッドで"ObjType"ノード直下に追加する
            Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Width uses the current culture's ToString, the same as Write_XML.
            Width_node.Value = Fig.m_PenWidth.ToString();          // 文字列を要素に追加
            Width_elem.AppendChild(Width_node);

            Color_elem = xmlDocument.CreateElement("Color");     // "Color"ノードを作成する
            Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name);        // Fig.m_PenColor.Name（色の名前）を取り出す。
            Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());        // Fig.m_PenColor.B（色のBの値）を取り出す。
            Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());        // Fig.m_PenColor.G（色のGの値）を取り出す。
            Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());        // Fig.m_PenColor.R（色のRの値）を取り出す。
            Type_elem.AppendChild(Color_elem);                  // Color_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Color_elem.AppendChild(Color_node);

            DashStyle_elem = xmlDocument.CreateElement("DashStyle");     // "DashStyle"ノードを作成する
            Type_elem.AppendChild(DashStyle_elem);                  // DashStyle_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            DashStyle_node.Value = Fig.m_PenDashStyle.ToString();    // 文字列を要素に追加
            DashStyle_elem.AppendChild(DashStyle_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");     // "Haitikijun"ノードを作成する
            Type_elem.AppendChild(Haitikijun_elem);                  // Haitikijun_elemエレメントをaddChildメソッドで"Type"ノード直下に追加する
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // The reference point is again written by enum name.
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();    // 文字列を要素に追加
            Haitikijun_elem.AppendChild(Haitikijun_node);

            // ＸＭＬファイルを出力する
            xmlDocument.Save(path);
        }

        //帳票PDF作成用図形座標出力
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
        {
            // Appending a node that is already a child of elem moves it to the end rather than
            // adding a second copy, so calling this with the same page element several times keeps
            // only one copy of it.
            elem.AppendChild(PageName_elem);

            // The PDF layout uses lower-case names (item, position, color, type, width) and
            // attributes for every value, unlike the two writers above.
            Type_elem = xmlDocument.CreateElement("item");  //直線
            Type_elem.SetAttribute("type", "line");
            // disp is always 0 for lines.
            int DispFlag = 0;
            Type_elem.SetAttribute("disp", DispFlag.ToString());
            // Each call adds a new item under the page element, so several lines on one page
            // become sibling items.
            PageName_elem.AppendChild(Type_elem);

            Position_elem = xmlDocument.CreateElement("position");     // "position"ノードを作成する
            // Here the attributes go in the order sx, sy, ex, ey, still in the stored millimetre
            // units.
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Type_elem.AppendChild(Position_elem);                  // Position_elemエレメントをaddChildメソッドで"item"ノード直下に追加する

            Color_elem = xmlDocument.CreateElement("color");     // "color"ノードを作成する
            // Only r, g and b are written here; there is no ColorName attribute and no alpha.
            Color_elem.SetAttribute("r", Fig.m_PenColor.R.ToString());        //R
            Color_elem.SetAttribute("g", Fig.m_PenColor.G.ToString());        //G
            Color_elem.SetAttribute("b", Fig.m_PenColor.B.ToString());        //B
            Type_elem.AppendChild(Color_elem);                  // Color_elemエレメントをaddChildメソッドで"item"ノード直下に追加する

            DashStyle_elem = xmlDocument.CreateElement("type");     // "type"ノードを作成する
            // Dash styles map to codes 0 Solid, 1 Dash, 2 DashDot, 3 DashDotDot. Dot or Custom
            // gets no value attribute at all, so the report side must handle a type element
            // without value.
            if (Fig.m_PenDashStyle == DashStyle.Solid)
            {
                // Solid maps to 0; the numeric codes are what the report side reads here, in place
                // of the enum names used by Write_XML.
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
            Type_elem.AppendChild(DashStyle_elem);                  // DashStyle_elemエレメントをaddChildメソッドで"item"ノード直下に追加する

            Width_elem = xmlDocument.CreateElement("width");     // "width"ノードを作成する
            // Width stays in the same millimetre units as stored; no zoom or DPI conversion is
            // applied for the report.
            Width_elem.SetAttribute("value", Fig.m_PenWidth.ToString());
            // Unlike Write_XML and WriteObjInputData_XML, this method does not call Save, so the
            // result stays in xmlDocument for the caller.
            Type_elem.AppendChild(Width_elem);                  // Width_elemエレメントをaddChildメソッドで"item"ノード直下に追加する
        }

        // 2点から外接する四角の左上と右下の座標を求める
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            // Sorts each axis separately, so the result is the bounding box whichever way the line
            // was drawn. Example: sp (30,20) and ep (10,40) give Ltop (10,20) and Rbottom (30,40).
            if (sp.X <= ep.X)
            {
                // With equal X values the start point goes to the left side, and both outputs then
                // get the same X.
                ptWorkLtop.X = sp.X;
                ptWorkRbottom.X = ep.X;
            }
            else
            {
                ptWorkLtop.X = ep.X;
                ptWorkRbottom.X = sp.X;
            }
            // Y is handled on its own, so a line drawn up and to the right still gets its smallest
            // Y in ptWorkLtop.
            if (sp.Y <= ep.Y)
            {
                ptWorkLtop.Y = sp.Y;
                ptWorkRbottom.Y = ep.Y;
            }
            else
            {
                // Because the parameters are passed by ref, setting X and Y here changes the
                // caller's PointF variables directly.
                ptWorkLtop.Y = ep.Y;
                ptWorkRbottom.Y = sp.Y;
            }
        }
    }
}
