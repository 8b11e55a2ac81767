/*
 * Draws a millimetre-based drawing grid over a PictureBox and snaps points onto it. clsGrid holds
 * the margins, major spacing, subdivision count, colours and dash styles. DispGrid turns
 * millimetres into pixels from the zoom ratio and the Graphics DPI, then draws the paper border,
 * the subdivision lines and the major lines in that order. SerchGridTopixcel repeats the same
 * conversion to pull a pixel point onto a nearby grid position, and GetDistanceTopixcel decides
 * what counts as nearby. Both methods need the same Graphics and zoom for snapped points to land
 * on drawn lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace CallaRen
{
    public enum IMGSELECTMODE
    {
        OptionalFileName,       //任意の場所
        hyousigazou             //図記号(sgdatap\zuzikidata)
    }
    public enum IMGDISPMODE
    {
        normal,                 //等倍
        stretch                 //拡大/縮小
    }
    /// <summary>
    /// The nine values run left, center, right on the outside and top, center, bottom inside, so
    /// the value divided by three gives the horizontal index and the remainder gives the vertical
    /// one.
    /// </summary>
    public enum HAITIKIJUN
    {
        lefttop,
        leftcenter,
        leftbottom,
        centertop,
        center,
        centerbottom,
        righttop,
        rightcenter,
        rightbottom
    };     //配置基準

    public enum RENDODISPMODE
    {
        DispTitle,              //連度表示
        DispValue               //理線表示
    }
    /// <summary>
    /// Grid settings in millimetres: margins from each paper edge, major grid spacing
    /// (m_GridWidth), and the number of subdivisions per major cell (m_Gridpartition).
    /// </summary>
    public class clsGrid
    {
        //グリッド
        public Color m_GridColor;
        /// <summary>
        /// Major spacing in millimetres; zero or less makes both DispGrid and SerchGridTopixcel
        /// return at once without drawing or moving anything.
        /// </summary>
        public float m_GridWidth;
        public DashStyle m_Griddashstyle;
        //マージン
        public float m_Tspace;
        public float m_Bspace;
        public float m_Lspace;
        public float m_Rspace;
        //分割線
        public float m_Gridpartition;
        public DashStyle m_Partitiondashstyle;
        public Color m_PartitionLineColor;
        //グリッドand.gpfデータ
        private float m_x;
        /// <summary>
        /// m_x, m_y, m_w and m_h are written by DispGrid and hold the pixel rectangle of the paper
        /// border drawn last.
        /// </summary>
        private float m_y;
        private float m_w;
        private float m_h;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public clsGrid()
        {
            // With partition 1 the defaults draw only the border and the 10 mm major lines;
            // subdivision lines appear once a different partition is set.
            m_GridColor = Color.Gray;
            m_GridWidth = 10F;
            m_Griddashstyle = DashStyle.Solid;

            m_Tspace = 5F;
            m_Bspace = 5F;
            m_Lspace = 5F;
            m_Rspace = 5F;

            m_Gridpartition = 1F;
            m_Partitiondashstyle = DashStyle.Dash;
            m_PartitionLineColor = Color.LightGray;
            m_x = 0F;
            m_y = 0F;
            m_w = 0F;
            m_h = 0F ;
        }

        //初期化
        public void init(Color GridColor, float GridWidth, DashStyle Griddashstyle,
                          float Tspace, float Bspace, float Lspace, float Rspace,
                          float Gridpartition, DashStyle Partitiondashstyle, Color PartitionLineColor)
        {
            // All settings are replaced together, while the saved border rectangle keeps its old
            // values until the next DispGrid call.
            this.m_GridColor = GridColor;
            this.m_GridWidth = GridWidth;
            this.m_Griddashstyle = Griddashstyle;

            this.m_Tspace = Tspace;
            this.m_Bspace = Bspace;
            this.m_Lspace = Lspace;
            this.m_Rspace = Rspace;

            this.m_Gridpartition = Gridpartition;
            this.m_Partitiondashstyle = Partitiondashstyle;
            this.m_PartitionLineColor = PartitionLineColor;
        }

        /// <summary>
        /// グリッド描画
        /// </summary>
        /// <param name="m_g"></param>
        /// <param name="zoomRatio"></param>
        /// <param name="pictureBox"></param>
        public void DispGrid(Graphics m_g, double zoomRatio, PictureBox pictureBox)
        {
            // A grid width of zero or less turns off drawing.
            if (this.m_GridWidth <= 0f) return;

            //ピクセルの計算
            float dr = (float)(1.0d/ zoomRatio);
            // This is the minor line spacing in millimetres. For example, spacing 10 with
            // partition 2 gives 5 mm.
            float GridWd = (float)Math.Round(this.m_GridWidth / this.m_Gridpartition, 5, MidpointRounding.AwayFromZero);

            //描画開始ポイント設定
            //ーーー
            PointF gst = new PointF((float)Math.Round((this.m_Lspace + GridWd) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(this.m_Tspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // Each millimetre value becomes pixels as mm / dr * dpi / 25.4, which is mm × zoom ×
            // dpi / 25.4; a 5 mm margin at zoom 1 and 96 dpi gives 18.90 px. The far end subtracts
            // the converted bottom margin from the PictureBox height, so each vertical line
            // reaches the bottom paper edge.
            PointF gen = new PointF((float)Math.Round((this.m_Lspace + GridWd) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(pictureBox.Height - this.m_Bspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            //
            PointF tst = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round((this.m_Tspace + GridWd) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // The first horizontal subdivision line lies one minor step below the top margin and
            // runs from the left margin to the right paper edge.
            PointF ten = new PointF((float)Math.Round(pictureBox.Width - this.m_Rspace / dr * m_g.DpiX / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round((this.m_Tspace + GridWd) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));

            //用紙原点の点
            PointF s = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round((this.m_Tspace) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // e is the bottom-right paper corner, and it bounds both drawing loops below.
            PointF e = new PointF((float)Math.Round(pictureBox.Width - this.m_Rspace / dr * m_g.DpiX / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(pictureBox.Height - this.m_Bspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));

            Pen niPen = new Pen(this.m_GridColor,0.1F);
            niPen.DashStyle = this.m_Griddashstyle;
            Pen nPen = new Pen(this.m_PartitionLineColor,0.1F);
            nPen.DashStyle = this.m_Partitiondashstyle;

            // These three styles get their own dash patterns, while the other styles keep the
            // pattern that GDI+ gives them by default.
            if (niPen.DashStyle == DashStyle.Dash)
            {
                niPen.DashOffset = 2f;
                niPen.DashPattern = new float[] { 2F, 1.5f};
            }
            else if (niPen.DashStyle == DashStyle.DashDot)
            {
                niPen.DashOffset = 2f;
                niPen.DashPattern = new float[] { 2F, 2f, 14, 2f };
            }
            else if (niPen.DashStyle == DashStyle.DashDotDot)
            {
                niPen.DashOffset = 2f;
                niPen.DashPattern = new float[] { 2F, 2F, 2f, 2f, 14, 2f };
            }

            // 左上始点と右下終点を保存
            if (s.X < e.X)
                this.m_x = s.X;
            else
                this.m_x = e.X;
            if (s.Y < e.Y)
                this.m_y = s.Y;
            else
                this.m_y = e.Y;

            // The corner is normalised so that width and height stay positive even if the margins
            // are wider than the box and e lies left of or above s.
            this.m_w = Math.Abs(e.X - s.X);
            this.m_h = Math.Abs(e.Y - s.Y);
            // The border is drawn with the major pen, and it covers the margin edges, which is why
            // the line loops start one step inside them.
            m_g.DrawRectangle(niPen, this.m_x, this.m_y, this.m_w, this.m_h);

            //分割線描画
            if (this.m_Gridpartition != 1f)
            {
                // Vertical and horizontal lines advance independently; the loop ends only when
                // both have passed the bottom-right paper corner.
                for (int i = 0; gst.X <= e.X || tst.Y <= e.Y ; i++)
                {
                    if (gst.X <= e.X)
                    {
                        m_g.DrawLine(nPen, gst, gen);
                        // The step is the minor spacing in pixels, for example 5 mm at zoom 1 and
                        // 96 dpi gives about 18.90 px, and it is added without rounding.
                        gst.X = gst.X + ((GridWd / dr) * m_g.DpiX / 25.4F);
                        gen.X = gen.X + ((GridWd / dr) * m_g.DpiX / 25.4F);
                    }
                    if (tst.Y <= e.Y)
                    {

                        m_g.DrawLine(nPen, tst, ten);
                        tst.Y = tst.Y + ((GridWd / dr) * m_g.DpiY / 25.4F);
                        ten.Y = ten.Y + ((GridWd / dr) * m_g.DpiY / 25.4F);

                    }

                }

            }

            //指定色GRID描画ポイント設定
            gst = new PointF((float)Math.Round((this.m_Lspace + this.m_GridWidth) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(this.m_Tspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // The loops start again at the first major position, Lspace + GridWidth. Because major
            // lines are drawn after the subdivision lines, the major colour ends up on top
            // wherever the two coincide.
            gen = new PointF((float)Math.Round((this.m_Lspace + this.m_GridWidth) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(pictureBox.Height - this.m_Bspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            tst = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round((this.m_Tspace + this.m_GridWidth) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // The left margin in pixels plus the usable width comes to the right paper edge, so
            // ten.X ends where the border does.
            ten = new PointF((float)Math.Round(((this.m_Lspace / dr * m_g.DpiY / 25.4F) + (pictureBox.Width - (this.m_Lspace / dr * m_g.DpiX / 25.4F) - (this.m_Rspace / dr * m_g.DpiX / 25.4F))), 2, MidpointRounding.AwayFromZero), (float)Math.Round((this.m_Tspace + this.m_GridWidth) / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));

            //指定色グリッド描画
            for ( int i = 0; gst.X <= e.X || tst.Y <= e.Y; i++ )
            {
                // As in the subdivision loop, each direction stops on its own once it passes the
                // paper corner.
                if (gst.X <= e.X)
                {
                    m_g.DrawLine(niPen, gst, gen );
                    gst.X = gst.X + (this.m_GridWidth / dr) * m_g.DpiX / 25.4F;
                    gen.X = gen.X + (this.m_GridWidth / dr) * m_g.DpiX / 25.4F;
                }
                if (tst.Y <= e.Y)
                {

                    m_g.DrawLine(niPen, tst, ten);
                    tst.Y = tst.Y + (this.m_GridWidth / dr) * m_g.DpiY / 25.4F;
                    ten.Y = ten.Y + (this.m_GridWidth / dr) * m_g.DpiY / 25.4F;
                }

            }
        }

        /// <summary>
        /// 座標を画面に合わせる
        /// </summary>
        /// <param name="m_g"></param>
        /// <param name="zoomRatio"></param>
        /// <param name="pictureBox"></param>
        public void SerchGridTopixcel( Graphics m_g, double zoomRatio, PictureBox pictureBox, ref PointF ep ) 
        {
            // Moves ep onto the nearest grid intersection within half a minor step, in the same
            // pixel space DispGrid draws in. Coordinates outside that tolerance are left
            // unchanged.
            if (this.m_GridWidth <= 0f) return;

            //ピクセルの計算
            float dr = (float)(1.0d/zoomRatio);
            // The same minor step as DispGrid is used here, so subdivision lines are snap targets
            // as well; with partition 1 the step equals the major spacing.
            float GridWd = (float)Math.Round(this.m_GridWidth / this.m_Gridpartition, 5, MidpointRounding.AwayFromZero);

            //描画開始ポイント設定
            //ーーー
            PointF gst = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(this.m_Tspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            // gen keeps the paper origin because gst is changed during the scans. tst holds the
            // bottom-right paper corner in pixels and bounds every scan.
            PointF gen = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero), (float)Math.Round(this.m_Tspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));
            //
            PointF tst = new PointF((float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F + (pictureBox.Width - this.m_Lspace / dr * m_g.DpiX / 25.4F - this.m_Rspace / dr * m_g.DpiX / 25.4F), 2, MidpointRounding.AwayFromZero), (float)Math.Round(pictureBox.Height - this.m_Bspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero));

            //グリッド座標検索
            for (int i = 0; gst.Y <= tst.Y; i++)
            {
                // Scans the current row left to right and snaps X at the first grid line close
                // enough.
                for (int j = 0; gst.X <= tst.X; j++)
                {
                    // After ep.X has snapped, later rows compare against a value that already
                    // matches exactly, so they break at the same column.
                    if (GetDistanceTopixcel(gst.X, ep.X, m_g, dr) == true)
                    {
                        ep.X = gst.X;
                        break;
                    }
                    // Every increment is rounded to two decimals, so positions build up from
                    // rounded steps rather than from one product.
                    gst.X = gst.X + (float)Math.Round(GridWd / dr * m_g.DpiX / 25.4f,2,MidpointRounding.AwayFromZero);
                }

                // A row that matches in Y ends the whole search.
                if (GetDistanceTopixcel(gst.Y, ep.Y, m_g, dr) == true)
                {
                    ep.Y = gst.Y;
                    break;
                }

                // X restarts at the left margin for each new row.
                gst.X = (float)Math.Round(this.m_Lspace / dr * m_g.DpiY / 25.4F, 2, MidpointRounding.AwayFromZero);
                // The next row is one rounded minor step lower.
                gst.Y = gst.Y + (float)Math.Round(GridWd / dr * m_g.DpiY / 25.4f, 2, MidpointRounding.AwayFromZero);
    
            }

            //終端座標比較
            //Y座標
            gst = new PointF(tst.X, gen.Y);
            // A second pass checks Y on its own down the full paper height from the saved origin;
            // only gst.Y is read in this loop.
            for (int i = 0; gst.Y <= tst.Y; i++)
            {
                if (GetDistanceTopixcel(gst.Y, ep.Y, m_g, dr) == true)
                {
                    ep.Y = gst.Y;
                    break;
                }
                gst.Y = gst.Y + (float)Math.Round(GridWd / dr * m_g.DpiY / 25.4f, 2, MidpointRounding.AwayFromZero);
            }
            //X座標
            gst = new PointF(gen.X, tst.Y);
            // Likewise, X is checked on its own across the full paper width, starting at the left
            // margin along the bottom edge.
            for (int i = 0; gst.X <= tst.X; i++)
            {
                if (GetDistanceTopixcel(gst.X, ep.X, m_g, dr) == true)
                {
                    ep.X = gst.X;
                    break;
                }
                gst.X = gst.X + (float)Math.Round(GridWd / dr * m_g.DpiX / 25.4f, 2, MidpointRounding.AwayFromZero);
             }
            // The right and bottom paper edges are tried last, because they may not fall on a
            // whole step.
            if (GetDistanceTopixcel(tst.X, ep.X, m_g, dr) == true)
            {
                // If X snaps to the right edge, the method returns here, so the bottom-edge check
                // for Y is skipped in that case.
                ep.X = tst.X;
                return;
            }
            if (GetDistanceTopixcel(tst.Y, ep.Y, m_g, dr) == true)
            {
                ep.Y = tst.Y;
            }
        }

        /// <summary>
        /// Returns true when the two pixel positions are within half a minor step. For example,
        /// spacing 10 with partition 2 gives a 2.5 mm tolerance, which at zoom 1 and 96 dpi is
        /// about 9.45 px.
        /// </summary>
        private bool GetDistanceTopixcel( float firstPoint, float secondPoint,Graphics m_g,float dr)
        {
            // The tolerance is half the minor step, worked out again from the current settings on
            // every call.
            float drawval = (float)Math.Round(this.m_GridWidth / this.m_Gridpartition, 5, MidpointRounding.AwayFromZero);
            drawval = drawval / 2f;

            float distance = Math.Abs( firstPoint - secondPoint);

            // The pixel distance is turned back into millimetres with DpiX for both axes and
            // compared with half a step scaled by zoom (drawval / dr). At zoom 2 with spacing 10
            // and partition 2, the limit is 5 mm, about 18.9 px at 96 dpi.
            if ((distance / m_g.DpiX) * 25.4F <= drawval / dr) 
            {
                return true;
            }
            return false;  
        }
    }
}
