/*
 * Models an ellipse as the rectangle spanned by a start point and an end point, and draws, marks
 * and serializes it. The constructors and init fill the inherited figure fields. DispZukei orders
 * the two points into a top-left corner plus a width and height, then scales them from drawing
 * units (millimetres, given the 25.4 divisor) to device pixels using the Graphics DPI and the
 * zoom. DispSelectedMode rebuilds nine handle points into the inherited m_pt* fields on every call
 * and draws them, painting the one that matches m_Haitikijun red. The three XML writers read a
 * passed figure; two save the document to a path, and the PDF variant leaves saving to its caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace CallaRen
{
    /// <summary>
    /// 作図用円図形構造体
    /// </summary>
    public class clsEllipse : clsFigure
    {
        // ダミー用X
        private float m_x;

        // ダミー用Y
        private float m_y;

        // ダミー用W
        private float m_w;

        // ダミー用H
        private float m_h;

        /// <summary>
        /// Default figure: a black 0.1-unit solid outline, no fill, left-bottom reference point and
        /// type "円". Both points sit at the origin, so the ellipse has zero size until init or
        /// direct assignment sets them.
        /// </summary>
        public clsEllipse()
        {
            // 作図用初期値設定
            this.m_PenColor = Color.Black;
            // Width is in the same units as the coordinates and is scaled at draw time: at 96 dpi
            // and zoom 1 this gives 0.1 * 96 / 25.4 ≈ 0.38 px.
            this.m_PenWidth = 0.1f;
            // The fill colour only matters when m_FillFlag is true, because DispZukei fills only
            // in that case.
            this.m_FillColor = Color.White;
            // When this is true, DispZukei draws the fill at alpha 128 instead of opaque.
            this.m_LucidFlag = false;
            this.m_PenDashStyle = DashStyle.Solid;
            // With this false, DispZukei draws only the outline.
            this.m_FillFlag = false;
            // DispSelectedMode paints the handle for this reference point red, so a new ellipse
            // shows its left-bottom handle highlighted.
            this.m_Haitikijun = HAITIKIJUN.leftbottom;
            // Write_XML and WriteObjInputData_XML write this string to their "Type" attribute,
            // while WritePDF_XML always writes "circle".
            this.m_ZukeiType = "円";
            // 始点座標
            this.m_ptStart = new PointF(0.0f, 0.0f);
            // 終点座標
            this.m_ptEnd = new PointF(0.0f, 0.0f);
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="d">コピー元の図形</param>
        public clsEllipse(clsEllipse d)
        {
            // クラスメンバのコピー
            this.m_PenColor = d.m_PenColor;
            // The scratch fields m_x, m_y, m_w and m_h are not copied, because DispZukei
            // recomputes them on every draw. A null d fails on the first member read.
            this.m_PenWidth = d.m_PenWidth;
            // Dash style, caps and cap widths are copied as set; DispZukei only applies the dash
            // style, so the caps only matter to code that reads them elsewhere.
            this.m_PenDashStyle = d.m_PenDashStyle;
            this.m_PenStartcap = d.m_PenStartcap;
            this.m_PenEndcap = d.m_PenEndcap;
            this.m_PenStartcapWidth = d.m_PenStartcapWidth;
            this.m_PenEndcapWidth = d.m_PenEndcapWidth;
            this.m_FillColor = d.m_FillColor;
            this.m_FillFlag = d.m_FillFlag;
            this.m_LucidFlag = d.m_LucidFlag;
            // Flags are value copies, so changing them on the copy leaves d unchanged.
            this.m_MentoriFlag = d.m_MentoriFlag;
            // 始点座標
            this.m_ptStart = d.m_ptStart;
            // 終点座標
            this.m_ptEnd = d.m_ptEnd;
            // 始点座標（作業用）
            this.m_ptStartWork = d.m_ptStartWork;
            // 終点座標（作業用）
            this.m_ptEndWork = d.m_ptEndWork;

            // 図形の種類
            this.m_ZukeiType = d.m_ZukeiType;
            // 選択図形フラグ
            this.m_Selectedflag = d.m_Selectedflag;
            // 選択文字
            this.m_SelectChar = d.m_SelectChar;
            // 表示文字
            this.m_DispValue = d.m_DispValue;
            // 表示方法
            this.m_DispMode = d.m_DispMode;
            // フォントの種類
            this.m_FontKind = d.m_FontKind;
            // フォントサイズ
            this.m_FontSize = d.m_FontSize;
            // 文字間
            this.m_FontSpace = d.m_FontSpace;
            // 文字スタイル
            this.m_FontStyle = d.m_FontStyle;
            // 文字表示角度
            this.m_Fontangle = d.m_Fontangle;
            // 文字左方向回転角
            this.m_Fontdirection = d.m_Fontdirection;
            // 下線の有無
            this.m_UnderLineflag = d.m_UnderLineflag;

            // 方眼図形情報
            // 左始点Ｘ軸
            this.m_ptLtop = d.m_ptLtop;
            // 左始点Ｘ中央軸
            this.m_ptLcenter = d.m_ptLcenter;
            // 左始点Ｙ軸
            this.m_ptLbottom = d.m_ptLbottom;
            // 中始点Ｘ軸
            this.m_ptCtop = d.m_ptCtop;
            // 中始点Ｙ軸
            this.m_ptCbottom = d.m_ptCbottom;
            // 右始点Ｘ軸
            this.m_ptRtop = d.m_ptRtop;
            // 右始点Ｘ中央軸
            this.m_ptRcenter = d.m_ptRcenter;
            // 右始点Ｙ軸
            this.m_ptRbottom = d.m_ptRbottom;
            // 中始点
            this.m_ptCenter = d.m_ptCenter;
            // 表題行の高さ
            this.m_TitleRowheight = d.m_TitleRowheight;
            // 項目の高さ
            this.m_Rowheight = d.m_Rowheight;
            // 項目の行数
            this.m_RowCount = d.m_RowCount;
            // 罫線の幅
            this.m_HeimenWidth = d.m_HeimenWidth;
            // 表題行の背景色
            this.m_TitleBackColor = d.m_TitleBackColor;
            // 項目名列の背景色
            this.m_MeisyoBackColor = d.m_MeisyoBackColor;
            // その他入力部の背景色
            this.m_OtherBackColor = d.m_OtherBackColor;
            // 項目名列の幅
            this.m_ColumnWidth = d.m_ColumnWidth;
            // テーブル様式
            this.m_TableType = d.m_TableType;
            // 現在の表モード
            this.m_CurrentTableMode = d.m_CurrentTableMode;
            // 合計差引表示
            this.m_GoukeiDisp = d.m_GoukeiDisp;
            // 工事請負費合計差引表示
            this.m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;
            // 列数
            this.m_ColumnCount = d.m_ColumnCount;
            // 表辞書用クリア＝＝＝＝＝＝＝＝＝＝＝＝＝
            this.m_TableDic.Clear();
            // Each entry is rebuilt through clsTableSet's copy constructor, so the new dictionary
            // holds new set objects rather than d's references. Keys come from one dictionary and
            // were cleared beforehand, so Add sees no duplicates.
            foreach (var parKey in d.m_TableDic.Keys)
            {
                // セルセットのコピー
                var parSet = new clsTableSet(d.m_TableDic[parKey]);
                // Keys are reused as they are; only the value is a new object.
                this.m_TableDic.Add(parKey, parSet);
            }
            // 図形のファイル名
            this.m_FileName = d.m_FileName;
            // 図形のファイルクラス番号
            this.m_FileIndex = d.m_FileIndex;
            // 図形の作業フォルダ
            this.m_WorkFolder = d.m_WorkFolder;
            // 図形の保存フォルダ(図面編集データ保存)
            this.m_SaveFolder = d.m_SaveFolder;
            // 移動量
            this.m_SetptStart = d.m_SetptStart;
            // The move amounts are copied together with the start and end points, so a copy taken
            // in the middle of a move keeps the same offset.
            this.m_SetptEnd = d.m_SetptEnd;
            // 作図用画像の実寸幅
            this.m_ImageWidth = d.m_ImageWidth;
            // 作図用画像の実寸高さ
            this.m_ImageHeight = d.m_ImageHeight;
            // 作図用フレームの実寸幅
            this.m_ImgFlameWidth = d.m_ImgFlameWidth;
            // 作図用フレームの実寸高さ
            this.m_ImgFlameHeight = d.m_ImgFlameHeight;
            // 決定図用の作図用画像の実寸幅
            this.m_DImageWidth = d.m_DImageWidth;
            // 決定図用の作図用画像の実寸高さ
            this.m_DImageHeight = d.m_DImageHeight;
            // 決定図用の作図用フレームの実寸幅
            this.m_DFlameWidth = d.m_DFlameWidth;
            // 決定図用の作図用フレームの実寸高さ
            this.m_DFlameHeight = d.m_DFlameHeight;
            // 作図用画像の描画モード
            this.m_ImagePaintmode = d.m_ImagePaintmode;
            // 作図用画像の表示モード
            this.m_ImageDispmode = d.m_ImageDispmode;
            // 作図用画像の選択モード
            this.m_ImageSelectmode = d.m_ImageSelectmode;
            // 挿入画像の表示有無
            this.m_SetHyousiexist = d.m_SetHyousiexist;
            // 図形のサムネイル名
            this.m_ThumbnailName = d.m_ThumbnailName;
            // 図形の提案バー項目データ
            this.m_TeianImgData = d.m_TeianImgData;
            // 図形の部分撤去設定数
            this.m_ImgCount = d.m_ImgCount;
            // 図形の提案図の格子表示モード
            this.m_TeianGtategu = d.m_TeianGtategu;
            // 図形の配置の基準
            this.m_Haitikijun = d.m_Haitikijun;

            // 工区線の表示（True:表示）
            this.m_blnLineVisible = d.m_blnLineVisible;

            // 図面切り替えシート有無チェックボックス
            this.m_blnPageChange = d.m_blnPageChange;
            // ページ数表示
            this.m_SetPageNumDisp = d.m_SetPageNumDisp;
            // 現在ページ数
            this.m_strPageNum = d.m_strPageNum;
            // 総ページ数
            this.m_strAllPageNum = d.m_strAllPageNum;
            // 任意図形設定数
            this.m_NinniCount = d.m_NinniCount;
        }

        /// <summary>
        /// 構造体の作図フィールドにセット
        /// </summary>
        /// <param name="PenColor">ペンカラー</param>
        /// <param name="PenWidth">ペンの幅</param>
        /// <param name="FillColor">描画色</param>
        /// <param name="LucidFlag">（bool True：透過する、False：透過しない）</param>
        /// <param name="PenDashStyle">ラインの種類</param>
        /// <param name="Fillflag">塗り潰し（True：塗り潰す、False:塗り潰さない）</param>
        /// <param name="ptStart">始点座標（左上座標）</param>
        /// <param name="ptEnd">終点座標（右下座標）</param>
        /// <param name="Haitikijun">図形オブジェクトの配置…四角形の４つの頂点と中心点</param>
        /// <param name="Selectedflag">選択図形フラグ</param>
        /// <param name="ZukeiType">図形の種類</param>
        public void init(Color PenColor, float PenWidth, Color FillColor,
        bool LucidFlag, DashStyle PenDashStyle, bool Fillflag,
        PointF ptStart, PointF ptEnd, HAITIKIJUN Haitikijun,
        bool Selectedflag, string ZukeiType)
        {
            // ペンカラーのセット
            this.m_PenColor = PenColor;
            // 線幅のセット
            this.m_PenWidth = PenWidth;
            // 描画色のセット
            this.m_FillColor = FillColor;
            // （True：透過する、False：透過しない）
            this.m_LucidFlag = LucidFlag;
            // ラインの種類をセット
            this.m_PenDashStyle = PenDashStyle;
            // 塗り潰しのセット
            this.m_FillFlag = Fillflag;
            // 始点座標（左上座標）
            this.m_ptStart = ptStart;
            // 終点座標（右下座標）
            this.m_ptEnd = ptEnd;
            // 配置の基準点
            this.m_Haitikijun = Haitikijun;
            // 選択図形のセット
            this.m_Selectedflag = Selectedflag;
            // 図形オブジェクトの種類
            this.m_ZukeiType = ZukeiType;
        }

        /// <summary>
        /// 指定オブジェクトを作図
        /// </summary>
        /// <param name="m_g">描画対象の図形</param>
        /// <param name="zoomratio">ズーム率</param>
        /// <param name="ViewWidth">ビュー画面の幅</param>
        /// <param name="ViewHeight">ビュー画面の高さ</param>
        /// <param name="PrintPosGap_X">印刷開始画面の左位置と保存された印刷開始位置の差</param>
        /// <param name="PrintPosGap_Y">印刷開始画面の上位置と保存された印刷開始位置の差</param>
        public override void DispZukei(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight,
        float PrintPosGap_X, float PrintPosGap_Y)
        {
            // 補正率
            float scale = (1 / zoomratio);
            // ペンのセット
            var blackPen = new Pen(m_PenColor, m_PenWidth / scale * m_g.DpiX / 25.4f);
            // 白ブラシのセット
            var brush = new SolidBrush(Color.White);
            // This brush is replaced on both branches below, so the white brush never reaches the
            // fill call.
            brush.Dispose();
            // The fill brush depends only on the lucid flag: opaque fill colour when false, the
            // same RGB at alpha 128 when true.
            if (!m_LucidFlag)
            {
                // Opaque brush, for example m_FillColor (255,200,0) drawn at full alpha.
                brush = new SolidBrush(m_FillColor);
            }
            else if (m_LucidFlag)
            {
                // FromArgb(128, color) keeps the RGB and replaces the alpha, so (255,200,0)
                // becomes roughly 50% transparent.
                brush = new SolidBrush(Color.FromArgb(128, m_FillColor)); // 半透明
            }
            // ラインの種類をセット
            blackPen.DashStyle = m_PenDashStyle;
            // 破線設定
            if (blackPen.DashStyle == DashStyle.Dash)
            {
                // In GDI+, the dash offset and the pattern lengths are multiples of the pen width,
                // so the dashes grow with the zoom-scaled width.
                blackPen.DashOffset = 2;
                // Dash of 2 widths followed by a gap of 1.5 widths. Setting DashPattern switches
                // the pen's DashStyle to Custom, which is why only one of these branches can run
                // per draw.
                blackPen.DashPattern = new[] { 2.0f, 1.5f };
            }
            // 一点鎖線
            else if (blackPen.DashStyle == DashStyle.DashDot)
            {
                // Same offset as the plain dash, so all three patterns start at the same phase.
                blackPen.DashOffset = 2;
                // Reads as short dash, gap, long 14-width dash, gap; repeated, this gives one
                // short mark between the long dashes.
                blackPen.DashPattern = new[] { 2.0f, 2.0f, 14f, 2.0f };
            }
            // 二点鎖線
            else if (blackPen.DashStyle == DashStyle.DashDotDot)
            {
                // Offset matches the other patterns.
                blackPen.DashOffset = 2;
                // Two short marks, then a 14-width long dash, each followed by a 2-width gap.
                blackPen.DashPattern = new[] { 2.0f, 2.0f, 2.0f, 2.0f, 14f, 2.0f };
            }
            // 両端の角度設定
            blackPen.DashCap = DashCap.Round;
            // 始点Ｘ
            if (m_ptStart.X < m_ptEnd.X)
            {
                // 座標差を元に戻すための補正値を加算
                m_x = m_ptStart.X - PrintPosGap_X;
            }
            else
            {
                // 座標差を元に戻すための補正値を加算
                m_x = m_ptEnd.X - PrintPosGap_X;
            }
            // 始点Y
            if (m_ptStart.Y < m_ptEnd.Y)
            {
                // 座標差を元に戻すための補正値を加算
                m_y = m_ptStart.Y - PrintPosGap_Y;
            }
            else
            {
                // 座標差を元に戻すための補正値を加算
                m_y = m_ptEnd.Y - PrintPosGap_Y;
            }
            // 横幅の設定
            m_w = Math.Abs(m_ptEnd.X - m_ptStart.X);
            // 高さの設定
            m_h = Math.Abs(m_ptEnd.Y - m_ptStart.Y);
            // 塗潰し有りの場合
            if (m_FillFlag == true)
            {
                // 円の四角形を塗り潰す
                m_g.FillEllipse(brush, m_x / scale * m_g.DpiX / 25.4f, m_y / scale * m_g.DpiY / 25.4f,
                m_w / scale * m_g.DpiX / 25.4f, m_h / scale * m_g.DpiY / 25.4f);
            }
            // 円の外周線を描く
            m_g.DrawEllipse(blackPen, m_x / scale * m_g.DpiX / 25.4f, m_y / scale * m_g.DpiY / 25.4f,
            m_w / scale * m_g.DpiX / 25.4f, m_h / scale * m_g.DpiY / 25.4f);
            // The pen and brush are created on every draw and released here. An exception thrown
            // by a draw call would skip both Dispose calls.
            blackPen.Dispose();
            // This releases whichever brush the lucid branch created.
            brush.Dispose();
        }

        /// <summary>
        /// 図形選択時の選択マークの作図
        /// </summary>
        /// <param name="m_g">描画対象の図形</param>
        /// <param name="zoomratio">ズーム率</param>
        /// <param name="ViewWidth">ビュー画面の幅</param>
        /// <param name="ViewHeight">ビュー画面の高さ</param>
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
            // Everything here is in pixels and ignores PrintPosGap, so the selection frame lines
            // up with DispZukei only when the print gaps are zero.
            float x, y, width, height;
            // scale is the inverse of the zoom: zoom 2 gives 0.5, and dividing by 0.5 doubles
            // every pixel value.
            float scale = (1 / zoomratio);
            // 灰色ペンのセット
            var graypen = new Pen(Color.FromArgb(255, 230, 230, 230));
            // PointF is a struct, so both points must be assigned before they can be passed by ref
            // to GetPoint.
            PointF ptWorkLtop, ptWorkRbottom;
            ptWorkRbottom = new PointF();
            ptWorkLtop = new PointF();
            // After this call ptWorkLtop holds the smaller X and Y and ptWorkRbottom the larger,
            // whichever way the user dragged.
            GetPoint(m_ptStart, m_ptEnd, ref ptWorkLtop, ref ptWorkRbottom);
            // 左始点の再設定
            m_ptLtop = new PointF(ptWorkLtop.X, ptWorkLtop.Y);
            // These handle points are stored in the inherited fields on every call, so they stay
            // current only if this method runs after the points change.
            m_ptLbottom = new PointF(ptWorkLtop.X, ptWorkRbottom.Y);
            m_ptRtop = new PointF(ptWorkRbottom.X, ptWorkLtop.Y);
            // Vertical midpoint of the left edge: with a top of 5 and a bottom of 20, this gives 5
            // + 15 / 2 = 12.5.
            m_ptLcenter = new PointF(ptWorkLtop.X, Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));
            m_ptRcenter = new PointF(ptWorkRbottom.X, Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));
            m_ptRbottom = new PointF(ptWorkRbottom.X, ptWorkRbottom.Y);
            // Horizontal midpoint of the top edge: with left 10 and right 30 this is 20; with the
            // left-centre example above, the centre handle becomes (20, 12.5).
            m_ptCtop = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2), ptWorkLtop.Y);
            m_ptCbottom = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2), ptWorkRbottom.Y);
            m_ptCenter = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2),
            Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));

            // Same smaller-coordinate choice as GetPoint, except that ties use m_ptEnd. Equal
            // values give the same number either way.
            if (m_ptStart.X < m_ptEnd.X)
            {
                // 始点Ｘ位置
                x = m_ptStart.X * m_g.DpiX / 25.4f / scale;
            }
            else
            {
                // 始点Ｘ位置
                x = m_ptEnd.X * m_g.DpiX / 25.4f / scale;
            }
            // The Y axis follows the same rule with DpiY, so screens with different horizontal and
            // vertical DPI still scale correctly.
            if (m_ptStart.Y < m_ptEnd.Y)
            {
                // 始点Ｙ位置
                y = m_ptStart.Y * m_g.DpiY / 25.4f / scale;
            }
            else
            {
                // 始点Ｙ位置
                y = m_ptEnd.Y * m_g.DpiY / 25.4f / scale;
            }
            // 横幅
            width = Math.Abs(m_ptEnd.X - m_ptStart.X) * m_g.DpiX / 25.4f / scale;
            // 高さ
            height = Math.Abs(m_ptEnd.Y - m_ptStart.Y) * m_g.DpiY / 25.4f / scale;

            // 四角形の外周線
            m_g.DrawRectangle(Pens.Black, x, y, width, height);

            // Each handle is a 7x7 px square offset by 3.3 px so that it sits roughly centred on
            // its point. Its pixel size does not change with zoom.
            if (m_Haitikijun != HAITIKIJUN.lefttop)
            {
                // White fill first, then a black border, so the handle hides the outline beneath
                // it.
                m_g.FillRectangle(Brushes.White, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                // The border is drawn over the white fill; reversing the two calls would erase the
                // border.
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            else
            {
                // When the reference point is left-top, only the white fill is drawn here; the red
                // mark drawn further down covers it.
                m_g.FillRectangle(Brushes.White, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 選択図形の枠
            m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
            (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            // The same white-with-black pattern repeats for each of the eight other points,
            // skipping the one that is the current reference point.
            if (m_Haitikijun != HAITIKIJUN.rightbottom)
            {
                // Bottom-right corner handle.
                m_g.FillRectangle(Brushes.White, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Left-edge midpoint handle.
            if (m_Haitikijun != HAITIKIJUN.leftcenter)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Bottom-left corner handle; with the default left-bottom reference it is skipped here
            // and drawn red below.
            if (m_Haitikijun != HAITIKIJUN.leftbottom)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Top-edge midpoint handle.
            if (m_Haitikijun != HAITIKIJUN.centertop)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Bottom-edge midpoint handle.
            if (m_Haitikijun != HAITIKIJUN.centerbottom)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Top-right corner handle.
            if (m_Haitikijun != HAITIKIJUN.righttop)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // Right-edge midpoint handle.
            if (m_Haitikijun != HAITIKIJUN.rightcenter)
            {
                m_g.FillRectangle(Brushes.White, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // The centre handle gets a light-grey border instead of black, which sets it apart
            // from the eight edge handles.
            if (m_Haitikijun != HAITIKIJUN.center)
            {
                // White fill under the grey border, as for the other handles.
                m_g.FillRectangle(Brushes.White, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                // graypen is the only pen created in this method, so it is the only one disposed
                // at the end.
                m_g.DrawRectangle(graypen, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }


            // 配置点に赤マークの設定
            if (m_Haitikijun == HAITIKIJUN.lefttop)
            {
                // The red marks are drawn after every white handle, so the reference point's mark
                // ends up on top. Exactly one of these branches matches each HAITIKIJUN value used
                // above.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                    (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                // Black border around the red square, as for the white handles.
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                    (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 右始点Ｙ赤マーク
            if (m_Haitikijun == HAITIKIJUN.rightbottom)
            {
                // Red mark for the bottom-right reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 左始点Ｐ赤マーク
            if (m_Haitikijun == HAITIKIJUN.leftcenter)
            {
                // Red mark for the left-centre reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 左始点Ｙ赤マーク
            if (m_Haitikijun == HAITIKIJUN.leftbottom)
            {
                // Red mark for the left-bottom reference, which is the default set by the
                // parameterless constructor.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 中点Ｘ赤マーク
            if (m_Haitikijun == HAITIKIJUN.centertop)
            {
                // Red mark for the top-centre reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 中点Ｙ赤マーク
            if (m_Haitikijun == HAITIKIJUN.centerbottom)
            {
                // Red mark for the bottom-centre reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
            (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / scale - 3.3),
            (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 右始点Ｘ赤マーク
            if (m_Haitikijun == HAITIKIJUN.righttop)
            {
                // Red mark for the top-right reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 右始点Ｐ赤マーク
            if (m_Haitikijun == HAITIKIJUN.rightcenter)
            {
                // Red mark for the right-centre reference.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }
            // 中始点赤マーク
            if (m_Haitikijun == HAITIKIJUN.center)
            {
                // The centre's red mark keeps the grey border that its white handle used.
                m_g.FillRectangle(Brushes.Red, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
                // Grey border over the red centre mark.
                m_g.DrawRectangle(graypen, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / scale - 3.3),
                (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / scale - 3.3), 7, 7);
            }

            // Pens.Black and the Brushes.* objects belong to the framework and are not disposed
            // here.
            graypen.Dispose();
        }

        /// <summary>
        /// XML作成（円）
        /// </summary>
        /// <param name="Fig">図形</param>
        /// <param name="xmlDocument">ドキュメント</param>
        /// <param name="elem">ルートノード</param>
        /// <param name="path">作成先パス</param>
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            // 図形情報要素の作成（子ノード）
            // 要素名：ZukeiItem
            this.Type_elem = xmlDocument.CreateElement("ZukeiItem");
            // Values come from Fig, not this; the *_elem and *_node fields on this are scratch
            // holders that each call overwrites.
            this.Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            // The figure element is appended under elem, so every call adds a new ZukeiItem
            // sibling rather than replacing an earlier one.
            elem.AppendChild(this.Type_elem);


            // 線幅情報要素の作成
            // 要素名：Width
            this.Width_elem = xmlDocument.CreateElement("Width");
            // The element is attached before its text node is created; the order makes no
            // difference to the saved XML.
            this.Type_elem.AppendChild(this.Width_elem);
            this.Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // float.ToString uses the current culture, so 0.1 may be written as "0,1" under a
            // decimal-comma locale, and a reader must parse with the same culture.
            this.Width_node.Value = Fig.m_PenWidth.ToString();
            this.Width_elem.AppendChild(this.Width_node);


            // 色情報要素の作成
            // 要素名：Color
            this.Color_elem = xmlDocument.CreateElement("Color");
            // Color.Name gives a known colour's name such as "Black", and hex ARGB digits
            // otherwise. Only R, G and B follow, so alpha is not written separately.
            this.Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name.ToString());
            this.Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());
            this.Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());
            this.Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());
            this.Type_elem.AppendChild(this.Color_elem);
            // An empty text child means the element is written with a separate end tag instead of
            // self-closing.
            this.Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.Color_elem.AppendChild(this.Color_node);


            // 塗潰情報要素の作成
            // 要素名：FillColor
            this.FillColor_elem = xmlDocument.CreateElement("FillColor");
            // Same layout as Color, but the name attribute is called FillColorName.
            this.FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name.ToString());
            this.FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            this.FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            this.FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            this.Type_elem.AppendChild(this.FillColor_elem);
            // Empty text child, as for Color.
            this.FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.FillColor_elem.AppendChild(this.FillColor_node);


            // 塗潰し有無情報要素の作成
            // 要素名：FillFlag
            this.FillFlag_elem = xmlDocument.CreateElement("FillFlag");
            this.Type_elem.AppendChild(this.FillFlag_elem);
            this.FillFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // bool.ToString writes "True" or "False".
            this.FillFlag_node.Value = Fig.m_FillFlag.ToString();
            this.FillFlag_elem.AppendChild(this.FillFlag_node);


            // 透過描画情報要素の作成
            // 要素名：LucidFlag（True：透過、False：透明ではない）
            this.LucidFlag_elem = xmlDocument.CreateElement("LucidFlag");
            this.Type_elem.AppendChild(this.LucidFlag_elem);
            this.LucidFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Holds the lucid flag as "True" or "False"; this flag selects the alpha-128 brush in
            // DispZukei.
            this.LucidFlag_node.Value = Fig.m_LucidFlag.ToString();
            this.LucidFlag_elem.AppendChild(this.LucidFlag_node);


            // 線の種類情報要素の作成
            // 要素名：DashStyle
            this.DashStyle_elem = xmlDocument.CreateElement("DashStyle");
            this.Type_elem.AppendChild(this.DashStyle_elem);
            this.DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Enum ToString writes the member name, for example "Solid" or "DashDot".
            this.DashStyle_node.Value = Fig.m_PenDashStyle.ToString();
            this.DashStyle_elem.AppendChild(this.DashStyle_node);


            // 配置の基準情報要素の作成
            // 要素名:Haitikijun
            this.Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            this.Type_elem.AppendChild(this.Haitikijun_elem);
            this.Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Written as the HAITIKIJUN member name, for example "leftbottom".
            this.Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            this.Haitikijun_elem.AppendChild(this.Haitikijun_node);

            // 座標情報要素の作成
            // 要素名：Position
            this.Position_elem = xmlDocument.CreateElement("Position");
            // Raw start and end points are written as stored, not ordered by GetPoint, so the drag
            // direction survives the round trip.
            this.Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            this.Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            this.Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            // Attributes appear in the order they are set: ey, ex, sy, sx.
            this.Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            this.Type_elem.AppendChild(this.Position_elem);
            this.Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Empty text child, as for Color.
            this.Position_elem.AppendChild(this.Position_node);


            // XmlDocumentオブジェクトをXMLファイルに保存する
            xmlDocument.Save(path);
        }

        /// <summary>
        /// XML作成（図形部分撤去のオブジェクト属性）
        /// </summary>
        /// <param name="Fig">図形</param>
        /// <param name="xmlDocument">ドキュメント</param>
        /// <param name="elem">ルートノード</param>
        /// <param name="path">作成先パス</param>
        public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            // 図形情報要素の作成（子ノード）
            // 要素名：ObjType
            this.Type_elem = xmlDocument.CreateElement("ObjType");
            // Same elements as Write_XML except that the root is named ObjType and no Position
            // element is written, so only the style settings are stored.
            this.Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            // Each call appends another ObjType under elem.
            elem.AppendChild(this.Type_elem);


            // 線幅情報要素の作成
            // 要素名：Width
            this.Width_elem = xmlDocument.CreateElement("Width");
            // Width text uses the current culture, as in Write_XML.
            this.Type_elem.AppendChild(this.Width_elem);
            this.Width_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.Width_node.Value = Fig.m_PenWidth.ToString();
            this.Width_elem.AppendChild(this.Width_node);


            // 色情報要素の作成
            // 要素名：Color
            this.Color_elem = xmlDocument.CreateElement("Color");
            // Colour name and RGB, without alpha.
            this.Color_elem.SetAttribute("ColorName", Fig.m_PenColor.Name.ToString());
            this.Color_elem.SetAttribute("B", Fig.m_PenColor.B.ToString());
            this.Color_elem.SetAttribute("G", Fig.m_PenColor.G.ToString());
            this.Color_elem.SetAttribute("R", Fig.m_PenColor.R.ToString());
            this.Type_elem.AppendChild(this.Color_elem);
            // Empty text child, as in Write_XML.
            this.Color_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.Color_elem.AppendChild(this.Color_node);


            // 塗潰情報要素の作成
            // 要素名：FillColor
            this.FillColor_elem = xmlDocument.CreateElement("FillColor");
            // Fill colour, written whether or not the fill flag is set.
            this.FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name.ToString());
            this.FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            this.FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            this.FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            this.Type_elem.AppendChild(this.FillColor_elem);
            // Empty text child, as for Color.
            this.FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.FillColor_elem.AppendChild(this.FillColor_node);


            // 塗潰し有無情報要素の作成
            // 要素名：FillFlag
            this.FillFlag_elem = xmlDocument.CreateElement("FillFlag");
            // "True" or "False".
            this.Type_elem.AppendChild(this.FillFlag_elem);
            this.FillFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.FillFlag_node.Value = Fig.m_FillFlag.ToString();
            this.FillFlag_elem.AppendChild(this.FillFlag_node);


            // 透過描画情報要素の作成
            // 要素名：LucidFlag（True：透過、False：透明ではない）
            this.LucidFlag_elem = xmlDocument.CreateElement("LucidFlag");
            // "True" or "False".
            this.Type_elem.AppendChild(this.LucidFlag_elem);
            this.LucidFlag_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.LucidFlag_node.Value = Fig.m_LucidFlag.ToString();
            this.LucidFlag_elem.AppendChild(this.LucidFlag_node);


            // 線の種類情報要素の作成
            // 要素名：DashStyle
            this.DashStyle_elem = xmlDocument.CreateElement("DashStyle");
            // Enum member name.
            this.Type_elem.AppendChild(this.DashStyle_elem);
            this.DashStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.DashStyle_node.Value = Fig.m_PenDashStyle.ToString();
            this.DashStyle_elem.AppendChild(this.DashStyle_node);


            // 配置の基準情報要素の作成
            // 要素名:Haitikijun
            this.Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            // Enum member name of the reference point.
            this.Type_elem.AppendChild(this.Haitikijun_elem);
            this.Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            this.Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            this.Haitikijun_elem.AppendChild(this.Haitikijun_node);


            // XmlDocumentオブジェクトをXMLファイルに保存する
            xmlDocument.Save(path);
        }

        /// <summary>
        /// XML作成（印刷突合用図面一元データ）
        /// </summary>
        /// <param name="Fig">図形</param>
        /// <param name="xmlDocument">ドキュメント</param>
        /// <param name="elem">ルートノード</param>
        /// <param name="PageName_elem">ページ名ノード</param>
        /// <param name="ObjName">図形名</param>
        /// <param name="LandScape">印刷設定（0:縦 1:横）</param>
        /// <param name="NinniImgPath">ユーザ設定イメージパス</param>
        /// <param name="TeianImgPath">提案図イメージパス</param>
        /// <param name="ProgramFolder">プログラムフォルダ</param>
        /// <param name="g">グラフィックオブジェクト</param>
        /// <param name="ProductFolder">製品フォルダ名</param>
        /// <param name="ColorDisp">カラー表示かどうか</param>
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem,
        string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g,
        string ProductFolder, bool ColorDisp)
        {
            // AppendChild moves a node that is already in the tree, so repeated calls with the
            // same page element keep it once, as the last child of elem.
            elem.AppendChild(PageName_elem);

            // 図形情報要素の作成（子ノード）
            // 要素名：item
            this.Type_elem = xmlDocument.CreateElement("item");
            // The type is the fixed string "circle", not m_ZukeiType.
            this.Type_elem.SetAttribute("type", "circle");
            // 図形タイプ(0：固定, 1:削除 2:掘削 3：復工)
            int dispMode = 0;
            // disp is always 0 for an ellipse.
            this.Type_elem.SetAttribute("disp", dispMode.ToString());
            // The item is added under the page element, not under elem.
            PageName_elem.AppendChild(this.Type_elem);

            //
            // （座標）
            //
            // 座標情報（位置）要素の作成
            // 要素名：position
            this.Position_elem = xmlDocument.CreateElement("position");
            // Unlike Write_XML, the attributes appear in sx, sy, ex, ey order, and the values are
            // raw, unordered points.
            this.Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            this.Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            this.Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            this.Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            this.Type_elem.AppendChild(this.Position_elem);

            //
            // （線情報）
            //
            // 色情報要素の作成
            // 要素名：color
            this.Color_elem = xmlDocument.CreateElement("color");
            // Pen colour in lower-case r, g, b attributes, without alpha or a name.
            this.Color_elem.SetAttribute("r", Fig.m_PenColor.R.ToString());
            this.Color_elem.SetAttribute("g", Fig.m_PenColor.G.ToString());
            this.Color_elem.SetAttribute("b", Fig.m_PenColor.B.ToString());
            this.Type_elem.AppendChild(this.Color_elem);

            // 線の種類情報要素の作成
            // 要素名：type
            this.DashStyle_elem = xmlDocument.CreateElement("type");
            // Maps the dash style to a code: Solid 0, Dash 1, DashDot 2, DashDotDot 3. Any other
            // style, such as Dot, leaves the type element without a value attribute.
            if (Fig.m_PenDashStyle == DashStyle.Solid) // 実線
            {
                // Code 0 for a solid line.
                this.DashStyle_elem.SetAttribute("value", "0");
            }
            else if (Fig.m_PenDashStyle == DashStyle.Dash) // 破線
            {
                // Code 1 for a dash.
                this.DashStyle_elem.SetAttribute("value", "1");
            }
            else if (Fig.m_PenDashStyle == DashStyle.DashDot) // 一点鎖線
            {
                // Code 2 for dash-dot.
                this.DashStyle_elem.SetAttribute("value", "2");
            }
            else if (Fig.m_PenDashStyle == DashStyle.DashDotDot) // 二点鎖線
            {
                // Code 3 for dash-dot-dot.
                this.DashStyle_elem.SetAttribute("value", "3");
            }
            // The type element is appended even when no code was set.
            this.Type_elem.AppendChild(this.DashStyle_elem);

            // 線幅情報要素の作成
            // 要素名：width
            this.Width_elem = xmlDocument.CreateElement("width");
            // Width is written as a value attribute, not as text, using the current culture's
            // number format.
            this.Width_elem.SetAttribute("value", Fig.m_PenWidth.ToString());
            // Appended after the type element.
            this.Type_elem.AppendChild(this.Width_elem);

            //
            // （塗潰し情報要素の作成）
            //
            // 要素名：backcolor
            this.FillColor_elem = xmlDocument.CreateElement("backcolor");
            // The fill colour is written even when fill is off.
            this.FillColor_elem.SetAttribute("r", Fig.m_FillColor.R.ToString());
            this.FillColor_elem.SetAttribute("g", Fig.m_FillColor.G.ToString());
            // As with the pen colour, only RGB is written.
            this.FillColor_elem.SetAttribute("b", Fig.m_FillColor.B.ToString());
            // 塗りつぶしの有無
            int FillMode = 0;
            // This sets fill to 1 or 0, and the block below may overwrite it.
            if (Fig.m_FillFlag == true)
            {
                // Interim value; it is overwritten below in every fill case.
                FillMode = 1;
                // Set here and then replaced in the lucid check.
                this.FillColor_elem.SetAttribute("fill", FillMode.ToString());
            }
            else
            {
                // With no fill the final value is 0, because the block below is skipped.
                FillMode = 0;
                // This is the value that stays when fill is off.
                this.FillColor_elem.SetAttribute("fill", FillMode.ToString());
            }
            // 透過の有無
            int MatubusiFlag = 0;
            // 塗り潰しありの場合
            if (Fig.m_FillFlag == true)
            {
                // Final fill codes: 0 for no fill, 1 for an opaque fill and 2 for a transparent
                // fill. The lucid flag is ignored when there is no fill.
                if (Fig.m_LucidFlag == true)
                {
                    // Code 2 for a fill drawn at alpha 128.
                    MatubusiFlag = 2;
                    // Overwrites the 1 written above.
                    this.FillColor_elem.SetAttribute("fill", MatubusiFlag.ToString());
                }
                else
                {
                    // Code 1 for an opaque fill.
                    MatubusiFlag = 1;
                    // Same value as before, written again.
                    this.FillColor_elem.SetAttribute("fill", MatubusiFlag.ToString());
                }
            }
            // Nothing here saves the document; it is written only when xmlDocument is saved
            // elsewhere.
            this.Type_elem.AppendChild(this.FillColor_elem);
        }

        /// <summary>
        /// 四角形の左右上下が異なる場合（左下から左上を選択する時）、再設定を行う
        /// </summary>
        /// <param name="sp">再設定位置Ｘ</param>
        /// <param name="ep">再設定位置Ｙ</param>
        /// <param name="ptWorkLtop">始点座標</param>
        /// <param name="ptWorkRbottom">終点座標</param>
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            // xだけ値が違う場合
            if (sp.X <= ep.X)
            {
                // The ref arguments are the caller's own PointF variables, so these field writes
                // change them directly. Equal X values go to this branch, with sp on the left.
                ptWorkLtop.X = sp.X;
                // Right X is the larger of the two.
                ptWorkRbottom.X = ep.X;
            }
            else
            {
                // Drag from right to left: sp (30,5), ep (10,20) give a left X of 10 here.
                ptWorkLtop.X = ep.X;
                // In that example the right X becomes 30.
                ptWorkRbottom.X = sp.X;
            }
            // yだけ値が違う場合
            if (sp.Y <= ep.Y)
            {
                // Ties again favour sp. The Y axis is handled on its own, so the result is always
                // a box with minimum X,Y at top-left and maximum X,Y at bottom-right.
                ptWorkLtop.Y = sp.Y;
                // Bottom Y is the larger of the two.
                ptWorkRbottom.Y = ep.Y;
            }
            else
            {
                // For sp (30,5), ep (10,20) this branch does not run; reversed points, sp (10,20)
                // and ep (30,5), give a top Y of 5 here.
                ptWorkLtop.Y = ep.Y;
                // In that reversed case the bottom Y is 20, so the result is (10,5) to (30,20)
                // either way.
                ptWorkRbottom.Y = sp.Y;
            }
        }
    }
}
