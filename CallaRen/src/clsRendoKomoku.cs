using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using BribeRio;


namespace CallaRen
{
    /// <summary>
    /// 連動項目図形クラス
    /// </summary>
    public class clsRendoKomoku : clsFigure
    {
        //■■■ コンストラクタ ■■■/
        //◆新規作成用
        public clsRendoKomoku()
        {
            // A new figure starts as black, regular, horizontal text at size 10 with no spacing or
            // angle, anchored at the top-left and showing the title. Only these fields are set
            // here; the box points and both texts wait for init or direct assignment.
            m_FontKind = "ＭＳ ゴシック";
            m_FontSize = 10;
            m_FontStyle = FONTSTYLEMODE.regular;
            m_FillColor = Color.Black;
            m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
            m_Fontangle = 0;
            m_FontSpace = 0;
            m_Haitikijun = HAITIKIJUN.lefttop;
            // m_ZukeiType is the figure type name that Write_XML and WriteObjInputData_XML save as
            // the Type attribute, so changing this string changes what ends up in saved files.
            m_ZukeiType = "連動項目";
            m_DispMode = RENDODISPMODE.DispTitle;
        }

        //◆コピーコンストラクタ
        public clsRendoKomoku(clsRendoKomoku d)
        {
            // Copies d field by field so the new figure draws and saves like d. Every field except
            // the table dictionary is a plain assignment.
            m_PenColor = d.m_PenColor;  //図形枠線描画に使用するColor。
            m_PenWidth = d.m_PenWidth;   //図形枠線描画に使用する幅を示す値。
            m_PenDashStyle = d.m_PenDashStyle;   //図形枠線破線の種類。
            m_PenStartcap = d.m_PenStartcap;  //図形枠線の開始点で使用するLineCap列挙値。
            m_PenEndcap = d.m_PenEndcap;   //図形枠線の終了点で使用するLineCap列挙値。
            m_PenStartcapWidth = d.m_PenStartcapWidth; //線の始点端の幅を取得または設定する値
            m_PenEndcapWidth = d.m_PenEndcapWidth; //線の終点端の幅を取得または設定する値
            m_FillColor = d.m_FillColor;   //図形塗りつぶしカラー。
            m_FillFlag = d.m_FillFlag; //図形塗りつぶしカラー有効フラグ。Falseの時、透過表示。
            m_LucidFlag = d.m_LucidFlag;
            m_MentoriFlag = d.m_MentoriFlag;//１マス

            m_ptStart = d.m_ptStart;    //図形描画原点。
            m_ptEnd = d.m_ptEnd;  //図形描画終点。
            m_ptStartWork = d.m_ptStartWork;  //図形回転開始点格納ﾜｰｸ。
            m_ptEndWork = d.m_ptEndWork; //図形回転終了点格納ﾜｰｸ。
            m_ZukeiType = d.m_ZukeiType;
            m_Selectedflag = d.m_Selectedflag; //選択図形判定用。選択時True。

            m_SelectChar = d.m_SelectChar;    //複数情報から選ばれた1情報
            m_DispValue = d.m_DispValue; //実際に表示される文字列
            m_DispMode = d.m_DispMode;

            m_FontKind = d.m_FontKind; //フォントの種類。
            m_FontSize = d.m_FontSize; //表示文字サイズ
            m_FontSpace = d.m_FontSpace; //文字間隔
            m_FontStyle = d.m_FontStyle; //フォントスタイル値(斜体やボールド等)
            m_Fontdirection = d.m_Fontdirection; //文字列描画方向値
            m_Fontangle = d.m_Fontangle; //文字列描画方向が角度指定時回転角ANGLE値
            m_UnderLineflag = d.m_UnderLineflag; //文字列の下線判定.Trueの場合下線付ける

            //選択モード時の領域描画用ポインタ構造体
            //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
            //＋　　　　　　＋　　　　　　＋　　　　　　＋
            //＋　　ｍＰｔＬｔｏｐ＋　　　　　　＋　　ｍＰｔＣｔｏｐ＋
            //＋　　　　　　＋　　　　　　＋　　　　　　＋
            //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
            //＋　　　　　　＋　　　　　　＋　　　　　　＋
            //＋　ｍＰｔＬｃｅｎｔｒ＋　　　　　　＋　ｍＰｔＲｃｅｎｔｒ＋
            //＋　　　　　　＋　　ｍＰｔＣｅｎｔｅｒ　　＋　　　　　　＋
            //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
            //＋　　　　　　＋　　　　　　＋
            //＋　ｍＰｔＬｂｏｔｔｏｍ　　＋　　　　　　＋　ｍＰｔＲｃｅｎｔｒ＋
            //＋　　　　　　＋　　　　　　＋
            //＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋＋
            m_ptLtop = d.m_ptLtop;
            // DispSelectedMode recomputes all nine handle points from the start and end points on
            // every call, so these copied values last only until the copy is next drawn as
            // selected.
            m_ptLcenter = d.m_ptLcenter;
            m_ptLbottom = d.m_ptLbottom;
            m_ptCtop = d.m_ptCtop;
            m_ptCbottom = d.m_ptCbottom;
            m_ptRtop = d.m_ptRtop;
            m_ptRcenter = d.m_ptRcenter;
            m_ptRbottom = d.m_ptRbottom;
            m_ptCenter = d.m_ptCenter;

            m_TitleRowheight = d.m_TitleRowheight;//タイトル行高
            m_Rowheight = d.m_Rowheight;//行高
            m_RowCount = d.m_RowCount;//行数
            m_ColumnCount = d.m_ColumnCount;//列数
            m_HeimenWidth = d.m_HeimenWidth;//列幅
            m_TitleBackColor = d.m_TitleBackColor;//タイトルカラー
            m_MeisyoBackColor = d.m_MeisyoBackColor;//名称カラー
            m_OtherBackColor = d.m_OtherBackColor;//その他カラー
            m_ColumnWidth = d.m_ColumnWidth;//各列幅
            m_TableType = d.m_TableType;//部位別or部材別
            m_CurrentTableMode = d.m_CurrentTableMode;
            m_GoukeiDisp = d.m_GoukeiDisp;
            m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;
            //テーブル設定クラスDictionary
            m_TableDic.Clear();
            clsTableSet work;
            // The dictionary is emptied just before this loop so that Add never meets a key that
            // is already present, which would throw. Each entry is a new clsTableSet built from
            // d's entry, not the same object added twice.
            foreach (int key in d.m_TableDic.Keys)
            {
                work = new clsTableSet(d.m_TableDic[key]);
                m_TableDic.Add(key, work);
            }

            m_FileName = d.m_FileName;//画像ファイル名
            m_FileIndex = d.m_FileIndex;//画像ファイルのインデックス
            m_WorkFolder = d.m_WorkFolder;//ワーク用フォルダパス
            m_SaveFolder = d.m_SaveFolder;//保存先フォルダパス
            m_SetptStart = d.m_SetptStart;
            m_SetptEnd = d.m_SetptEnd;


            m_ImageWidth = d.m_ImageWidth;//注文者から貰った画像の画像ファイルの幅
            m_ImageHeight = d.m_ImageHeight;//注文者から貰った画像の画像ファイルの高さ
            m_ImgFlameWidth = d.m_ImgFlameWidth;//注文者から貰った画像の枠の幅
            m_ImgFlameHeight = d.m_ImgFlameHeight;//注文者から貰った画像の枠の高さ
            m_DImageWidth = d.m_DImageWidth;//画面表示時の画像の幅
            m_DImageHeight = d.m_DImageHeight;//画面表示時の画像の高さ
            m_DFlameWidth = d.m_DFlameWidth;//画面表示下の画像の枠の幅
            m_DFlameHeight = d.m_DFlameHeight;//画面表示下の画像の枠の高さ
            m_ImagePaintmode = d.m_ImagePaintmode;
            m_ImageDispmode = d.m_ImageDispmode;
            m_ImageSelectmode = d.m_ImageSelectmode;

            m_SetHyousiexist = d.m_SetHyousiexist;//假標紙があるかどうか
            m_ThumbnailName = d.m_ThumbnailName;//サムネイルの名前
            m_TeianImgData = d.m_TeianImgData;
            m_ImgCount = d.m_ImgCount;//ファイルの枚数
            m_TeianGtategu = d.m_TeianGtategu;//提案画像の配置
            m_Haitikijun = d.m_Haitikijun;//提案画像の基準点

            m_blnLineVisible = d.m_blnLineVisible;//罫線表示の有無
            m_blnPageChange = d.m_blnPageChange;//ページ切替の有無（写真レイアウトで使用）

            m_SetPageNumDisp = d.m_SetPageNumDisp;
            m_strPageNum = d.m_strPageNum;
            m_strAllPageNum = d.m_strAllPageNum;
            m_NinniCount = d.m_NinniCount;
        }
        /// <summary>
        /// Sets the display state in one call: colour, font, direction, angle, spacing, underline,
        /// box points, anchor, selection and both texts. FilllucidFlag goes to m_LucidFlag;
        /// m_FillFlag and the pen fields are not touched. ptEnd is taken as given; SetAryCharptEnd
        /// is the method here that derives an end point from the text.
        /// </summary>
        public void init(Color FillColor, string FontKind,
         float FontSize,
         FONTSTYLEMODE FontStyle,
         FONTDIRECTIONMODE Fontdirection,
         float Fontangle,
        float FontSpace,
         bool UnderLineflag,
         bool FilllucidFlag, //塗りつぶしを透過させる場合True。
        PointF ptStart,
        PointF ptEnd,
        HAITIKIJUN Haitikijun,
        bool Selectedflag,
        string ZukeiType, //図形の種類
        string SelectChar,
        string DispChar,
        RENDODISPMODE DispMode)
        {
            m_FillColor = FillColor;
            m_FontKind = FontKind;
            m_FontSize = FontSize;
            m_FontStyle = FontStyle;
            m_Fontdirection = Fontdirection;
            m_Fontangle = Fontangle;
            m_FontSpace = FontSpace;
            m_UnderLineflag = UnderLineflag;
            m_LucidFlag = FilllucidFlag;
            //２次元座標構造体
            m_ptStart = ptStart;    //図形描画原点。
            m_ptEnd = ptEnd;  //図形描画終点。
            m_Haitikijun = Haitikijun;
            m_Selectedflag = Selectedflag;
            m_ZukeiType = ZukeiType;
            // SelectChar is the title text and DispChar the value text; m_DispMode decides which
            // of the two DispZukei draws.
            m_SelectChar = SelectChar;
            m_DispValue = DispChar;
            m_DispMode = DispMode;
        }

        /// <summary>
        /// 図形描画
        /// </summary>
        /// <param name="m_g"></param>
        public void DispZukei(Graphics m_g, Graphics p_g, float zoomratio, int ViewWidth, int ViewHeight, float PrintPosGap_X, float PrintPosGap_Y)
        {
            // These two replacements rewrite the stored field name itself, not only what is drawn.
            // Later saves and PDF output therefore see the shortened name.
            if (m_SelectChar == "発注消費税額")
            {
                m_SelectChar = "消費税額";
            }
            if (m_SelectChar == "発注消費税コメント")
            {
                m_SelectChar = "消費税コメント";
            }
            SolidBrush FillBrush;//図形描画実線.塗りつぶし色。

            //原点座標構造体
            PointF mP = new PointF();
            // DispChar gets the title for DispTitle and the value for DispValue. Any other mode
            // leaves it empty, so the split below yields one empty line and the text itself draws
            // nothing, while the red star handle is still shown.
            string DispChar = "";
            if (m_DispMode == RENDODISPMODE.DispTitle)
            {
                DispChar = m_SelectChar;
            }
            else if (m_DispMode == RENDODISPMODE.DispValue)
            {
                DispChar = m_DispValue;
            }

            // Positions are kept in millimetres at zoom 1. A millimetre value x is drawn at x /
            // InverseRatio * Dpi / 25.4 pixels. For example, 10 mm at zoom 2 and 96 dpi gives 10 /
            // 0.5 * 96 / 25.4 ≈ 75.6 px.
            float InverseRatio = (float)1 / zoomratio;

            // Fnt8 is a fixed-size font for the star handle; it does not scale with zoom, so the
            // star keeps the same on-screen size at every zoom.
            Font Fnt8 = new Font("ＭＳ ゴシック", 8.522727f);

            // One brush serves both the text and the underline; the underline pens take their
            // colour from it.
            FillBrush = new SolidBrush(m_FillColor);
            //2次元中点の座標取得
            this.m_ptCenter = new PointF(Math.Abs(this.m_ptStart.X + ((this.m_ptEnd.X - this.m_ptStart.X) / 2)), Math.Abs(this.m_ptStart.Y + ((this.m_ptEnd.Y - this.m_ptStart.Y) / 2)));
            string WorkChar = "";
            string Maxlenlist = "";
            // myretusuu counts the full-width and amountzkahan the half-width characters of the
            // current line; both, and strwidth, are reset at the start of every line.
            int myretusuu = 0;
            int amountzkahan = 0;
            float strwidth = 0;
            float WorkLength = 0;
            //改行コード
            string lf = "\n";
            //改行コードで文字を分割して文字列配列を作成
            string[] spwork = Strings.Split(DispChar, lf, -1, Microsoft.VisualBasic.CompareMethod.Text);
            // Strings.Split breaks on LF only, so a CR before it stays at the end of the line and
            // counts like any half-width character. An empty DispChar yields one empty element, so
            // spwork has at least one entry and WorkChar is seeded from it.
            if (spwork.Length > 0)
            {
                WorkChar = spwork[0];
            }
            foreach (string tmpspwork in spwork)
            {
                strwidth = 0;
                amountzkahan = 0;
                myretusuu = 0;
                // Each character is classed on its own through isOneByteChar, which encodes it
                // with code page 932; a character that needs two bytes counts as full-width.
                for (int I = 0; I < tmpspwork.Length; I++)
                {
                    if (isOneByteChar(tmpspwork[I].ToString()))
                    {
                        amountzkahan += 1;
                    }
                    else
                    {
                        myretusuu += 1;
                    }
                }
                // Estimated line width in millimetres: a full-width character counts as one font
                // size, a half-width one as half. For example, two full-width and three half-width
                // characters at size 10 give 2*10 + 3*10/2 = 35. This estimate only chooses the
                // longest line; the real width comes from measurement further down.
                strwidth = myretusuu * m_FontSize + (amountzkahan * m_FontSize) / 2;
                if (m_Fontdirection == FONTDIRECTIONMODE.Hwrite || m_Fontdirection == FONTDIRECTIONMODE.rotation)
                {
                    // With "<=", a later line of equal width replaces an earlier one, so the last
                    // widest line wins. An empty DispChar leaves Maxlenlist empty.
                    if (WorkLength <= strwidth)
                    {
                        WorkLength = strwidth;
                        Maxlenlist = tmpspwork;
                    }
                }
                else
                {
                    // Vertical text stacks characters downward, so the longest line here is the
                    // one with the most characters, not the widest.
                    if (Maxlenlist.Length <= tmpspwork.Length)
                    {
                        Maxlenlist = tmpspwork;
                    }
                }
                // WorkChar ends up as the shortest line, and on ties the last one. Nothing below
                // reads it.
                if (WorkChar.Length >= tmpspwork.Length)
                {
                    WorkChar = tmpspwork;
                }
            }
            //文字列配列分文字列を分解
            string[] chararry = Strings.Split(DispChar, "\n", -1, Microsoft.VisualBasic.CompareMethod.Text);
            PointF pt = new PointF();

            //文字整列指定する構造体クラスの作成
            StringFormat sfm = new StringFormat();
            Font gFont = null;
            System.Drawing.FontStyle gFontStyle = new System.Drawing.FontStyle();

            // gFontStyle starts at the default value, which is Regular, and SetFontStyle
            // overwrites it for the four known styles.
            SetFontStyle(m_FontStyle, ref gFontStyle);

            // Font em size derived from the millimetre size and the zoom, rounded half away from
            // zero. For example, size 10 at zoom 1 gives 10 / 0.352 ≈ 28.41, which becomes 28. The
            // same formula in SetAryCharptEnd keeps the measured box and the drawn text in step.
            gFont = new Font(m_FontKind, (float)Math.Round(((m_FontSize / InverseRatio / 0.352F)), 0, MidpointRounding.AwayFromZero), gFontStyle);

            //１ドットnmmの換算式は１インチ＝２５．４mmにポイント径より１インチ当たりのドット数を求める計算式
            //文字列が何ドットで表示されるか求めている。

            //一番長い文字列の幅(mm)を求める
            float BasyoWidth = 0;
            // Measuring is skipped when there is no text, because a zero-length character range
            // has nothing to measure. BasyoWidth then stays 0.
            if (Maxlenlist.Length != 0)
            {
                // The single range spans the whole longest line, so the one region returned bounds
                // the measured pixels of that line.
                CharacterRange[] ranges1 = {
                new CharacterRange(0, Maxlenlist.Length)};
                sfm.SetMeasurableCharacterRanges(ranges1);
                RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                // The longest line is measured on p_g, not on the drawing surface m_g, and p_g's
                // DpiX converts the result; when the two surfaces differ in dpi, BasyoWidth
                // follows p_g.
                Region[] regions1 = p_g.MeasureCharacterRanges(Maxlenlist, gFont, layoutRect1, sfm);
                RectangleF TekiyouBasyoLen = regions1[0].GetBounds(p_g);
                // Converts the measured pixel width back to millimetres at zoom 1. For example,
                // 113.4 px at 96 dpi and zoom 1 gives 113.4 / 96 * 25.4 ≈ 30 mm.
                BasyoWidth = TekiyouBasyoLen.Width * InverseRatio / p_g.DpiX * 25.4f;
            }

            //横文字
            if (m_Fontdirection == FONTDIRECTIONMODE.Hwrite || m_Fontdirection == FONTDIRECTIONMODE.rotation)
            {
                // For horizontal and rotated text the block is BasyoWidth + (longest length − 1) ×
                // spacing wide and lines × size tall, in millimetres. Each anchor places mP so
                // this block touches the chosen side or centre of the box; the rotated cases also
                // move the origin to where the turned text has to start.
                if (m_Haitikijun == HAITIKIJUN.lefttop)
                {
                    // The angle checks compare the float m_Fontangle for exact equality, so 90
                    // matches but 89.9 falls to the last case.
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        // Only 90, 180 and 270 degrees get their own offsets. Any other angle uses
                        // the unrotated origin and is rotated about it unchanged.
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees the lines extend toward smaller x after rotation, so
                            // the origin moves right by the full block height (lines * size).
                            mP = new PointF(this.m_ptStart.X + (float)spwork.Length * m_FontSize, this.m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees the text runs left and upward from the origin, so the
                            // origin moves to the far corner of the block.
                            mP = new PointF(this.m_ptStart.X + BasyoWidth + (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y + spwork.Length * m_FontSize);
                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees the text runs upward from the origin, so the origin
                            // moves down by the run length while x stays on the left edge. For
                            // BasyoWidth 30 and 6 characters at spacing 2, it sits 30 + 5 × 2 = 40
                            // mm below start.
                            mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y + BasyoWidth + (float)(Maxlenlist.Length - 1) * m_FontSpace);
                        }
                        else
                        {
                            mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y);
                        }
                    }
                    else
                    {
                        // Plain horizontal text at the top-left anchor starts exactly at ptStart.
                        mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y);
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.leftcenter)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees the run goes downward, so its length, BasyoWidth plus
                            // the spacings, is centred on the box's mid-height, and x moves right
                            // by the block height as in the top-left case.
                            mP = new PointF(this.m_ptStart.X + spwork.Length * m_FontSize, this.m_ptStart.Y + ((this.m_ptEnd.Y - this.m_ptStart.Y) / 2) - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees the text is upside down, so the origin sits at the
                            // block's far corner: right by the run length and down by the block
                            // height, then shifted so the block is centred vertically.
                            mP = new PointF(this.m_ptStart.X + BasyoWidth + (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y + spwork.Length * m_FontSize + Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(spwork.Length) * m_FontSize / 2);
                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees the run goes upward, so the origin is placed half a
                            // run below the mid-height and the run ends half a run above it.
                            mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y + ((this.m_ptEnd.Y - this.m_ptStart.Y) / 2) + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else
                        {
                            mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y + Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(spwork.Length) * m_FontSize / 2);
                        }
                    }
                    else
                    {
                        // Vertically centred: half the box height minus half the block height. For
                        // start.Y 0, end.Y 40 and 2 lines at size 10, mP.Y is 20 − 10 = 10.
                        mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y + Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(spwork.Length) * m_FontSize / 2);

                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.leftbottom)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees the downward run has to end at the box bottom, so the
                            // origin sits one run length above end.Y.
                            mP = new PointF(base.m_ptStart.X + (float)spwork.Length * m_FontSize, base.m_ptEnd.Y - (BasyoWidth + (float)(Maxlenlist.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees text runs left and lines stack upward from end.Y, so
                            // the origin is the right end of the run on the bottom edge.
                            mP = new PointF(base.m_ptStart.X + BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace, base.m_ptEnd.Y);
                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees text runs upward from the origin and lines stack to
                            // the right, so the bottom-left corner itself is the origin.
                            mP = new PointF(base.m_ptStart.X, base.m_ptEnd.Y);
                        }
                        else
                        {
                            mP = new PointF(this.m_ptStart.X, this.m_ptEnd.Y - (m_FontSize * spwork.Length));
                        }
                    }
                    else
                    {
                        // The top line starts one block height above the bottom edge. For end.Y 50
                        // and 3 lines at size 10, mP.Y is 50 − 30 = 20.
                        mP = new PointF(this.m_ptStart.X, this.m_ptEnd.Y - (m_FontSize * spwork.Length));
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.centertop)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // The terms lines × size and − lines × size / 2 net to half the block
                            // height, so mP.X is the mid-width plus half the block height. For
                            // start.X 0, end.X 100 and 2 lines at size 10, mP.X is 0 + 20 + 50 −
                            // 10 = 60.
                            mP = new PointF((float)this.m_ptStart.X + (float)spwork.Length * m_FontSize + Math.Abs((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees the origin sits half a run right of the mid-width, so
                            // the leftward run is centred, and one block height down, so the
                            // upward-stacking lines end at the top edge.
                            mP = new PointF((float)this.m_ptStart.X + Math.Abs((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y + (spwork.Length * m_FontSize));
                        }
                        else if (m_Fontangle == 270)
                        {
                            mP = new PointF((float)this.m_ptStart.X + Math.Abs((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptStart.Y + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace)));
                        }
                        else
                        {
                            mP = new PointF((float)this.m_ptStart.X + ((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y);
                        }
                    }
                    else
                    {
                        // Centred horizontally on the run length. For start.X 0, end.X 100,
                        // BasyoWidth 30 and 6 characters at spacing 2, mP.X is 50 − 40 / 2 = 30.
                        mP = new PointF((float)this.m_ptStart.X + ((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y);
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.center)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // Combines the x of the centre-top 90-degree case with a y that
                            // centres the downward run on the box's mid-height.
                            mP = new PointF((float)this.m_ptStart.X + (float)spwork.Length * m_FontSize + Math.Abs((float)this.m_ptEnd.X - (float)this.m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptStart.Y + ((float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2) - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else if (m_Fontangle == 180)
                        {
                            mP = new PointF(this.m_ptStart.X + Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) / 2 + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y + ((float)(spwork.Length) * m_FontSize) + Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - ((float)(spwork.Length) * m_FontSize) / 2);
                        }
                        else if (m_Fontangle == 270)
                        {
                            mP = new PointF(this.m_ptStart.X + Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) / 2 - ((float)(spwork.Length * m_FontSize) / 2), this.m_ptStart.Y + ((float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2) + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else
                        {
                            // Other rotated angles and plain text centre the block on both axes;
                            // chararry.Length is the same line count as spwork.Length.
                            mP = new PointF(this.m_ptStart.X + (float)(this.m_ptEnd.X - this.m_ptStart.X) / 2 - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y + (float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(chararry.Length * m_FontSize) / 2);
                        }
                    }
                    else
                    {
                        mP = new PointF(this.m_ptStart.X + (float)(this.m_ptEnd.X - this.m_ptStart.X) / 2 - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptStart.Y + (float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(chararry.Length * m_FontSize) / 2);
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.centerbottom)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // x is as in the centre-top 90-degree case, and y is one run length
                            // above the bottom so the downward run ends on it.
                            mP = new PointF(m_ptStart.X + (float)spwork.Length * m_FontSize + Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptEnd.Y - (BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            mP = new PointF(this.m_ptStart.X + Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) / 2 + ((BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptEnd.Y);
                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees the text runs up from the bottom edge, and x sits
                            // half a block height left of the mid-width because lines stack to the
                            // right.
                            mP = new PointF(this.m_ptStart.X + Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptEnd.Y);
                        }
                        else
                        {
                            mP = new PointF(this.m_ptStart.X + ((float)(this.m_ptEnd.X - this.m_ptStart.X) / 2) - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptEnd.Y - (float)(chararry.Length * m_FontSize));
                        }
                    }
                    else
                    {
                        // The top line starts one block height above the bottom edge, and the run
                        // is centred horizontally.
                        mP = new PointF(this.m_ptStart.X + ((float)(this.m_ptEnd.X - this.m_ptStart.X) / 2) - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2), this.m_ptEnd.Y - (float)(chararry.Length * m_FontSize));

                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.righttop)
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees lines stack leftward from the origin, so the top-right
                            // corner itself is the origin.
                            mP = new PointF(this.m_ptEnd.X, this.m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees the text runs left from the right edge and lines
                            // stack upward, so the origin drops by the block height.
                            mP = new PointF(this.m_ptEnd.X, this.m_ptStart.Y + (spwork.Length * m_FontSize));
                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees lines stack rightward, so the origin moves left by
                            // the block height, and down by the run length so the upward run ends
                            // at the top.
                            mP = new PointF(this.m_ptEnd.X - (spwork.Length * m_FontSize), this.m_ptStart.Y + BasyoWidth + (float)(Maxlenlist.Length - 1) * m_FontSpace);
                        }
                        else
                        {
                            mP = new PointF(this.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y);
                        }
                    }
                    else
                    {
                        // Right alignment takes the run length off end.X. For end.X 100,
                        // BasyoWidth 30 and 6 characters at spacing 2, mP.X is 100 − 30 − 10 = 60.
                        mP = new PointF(this.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y);
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.rightcenter)
                {
                    // The right-centre cases mirror the left-centre ones, measured from end.X
                    // instead of start.X.
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            mP = new PointF(this.m_ptEnd.X, this.m_ptStart.Y + ((float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2) - ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else if (m_Fontangle == 180)
                        {
                            mP = new PointF(m_ptEnd.X, this.m_ptStart.Y + (float)(spwork.Length * m_FontSize) + Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - ((float)(spwork.Length * m_FontSize) / 2));
                        }
                        else if (m_Fontangle == 270)
                        {
                            mP = new PointF(this.m_ptEnd.X - ((float)(spwork.Length * m_FontSize)), this.m_ptStart.Y + ((float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2) + ((float)(BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                        }
                        else
                        {
                            mP = new PointF(m_ptEnd.X - BasyoWidth - (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y + (float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(spwork.Length * m_FontSize) / 2);
                        }
                    }
                    else
                    {
                        mP = new PointF(m_ptEnd.X - BasyoWidth - (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptStart.Y + (float)(this.m_ptEnd.Y - this.m_ptStart.Y) / 2 - (float)(spwork.Length * m_FontSize) / 2);
                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.rightbottom)
                {
                    // The bottom-right cases mirror the top-right ones against end.Y: at 180
                    // degrees the corner itself is the origin, and at 90 and 270 degrees the
                    // origin is pulled up or left so the text ends inside the box.
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            mP = new PointF(this.m_ptEnd.X, this.m_ptEnd.Y - (BasyoWidth + (Maxlenlist.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            mP = new PointF(this.m_ptEnd.X, this.m_ptEnd.Y);
                        }
                        else if (m_Fontangle == 270)
                        {
                            mP = new PointF(this.m_ptEnd.X - (spwork.Length * m_FontSize), this.m_ptEnd.Y);
                        }
                        else
                        {
                            mP = new PointF(this.m_ptEnd.X - BasyoWidth - (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptEnd.Y - (float)(spwork.Length * m_FontSize));
                        }
                    }
                    else
                    {
                        // Plain text at the bottom-right starts one run left of end.X and one
                        // block height above end.Y.
                        mP = new PointF(this.m_ptEnd.X - BasyoWidth - (float)(Maxlenlist.Length - 1) * m_FontSpace, this.m_ptEnd.Y - (float)(spwork.Length * m_FontSize));
                    }

                }
                //新規作成用ハンドル表示
                m_g.DrawString("★", Fnt8, Brushes.Red, (mP.X - PrintPosGap_X) * m_g.DpiX / 25.4F / InverseRatio - 4F, (mP.Y - PrintPosGap_Y) * m_g.DpiY / 25.4F / InverseRatio - 4F);

                // Zero spacing draws each line as a single string. Non-zero spacing places each
                // character on its own so the gap can be added between them.
                if (m_FontSpace == 0)
                {
                    // ywork is the y offset in pixels of the current line from the translated
                    // origin; it grows by one line each pass.
                    float ywork = 0;
                    // pt is mP in pixels: subtract the print offset, divide by InverseRatio, then
                    // scale by dpi / 25.4. For mP.X 30, offset 5, zoom 1 and 96 dpi, pt.X is 25 ×
                    // 96 / 25.4 ≈ 94.5.
                    pt = new PointF((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F);
                    // The translate moves the origin to mP so that RotateTransform turns the text
                    // about the origin. The matching reverse translate at the end must undo
                    // exactly this amount, or later figures drawn on m_g will be shifted.
                    m_g.TranslateTransform(pt.X, pt.Y);

                    //True TrueTypeﾌｫﾝﾄ
                    float CharWidth = 0F;
                    // CharWidthWork keeps the left offset GDI+ reports for the last measured
                    // character of the line, and drawing shifts left by it.
                    float CharWidthWork = 0F;
                    string lf2 = "\n";
                    //StringFormat文字整列指定クラスの作成
                    StringFormat sfs = new StringFormat();
                    //文字列配列
                    string[] chararry2 = Strings.Split(DispChar, lf2, -1, Microsoft.VisualBasic.CompareMethod.Text);

                    //行ごとに回す
                    foreach (string chararry2str in chararry2)
                    {
                        //１文字ずつ計測して行の幅を求める。
                        for (int I = 0; I < chararry2str.Length; I++)
                        {
                            //0,1 は、ｉから１文字分取得しているかを判定している。
                            CharacterRange[] ranges1 = {
                            new CharacterRange(0, 1)};
                            // A one-character range on a one-character string makes the single
                            // region the bounds of that character alone.
                            sfs.SetMeasurableCharacterRanges(ranges1);
                            // Build a rectangle.
                            RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                            // Measures one character at a time. CharWidthWork keeps the left
                            // bearing of the last character measured, and drawing subtracts it so
                            // the glyph starts at the origin.
                            Region[] regions1 = m_g.MeasureCharacterRanges(chararry2str[I].ToString(), gFont, layoutRect1, sfs);
                            RectangleF strSize = regions1[0].GetBounds(m_g);

                            CharWidthWork = strSize.X;
                            // Sums the right edges of the characters minus 6 px each, giving the
                            // underline length for the line.
                            CharWidth = CharWidth + strSize.Right - 6;
                        }

                        //文字の回転指定
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            // Rotation is applied per line and undone at line 605, so every line
                            // rotates about the same translated origin. The ywork offset is
                            // applied inside the rotated frame.
                            m_g.RotateTransform(m_Fontangle);
                        }

                        sfs.Alignment = StringAlignment.Near;
                        // The whole line is drawn as one string at the translated and possibly
                        // rotated origin, so these coordinates are pixels relative to mP.
                        m_g.DrawString(chararry2str, gFont, FillBrush, -CharWidthWork, ywork, sfs);
                        // The line advance is one font size in millimetres converted to pixels.
                        // The underline at the new ywork therefore sits at the bottom of the line
                        // just drawn.
                        ywork += (float)m_FontSize / InverseRatio * m_g.DpiY / 25.4F;

                        //下線を引く部分
                        if (m_UnderLineflag == true)
                        {
                            // The underline is drawn while the rotation is still in effect, so it
                            // turns with the text. It starts at x 0 rather than at −CharWidthWork.
                            Pen Pen = new Pen(FillBrush.Color, 1.5f);
                            PointF StartPoint = new PointF(0, ywork);
                            PointF EndPoint = new PointF(CharWidth, ywork);
                            m_g.DrawLine(Pen, StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y);
                        }

                        //文字の回転指定
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            // Removing the rotation after each line leaves the plain translation
                            // in place before the next line or the reverse translate.
                            m_g.RotateTransform(-m_Fontangle);
                        }
                        // CharWidth restarts so each line's underline covers only its own
                        // characters.
                        CharWidth = 0;
                    }
                    // Reverses the translate from line 553 by recomputing the same expression.
                    m_g.TranslateTransform(-((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F), -((mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F));
                }
                else
                {
                    float CharWidth = 0;
                    float ywork = 0;
                    float CharWidthWork = 0;
                    // The same millimetre-to-pixel conversion of mP as in the zero-spacing branch.
                    pt = new PointF((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F);
                    //回転する場合その点を基準と回転させる。

                    string lf2 = "\n";
                    string[] chararry2 = Strings.Split(DispChar, lf2, -1, Microsoft.VisualBasic.CompareMethod.Text);

                    // The translate is applied once for all lines and undone after the loop; each
                    // character is positioned relative to it.
                    m_g.TranslateTransform(pt.X, pt.Y);

                    foreach (string chararry2str in chararry2)
                    {
                        //文字配置をしていき文字列を丸めていく。
                        for (int I = 0; I < chararry2str.Length; I++)
                        {
                            // A fresh StringFormat is built for every character, replacing the one
                            // that measured the longest line.
                            sfm = new StringFormat();

                            //0,1 は、ｉから１文字分取得しているかを判定している。
                            CharacterRange[] ranges1 = {
                            new CharacterRange(0, 1)};
                            sfm.SetMeasurableCharacterRanges(ranges1);
                            // Build a rectangle.
                            RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                            Region[] regions1 = m_g.MeasureCharacterRanges(chararry2str[I].ToString(), gFont, layoutRect1, sfm);
                            // Each character is measured alone on m_g only to learn its left
                            // offset; its width is not used for the advance.
                            RectangleF newChar = regions1[0].GetBounds(m_g);

                            //文字の回転指定
                            if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                            {
                                // Rotation is set and cleared around every single character, so
                                // the transform is the same at the start of each draw.
                                m_g.RotateTransform(m_Fontangle);
                            }

                            // Characters are placed by estimated advance, not measured width: x is
                            // CharWidth, the sum of earlier advances, plus I × spacing in pixels,
                            // minus this character's left offset. For size 10, spacing 2, zoom 1
                            // and 96 dpi, a third character after two full-width ones lands at
                            // 75.6 + 15.1 ≈ 90.7 px.
                            CharWidthWork = newChar.X;
                            sfm.Alignment = StringAlignment.Near;
                            //表示は１ドット表示である値が良かであることが検証で分かった。
                            m_g.DrawString(chararry2str[I].ToString(), gFont, FillBrush, CharWidth + (float)(I * m_FontSpace) / InverseRatio * m_g.DpiX / 25.4F - CharWidthWork, ywork);

                            //半角文字の場合は半分の幅で次の文字へ送る
                            if (isOneByteChar(chararry2str[I].ToString()))//半角文字
                            {
                                // A half-width character advances half the font size in pixels; at
                                // size 10, zoom 1 and 96 dpi that is 18.9 px, against 37.8 px for
                                // a full-width one.
                                CharWidth += (float)(m_FontSize / InverseRatio) * m_g.DpiX / 25.4F / 2;
                            }
                            else
                            {
                                CharWidth += (float)(m_FontSize / InverseRatio) * m_g.DpiX / 25.4F;
                            }

                            //文字の回転指定
                            if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                            {
                                // The rotation is removed right after the character, so the next
                                // measurement and draw start from the plain translation.
                                m_g.RotateTransform(-m_Fontangle);
                            }
                        }
                        //文字の回転指定
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            // The rotation is set again only for the underline so it runs along
                            // the turned line, and it is removed again straight after.
                            m_g.RotateTransform(m_Fontangle);
                        }
                        //下線を引く部分
                        if (m_UnderLineflag == true)
                        {
                            Pen Pen = new Pen(FillBrush.Color, 1.5f);
                            // The underline sits at the bottom of the line, one font size below
                            // ywork, and runs under the characters and the spacing between them.
                            PointF StartPoint = new PointF(0, ywork + m_FontSize / InverseRatio * m_g.DpiY / 25.4F);
                            // The underline ends at the summed advances plus one spacing between
                            // each pair of characters. For 3 full-width characters at size 10,
                            // spacing 2, zoom 1 and 96 dpi that is 113.4 + 15.1 ≈ 128.5 px.
                            PointF EndPoint = new PointF(CharWidth + (chararry2str.Length - 1) * m_FontSpace / InverseRatio * m_g.DpiX / 25.4F, StartPoint.Y);
                            m_g.DrawLine(Pen, StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y);
                        }
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            m_g.RotateTransform(-m_Fontangle);
                        }
                        // CharWidth restarts for the next line; the following step moves ywork
                        // down one font size.
                        CharWidth = 0;
                        // Moves down one line. Unlike line 591, this uses DpiX; the two only agree
                        // when the horizontal and vertical dpi are equal.
                        ywork += (float)m_FontSize / InverseRatio * m_g.DpiX / 25.4F;
                    }
                    // Undoes the translate from line 623.
                    m_g.TranslateTransform(-((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F), -((mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F));
                }
            }

            //縦文字
            if (m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
            {
                // Vertical text uses no rotation. The block is lines × size wide and the longest
                // line's characters × size plus spacings long, and each anchor places mP at the
                // top-left of that block.
                if (m_Haitikijun == HAITIKIJUN.lefttop)
                {
                    mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y);
                }
                else if (m_Haitikijun == HAITIKIJUN.leftcenter)
                {
                    // For vertical text the run length along y is characters * size + (characters
                    // - 1) * spacing. For example, 4 characters at size 10 with spacing 2 gives 40
                    // + 6 = 46 mm, and centring subtracts half of it, 23.
                    mP = new PointF(this.m_ptStart.X, this.m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - ((float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                }
                else if (m_Haitikijun == HAITIKIJUN.leftbottom)
                {
                    // The column has to end at the bottom edge, so mP.Y is end.Y minus the run
                    // length. For end.Y 100 and 4 characters at size 10 with spacing 2, it is 100
                    // − 46 = 54.
                    mP = new PointF(this.m_ptStart.X, m_ptEnd.Y - (float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace));
                }
                else if (m_Haitikijun == HAITIKIJUN.centertop)
                {
                    // The vertical block's width is the line count * font size. For example, 3
                    // lines at size 10 are 30 mm wide.
                    mP = new PointF(this.m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptStart.Y);
                }
                else if (m_Haitikijun == HAITIKIJUN.center)
                {
                    // Centres both ways: half the block width left of the mid-width and half the
                    // run length above the mid-height.
                    mP = new PointF(this.m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, this.m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - ((float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                }
                else if (m_Haitikijun == HAITIKIJUN.centerbottom)
                {
                    mP = new PointF(this.m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (float)(spwork.Length * m_FontSize) / 2, m_ptEnd.Y - (float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace));
                }
                else if (m_Haitikijun == HAITIKIJUN.righttop)
                {
                    // Right-aligned: the block width comes off end.X. For end.X 100 and 2 lines at
                    // size 10, mP.X is 80.
                    mP = new PointF(m_ptEnd.X - (spwork.Length * m_FontSize), this.m_ptStart.Y);
                }
                else if (m_Haitikijun == HAITIKIJUN.rightcenter)
                {
                    mP = new PointF(m_ptEnd.X - (spwork.Length * m_FontSize), this.m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - ((float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace) / 2));
                }
                else if (m_Haitikijun == HAITIKIJUN.rightbottom)
                {
                    mP = new PointF(m_ptEnd.X - (spwork.Length * m_FontSize), m_ptEnd.Y - (float)(Maxlenlist.Length * m_FontSize + (Maxlenlist.Length - 1) * m_FontSpace));
                }

                //新規作成用ハンドル表示
                m_g.DrawString("★", Fnt8, Brushes.Red, (mP.X - PrintPosGap_X) * m_g.DpiX / 25.4F / InverseRatio - 4F, (mP.Y - PrintPosGap_Y) * m_g.DpiY / 25.4F / InverseRatio - 4F);

                //StringFormat文字整列指定クラスの作成（縦書き）
                StringFormat sfs = new StringFormat();
                // DirectionVertical makes GDI+ lay out each single character for vertical writing.
                sfs.FormatFlags = StringFormatFlags.DirectionVertical;

                //True TrueTypeﾌｫﾝﾄ
                float ywork = 0F;
                // CharTotalWidth is the x offset in pixels of the current column from mP; it grows
                // by one font size per line.
                float CharTotalWidth = 0F;
                // CharWidth sums the character advances within a column and ends as the column
                // length used for the underline.
                float CharWidth = 0F;
                float CharWidthWork = 0F;
                string lf2 = "\n";

                //文字列配列
                string[] chararry2 = Strings.Split(DispChar, lf2, -1, Microsoft.VisualBasic.CompareMethod.Text);
                // Lines are drawn from last to first. CharTotalWidth grows by one font size per
                // line, so the last line lands at the left and the first line at the right.
                for (int line = chararry2.Length - 1; line >= 0; line--)
                {
                    string str = chararry2[line];
                    //文字配置をしていき文字列を丸めていく。
                    for (int I = 0; I < str.Length; I++)
                    {
                        //0,1 は、ｉから１文字分取得しているかを判定している。
                        CharacterRange[] ranges1 = {
                        new CharacterRange(0, 1)};
                        // The format carries DirectionVertical, so the bounds measured are those
                        // of the character laid out vertically.
                        sfs.SetMeasurableCharacterRanges(ranges1);
                        // Build a rectangle.
                        RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                        Region[] regions1 = m_g.MeasureCharacterRanges(str[I].ToString(), gFont, layoutRect1, sfs);
                        RectangleF strSize = regions1[0].GetBounds(m_g);
                        // The measured left offset is subtracted from x for every character, and
                        // also from y for full-width ones.
                        CharWidthWork = strSize.X;

                        // Half-width characters are split into two groups by the pattern below;
                        // full-width ones go straight to the vertical draw.
                        if (isOneByteChar(str[I].ToString()))
                        {
                            //「！」などのサイズが変わってしまう文字の対応
                            Regex re = new Regex(@"[ 　\f\n\r\t\v]|[!-/:-@[-`{-~]");
                            // The pattern matches one whitespace character, the full-width space
                            // included, or one character in the ASCII punctuation and symbol
                            // ranges. Such characters are drawn with the vertical format;
                            // half-width letters and digits take the else branch, drawn with the
                            // default horizontal format and shifted right by a quarter font size.
                            Match m = re.Match(str[I].ToString());
                            if (m.Success)
                            {
                                sfs.Alignment = StringAlignment.Near;
                                m_g.DrawString(str[I].ToString(), gFont, FillBrush, (mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F + CharTotalWidth - CharWidthWork, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F + ywork + (I * m_FontSpace / InverseRatio * m_g.DpiY / 25.4F), sfs);
                            }
                            else
                            {
                                // The quarter shift is size × dpi / 25.4 / 4 × zoom; at size 10,
                                // zoom 1 and 96 dpi it is about 9.45 px.
                                sfs.Alignment = StringAlignment.Near;
                                // This branch places these characters from the anchor origin
                                // mP, like the other characters in the column.
                                m_g.DrawString(str[I].ToString(), gFont, FillBrush, ((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F) + CharTotalWidth - CharWidthWork + m_FontSize * m_g.DpiX / 25.4F / 4F * zoomratio, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F + ywork + (I * m_FontSpace / InverseRatio * m_g.DpiY / 25.4F));
                            }
                        }
                        else
                        {
                            sfs.Alignment = StringAlignment.Near;
                            // Full-width characters are drawn with the vertical format. Each
                            // character's y adds ywork and I × spacing in pixels, so the I-th
                            // character lands at I × (size + spacing) down the column.
                            m_g.DrawString(str[I].ToString(), gFont, FillBrush, (mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F + CharTotalWidth - CharWidthWork, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F - CharWidthWork + ywork + (I * m_FontSpace / InverseRatio * m_g.DpiY / 25.4F), sfs);
                        }
                        ywork += m_FontSize / InverseRatio * m_g.DpiX / 25.4F;
                        CharWidth += m_FontSize / InverseRatio * m_g.DpiX / 25.4F;
                    }
                    // After the line, CharWidth holds the column length in pixels: size per
                    // character plus spacing between characters. This is the length of the
                    // underline drawn next to the column.
                    CharWidth += (str.Length - 1) * m_FontSpace / InverseRatio * m_g.DpiX / 25.4F;
                    // ywork restarts at the top of the column for the next line.
                    ywork = 0;
                    CharTotalWidth += m_FontSize / InverseRatio * m_g.DpiX / 25.4F;

                    //下線を引く部分
                    if (m_UnderLineflag == true)
                    {
                        Pen Pen = new Pen(FillBrush.Color, 1.5f);
                        // CharTotalWidth has already been advanced, so the underline sits at the
                        // right edge of the column just drawn.
                        PointF StartPoint = new PointF((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F + CharTotalWidth, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F);
                        PointF EndPoint = new PointF((mP.X - PrintPosGap_X) / InverseRatio * m_g.DpiX / 25.4F + CharTotalWidth, (mP.Y - PrintPosGap_Y) / InverseRatio * m_g.DpiY / 25.4F + CharWidth);
                        // The underline is drawn as a vertical line 2 px to the right of the
                        // column edge, from the anchor origin mP like the characters.
                        m_g.DrawLine(Pen, StartPoint.X + (float)2, StartPoint.Y, EndPoint.X + (float)2, EndPoint.Y);
                    }
                    // CharWidth is cleared so the next column's underline length starts from zero.
                    CharWidth = 0F;
                }
                //文字整列指定クラスとフォントの破棄
                sfs.Dispose();

                // gFont is only disposed in the vertical branch.
                gFont.Dispose();
            }
        }

        /// <summary>
        /// 図形オブジェクト選択時の枠と配置基準点ハンドルの表示
        /// </summary>
        /// <param name="m_g"></param>
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
            float sx;
            float sy;
            float ex;
            float ey;
            // InverseRatio turns the zoom into a divisor: millimetres × dpi / 25.4 / InverseRatio
            // gives the pixel position. At zoom 2 and 96 dpi, 10 mm lands at 75.6 px.
            float InverseRatio = (float)1 / zoomratio;
            // p is a light grey pen, used only for the centre handle's outline.
            Pen p = new Pen(Color.FromArgb(255, 230, 230, 230));

            //二次元座標取得用
            PointF ptWorkLtop = new PointF();
            PointF ptWorkRbottom = new PointF();
            // The start and end points may be in any corner order. GetPoint normalises them so the
            // handles come out the same however the box was dragged.
            GetPoint(this.m_ptStart, this.m_ptEnd, ref ptWorkLtop, ref ptWorkRbottom);

            //ポイント
            this.m_ptLtop = new PointF(ptWorkLtop.X, ptWorkLtop.Y);
            // The nine handle points come from the normalised corners. For start (30, 40) and end
            // (10, 0) the top-left is (10, 0), the bottom-right (30, 40) and the centre (20, 20).
            // These assignments replace values copied in or set earlier by DispZukei.
            this.m_ptLbottom = new PointF(ptWorkLtop.X, ptWorkRbottom.Y);
            this.m_ptRtop = new PointF(ptWorkRbottom.X, ptWorkLtop.Y);
            this.m_ptLcenter = new PointF(ptWorkLtop.X, Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));
            this.m_ptRcenter = new PointF(ptWorkRbottom.X, Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));
            this.m_ptRbottom = new PointF(ptWorkRbottom.X, ptWorkRbottom.Y);
            this.m_ptCtop = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), ptWorkLtop.Y);
            this.m_ptCbottom = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), ptWorkRbottom.Y);
            this.m_ptCenter = new PointF(Math.Abs(ptWorkLtop.X + ((ptWorkRbottom.X - ptWorkLtop.X) / 2)), Math.Abs(ptWorkLtop.Y + ((ptWorkRbottom.Y - ptWorkLtop.Y) / 2)));

            // The frame's top-left is taken from the smaller coordinate of each axis, and the
            // width and height from the absolute differences.
            if (this.m_ptStart.X < this.m_ptEnd.X)
            {
                // sx and sy take whichever point is smaller on each axis before converting to
                // pixels; no print offset is subtracted here, unlike in DispZukei.
                sx = this.m_ptStart.X * m_g.DpiX / 25.4f / InverseRatio;
            }
            else
            {
                sx = this.m_ptEnd.X * m_g.DpiX / 25.4f / InverseRatio;
            }
            if (this.m_ptStart.Y < this.m_ptEnd.Y)
            {
                sy = this.m_ptStart.Y * m_g.DpiY / 25.4f / InverseRatio;
            }
            else
            {
                sy = this.m_ptEnd.Y * m_g.DpiY / 25.4f / InverseRatio;
            }

            // ex and ey are the frame's width and height rather than an end point, because
            // DrawRectangle takes a size.
            ex = Math.Abs(this.m_ptEnd.X - this.m_ptStart.X) * m_g.DpiX / 25.4f / InverseRatio;
            ey = Math.Abs(this.m_ptEnd.Y - this.m_ptStart.Y) * m_g.DpiY / 25.4f / InverseRatio;
            //選択中の図形枠線表示四角
            m_g.DrawRectangle(Pens.Black, sx, sy, ex, ey);

            //ポイント表示
            //左上
            if (this.m_Haitikijun != HAITIKIJUN.lefttop)
            {
                // Handles are 7 px squares offset by 3.3 px so they sit roughly centred on the
                // point. The anchor's own handle is skipped here and drawn in red below.
                m_g.FillRectangle(Brushes.White, this.m_ptLtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);

            }
            //右下
            if (this.m_Haitikijun != HAITIKIJUN.rightbottom)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptRbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //左横
            if (this.m_Haitikijun != HAITIKIJUN.leftcenter)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptLcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //左下
            if (this.m_Haitikijun != HAITIKIJUN.leftbottom)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptLbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //上
            if (this.m_Haitikijun != HAITIKIJUN.centertop)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptCtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptCtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //中央下
            if (this.m_Haitikijun != HAITIKIJUN.centerbottom)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptCbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptCbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //右上
            if (this.m_Haitikijun != HAITIKIJUN.righttop)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptRtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //右横
            if (this.m_Haitikijun != HAITIKIJUN.rightcenter)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptRcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            //中央
            if (this.m_Haitikijun != HAITIKIJUN.center)
            {
                m_g.FillRectangle(Brushes.White, this.m_ptCenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                // The centre handle is outlined with the light grey pen p rather than black.
                m_g.DrawRectangle(p, this.m_ptCenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);

            }

            //配置基準点を赤で表示する
            if (this.m_Haitikijun == HAITIKIJUN.lefttop)//this.Haitikijunが左上だったら
            {
                // When m_Haitikijun is one of the nine values, exactly one of these checks matches
                // and paints that handle red; the checks above skipped it, so each handle is drawn
                // once. Any other value leaves all nine handles white.
                m_g.FillRectangle(Brushes.Red, this.m_ptLtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);


            }

            if (this.m_Haitikijun == HAITIKIJUN.rightbottom)//this.Haitikijunが右下だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptRbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);

            }
            if (this.m_Haitikijun == HAITIKIJUN.leftcenter)//this.Haitikijunが左横だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptLcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            if (this.m_Haitikijun == HAITIKIJUN.leftbottom)//this.Haitikijunが左下だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptLbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptLbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptLbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);

            }
            if (this.m_Haitikijun == HAITIKIJUN.centertop)//this.Haitikijunが中央上だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptCtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptCtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            if (this.m_Haitikijun == HAITIKIJUN.centerbottom)//this.Haitikijunが中央下だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptCbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptCbottom.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCbottom.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            if (this.m_Haitikijun == HAITIKIJUN.righttop)//this.Haitikijunが右上だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptRtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRtop.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRtop.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            if (this.m_Haitikijun == HAITIKIJUN.rightcenter)//this.Haitikijunが右横だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptRcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                m_g.DrawRectangle(Pens.Black, this.m_ptRcenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptRcenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
            if (this.m_Haitikijun == HAITIKIJUN.center)//this.Haitikijunが中央だったら
            {
                m_g.FillRectangle(Brushes.Red, this.m_ptCenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
                // The centre handle keeps its grey outline even when it is the anchor.
                m_g.DrawRectangle(p, this.m_ptCenter.X * m_g.DpiX / 25.4f / InverseRatio - 3.3F, this.m_ptCenter.Y * m_g.DpiY / 25.4f / InverseRatio - 3.3F, 7.0F, 7.0F);
            }
        }

        /// <summary>
        /// Appends one ZukeiItem element under elem and then saves the whole document to path. Each
        /// call therefore rewrites the file.
        /// </summary>
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            //まず要素を作ります
            //タイプ名
            Type_elem = xmlDocument.CreateElement("ZukeiItem");
            // The element order below is the on-disk layout; any loader will expect these names.
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            //結果を出力します
            elem.AppendChild(Type_elem);
            //選択文字選択子要素の作成
            SelectChar_elem = xmlDocument.CreateElement("SelectChar");
            //テキストノードの作成
            Type_elem.AppendChild(SelectChar_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            SelectChar_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Only the title text m_SelectChar is saved; m_DispValue is not written. Values come
            // from Fig, not from this instance. Type_elem, SelectChar_elem and the other element
            // and node variables are fields, not locals, so every call overwrites them.
            SelectChar_node.Value = Fig.m_SelectChar;
            SelectChar_elem.AppendChild(SelectChar_node);

            //選択文字スタイル要素の作成
            CharStyle_elem = xmlDocument.CreateElement("FontStyle");
            //テキストノードの作成
            Type_elem.AppendChild(CharStyle_elem);
            //テキスト要素名スタイルの設定
            CharStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Enum values are written by name, so renaming an enum member changes the saved text.
            CharStyle_node.Value = Fig.m_FontStyle.ToString();
            CharStyle_elem.AppendChild(CharStyle_node);


            //選択カラー要素の作成
            FillColor_elem = xmlDocument.CreateElement("FillColor");
            // The colour is saved both as a name and as separate R, G, B values. Alpha is not
            // written.
            FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name);
            FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            //テキストノードの作成
            Type_elem.AppendChild(FillColor_elem);
            //テキスト要素名カラーの設定
            FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");

            // A text node with no value set is appended; the colour itself lives only in the
            // attributes.
            FillColor_elem.AppendChild(FillColor_node);

            //種類
            //選択文字種類子要素の作成
            CharKind_elem = xmlDocument.CreateElement("FontKind");
            //種類ノードの作成
            Type_elem.AppendChild(CharKind_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharKind_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharKind_node.Value = Fig.m_FontKind;
            CharKind_elem.AppendChild(CharKind_node);

            //選択文字サイズ要素の作成
            CharSize_elem = xmlDocument.CreateElement("FontSize");
            //サイズノードの作成
            Type_elem.AppendChild(CharSize_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharSize_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Numbers are written with float ToString under the current culture, so a culture with
            // a decimal comma writes 10.5 as 10,5.
            CharSize_node.Value = Fig.m_FontSize.ToString();
            CharSize_elem.AppendChild(CharSize_node);

            //選択文字間隔要素の作成
            CharSpace_elem = xmlDocument.CreateElement("FontSpace");
            //間隔ノードの作成
            Type_elem.AppendChild(CharSpace_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharSpace_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharSpace_node.Value = Fig.m_FontSpace.ToString();
            CharSpace_elem.AppendChild(CharSpace_node);

            //選択文字方向要素の作成
            Chardirection_elem = xmlDocument.CreateElement("Fontdirection");
            //種類ノードの作成
            Type_elem.AppendChild(Chardirection_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Chardirection_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Chardirection_node.Value = Fig.m_Fontdirection.ToString();
            Chardirection_elem.AppendChild(Chardirection_node);

            //選択文字角度要素の作成
            Charangle_elem = xmlDocument.CreateElement("Fontangle");
            //角度ノードの作成
            Type_elem.AppendChild(Charangle_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Charangle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Charangle_node.Value = Fig.m_Fontangle.ToString();
            Charangle_elem.AppendChild(Charangle_node);

            //連動項目表示モード要素の作成
            RendoDispMode_elem = xmlDocument.CreateElement("DispMode");
            //表示モードノードの作成
            Type_elem.AppendChild(RendoDispMode_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            RendoDispMode_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            RendoDispMode_node.Value = Fig.m_DispMode.ToString();
            RendoDispMode_elem.AppendChild(RendoDispMode_node);

            //配置基準点要素の作成
            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            //種類ノードの作成
            Type_elem.AppendChild(Haitikijun_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);

            //選択文字表示位置要素の作成
            Position_elem = xmlDocument.CreateElement("Position");
            // Position is stored in millimetres, written with the current culture's ToString.
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            // Attributes are set in ey, ex, sy, sx order, and XmlElement keeps insertion order, so
            // they are written in that order.
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            //テキストノードの作成
            Type_elem.AppendChild(Position_elem);
            //テキスト要素名選択文字表示位置の設定
            Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // As with FillColor, an empty text node is appended and the coordinates sit in the
            // attributes.
            Position_elem.AppendChild(Position_node);

            // An exception from Save, such as a missing folder, reaches the caller after the
            // element has already been appended to the in-memory document.
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Like Write_XML, but with an ObjType root and no Position element, so only style and
        /// content are saved.
        /// </summary>
        public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            //まず要素を作ります
            //タイプ名
            Type_elem = xmlDocument.CreateElement("ObjType");
            // Type is the same figure type name Write_XML writes, but under an ObjType element, so
            // the two formats can be told apart by element name.
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            //結果を出力します
            elem.AppendChild(Type_elem);
            //選択文字選択子要素の作成
            SelectChar_elem = xmlDocument.CreateElement("SelectChar");
            //テキストノードの作成
            Type_elem.AppendChild(SelectChar_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            SelectChar_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // As in Write_XML, only the title text is written.
            SelectChar_node.Value = Fig.m_SelectChar;
            SelectChar_elem.AppendChild(SelectChar_node);

            //選択文字スタイル要素の作成
            CharStyle_elem = xmlDocument.CreateElement("FontStyle");
            //テキストノードの作成
            Type_elem.AppendChild(CharStyle_elem);
            //テキスト要素名スタイルの設定
            CharStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharStyle_node.Value = Fig.m_FontStyle.ToString();
            CharStyle_elem.AppendChild(CharStyle_node);


            //選択カラー要素の作成
            FillColor_elem = xmlDocument.CreateElement("FillColor");
            // The colour goes out as a name plus R, G and B without alpha, the same as in
            // Write_XML.
            FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name);
            FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            //テキストノードの作成
            Type_elem.AppendChild(FillColor_elem);
            //テキスト要素名カラーの設定
            FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");

            FillColor_elem.AppendChild(FillColor_node);

            //種類
            //選択文字種類子要素の作成
            CharKind_elem = xmlDocument.CreateElement("FontKind");
            //種類ノードの作成
            Type_elem.AppendChild(CharKind_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharKind_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharKind_node.Value = Fig.m_FontKind;
            CharKind_elem.AppendChild(CharKind_node);

            //選択文字サイズ要素の作成
            CharSize_elem = xmlDocument.CreateElement("FontSize");
            //サイズノードの作成
            Type_elem.AppendChild(CharSize_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharSize_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharSize_node.Value = Fig.m_FontSize.ToString();
            CharSize_elem.AppendChild(CharSize_node);

            //選択文字間隔要素の作成
            CharSpace_elem = xmlDocument.CreateElement("FontSpace");
            //間隔ノードの作成
            Type_elem.AppendChild(CharSpace_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            CharSpace_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharSpace_node.Value = Fig.m_FontSpace.ToString();
            CharSpace_elem.AppendChild(CharSpace_node);

            //選択文字方向要素の作成
            Chardirection_elem = xmlDocument.CreateElement("Fontdirection");
            //種類ノードの作成
            Type_elem.AppendChild(Chardirection_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Chardirection_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Chardirection_node.Value = Fig.m_Fontdirection.ToString();
            Chardirection_elem.AppendChild(Chardirection_node);

            //選択文字角度要素の作成
            Charangle_elem = xmlDocument.CreateElement("Fontangle");
            //角度ノードの作成
            Type_elem.AppendChild(Charangle_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Charangle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Charangle_node.Value = Fig.m_Fontangle.ToString();
            Charangle_elem.AppendChild(Charangle_node);

            //表示モード
            //連動項目表示モード要素の作成
            RendoDispMode_elem = xmlDocument.CreateElement("DispMode");
            //表示モードノードの作成
            Type_elem.AppendChild(RendoDispMode_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            RendoDispMode_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            RendoDispMode_node.Value = Fig.m_DispMode.ToString();
            RendoDispMode_elem.AppendChild(RendoDispMode_node);

            //配置基準点要素の作成
            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            //種類ノードの作成
            Type_elem.AppendChild(Haitikijun_elem);
            //属性の追加（もうタグを開いた後でも属性を加えられる）
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Haitikijun is the last element written; no Position follows, so the box coordinates
            // are not saved.
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);

            // The document is saved to path at once, as in Write_XML.
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Writes one "item" per text line for PDF output. Only m_SelectChar is written, never
        /// m_DispValue. This method changes the passed figure itself: it prefixes "@" to the font
        /// name for vertical text, and it may reset the angle and direction.
        /// </summary>
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
        {
            if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
            {
                // The "@" prefix is the GDI convention for a vertical-writing version of a font.
                // It is added again on every call.
                Fig.m_FontKind = "@" + Fig.m_FontKind;
            }

            //改行で配列取得
            string[] chararry = Strings.Split(Fig.m_SelectChar, "\n", -1, Microsoft.VisualBasic.CompareMethod.Text);
            // Retulen is the running offset in millimetres from line to line, one font size per
            // line already written. For example, the third line is offset by 2 * size.
            float Retulen = 0;
            // Each pass recomputes the longest line over the whole text. Every line therefore
            // shares the same horizontal alignment, and only Retulen differs.
            for (int kk = 0; kk < chararry.Length; kk++)
            {
                // Output is unzoomed, so the ratio is fixed at 1.
                float InverseRatio = 1;
                //文字列特定用
                string WorkChar = "";
                // WorkChar is worked out as on screen; later steps of this method read only
                // Maxlenlist, spwork and chararry.
                string Maxlenlist = "";
                int myretusuu = 0;
                int amountzkahan = 0;
                float strwidth = 0;
                float WorkLength = 0;
                //改行コード
                string lf = "\n";
                //改行コードで文字を分割して文字列配列を作成
                string[] spwork = Strings.Split(Fig.m_SelectChar, lf, -1, Microsoft.VisualBasic.CompareMethod.Text);
                if (spwork.Length > 0)
                {
                    WorkChar = spwork[0];
                }
                foreach (string tmpspwork in spwork)
                {
                    strwidth = 0;
                    amountzkahan = 0;
                    myretusuu = 0;
                    for (int I = 0; I < tmpspwork.Length; I++)
                    {
                        if (isOneByteChar(tmpspwork[I].ToString()))
                        {
                            amountzkahan += 1;
                        }
                        else
                        {
                            myretusuu += 1;
                        }
                    }

                    //全角分と半角分を足して横幅を決め、幅の大きい行を整列文字列に選択
                    strwidth = myretusuu * Fig.m_FontSize + (amountzkahan * Fig.m_FontSize) / 2;
                    if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite || Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (WorkLength <= strwidth)
                        {
                            WorkLength = strwidth;
                            Maxlenlist = tmpspwork;
                        }
                    }
                    else
                    {
                        if (Maxlenlist.Length <= tmpspwork.Length)
                        {
                            Maxlenlist = tmpspwork;
                        }
                    }
                    if (WorkChar.Length >= tmpspwork.Length)
                    {
                        WorkChar = tmpspwork;
                    }
                }

                //原点座標構造体
                PointF mP = new PointF();

                System.Drawing.FontStyle gFontStyle = new System.Drawing.FontStyle();

                //文字データ構造体に設定されているフォントスタイルから
                //描画用System.Drawing.FontStyle(のクラスインスタンス)作る
                SetFontStyle(Fig.m_FontStyle, ref gFontStyle);

                //描画用フォントを作成する
                float Mtx = Fig.m_FontSize / InverseRatio / 0.352F;
                // The font size is truncated to one decimal here rather than rounded to an integer
                // as on screen. For example, 10 / 0.352 = 28.409, which becomes 28.4.
                Mtx = Mtx * 10;
                Mtx = (float)Math.Floor(Mtx);
                Mtx = Mtx / 10;
                // For vertical text the font name here already carries the "@" prefix, so
                // measurement uses that vertical-writing font.
                Font gFont = new Font(Fig.m_FontKind, Mtx, gFontStyle);

                //文字整列指定する構造体クラスの作成
                StringFormat sfm = new StringFormat();

                //一番長い文字列の幅を求めている。
                float BasyoWidth = 0;
                if (Maxlenlist.Length != 0)
                {
                    CharacterRange[] ranges1 = {
                    new CharacterRange(0, Maxlenlist.Length)};
                    sfm.SetMeasurableCharacterRanges(ranges1);
                    // Measurement uses a fixed 2000 by 2000 layout instead of the view size.
                    RectangleF layoutRect1 = new RectangleF(0f, 0f, 2000f, 2000f);
                    // Measured on g with its DpiX; InverseRatio is 1, so BasyoWidth is the
                    // measured pixels / dpi × 25.4. For 113.4 px at 96 dpi that is 30 mm.
                    Region[] regions1 = g.MeasureCharacterRanges(Maxlenlist, gFont, layoutRect1, sfm);
                    RectangleF TekiyouBasyoLen = regions1[0].GetBounds(g);
                    BasyoWidth = TekiyouBasyoLen.Width * InverseRatio / g.DpiX * 25.4f;
                }

                if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite || Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                {
                    // Each horizontal anchor adds Retulen to y so lines stack downward; at 90
                    // degrees Retulen instead moves each line left.
                    if (Fig.m_Haitikijun == HAITIKIJUN.lefttop)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                // At 90 degrees each following line moves left by one font size.
                                // Other angles fall back to horizontal with angle 0 in the else
                                // branch, so the PDF output only keeps 0 and 90 degrees.
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen, Fig.m_ptStart.Y);
                            }
                            else
                            {
                                // These assignments persist on Fig. The vector and angle written
                                // below, and any later use of the figure, see horizontal text at
                                // angle 0.
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // The top line starts at ptStart and each later line Retulen below
                                // it, so at size 10 the lines sit at 0, 10 and 20 mm down.
                                mP = new PointF(Fig.m_ptStart.X, Fig.m_ptStart.Y + Retulen);
                            }
                        }
                        else
                        {
                            // Plain horizontal text also has angle 0 written back to Fig, whatever
                            // it held before.
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X, Fig.m_ptStart.Y + Retulen);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftcenter)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                // At 90 degrees the first line sits one font size right of start.X
                                // and each later line a font size further left; y centres the
                                // downward run on the mid-height.
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen, Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // For start.Y 0, end.Y 40 and 2 lines at size 10, the lines start
                                // at y 10 and 20.
                                mP = new PointF(Fig.m_ptStart.X, Fig.m_ptStart.Y + Retulen + Math.Abs(Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (spwork.Length * Fig.m_FontSize / 2));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X, Fig.m_ptStart.Y + Retulen + Math.Abs(Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (spwork.Length * Fig.m_FontSize / 2));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftbottom)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                // The downward run ends at the bottom edge, as on screen.
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen, Fig.m_ptEnd.Y - (BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // For end.Y 50 and 3 lines at size 10, the lines start at 20, 30
                                // and 40.
                                mP = new PointF(Fig.m_ptStart.X, Fig.m_ptEnd.Y + Retulen - (spwork.Length * Fig.m_FontSize));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X, Fig.m_ptEnd.Y + Retulen - (spwork.Length * Fig.m_FontSize));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centertop)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                // x is start + size − Retulen + half width − half block height.
                                // For start.X 0, end.X 100 and 2 lines at size 10, the lines go to
                                // 50 and 40.
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen + Math.Abs(Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((spwork.Length * Fig.m_FontSize) / 2), Fig.m_ptStart.Y);
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // Centred on the measured run as on screen, with y stepping down
                                // by Retulen from the top edge.
                                mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptStart.Y + Retulen);
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptStart.Y + Retulen);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.center)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen + Math.Abs(Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((spwork.Length * Fig.m_FontSize) / 2), Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // chararry.Length is the line count, the same as spwork.Length.
                                // For start.Y 0, end.Y 40 and 2 lines at size 10, the lines start
                                // at y 10 and 20.
                                mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptStart.Y + Retulen + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - ((chararry.Length * Fig.m_FontSize) / 2));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptStart.Y + Retulen + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - ((chararry.Length * Fig.m_FontSize) / 2));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centerbottom)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                mP = new PointF(Fig.m_ptStart.X + Fig.m_FontSize - Retulen + Math.Abs(Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((spwork.Length * Fig.m_FontSize) / 2), Fig.m_ptEnd.Y - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace)));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // Lines start one block height above the bottom edge and step down
                                // by Retulen.
                                mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptEnd.Y + Retulen - (chararry.Length * Fig.m_FontSize));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptStart.X + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2), Fig.m_ptEnd.Y + Retulen - (chararry.Length * Fig.m_FontSize));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.righttop)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                // At 90 degrees on the right side the first line sits one font
                                // size inside end.X and later lines step further left. For end.X
                                // 100 at size 10 they go to 90 and 80.
                                mP = new PointF(Fig.m_ptEnd.X - (Fig.m_FontSize) - Retulen, Fig.m_ptStart.Y);
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                // Right alignment takes the run length off end.X, as on screen.
                                mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptStart.Y + Retulen);
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptStart.Y + Retulen);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightcenter)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                mP = new PointF(Fig.m_ptEnd.X - (Fig.m_FontSize) - Retulen, Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - ((BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptStart.Y + Retulen + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (spwork.Length * Fig.m_FontSize / 2));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptStart.Y + Retulen + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (spwork.Length * Fig.m_FontSize / 2));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightbottom)
                    {
                        if (Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            if (Fig.m_Fontangle == 90)
                            {
                                mP = new PointF(Fig.m_ptEnd.X - (Fig.m_FontSize) - Retulen, Fig.m_ptEnd.Y - (BasyoWidth + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                            }
                            else
                            {
                                Fig.m_Fontangle = 0;
                                Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                                mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptEnd.Y + Retulen - (spwork.Length * Fig.m_FontSize));
                            }
                        }
                        else
                        {
                            Fig.m_Fontangle = 0;
                            mP = new PointF(Fig.m_ptEnd.X - BasyoWidth - (Maxlenlist.Length - 1) * Fig.m_FontSpace, Fig.m_ptEnd.Y + Retulen - (spwork.Length * Fig.m_FontSize));
                        }
                    }
                }
                //縦書きの表示位置座標を出す
                //配置基準点により描画開始位置を求めている。

                //縦文字
                if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {
                    // Vertical output never carries an angle.
                    Fig.m_Fontangle = 0;
                    // For vertical output the first line is the rightmost column and Retulen moves
                    // each later line one font size left, so the columns read right to left.
                    if (Fig.m_Haitikijun == HAITIKIJUN.lefttop)
                    {
                        if (chararry.Length > 1)
                        {
                            // With several lines, the first line starts at the right, (lines - 1)
                            // * size from the start, and each later line moves left by Retulen.
                            // For example, 3 lines at size 10 start 20 mm right, then 10 mm, then
                            // 0 mm.
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen, Fig.m_ptStart.Y);
                        }
                        else
                        {
                            // A single line has Retulen 0, so its column starts at start.X itself.
                            mP = new PointF(Fig.m_ptStart.X - Retulen, Fig.m_ptStart.Y);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftcenter)
                    {
                        if (chararry.Length > 1)
                        {
                            // y centres the longest column's run, characters × size plus spacings,
                            // on the mid-height, as on screen.
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen, Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptStart.X - Retulen, Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftbottom)
                    {
                        if (chararry.Length > 1)
                        {
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen, Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptStart.X - Retulen, Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centertop)
                    {
                        if (chararry.Length > 1)
                        {
                            // For start.X 0, end.X 100 and 2 lines at size 10, the first column
                            // goes to 10 + 50 − 10 = 50 and the second to 40.
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptStart.Y);
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptStart.X - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptStart.Y);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.center)
                    {
                        if (chararry.Length > 1)
                        {
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptStart.X - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centerbottom)
                    {
                        if (chararry.Length > 1)
                        {
                            mP = new PointF(Fig.m_ptStart.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptStart.X - Retulen + (Fig.m_ptEnd.X - Fig.m_ptStart.X) / 2 - (spwork.Length * Fig.m_FontSize / 2), Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.righttop)
                    {
                        if (chararry.Length > 1)
                        {
                            // For end.X 100 and 2 lines at size 10, the first column goes to 100 +
                            // 10 − 20 = 90 and the second to 80, so the block ends at end.X.
                            mP = new PointF(Fig.m_ptEnd.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptStart.Y);
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptEnd.X - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptStart.Y);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightcenter)
                    {
                        if (chararry.Length > 1)
                        {
                            mP = new PointF(Fig.m_ptEnd.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptEnd.X - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptStart.Y + (Fig.m_ptEnd.Y - Fig.m_ptStart.Y) / 2 - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace) / 2);
                        }
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightbottom)
                    {
                        if (chararry.Length > 1)
                        {
                            mP = new PointF(Fig.m_ptEnd.X + ((chararry.Length - 1) * Fig.m_FontSize) - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                        else
                        {
                            mP = new PointF(Fig.m_ptEnd.X - Retulen - (spwork.Length * Fig.m_FontSize), Fig.m_ptEnd.Y - (Maxlenlist.Length * Fig.m_FontSize + (Maxlenlist.Length - 1) * Fig.m_FontSpace));
                        }
                    }
                }

                // The same page element is appended on every line. An XmlNode is moved rather than
                // copied, so it stays a single child of elem.
                elem.AppendChild(PageName_elem);

                // treteu is computed for every line but applied only in the regular-style
                // horizontal case below.
                float treteu = 0;
                float reiss = 1.4F;
                float reissn = 10;
                // treteu is 1.4 * size / 10. For example, size 10 gives 1.4. It is subtracted from
                // y only for regular horizontal text.
                float tret = Fig.m_FontSize / reissn;
                treteu = tret * reiss;

                //まず要素を作ります
                //タイプ名
                Type_elem = xmlDocument.CreateElement("item");
                // Each line of text becomes its own item of type text under the page element.
                Type_elem.SetAttribute("type", "text");

                //表示 消去
                int Disp = 0;
                // disp is written as 0 for every item.
                Type_elem.SetAttribute("disp", Disp.ToString());

                //結果を出力します
                PageName_elem.AppendChild(Type_elem);

                Position_elem = xmlDocument.CreateElement("position");
                // Only regular horizontal text has treteu taken off both sy and ey; bold or italic
                // text and other directions keep the raw values. At size 10, mP.Y 20 is written as
                // 18.6.
                if (Fig.m_FontStyle == FONTSTYLEMODE.regular)
                {
                    if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite)
                    {
                        Position_elem.SetAttribute("sx", mP.X.ToString());
                        Position_elem.SetAttribute("sy", (mP.Y - treteu).ToString());
                        // ex and ey are the box's end point, the same for every line; only sx and
                        // sy differ from line to line.
                        Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
                        Position_elem.SetAttribute("ey", (Fig.m_ptEnd.Y - treteu).ToString());
                    }
                    else
                    {
                        Position_elem.SetAttribute("sx", mP.X.ToString());
                        Position_elem.SetAttribute("sy", mP.Y.ToString());
                        Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
                        Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
                    }
                }
                else
                {
                    Position_elem.SetAttribute("sx", mP.X.ToString());
                    Position_elem.SetAttribute("sy", mP.Y.ToString());
                    Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
                    Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
                }
                Type_elem.AppendChild(Position_elem);

                FillColor_elem = xmlDocument.CreateElement("color");
                // The colour is written as r, g and b attributes with no alpha.
                FillColor_elem.SetAttribute("r", Fig.m_FillColor.R.ToString());
                FillColor_elem.SetAttribute("g", Fig.m_FillColor.G.ToString());
                FillColor_elem.SetAttribute("b", Fig.m_FillColor.B.ToString());
                Type_elem.AppendChild(FillColor_elem);

                FontVector_elem = xmlDocument.CreateElement("vector");
                // Direction codes written: 0 for horizontal, 1 for vertical, 2 for anything else.
                // After the fallbacks above, 2 only remains for 90-degree rotation.
                if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite)
                {
                    FontVector_elem.SetAttribute("value", "0");
                }
                else if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {
                    FontVector_elem.SetAttribute("value", "1");
                }
                else
                {
                    FontVector_elem.SetAttribute("value", "2");
                }
                Type_elem.AppendChild(FontVector_elem);

                CharKind_elem = xmlDocument.CreateElement("font");
                // The name may carry the "@" prefix added at the top for vertical text.
                CharKind_elem.SetAttribute("name", Fig.m_FontKind);
                // size is the figure's stored millimetre value, not the truncated size used for
                // measuring above.
                CharKind_elem.SetAttribute("size", Fig.m_FontSize.ToString());
                // Regular style writes no bold or italic attributes at all.
                if (Fig.m_FontStyle == FONTSTYLEMODE.italic_bold)
                {
                    CharKind_elem.SetAttribute("bold", "1");
                    CharKind_elem.SetAttribute("italic", "1");
                }
                else if (Fig.m_FontStyle == FONTSTYLEMODE.bold)
                {
                    CharKind_elem.SetAttribute("bold", "1");
                    CharKind_elem.SetAttribute("italic", "0");
                }
                else if (Fig.m_FontStyle == FONTSTYLEMODE.italic)
                {
                    // Italic writes the italic attribute before bold; attribute order follows the
                    // order of SetAttribute calls.
                    CharKind_elem.SetAttribute("italic", "1");
                    CharKind_elem.SetAttribute("bold", "0");
                }
                Type_elem.AppendChild(CharKind_elem);

                Charangle_elem = xmlDocument.CreateElement("angle");
                // After the fallbacks above, the angle written is 0 except for 90-degree rotation,
                // for any of the nine anchors.
                Charangle_elem.SetAttribute("value", Fig.m_Fontangle.ToString());
                Type_elem.AppendChild(Charangle_elem);

                CharSpace_elem = xmlDocument.CreateElement("space");
                // Spacing is passed through unchanged, in the same millimetre units the layout
                // above uses.
                CharSpace_elem.SetAttribute("value", Fig.m_FontSpace.ToString());
                Type_elem.AppendChild(CharSpace_elem);

                // Alignment is always written as 0/0, because the anchor was already folded into
                // the position above.
                CharPosition_elem = xmlDocument.CreateElement("align");
                CharPosition_elem.SetAttribute("vertical", "0");
                CharPosition_elem.SetAttribute("horizon", "0");
                Type_elem.AppendChild(CharPosition_elem);

                //選択文字
                SelectChar_elem = xmlDocument.CreateElement("data");
                Type_elem.AppendChild(SelectChar_elem);

                //テキスト要素名の作成
                SelectChar_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
                // Only this line's text goes into the item; the layout above covered the whole
                // text.
                SelectChar_node.Value = chararry[kk];
                SelectChar_elem.AppendChild(SelectChar_node);

                // Retulen grows only after the item is written, so the first line uses 0; at size
                // 10 the offsets run 0, 10, 20.
                Retulen += Fig.m_FontSize;
            }
        }
        /// <summary>
        /// 2点（対角点）から、左上点と右下点を取得する（⇒二次元座標でのRectAngleを作成用）
        /// </summary>
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            //始点の方が左側にある場合
            if (sp.X <= ep.X)
            {
                //PointF に更新
                ptWorkLtop.X = sp.X;
                // Ties go to sp: an equal x or an equal y keeps sp on the left or top. For sp (30,
                // 5) and ep (10, 20), the top-left is (10, 5) and the bottom-right (30, 20).
                ptWorkRbottom.X = ep.X;
            }
            else //終点の方が左にある場合
            {
                ptWorkLtop.X = ep.X;
                ptWorkRbottom.X = sp.X;
            }

            //始点の方が上にある場合
            if (sp.Y <= ep.Y)
            {
                // Only X and Y of the two ref points are written; whatever else the caller passed
                // in is replaced field by field.
                ptWorkLtop.Y = sp.Y;
                ptWorkRbottom.Y = ep.Y;
            }
            else //始点の方が下
            {
                ptWorkLtop.Y = ep.Y;
                ptWorkRbottom.Y = sp.Y;
            }
        }

        /// <summary>
        /// Treats a string as half-width when its code page 932 encoding has one byte per
        /// character. For example, "A" encodes to 1 byte, so it counts as half-width; "あ" encodes
        /// to 2 bytes, so it counts as full-width. Callers pass one character at a time, so the
        /// result is per character.
        /// </summary>
        public bool isOneByteChar(String str)
        {
            //文字列をバイト型配列に変換
            byte[] bs = System.Text.Encoding.GetEncoding(932).GetBytes(str);
            //バイト型配列の長さと文字列の長さを比較する
            if (bs.Length == str.Length)
            {
                //同じ場合は半角
                return true;
            }
            //違う場合は全角
            return false;
        }

        /// <summary>
        /// Maps the figure's style to a GDI+ FontStyle. Any value outside the four cases leaves
        /// FntStyle as passed in; the callers pass a default, which is Regular.
        /// </summary>
        private void SetFontStyle(FONTSTYLEMODE Stylemode, ref System.Drawing.FontStyle FntStyle)
        {
            switch (Stylemode)
            {
                case FONTSTYLEMODE.regular:
                    FntStyle = System.Drawing.FontStyle.Regular;
                    break;
                case FONTSTYLEMODE.italic:
                    FntStyle = System.Drawing.FontStyle.Italic;
                    break;
                case FONTSTYLEMODE.bold:
                    FntStyle = System.Drawing.FontStyle.Bold;
                    break;
                case FONTSTYLEMODE.italic_bold:
                    // Bold and Italic are flag values, so italic_bold combines them with a bitwise
                    // OR.
                    FntStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
                    break;
            }
        }

        /// <summary>
        /// Computes the box end point from the text: its width comes from the widest measured line,
        /// its height from the line count. Empty lines still add one font size to the height.
        /// </summary>
        public void SetAryCharptEnd(PointF ptStart, ref PointF ptEnd, PointF ptEndWork, String FontKind, FONTSTYLEMODE FontStyle, float FontSize, string SelectChar, FONTDIRECTIONMODE Fontdirection, float FontSpace, float Fontangle, int ViewWidth, int ViewHeight, float zoomratio, Graphics g)
        {
            // Uses the same zoom divisor and rounded font size as DispZukei, so the box follows
            // what is drawn at this zoom.
            float InverseRatio = (float)1 / zoomratio;
            //改行コード
            string lf = "\n";
            string[] chararry;
            // MaxlenStr ends as the line chosen for the box; StrWidth holds its measured width in
            // pixels while the loop runs.
            string MaxlenStr = "";
            float StrWidth = 0;
            //フォントスタイルから描画用フォントのスタイルに
            System.Drawing.FontStyle gFontStyle = new System.Drawing.FontStyle();
            SetFontStyle(FontStyle, ref gFontStyle);

            //描画用フォント作成
            Font gFont = new Font(FontKind, (float)Math.Round(((FontSize / InverseRatio / 0.352F)), 0, MidpointRounding.AwayFromZero), gFontStyle);
            // One StringFormat serves every measurement; its range is replaced before each call.
            StringFormat sfm = new StringFormat();


            //文字配列に文字列を格納
            chararry = Strings.Split(SelectChar, lf, -1, Microsoft.VisualBasic.CompareMethod.Text);
            // Height counts millimetres, one font size per line whether empty or not. For 3 lines
            // at size 10 it is 30.
            float Height = 0;
            foreach (string chararry1 in chararry)
            {
                // Empty lines are not measured, since a zero-length range cannot be measured, but
                // they still count toward the height.
                if (chararry1.Length == 0)
                {
                    // An empty line adds its height and skips measuring, so it is never chosen as
                    // the longest.
                    Height += FontSize;
                    continue;
                }
                else
                {
                    //指定した位置の文字を監視
                    CharacterRange[] ranges1 = {
                    new CharacterRange(0, chararry1.Length)};
                    sfm.SetMeasurableCharacterRanges(ranges1);
                    // Build a rectangle.
                    RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                    // Each non-empty line is measured on g, so the widest line is found by real
                    // pixel width rather than the character estimate DispZukei uses.
                    Region[] regions1 = g.MeasureCharacterRanges(chararry1, gFont, layoutRect1, sfm);
                    RectangleF newChar = regions1[0].GetBounds(g);

                    Height += FontSize;
                    //縦書きは縦に続くのでこの場合は文字数で最長行を判定
                    if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
                    {
                        // Vertical text picks the line with the most characters, and on a tie the
                        // later line wins.
                        if (MaxlenStr.Length <= chararry1.Length)
                        {
                            MaxlenStr = chararry1;
                        }
                        // continue skips the width comparison for vertical text.
                        continue;
                    }

                    //文字列ごとに判定。今行っている文字列のほうが格納されている
                    //文字列が長ければMaxLenStrが参照する文字列にそれを代入
                    if (StrWidth <= newChar.Width)
                    {
                        // With the less-or-equal test, a later line of equal measured width
                        // replaces the earlier one.
                        MaxlenStr = chararry1;
                        StrWidth = newChar.Width;
                    }
                    continue;
                }
            }

            // If every line is empty, ptEnd is left unchanged.
            if (MaxlenStr.Length != 0)
            {
                //フォント設定
                CharacterRange[] ranges1 = {
                new CharacterRange(0, MaxlenStr.Length)};
                // The chosen line is measured once more to get the width used for the box.
                sfm.SetMeasurableCharacterRanges(ranges1);
                // Build a rectangle.
                RectangleF layoutRect1 = new RectangleF(0f, 0f, (float)ViewWidth, (float)ViewHeight);
                Region[] regions1 = g.MeasureCharacterRanges(MaxlenStr, gFont, layoutRect1, sfm);
                RectangleF newChar = regions1[0].GetBounds(g);

                // ptEndWork is a value parameter, so assigning it does not reach the caller; only
                // ptEnd is written back through ref.
                if (Fontdirection == FONTDIRECTIONMODE.Vwrite)//縦書き
                {
                    // For vertical text the box is Height wide (one size per line) and the longest
                    // column long. For example, 2 lines with a longest run of 5 at size 10 and
                    // spacing 1 gives 20 by 54 mm.
                    ptEndWork = new PointF(ptStart.X + Height, ptStart.Y + ((MaxlenStr.Length - 1) * FontSpace) + (FontSize * MaxlenStr.Length));
                }
                else//横、回転
                {
                    // For horizontal text the width is the measured pixels converted to
                    // millimetres plus the spacings. For example, 189 px at 96 dpi gives 50 mm,
                    // plus (6 - 1) * 2 = 60 mm for 6 characters with spacing 2.
                    ptEndWork = new PointF(ptStart.X + (MaxlenStr.Length - 1) * FontSpace + newChar.Width * InverseRatio / g.DpiX * 25.4F, ptStart.Y + Height);
                }

                //そのまま描画
                ptEnd = ptEndWork;

                if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {
                    // With the angle forced to 0, cos is 1 and sin is 0, so the vertical box is
                    // not rotated and ptEnd equals ptEndWork.
                    Fontangle = 0;
                    //回転の計算式
                    ptEnd.X = (ptEndWork.X - ptStart.X) * (float)Math.Cos(Fontangle * 3.14 / 180) - (ptEndWork.Y - ptStart.Y) * (float)Math.Sin(Fontangle * 3.14 / 180) + ptStart.X;
                    ptEnd.Y = (ptEndWork.X - ptStart.X) * (float)Math.Sin(Fontangle * 3.14 / 180) + (ptEndWork.Y - ptStart.Y) * (float)Math.Cos(Fontangle * 3.14 / 180) + ptStart.Y;
                }
                else
                {
                    //回転の計算式
                    ptEnd.X = (ptEndWork.X - ptStart.X) * (float)Math.Cos(Fontangle * 3.14 / 180) - (ptEndWork.Y - ptStart.Y) * (float)Math.Sin(Fontangle * 3.14 / 180) + ptStart.X;
                    // The end point is the box corner turned by Fontangle degrees about ptStart.
                    // For a corner offset of (60, 20) at 90 degrees, cos comes out near 0 and sin
                    // near 1, so ptEnd is about (start.X − 20, start.Y + 60).
                    ptEnd.Y = (ptEndWork.X - ptStart.X) * (float)Math.Sin(Fontangle * 3.14 / 180) + (ptEndWork.Y - ptStart.Y) * (float)Math.Cos(Fontangle * 3.14 / 180) + ptStart.Y;
                }
            }
        }
    }
}
