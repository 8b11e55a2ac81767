/*
 * Draws, sizes and saves a free-text figure derived from clsFigure, whose text may hold several
 * lines split on '\n' and sits in a rectangle from m_ptStart to m_ptEnd in millimetres. The
 * constructors and init fill the m_ fields that the other methods read. SetAryCharptEnd derives
 * the end point from the text and font, DispZukei paints the text at one of nine anchors in
 * horizontal, rotated or vertical writing, and DispSelectedMode draws the frame and handles.
 * Write_XML, WriteObjInputData_XML and WritePDF_XML serialize the settings. MeasureStringPrecisely
 * finds the pixels a string really covers by rendering it to a bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Text;

namespace CallaRen
{

    //--------------------------------------------------------
    //ＣＬＡＳＳ概要：＜clsArryChar＞オブジェクト
    //********************************************************
    //機能
    //１．図形情報：任意文字のオブジェクトクラスを定義する
    //--------------------------------------------------------

    public class clsArryChar : clsFigure
    {

        //コンストラクタ
        public clsArryChar()
        {
            // The defaults describe an empty string with a black fill, font size 10, regular
            // style, horizontal writing, no angle and no letter spacing, anchored at the top-left
            // corner; m_ZukeiType is the value WriteCharItem later writes as the Type attribute.
            m_SelectChar = "";
            m_FontKind = "ＭＳ ゴシック";
            m_FontSize = 10f;
            m_FontStyle = FONTSTYLEMODE.regular;
            m_FillColor = Color.Black;
            m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
            m_Fontangle = 0f;
            m_FontSpace = 0f;
            m_Haitikijun = HAITIKIJUN.lefttop;
            m_ZukeiType = "任意文字";
        }

        //コピーコンストラクタ
        public clsArryChar(clsArryChar d)
        {
            // Field-by-field copy of d, covering pen, fill, position, font, table, image and page
            // fields alike, so a copy keeps whatever d carried even where this figure's drawing
            // code never reads it.
            m_PenColor = d.m_PenColor;
            m_PenWidth = d.m_PenWidth;
            m_PenDashStyle = d.m_PenDashStyle;
            m_PenStartcap = d.m_PenStartcap;
            m_PenEndcap = d.m_PenEndcap;
            m_PenStartcapWidth = d.m_PenStartcapWidth;
            m_PenEndcapWidth = d.m_PenEndcapWidth;

            m_FillColor = d.m_FillColor;
            m_FillFlag = d.m_FillFlag;
            m_LucidFlag = d.m_LucidFlag;                            //透明色フラグ
            m_MentoriFlag = d.m_MentoriFlag;

            m_ptStart = d.m_ptStart;                                //指示ポイント（絶対座標値：ｍｍ単位）
            m_ptEnd = d.m_ptEnd;                                    //移動ポイント（絶対座標値：ｍｍ単位）
            m_ptStartWork = d.m_ptStartWork;
            m_ptEndWork = d.m_ptEndWork;
            m_ZukeiType = d.m_ZukeiType;
            m_Selectedflag = d.m_Selectedflag;
            m_SelectChar = d.m_SelectChar;

            m_DispValue = d.m_DispValue;                            //ＴＡＧを表示する時のＴＡＧのコード値
            m_DispMode = d.m_DispMode;                              //ＴＡＧを表示する場合はＴＲＵＥ

            m_FontKind = d.m_FontKind;                              //記入情報
            m_FontSize = d.m_FontSize;                              //文字の大きさ(ｍｍ）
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

            // The table dictionary is rebuilt instead of being assigned: it is cleared, then each
            // entry of d is wrapped in a new clsTableSet built from it under the same key, so the
            // copy and d hold separate dictionaries.
            m_TableDic.Clear();
            foreach (int key in d.m_TableDic.Keys)
            {
                clsTableSet wtbl = new clsTableSet(d.m_TableDic[key]);
                m_TableDic.Add(key, wtbl);
            }

            m_FileName = d.m_FileName;                              //添付情報の場合登録されたファイル名
            m_FileIndex = d.m_FileIndex;                            //ＤＢに登録されたファイルレコードＩＤ
            m_WorkFolder = d.m_WorkFolder;                          //作業フォルダー
            m_SaveFolder = d.m_SaveFolder;                          //保存フォルダー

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

            m_Haitikijun = d.m_Haitikijun;                          //配置基準

            m_blnLineVisible = d.m_blnLineVisible;
            m_blnPageChange = d.m_blnPageChange;

            m_SetPageNumDisp = d.m_SetPageNumDisp;
            m_strPageNum = d.m_strPageNum;
            m_strAllPageNum = d.m_strAllPageNum;                    //総ページ数
            m_NinniCount = d.m_NinniCount;
        }

        //*************************************************************************************
        //機　能： 初期状態の状態にする
        //
        //引　数： FillColor     ：  Color              ：　（INP）塗りつぶしの色
        //         FontKind      ：  String             ：　（INP）文字の種類（スタイル）MSゴシック、
        //         FontSize      ：  Single             ：　（INP）文字の大きさ(ｍｍ）
        //         FontStyle     ：  FONTSTYLEMODE      ：　（INP）文字の形状（字形、飾り）
        //         Fontdirection ：  FONTDIRECTIONMODE  ：　（INP）文字の向き
        //         Fontangle     ：  Single             ：　（INP）文字の傾き（Fontdirection=rotationの場合）
        //         FontSpace     ：  Single             ：　（INP）文字と文字の間隔（ｍｍ単位）
        //         ptStart       ：  PointF             ：　（INP）開始ポイントの座標値
        //         ptEnd         ：  PointF             ：　（INP）終了ポイントの座標値


        public void init(Color FillColor, string FontKind, float FontSize, FONTSTYLEMODE FontStyle, FONTDIRECTIONMODE Fontdirection, float Fontangle, float FontSpace, bool UnderLineflag, bool FilllucidFlag, PointF ptStart, PointF ptEnd, HAITIKIJUN Haitikijun, bool Selectedflag, string ZukeiType, string SelectChar)
        {

            //線情報
            m_FillColor = FillColor;
            // init overwrites only the text, fill, anchor, selection and type fields; pen
            // settings, handle points and everything else keep their current values. SelectChar
            // may contain '\n', which DispZukei, WritePDF_XML and SetAryCharptEnd all split on to
            // get lines.
            m_FontKind = FontKind;
            m_FontSize = FontSize;
            m_FontStyle = FontStyle;
            m_Fontdirection = Fontdirection;
            m_Fontangle = Fontangle;
            m_FontSpace = FontSpace;
            m_UnderLineflag = UnderLineflag;
            m_LucidFlag = FilllucidFlag;                          //透明色フラグ

            m_ptStart = ptStart;                              //指示ポイント（絶対座標値：ｍｍ単位）
            m_ptEnd = ptEnd;                                  //移動ポイント（絶対座標値：ｍｍ単位）
            m_Haitikijun = Haitikijun;                         //配置基準
            m_Selectedflag = Selectedflag;
            m_ZukeiType = ZukeiType;

            m_SelectChar = SelectChar;
        }


        /// <summary>
        /// Paints the figure on m_g, using p_g only to measure the widest line. Positions in mm
        /// become device pixels by dividing by Pen_z and multiplying by Dpi/25.4, and
        /// PrintPosGap_X/Y are subtracted from the anchor point so the text can be shifted for
        /// printing. The steps are: pick the widest line, build the font, measure that line,
        /// compute the top-left drawing origin ptWork from the anchor and direction, then draw line
        /// by line or character by character.
        /// </summary>
        public void DispZukei(Graphics m_g, Graphics p_g, float zoomratio, int ViewWidth, int ViewHeight, float PrintPosGap_X, float PrintPosGap_Y)
        {
            SolidBrush Brush;
            PointF ptStartWork;
            ptStartWork = new PointF();
            PointF ptEndWork;
            ptEndWork = new PointF();
            int counter;
            short ichr;
            // Pen_z is the reciprocal of the zoom, so dividing by it scales up: with zoomratio 2,
            // Pen_z is 0.5 and 10 mm becomes 20 mm worth of pixels.
            float Pen_z = (float)(1.0f / zoomratio);

            Brush = new SolidBrush(m_FillColor);

            // The centre point is refreshed on each draw as the midpoint of start and end; start
            // (10,20) and end (30,40) give (20,30).
            m_ptCenter = new PointF(Math.Abs(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2), Math.Abs(m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2));
         

            string Gousei = "";
            string DispGousei = "";
            int i2 = 0;
            int i1 = 0;
            float Lineang = 0f;
            float ang = 0f;
            string[] CharGyou;

            // With limit -1, Strings.Split returns every piece, so "a\n\nb" yields three lines
            // including an empty one, and an empty m_SelectChar yields a single empty line. A '\r'
            // before '\n' stays at the end of its line.
            CharGyou = Strings.Split(m_SelectChar, "\n", -1, CompareMethod.Text);

            if (CharGyou.Length > 0)
            {
                Gousei = CharGyou[0];
            }


            // Finds DispGousei, the line used to size the text block; i1 and i2 count single-byte
            // and double-byte characters of each line.
            foreach (string tmp in CharGyou)
            {
                Lineang = 0f;
                i1 = 0;
                i2 = 0;

                for (counter = 0; counter < tmp.Length; counter++)
                {
                    if (isOneByteChar((char.ToString(tmp[counter]))) == true)
                    {

                        i1 += 1;


                    }
                    else
                    {
                        i2 += 1;



                    }

                }

                // Estimated line length where a double-byte character counts one FontSize and a
                // single-byte one half: "AB漢" at FontSize 4 gives 1*4 + 2*4/2 = 8.
                Lineang = i2 * m_FontSize + i1 * m_FontSize / 2;

                if (m_Fontdirection == FONTDIRECTIONMODE.Hwrite || m_Fontdirection == FONTDIRECTIONMODE.rotation)
                {
                    // Horizontal and rotated text keep the line with the largest estimate; because
                    // of <=, a later line of equal estimate replaces an earlier one.
                    if (ang <= Lineang)
                    {
                        ang = Lineang;
                        DispGousei = tmp;
                    }
                }
                else
                {
                    // Vertical text picks the line with the most characters instead, again letting
                    // a later line win ties.
                    if (DispGousei.Length <= tmp.Length)
                    {
                        DispGousei = tmp;

                    }
                }

                if (Gousei.Length >= tmp.Length)
                {
                    Gousei = tmp;
                }
             
            }




            CharGyou = Strings.Split(m_SelectChar, "\n", -1, CompareMethod.Text);
            PointF ptWork;
            ptWork = new PointF();
            FontStyle FntStyle;
            FntStyle = System.Drawing.FontStyle.Regular;

            SetFontStyle(m_FontStyle, ref FntStyle);
        
            // The mm font size is scaled by the zoom, divided by 0.352 and cut down to one decimal
            // place: FontSize 10 at zoomratio 1 gives 28.409, times 10 is 284.09, floored to 284,
            // so 28.4; at zoomratio 2 it is 56.8.
            float FntSize = (float)(m_FontSize / Pen_z / 0.352);
            FntSize *= 10;
            FntSize = (float)Math.Floor(FntSize);
            FntSize /= 10;
   

            Font fnt;
            // The Font constructor without a unit reads the size in points, so FntSize is the em
            // size used for both measuring and drawing.
            fnt = new Font(m_FontKind, FntSize, FntStyle);
            StringFormat sf = new StringFormat();

            float width = 0f;
            // When the chosen line is empty (for example all lines empty), nothing is measured and
            // width stays 0, so the anchors then depend only on spacing and line count.
            if (DispGousei.Length != 0)
            {

                //StringFormatにCharacterRangeを設定します
                sf.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, DispGousei.Length) });

                //測定する範囲を表すRectangleFを作成します
                RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);

                //最も長い行の文字列の範囲を測定します
                Region[] regions = p_g.MeasureCharacterRanges(DispGousei, fnt, layoutRect, sf);
                // Only one character range was set, so regions[0] is the bounds of the whole line.
                RectangleF rect0 = regions[0].GetBounds(p_g);

                // Converts the measured pixel width back to mm at zoom 1: 192 px at zoomratio 2
                // (Pen_z 0.5) and DpiX 96 gives 192*0.5/96*25.4 = 25.4 mm.
                width = rect0.Width * Pen_z / p_g.DpiX * 25.4f;

            }
            // For horizontal and rotated text the block is treated as width + (DispGousei.Length -
            // 1) * m_FontSpace long and line count times m_FontSize high, and each branch below
            // sets ptWork, the origin from which text is drawn, so that this block meets the
            // chosen anchor.
            if (m_Fontdirection == FONTDIRECTIONMODE.Hwrite || m_Fontdirection == FONTDIRECTIONMODE.rotation)
            {
                if (m_Haitikijun == HAITIKIJUN.lefttop)//左 上
                {

                    // Rotation is honoured only for exactly 90, 180 or 270 degrees; any other
                    // angle falls into the else branch and places the unrotated block.
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees the text runs downward and the block extends to the
                            // left of the origin, so the origin moves right by the block height: 2
                            // lines at FontSize 5 put it 10 mm right of m_ptStart.
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize, m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            // At 180 degrees the text runs right to left and upward, so the origin
                            // moves to the block's opposite corner: right by the text length and
                            // down by the block height.
                            ptWork = new PointF(m_ptStart.X + width + (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y + CharGyou.Length * m_FontSize);

                        }
                        else if (m_Fontangle == 270)
                        {
                            // At 270 degrees the text runs upward, so the origin moves down by the
                            // text length while x stays at the left edge.
                            ptWork = new PointF(m_ptStart.X, m_ptStart.Y + width + (DispGousei.Length - 1) * m_FontSpace);

                        }
                        else
                        {
                            ptWork = new PointF(m_ptStart.X, m_ptStart.Y);
                        }



                    }
                    else
                    {
                        ptWork = new PointF(m_ptStart.X, m_ptStart.Y);

                    }

                }
                else if (m_Haitikijun == HAITIKIJUN.leftcenter)//左 中
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {

                        if (m_Fontangle == 90)
                        {
                            // Same 90-degree shift as top-left, with the text length centred on
                            // the rectangle's vertical middle.
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2);
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptStart.X + width + (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptStart.X, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2);

                        }
                        else
                        {
                            // Centres the block height on the middle of the rectangle: start Y 10,
                            // end Y 50, 2 lines at FontSize 5 give 10 + 20 - 5 = 25.
                            ptWork = new PointF(m_ptStart.X, m_ptStart.Y + Math.Abs(m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);
                        }



                    }
                    else
                    {
                        // Unrotated horizontal text uses the same vertical centring as the
                        // fallback angle above.
                        ptWork = new PointF(m_ptStart.X, m_ptStart.Y + Math.Abs(m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                    }

                }
                else if (m_Haitikijun == HAITIKIJUN.leftbottom)//左 下
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // Bottom anchors use m_ptEnd.Y as the bottom edge; here the
                            // downward-running text ends there, so it starts one text length above
                            // it.
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize, m_ptEnd.Y - (width + (DispGousei.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptStart.X + width + (DispGousei.Length - 1) * m_FontSpace, m_ptEnd.Y);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptStart.X, m_ptEnd.Y);

                        }
                        else
                        {
                            // The block's bottom edge meets m_ptEnd.Y, so the origin is the block
                            // height above it.
                            ptWork = new PointF(m_ptStart.X, m_ptEnd.Y - CharGyou.Length * m_FontSize);
                        }

                    }
                    else
                    {
                        // Horizontal text at the bottom-left: origin is the line count times
                        // FontSize above m_ptEnd.Y.
                        ptWork = new PointF(m_ptStart.X, m_ptEnd.Y - CharGyou.Length * m_FontSize);

                    }

                }
                else if (m_Haitikijun == HAITIKIJUN.centertop)//中 上
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // The rotated block is line count times FontSize wide; this centres
                            // that width on the rectangle's horizontal middle while keeping the
                            // 90-degree shift.
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y + CharGyou.Length * m_FontSize);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y + width + (DispGousei.Length - 1) * m_FontSpace);

                        }
                        else
                        {
                            // Centres the text length on the horizontal middle: start X 0, end X
                            // 100, width 30, 4 characters, spacing 2 give 50 - (30 + 6)/2 = 32.
                            ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y);
                        }


                    }
                    else
                    {
                        // Same horizontal centring for plain horizontal writing.
                        ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y);

                    }


                }
                else if (m_Haitikijun == HAITIKIJUN.center)//中 中
                {

                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2);
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2);


                        }
                        else
                        {
                            ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                        }



                    }
                    else
                    {
                        // Both axes centred: x by text length, y by block height.
                        ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                    }
                }
                else if (m_Haitikijun == HAITIKIJUN.centerbottom)//中 下
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            ptWork = new PointF(m_ptStart.X + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptEnd.Y - (width + (DispGousei.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptEnd.Y);
                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptStart.X + Math.Abs(m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptEnd.Y);
                        }
                        else
                        {
                            ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptEnd.Y - CharGyou.Length * m_FontSize);

                        }


                    }
                    else
                    {
                        // Horizontal centre with the block's bottom on m_ptEnd.Y.
                        ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2, m_ptEnd.Y - CharGyou.Length * m_FontSize);

                    }



                }
                else if (m_Haitikijun == HAITIKIJUN.righttop)//右 上
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        if (m_Fontangle == 90)
                        {
                            // At 90 degrees the block lies to the left of the origin, so the right
                            // edge m_ptEnd.X itself is the origin.
                            ptWork = new PointF(m_ptEnd.X, m_ptStart.Y);
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptEnd.X, m_ptStart.Y + CharGyou.Length * m_FontSize);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptStart.Y + width + (DispGousei.Length - 1) * m_FontSpace);

                        }
                        else
                        {
                            // Right anchors place the block's right edge on m_ptEnd.X: end X 100
                            // with a 36 mm text length gives 64.
                            ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y);

                        }



                    }
                    else
                    {
                        // Same right alignment for plain horizontal writing.
                        ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y);

                    }


                }
                else if (m_Haitikijun == HAITIKIJUN.rightcenter)//右 中
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {

                        if (m_Fontangle == 90)
                        {
                            // Right-edge origin for 90 degrees with the text length centred
                            // vertically.
                            ptWork = new PointF(m_ptEnd.X, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (width + (DispGousei.Length - 1) * m_FontSpace) / 2);
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptEnd.X, m_ptStart.Y + CharGyou.Length * m_FontSize + Math.Abs(m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 + (width + (DispGousei.Length - 1) * m_FontSpace) / 2);

                        }
                        else
                        {
                            ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                        }


                    }
                    else
                    {
                        // Right aligned and vertically centred.
                        ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - CharGyou.Length * m_FontSize / 2);

                    }



                }
                else if (m_Haitikijun == HAITIKIJUN.rightbottom)//右 下
                {
                    if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {

                        if (m_Fontangle == 90)
                        {
                            // Both right and bottom anchored: at 90 degrees the origin is the
                            // right edge, one text length above the bottom.
                            ptWork = new PointF(m_ptEnd.X, m_ptEnd.Y - (width + (DispGousei.Length - 1) * m_FontSpace));
                        }
                        else if (m_Fontangle == 180)
                        {
                            ptWork = new PointF(m_ptEnd.X, m_ptEnd.Y);

                        }
                        else if (m_Fontangle == 270)
                        {
                            ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptEnd.Y);

                        }
                        else
                        {
                            ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptEnd.Y - CharGyou.Length * m_FontSize);
                        }


                    }
                    else
                    {
                        // Block's bottom-right corner on m_ptEnd.
                        ptWork = new PointF(m_ptEnd.X - width - (DispGousei.Length - 1) * m_FontSpace, m_ptEnd.Y - CharGyou.Length * m_FontSize);

                    }





                }


                // Exact zero spacing draws each line with one DrawString call; any other value
                // takes the per-character branch so the gaps can be inserted.
                if (m_FontSpace == 0)
                {
                    // The translation that follows moves the drawing origin to ptWork in pixels,
                    // so everything below is drawn relative to (0,0); the matching reverse
                    // translation after the loop restores the caller's transform.
                    float LinePosX = 0f;
                    float LinePosY = 0f;

                    //2008/11/27 追加
                    m_g.TranslateTransform(((ptWork.X - PrintPosGap_X) / Pen_z) * m_g.DpiX / 25.4f, ((ptWork.Y - PrintPosGap_Y) / Pen_z) * m_g.DpiY / 25.4f);

                    // CharPosWidth collects the line's measured extent for the underline, and is
                    // reset after each line.
                    float CharPosWidth = 0f;
                    float LineWidth = 0f;
                    CharacterRange[] CharRngs;

                    string[] splitStr = Strings.Split(m_SelectChar, "\n", -1, CompareMethod.Text);
                    StringFormat MojiFormat;
                    MojiFormat = new StringFormat();
                    // Each line is first measured character by character, then drawn whole.
                    foreach (string tmp in splitStr)
                    {
                        RectangleF rectBounds = new RectangleF();

                        //文字の幅チェック
                        for (ichr = 0; ichr < tmp.Length; ichr++)
                        {
                            // 文字を1つ分計測します
                            CharRngs = new CharacterRange[] { new CharacterRange(0, 1) };
                            // Each character is measured on its own; after the loop LinePosX holds
                            // the left edge of the last character measured.
                            MojiFormat.SetMeasurableCharacterRanges(CharRngs);
                            RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);
                            // 1文字分の範囲を測定します
                            Region[] regions = m_g.MeasureCharacterRanges(char.ToString(tmp[ichr]), fnt, layoutRect, MojiFormat);
                            rectBounds = regions[0].GetBounds(m_g);
                            LinePosX = rectBounds.Left;

                            // The underline length is the sum of each character's measured right
                            // edge less 6 pixels.
                            CharPosWidth = CharPosWidth + rectBounds.Right - 6;
                        }

                        // Rotation is applied after the translation, so it pivots about ptWork; it
                        // is undone after drawing the line, so the next line and the final reverse
                        // translation start from the unrotated transform.
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {

                            m_g.RotateTransform(m_Fontangle);
                        }

                        //2008/11/27 追加
                      
                        MojiFormat.Alignment = StringAlignment.Near;
                        // Drawing at -LinePosX shifts the line left by the measured left edge so
                        // the glyphs start closer to the origin.
                        m_g.DrawString(tmp, fnt, Brush, -LinePosX, LinePosY, MojiFormat);


                        // Moves down one FontSize in pixels for the next line: 5 mm at zoomratio 1
                        // and DpiY 96 is about 18.9 px.
                        LinePosY = LinePosY + m_FontSize / Pen_z * m_g.DpiY / 25.4f;
                        LineWidth = LineWidth + 10 / Pen_z * m_g.DpiX / 25.4f;

                        // Because LinePosY was already advanced, the underline runs along the
                        // bottom of the line just drawn, from x 0 to CharPosWidth, with a 1.5-wide
                        // pen in the fill colour.
                        if (m_UnderLineflag == true)
                        {
                            Pen wPen;
                            wPen = new Pen(Brush.Color, 1.5f);
                       
                            ptStartWork = new PointF(0, LinePosY);
                            ptEndWork = new PointF(CharPosWidth, LinePosY);
                            m_g.DrawLine(wPen, ptStartWork.X, ptStartWork.Y, ptEndWork.X, ptEndWork.Y);


                        }

                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            m_g.RotateTransform(-m_Fontangle);
                        }
                        CharPosWidth = 0;
                    }

                    // Reverses the earlier translation with the same expression; changing one
                    // without the other would leave the Graphics offset for whatever the caller
                    // draws next.
                    m_g.TranslateTransform(-((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f), -((ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f));
                }
                else
                {
                  
                    // Letter-spaced text is drawn one character at a time; LinePosX is the advance
                    // within the line, LinePosY the line's top, and LineWidth the length used for
                    // the underline.
                    float LinePosX = 0f;
                    float LinePosY = 0f;
                    float CharPosWidth = 0f;
                    float LineWidth = 0f;
                    float Widtpre = 0f;
                    CharacterRange[] CharRngs;

                    string[] splitStr = Strings.Split(m_SelectChar, "\n", -1, CompareMethod.Text);
                    int icnt = 0;

                    //2008/11/28 追加
                    m_g.TranslateTransform(((ptWork.X - PrintPosGap_X) / Pen_z) * m_g.DpiX / 25.4f, ((ptWork.Y - PrintPosGap_Y) / Pen_z) * m_g.DpiY / 25.4f);
             
                    // The whole translate, draw, reverse-translate sequence mirrors the unspaced
                    // branch, with ptWork again as origin.
                    foreach (string tmp in splitStr)
                    {

                        for (ichr = 0; ichr < tmp.Length; ichr++)
                        {
                            // A fresh StringFormat is built for each character, with one
                            // measurable range covering that single character.
                            StringFormat MojiFormat;
                            MojiFormat = new StringFormat();
                            CharRngs = new CharacterRange[] { new CharacterRange(0, 1) };
                            MojiFormat.SetMeasurableCharacterRanges(CharRngs);
                            RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);

                            // 1文字分の範囲を測定します
                            Region[] regions = m_g.MeasureCharacterRanges(char.ToString(tmp[ichr]), fnt, layoutRect, MojiFormat);
                            // The bounds give the character's left offset, which is subtracted
                            // when drawing.
                            RectangleF rectBounds = regions[0].GetBounds(m_g);
                            // 0番目の文字の幅や高さなど
                
                            //2008/11/28 追加
                            if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                            {

                                // Rotation is set and undone around each character so that its
                                // computed x and y are applied in the rotated frame around ptWork.
                                m_g.RotateTransform(m_Fontangle);
                            }

                            Widtpre = rectBounds.Left;

                            //2008/11/27
                            MojiFormat.Alignment = StringAlignment.Near;
                            // x is the advance so far plus ichr gaps, less the left offset: at
                            // FontSize 4, spacing 1, zoom 1 and Dpi 96, a third character after
                            // two double-byte ones sits at about 30.24 + 7.56 = 37.8 px minus that
                            // offset.
                            m_g.DrawString(char.ToString(tmp[ichr]), fnt, Brush, LinePosX + (ichr * m_FontSpace) / Pen_z * m_g.DpiX / 25.4f - Widtpre, LinePosY);

                            //2008/11/28　追加
                            //文字間隔調整
                            //半角文字は、FntSize/2
                            if (isOneByteChar((char.ToString(tmp[ichr]))) == true)
                            {

                                //2008/11/27
                                //文字の表示
                                LinePosX = LinePosX + (m_FontSize / Pen_z * m_g.DpiX / 25.4f) / 2;
                                // Single-byte characters advance half a FontSize and double-byte
                                // ones a full FontSize, matching the estimate used to pick the
                                // widest line; LineWidth follows the same advance.
                                LineWidth = LineWidth + (m_FontSize / Pen_z * m_g.DpiX / 25.4f) / 2;
                            }
                            else
                            {
                                //2008/11/27
                                //文字の表示
                                LinePosX = LinePosX + m_FontSize / Pen_z * m_g.DpiX / 25.4f;
                                LineWidth = LineWidth + m_FontSize / Pen_z * m_g.DpiX / 25.4f;
                            }

                            //2008/11/28　回転戻す
                            if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                            {
                                // Rotation removed before the next character, so each one starts
                                // from the translated but unrotated transform.
                                m_g.RotateTransform(-m_Fontangle);
                            }
                        }
                        // Adds the gaps between characters to the underline length: 3 characters
                        // with 1 mm spacing add 2 mm worth of pixels.
                        LineWidth = LineWidth + ((tmp.Length - 1) * m_FontSpace) / Pen_z * m_g.DpiX / 25.4f;

                        //2008/11/27
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            // The underline is drawn in the rotated frame so it follows rotated
                            // text; the rotation is removed again right after.
                            m_g.RotateTransform(m_Fontangle);
                        }

                        if (m_UnderLineflag == true)
                        {
                            Pen wPen;
                            wPen = new Pen(Brush.Color, 1.5f);
                            // The underline sits at the bottom of the line, one FontSize below
                            // LinePosY, as in the branch without letter spacing.
                            ptStartWork = new PointF(0, LinePosY + m_FontSize / Pen_z * m_g.DpiY / 25.4f);
                            ptEndWork = new PointF(LineWidth, ptStartWork.Y);
                            m_g.DrawLine(wPen, ptStartWork.X, ptStartWork.Y, ptEndWork.X, ptEndWork.Y);

                        }

                        //2008/11/28 
                        if (m_Fontdirection == FONTDIRECTIONMODE.rotation)
                        {
                            m_g.RotateTransform(-m_Fontangle);
                        }
                        // Per-line state is reset, and LinePosY moves down one FontSize for the
                        // next line.
                        LineWidth = 0f;
                        LinePosX = 0f;
                        LinePosY = LinePosY + m_FontSize / Pen_z * m_g.DpiX / 25.4f;
                        i1 = i1 + 1;
                    }
                    //2008/11/28 追加
                    m_g.TranslateTransform(-((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f), -((ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f));

                }

            }
            // Vertical writing lays lines out as columns: the block is line count times FontSize
            // wide and the longest line's character count times FontSize plus the gaps long.
            if (m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
            {
                if (m_Haitikijun == HAITIKIJUN.lefttop)//左 上
                {
                    // Top-left uses m_ptStart directly as the origin.
                    ptWork = new PointF(m_ptStart.X, m_ptStart.Y);

                }
                else if (m_Haitikijun == HAITIKIJUN.leftcenter)//左 中
                {
                    // Centres the column length vertically: start Y 0, end Y 60, 5 characters at
                    // FontSize 8 with spacing 1 give 30 - (40 + 4)/2 = 8.
                    ptWork = new PointF(m_ptStart.X, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace) / 2);

                }
                else if (m_Haitikijun == HAITIKIJUN.leftbottom)//左 下
                {
                    ptWork = new PointF(m_ptStart.X, m_ptEnd.Y - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace));

                }
                else if (m_Haitikijun == HAITIKIJUN.centertop)//中 上
                {
                    // Centres the column block horizontally: half the rectangle width minus half
                    // of line count times FontSize.
                    ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y);

                }
                else if (m_Haitikijun == HAITIKIJUN.center)//中 中
                {
                    ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace) / 2);

                }
                else if (m_Haitikijun == HAITIKIJUN.centerbottom)//中 下
                {
                    ptWork = new PointF(m_ptStart.X + (m_ptEnd.X - m_ptStart.X) / 2 - CharGyou.Length * m_FontSize / 2, m_ptEnd.Y - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace));

                }
                else if (m_Haitikijun == HAITIKIJUN.righttop)//右 上
                {
                    // Right anchors end the column block at m_ptEnd.X.
                    ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptStart.Y);

                }
                else if (m_Haitikijun == HAITIKIJUN.rightcenter)//右 中
                {
                    ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptStart.Y + (m_ptEnd.Y - m_ptStart.Y) / 2 - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace) / 2);

                }
                else if (m_Haitikijun == HAITIKIJUN.rightbottom)//右 下
                {
                    ptWork = new PointF(m_ptEnd.X - CharGyou.Length * m_FontSize, m_ptEnd.Y - (DispGousei.Length * m_FontSize + (DispGousei.Length - 1) * m_FontSpace));

                }

                StringFormat VerticalFormat;
                VerticalFormat = new StringFormat();
                // DirectionVertical makes GDI+ lay the text out top to bottom, which is used for
                // measuring and for most drawn characters.
                VerticalFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                float LinePosBackup = 0f;
                float LinePosXBackup = 0f;
                float LinePosYBackup = 0f;
                CharacterRange[] CharRngs;
                float cmpwidth;
                string[] splitStr = Strings.Split(m_SelectChar, "\n", -1, CompareMethod.Text);
                int icnt = splitStr.Length;

                for (int i = (splitStr.Length - 1); i >= 0; i += -1)
                {
                    string tmp = splitStr[i];
                    for (ichr = 0; ichr < tmp.Length; ichr++)
                    {

                        //カーニング対策
                        CharRngs = new CharacterRange[] { new CharacterRange(0, 1) };
                        VerticalFormat.SetMeasurableCharacterRanges(CharRngs);
                        RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);
                        Region[] regions = m_g.MeasureCharacterRanges(char.ToString(tmp[ichr]), fnt, layoutRect, VerticalFormat);
                        RectangleF rect0 = regions[0].GetBounds(m_g);
                        // cmpwidth is the left offset GDI+ reports for the character under the
                        // vertical format, subtracted from its drawing position.
                        cmpwidth = rect0.X;

                        //2008/11/28 追加
                        //半角文字の場合、90°回転が入る
                        if (isOneByteChar((char.ToString(tmp[ichr]))) == true)
                        {
                            // Single-byte characters matching whitespace (including the full-width
                            // space) or ASCII punctuation are drawn with the vertical format.
                            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"[ 　\f\n\r\t\v]|[!-/:-@[-`{-~]");
                            System.Text.RegularExpressions.Match m = re.Match(char.ToString(tmp[ichr]));
                            if (m.Success)
                            {
                                VerticalFormat.Alignment = StringAlignment.Near;
                                // y is the column origin plus one FontSize per earlier character
                                // plus ichr gaps of m_FontSpace.
                                m_g.DrawString(char.ToString(tmp[ichr]), fnt, Brush, ((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f) + LinePosXBackup - cmpwidth, ((ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f) + LinePosBackup + (ichr * m_FontSpace) / Pen_z * m_g.DpiY / 25.4f, VerticalFormat);
                   
                            }
                            else
                            {
                                VerticalFormat.Alignment = StringAlignment.Near;
                                // Other single-byte characters are drawn without the vertical
                                // format and nudged right by a quarter FontSize in zoomed pixels:
                                // FontSize 4, Dpi 96, zoom 1 give about 3.78 px.
                                m_g.DrawString(char.ToString(tmp[ichr]), fnt, Brush, ((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f) + LinePosXBackup - cmpwidth + (m_FontSize * m_g.DpiX / 25.4f / 4 * zoomratio), ((ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f) + LinePosBackup + (ichr * m_FontSpace) / Pen_z * m_g.DpiY / 25.4f);
                     
                            }
                
                        }
                        else
                        {
                            //2008/11/27
                            VerticalFormat.Alignment = StringAlignment.Near;
                            // Double-byte characters use the vertical format and have cmpwidth
                            // subtracted from y as well as x.
                            m_g.DrawString(char.ToString(tmp[ichr]), fnt, Brush, ((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f) + LinePosXBackup - cmpwidth, ((ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f) - cmpwidth + LinePosBackup + (ichr * m_FontSpace) / Pen_z * m_g.DpiY / 25.4f, VerticalFormat);
                           
                        }
                        // Every character advances one full FontSize down regardless of its width;
                        // spacing is added separately through ichr * m_FontSpace.
                        LinePosBackup = LinePosBackup + m_FontSize / Pen_z * m_g.DpiX / 25.4f;
                        LinePosYBackup = LinePosYBackup + m_FontSize / Pen_z * m_g.DpiX / 25.4f;
                    }
                    // LinePosYBackup ends as the column length, characters plus gaps, which sets
                    // how long the underline is.
                    LinePosYBackup = LinePosYBackup + (tmp.Length - 1) * m_FontSpace / Pen_z * m_g.DpiX / 25.4f;
                    LinePosBackup = 0;

                    // The next column is one FontSize further right; the underline below uses this
                    // new x, the right side of the column just drawn.
                    LinePosXBackup = LinePosXBackup + m_FontSize / Pen_z * m_g.DpiX / 25.4f;

                    if (m_UnderLineflag == true)
                    {
                        //2008/11/27 追加
                        Pen wPen;
                        wPen = new Pen(Brush.Color, 1.5f);
                        // The vertical underline is placed from ptWork with the print gap removed,
                        // so it follows the text whatever anchor is chosen.
                        ptStartWork = new PointF((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f + LinePosXBackup, (ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f);
                        ptEndWork = new PointF((ptWork.X - PrintPosGap_X) / Pen_z * m_g.DpiX / 25.4f + LinePosXBackup, (ptWork.Y - PrintPosGap_Y) / Pen_z * m_g.DpiY / 25.4f + LinePosYBackup);
                        // The vertical underline runs from the column's top to its length, shifted
                        // 2 pixels right.
                        m_g.DrawLine(wPen, ptStartWork.X + 2, ptStartWork.Y, ptEndWork.X + 2, ptEndWork.Y);

                    }
                    // Column length is cleared before the next line.
                    LinePosYBackup = 0;

                    icnt--;
                }
                // The vertical format and the font are disposed only at the end of the vertical
                // path.
                VerticalFormat.Dispose();
                fnt.Dispose();
            }

            ptStartWork = new PointF(m_ptStart.X / Pen_z * m_g.DpiX / 25.4f, m_ptStart.Y / Pen_z * m_g.DpiY / 25.4f);
            ptEndWork = new PointF(m_ptEnd.X / Pen_z * m_g.DpiX / 25.4f, m_ptEnd.Y / Pen_z * m_g.DpiY / 25.4f);

            // The fill brush is created once per call and disposed here.
            Brush.Dispose();
        
        }

        //選択状態の枠とハンドルを表示する
        public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
        {
            // Draws the selection frame around the text rectangle in device pixels and nine
            // handles, refreshing the m_pt handle fields in mm as a side effect. The handle
            // matching m_Haitikijun is drawn red, the others white.
            float RectX;
            float RectY;
            float RectWidth;
            float RectHeight;
            float Pen_z = (float)(1.0f / zoomratio);
            Pen CenterPen = new Pen(Color.FromArgb(255, 230, 230, 230));
            PointF ptWorkLtop = new PointF();
            PointF ptWorkRbottom = new PointF();

            // GetPoint normalises start and end into top-left and bottom-right, so the handle
            // points are correct whichever way the rectangle was dragged.
            GetPoint(m_ptStart, m_ptEnd, ref ptWorkLtop, ref ptWorkRbottom);

            // The nine handle points are the corners, the edge midpoints and the centre, all in
            // mm.
            m_ptLtop = new PointF(ptWorkLtop.X, ptWorkLtop.Y);
            m_ptLbottom = new PointF(ptWorkLtop.X, ptWorkRbottom.Y);
            m_ptRtop = new PointF(ptWorkRbottom.X, ptWorkLtop.Y);
            m_ptLcenter = new PointF(ptWorkLtop.X, Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));
            m_ptRcenter = new PointF(ptWorkRbottom.X, Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));
            m_ptRbottom = new PointF(ptWorkRbottom.X, ptWorkRbottom.Y);
            m_ptCtop = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2), ptWorkLtop.Y);
            m_ptCbottom = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2), ptWorkRbottom.Y);
            m_ptCenter = new PointF(Math.Abs(ptWorkLtop.X + (ptWorkRbottom.X - ptWorkLtop.X) / 2), Math.Abs(ptWorkLtop.Y + (ptWorkRbottom.Y - ptWorkLtop.Y) / 2));

            // The frame's origin uses the smaller of the start and end coordinates on each axis,
            // converted to pixels with the zoom.
            if (m_ptStart.X < m_ptEnd.X)
            {
                RectX = m_ptStart.X * m_g.DpiX / 25.4f / Pen_z;
            }
            else
            {
                RectX = m_ptEnd.X * m_g.DpiX / 25.4f / Pen_z;
            }
            if (m_ptStart.Y < m_ptEnd.Y)
            {
                RectY = m_ptStart.Y * m_g.DpiY / 25.4f / Pen_z;
            }
            else
            {
                RectY = m_ptEnd.Y * m_g.DpiY / 25.4f / Pen_z;
            }
            // Width and height are absolute differences, so a rectangle dragged up or left still
            // has a positive size.
            RectWidth = Math.Abs(m_ptEnd.X - m_ptStart.X) * m_g.DpiX / 25.4f / Pen_z;
            RectHeight = Math.Abs(m_ptEnd.Y - m_ptStart.Y) * m_g.DpiY / 25.4f / Pen_z;

            m_g.DrawRectangle(Pens.Black, RectX, RectY, RectWidth, RectHeight);

            // Handles and Kijuns are matched by index; a handle added to one array needs its
            // anchor at the same index in the other.
            PointF[] Handles = { m_ptLtop, m_ptRbottom, m_ptLcenter, m_ptLbottom, m_ptCtop, m_ptCbottom, m_ptRtop, m_ptRcenter, m_ptCenter };
            HAITIKIJUN[] Kijuns = { HAITIKIJUN.lefttop, HAITIKIJUN.rightbottom, HAITIKIJUN.leftcenter, HAITIKIJUN.leftbottom, HAITIKIJUN.centertop, HAITIKIJUN.centerbottom, HAITIKIJUN.righttop, HAITIKIJUN.rightcenter, HAITIKIJUN.center };

            //配置基準以外のハンドルは白で表示する
            for (int i = 0; i < Handles.Length; i++)
            {
                // First pass draws the non-anchor handles white; the centre handle gets a light
                // grey frame instead of black.
                if (m_Haitikijun != Kijuns[i])
                {
                    DrawSelectHandle(m_g, Handles[i], Brushes.White, Kijuns[i] == HAITIKIJUN.center ? CenterPen : Pens.Black, Pen_z);
                }
            }

            //配置基準のハンドルは赤で表示する
            for (int i = 0; i < Handles.Length; i++)
            {
                // The anchor handle is drawn in a second pass, so it lies on top of any handle it
                // overlaps.
                if (m_Haitikijun == Kijuns[i])
                {
                    DrawSelectHandle(m_g, Handles[i], Brushes.Red, Kijuns[i] == HAITIKIJUN.center ? CenterPen : Pens.Black, Pen_z);
                }
            }
        }

        /// <summary>
        /// Draws one 7x7 square handle around pt: 10 mm at zoom 1 and Dpi 96 is about 37.8 px, so
        /// the square spans roughly 34.5 to 41.5.
        /// </summary>
        private void DrawSelectHandle(Graphics m_g, PointF pt, Brush FillBrush, Pen FramePen, float Pen_z)
        {
            float HandleX = (float)(pt.X * m_g.DpiX / 25.4f / Pen_z - 3.3);
            float HandleY = (float)(pt.Y * m_g.DpiY / 25.4f / Pen_z - 3.3);
            m_g.FillRectangle(FillBrush, HandleX, HandleY, 7f, 7f);
            m_g.DrawRectangle(FramePen, HandleX, HandleY, 7f, 7f);
        }

        /// <summary>
        /// WriteCharItem must run first, because it sets Type_elem, which the Position element is
        /// appended to. The whole XmlDocument is then saved to path.
        /// </summary>
        public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            WriteCharItem(Fig, xmlDocument, elem, "ZukeiItem");

            // Position stores start and end as attributes ey, ex, sy, sx, each written with the
            // float's default ToString.
            Position_elem = xmlDocument.CreateElement("Position");
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            Type_elem.AppendChild(Position_elem);
            // The Position element gets an empty text node as its content.
            Position_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Position_elem.AppendChild(Position_node);

            xmlDocument.Save(path);
        }

        /// <summary>
        /// Writes the same text settings under an ObjType element but without a Position element,
        /// then saves the document to path.
        /// </summary>
        public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
        {
            WriteCharItem(Fig, xmlDocument, elem, "ObjType");

            xmlDocument.Save(path);
        }

        //任意文字の共通項目を出力する
        private void WriteCharItem(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string ItemName)
        {
            // Builds the element named ItemName with the figure type as attribute, appends it to
            // elem and stores it in Type_elem for the caller; the child elements follow in a fixed
            // order.
            Type_elem = xmlDocument.CreateElement(ItemName);
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            elem.AppendChild(Type_elem);

            // The raw text, including any '\n' between lines, is stored as the element's text.
            SelectChar_elem = xmlDocument.CreateElement("SelectChar");
            Type_elem.AppendChild(SelectChar_elem);
            SelectChar_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            SelectChar_node.Value = Fig.m_SelectChar;
            SelectChar_elem.AppendChild(SelectChar_node);

            CharStyle_elem = xmlDocument.CreateElement("FontStyle");
            Type_elem.AppendChild(CharStyle_elem);
            CharStyle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            // Enum values such as the font style are written by their names.
            CharStyle_node.Value = Fig.m_FontStyle.ToString();
            CharStyle_elem.AppendChild(CharStyle_node);

            // The fill colour is written as its Name plus R, G and B attributes.
            FillColor_elem = xmlDocument.CreateElement("FillColor");
            FillColor_elem.SetAttribute("FillColorName", Fig.m_FillColor.Name);
            FillColor_elem.SetAttribute("B", Fig.m_FillColor.B.ToString());
            FillColor_elem.SetAttribute("G", Fig.m_FillColor.G.ToString());
            FillColor_elem.SetAttribute("R", Fig.m_FillColor.R.ToString());
            Type_elem.AppendChild(FillColor_elem);
            FillColor_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FillColor_elem.AppendChild(FillColor_node);

            CharKind_elem = xmlDocument.CreateElement("FontKind");
            Type_elem.AppendChild(CharKind_elem);
            CharKind_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharKind_node.Value = Fig.m_FontKind;
            CharKind_elem.AppendChild(CharKind_node);

            CharSize_elem = xmlDocument.CreateElement("FontSize");
            Type_elem.AppendChild(CharSize_elem);
            CharSize_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharSize_node.Value = Fig.m_FontSize.ToString();
            CharSize_elem.AppendChild(CharSize_node);

            CharSpace_elem = xmlDocument.CreateElement("FontSpace");
            Type_elem.AppendChild(CharSpace_elem);
            CharSpace_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharSpace_node.Value = Fig.m_FontSpace.ToString();
            CharSpace_elem.AppendChild(CharSpace_node);

            Chardirection_elem = xmlDocument.CreateElement("Fontdirection");
            Type_elem.AppendChild(Chardirection_elem);
            Chardirection_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Chardirection_node.Value = Fig.m_Fontdirection.ToString();
            Chardirection_elem.AppendChild(Chardirection_node);

            Charangle_elem = xmlDocument.CreateElement("Fontangle");
            Type_elem.AppendChild(Charangle_elem);
            Charangle_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Charangle_node.Value = Fig.m_Fontangle.ToString();
            Charangle_elem.AppendChild(Charangle_node);

            // FontPosition is written as an empty element.
            CharPosition_elem = xmlDocument.CreateElement("FontPosition");
            Type_elem.AppendChild(CharPosition_elem);
            CharPosition_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            CharPosition_elem.AppendChild(CharPosition_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            Type_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);
        }

        /// <summary>
        /// Emits one text item per line under PageName_elem, with the line's start position in mm,
        /// colour, direction code, font, angle, spacing and text. It changes Fig itself: the font
        /// name can gain a prefix, and angle and direction may be reset, so those values stay on
        /// the figure after the call.
        /// </summary>
        public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
        {
            //縦書きの場合は縦書き用のフォント名にする
            if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
            {
                // Vertical text gets an '@' in front of the font name on Fig; the prefix is added
                // on each call.
                Fig.m_FontKind = "@" + Fig.m_FontKind;
            }

            // The same '\n' split as in DispZukei; each piece becomes one item.
            string[] CharGyou = Strings.Split(Fig.m_SelectChar, "\n", -1, CompareMethod.Text);
            float LineOffset = 0f;

            //１行ずつ出力する
            for (int LineNo = 0; LineNo < CharGyou.Length; LineNo++)
            {
                // Pen_z is fixed at 1, so sizes are computed at zoom 1 in mm as stored.
                float Pen_z = 1f;
                string DispGousei = "";
                float Lineang = 0f;
                float ang = 0f;

                //最も長い行を求める
                foreach (string tmp in CharGyou)
                {
                    // The widest line is found again for each output line; its input does not
                    // differ between passes, so the result is the same each time.
                    int i1 = 0;
                    int i2 = 0;
                    for (int counter = 0; counter < tmp.Length; counter++)
                    {
                        if (isOneByteChar(tmp[counter].ToString()) == true)
                        {
                            i1 += 1;
                        }
                        else
                        {
                            i2 += 1;
                        }
                    }

                    // Same half/full width estimate as in DispZukei.
                    Lineang = i2 * Fig.m_FontSize + i1 * Fig.m_FontSize / 2;

                    if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite || Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                    {
                        // Ties go to the later line, as in DispZukei.
                        if (ang <= Lineang)
                        {
                            ang = Lineang;
                            DispGousei = tmp;
                        }
                    }
                    else if (DispGousei.Length <= tmp.Length)
                    {
                        DispGousei = tmp;
                    }
                }

                FontStyle FntStyle = System.Drawing.FontStyle.Regular;
                SetFontStyle(Fig.m_FontStyle, ref FntStyle);

                // Same font size derivation as DispZukei with zoom fixed at 1: FontSize 10 gives
                // 28.4.
                float FntSize = Fig.m_FontSize / Pen_z / 0.352f;
                FntSize *= 10;
                FntSize = (float)Math.Floor(FntSize);
                FntSize /= 10;

                // Under vertical writing the font name here already carries the '@' prefix.
                Font fnt = new Font(Fig.m_FontKind, FntSize, FntStyle);
                StringFormat sf = new StringFormat();

                float width = 0f;
                if (DispGousei.Length != 0)
                {
                    sf.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, DispGousei.Length) });
                    // Measuring uses a fixed 2000 by 2000 layout area instead of the view size.
                    RectangleF layoutRect = new RectangleF(0, 0, 2000, 2000);
                    Region[] regions = g.MeasureCharacterRanges(DispGousei, fnt, layoutRect, sf);
                    RectangleF rect0 = regions[0].GetBounds(g);
                    // Pixel width converted to mm with the Dpi of g.
                    width = rect0.Width * Pen_z / g.DpiX * 25.4f;
                }

                PointF ptWork = new PointF();
                PointF ptS = Fig.m_ptStart;
                PointF ptE = Fig.m_ptEnd;
                // RowX places each line as its own column for vertical and 90-degree text,
                // stepping left by FontSize per line: start X 10, 3 lines, FontSize 5 give 20, 15
                // and 10.
                float RowX = ptS.X + (CharGyou.Length - 1) * Fig.m_FontSize - LineOffset;

                if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite || Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation)
                {
                    // Only a rotation of exactly 90 degrees stays rotated in the output.
                    bool Rot90 = Fig.m_Fontdirection == FONTDIRECTIONMODE.rotation && Fig.m_Fontangle == 90f;
                    // Text length along the writing direction, as in DispZukei: measured width
                    // plus the gaps.
                    float TextLength = width + (DispGousei.Length - 1) * Fig.m_FontSpace;
                    // Column x for right anchors at 90 degrees: one FontSize inside the right
                    // edge, then stepping left per line.
                    float RowXEnd = ptE.X - Fig.m_FontSize - LineOffset;

                    //90°回転以外は角度０の横書きとして出力する
                    if (!Rot90)
                    {
                        // Every other rotation is written as horizontal with angle 0, and since
                        // Fig is changed, later lines and the direction code below see Hwrite.
                        Fig.m_Fontangle = 0f;
                        Fig.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
                    }

                    if (Fig.m_Haitikijun == HAITIKIJUN.lefttop)//左 上
                    {
                        // Horizontal lines step down by LineOffset from the block origin, one
                        // FontSize per line.
                        ptWork = Rot90 ? new PointF(RowX, ptS.Y) : new PointF(ptS.X, ptS.Y + LineOffset);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftcenter)//左 中
                    {
                        // Vertical centring uses the whole block's height, then adds the line's
                        // own offset.
                        ptWork = Rot90 ? new PointF(RowX, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2) : new PointF(ptS.X, ptS.Y + LineOffset + Math.Abs(ptE.Y - ptS.Y) / 2 - CharGyou.Length * Fig.m_FontSize / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftbottom)//左 下
                    {
                        // The whole block ends at ptE.Y, and each line moves down from its top.
                        ptWork = Rot90 ? new PointF(RowX, ptE.Y - TextLength) : new PointF(ptS.X, ptE.Y + LineOffset - CharGyou.Length * Fig.m_FontSize);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centertop)//中 上
                    {
                        // Horizontal centre for plain lines; for 90 degrees the column set is
                        // centred on the rectangle's width.
                        ptWork = Rot90 ? new PointF(RowX + Math.Abs(ptE.X - ptS.X) / 2 - CharGyou.Length * Fig.m_FontSize / 2, ptS.Y) : new PointF(ptS.X + (ptE.X - ptS.X) / 2 - TextLength / 2, ptS.Y + LineOffset);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.center)//中 中
                    {
                        // Centred on both axes for both cases.
                        ptWork = Rot90 ? new PointF(RowX + Math.Abs(ptE.X - ptS.X) / 2 - CharGyou.Length * Fig.m_FontSize / 2, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2) : new PointF(ptS.X + (ptE.X - ptS.X) / 2 - TextLength / 2, ptS.Y + LineOffset + (ptE.Y - ptS.Y) / 2 - CharGyou.Length * Fig.m_FontSize / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centerbottom)//中 下
                    {
                        ptWork = Rot90 ? new PointF(RowX + Math.Abs(ptE.X - ptS.X) / 2 - CharGyou.Length * Fig.m_FontSize / 2, ptE.Y - TextLength) : new PointF(ptS.X + (ptE.X - ptS.X) / 2 - TextLength / 2, ptE.Y + LineOffset - CharGyou.Length * Fig.m_FontSize);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.righttop)//右 上
                    {
                        // Right alignment uses the widest line's length for every line.
                        ptWork = Rot90 ? new PointF(RowXEnd, ptS.Y) : new PointF(ptE.X - width - (DispGousei.Length - 1) * Fig.m_FontSpace, ptS.Y + LineOffset);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightcenter)//右 中
                    {
                        ptWork = Rot90 ? new PointF(RowXEnd, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2) : new PointF(ptE.X - width - (DispGousei.Length - 1) * Fig.m_FontSpace, ptS.Y + LineOffset + (ptE.Y - ptS.Y) / 2 - CharGyou.Length * Fig.m_FontSize / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightbottom)//右 下
                    {
                        // Bottom-right: block ends at ptE.Y, each line aligned right by the widest
                        // line's length.
                        ptWork = Rot90 ? new PointF(RowXEnd, ptE.Y - TextLength) : new PointF(ptE.X - width - (DispGousei.Length - 1) * Fig.m_FontSpace, ptE.Y + LineOffset - CharGyou.Length * Fig.m_FontSize);
                    }
                }

                if (Fig.m_Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {
                    // Vertical items are always written with angle 0.
                    Fig.m_Fontangle = 0f;
                    // Column length of the longest line: characters times FontSize plus the gaps.
                    float TextLength = DispGousei.Length * Fig.m_FontSize + (DispGousei.Length - 1) * Fig.m_FontSpace;
                    // Centres the column set horizontally while stepping per line: start X 10, end
                    // X 50, 3 lines at FontSize 5 give 20 + 20 - 7.5 = 32.5 for the first line.
                    float RowXCenter = RowX + (ptE.X - ptS.X) / 2 - CharGyou.Length * Fig.m_FontSize / 2;
                    // Simplifies to ptE.X - FontSize - LineOffset: end X 100 and FontSize 5 give
                    // 95 for the first line and 90 for the second.
                    float RowXRight = ptE.X + (CharGyou.Length - 1) * Fig.m_FontSize - LineOffset - CharGyou.Length * Fig.m_FontSize;

                    if (Fig.m_Haitikijun == HAITIKIJUN.lefttop)//左 上
                    {
                        // Left anchors put the first line's column furthest right, as in
                        // DispZukei's right-to-left column order.
                        ptWork = new PointF(RowX, ptS.Y);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftcenter)//左 中
                    {
                        ptWork = new PointF(RowX, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.leftbottom)//左 下
                    {
                        ptWork = new PointF(RowX, ptE.Y - TextLength);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centertop)//中 上
                    {
                        // Centre anchors use the centred column x with the same vertical placement
                        // rules as the left ones.
                        ptWork = new PointF(RowXCenter, ptS.Y);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.center)//中 中
                    {
                        ptWork = new PointF(RowXCenter, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.centerbottom)//中 下
                    {
                        ptWork = new PointF(RowXCenter, ptE.Y - TextLength);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.righttop)//右 上
                    {
                        // Right anchors start from one FontSize inside the right edge.
                        ptWork = new PointF(RowXRight, ptS.Y);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightcenter)//右 中
                    {
                        ptWork = new PointF(RowXRight, ptS.Y + (ptE.Y - ptS.Y) / 2 - TextLength / 2);
                    }
                    else if (Fig.m_Haitikijun == HAITIKIJUN.rightbottom)//右 下
                    {
                        ptWork = new PointF(RowXRight, ptE.Y - TextLength);
                    }
                }

                // XmlNode.AppendChild removes a node from its current place before inserting it,
                // so repeated calls keep a single PageName_elem under elem as its last child.
                elem.AppendChild(PageName_elem);

                //標準スタイルの横書きは文字の高さに合わせて位置を上げる
                float ShiftY = 0f;
                // Only regular-style horizontal text is raised, by FontSize/10*1.4: FontSize 5
                // gives 0.7.
                if (Fig.m_FontStyle == FONTSTYLEMODE.regular && Fig.m_Fontdirection == FONTDIRECTIONMODE.Hwrite)
                {
                    // The shift is subtracted from both sy and ey below.
                    ShiftY = Fig.m_FontSize / 10f * 1.4f;
                }

                // Each line becomes its own item of type text with disp 0.
                Type_elem = xmlDocument.CreateElement("item");
                Type_elem.SetAttribute("type", "text");
                Type_elem.SetAttribute("disp", "0");
                PageName_elem.AppendChild(Type_elem);

                Position_elem = xmlDocument.CreateElement("position");
                Position_elem.SetAttribute("sx", ptWork.X.ToString());
                // sx and sy are the line's computed start; ex and ey are the figure's end point,
                // the same for every line.
                Position_elem.SetAttribute("sy", (ptWork.Y - ShiftY).ToString());
                Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
                Position_elem.SetAttribute("ey", (Fig.m_ptEnd.Y - ShiftY).ToString());
                Type_elem.AppendChild(Position_elem);

                FillColor_elem = xmlDocument.CreateElement("color");
                FillColor_elem.SetAttribute("r", Fig.m_FillColor.R.ToString());
                FillColor_elem.SetAttribute("g", Fig.m_FillColor.G.ToString());
                FillColor_elem.SetAttribute("b", Fig.m_FillColor.B.ToString());
                Type_elem.AppendChild(FillColor_elem);

                // Direction codes: 0 horizontal, 1 vertical, 2 rotated (only a 90-degree rotation
                // reaches here).
                FontVector_elem = xmlDocument.CreateElement("vector");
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

                // The font size is written in mm as stored, not the point size used for measuring.
                CharKind_elem = xmlDocument.CreateElement("font");
                CharKind_elem.SetAttribute("name", Fig.m_FontKind);
                CharKind_elem.SetAttribute("size", Fig.m_FontSize.ToString());
                // Bold and italic attributes are written only for bold or italic styles; regular
                // text gets neither attribute.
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
                    CharKind_elem.SetAttribute("italic", "1");
                    CharKind_elem.SetAttribute("bold", "0");
                }
                Type_elem.AppendChild(CharKind_elem);

                // The angle is 90 for 90-degree rotated lines and 0 for the rest after the resets
                // above.
                Charangle_elem = xmlDocument.CreateElement("angle");
                Charangle_elem.SetAttribute("value", Fig.m_Fontangle.ToString());
                Type_elem.AppendChild(Charangle_elem);

                CharSpace_elem = xmlDocument.CreateElement("space");
                CharSpace_elem.SetAttribute("value", Fig.m_FontSpace.ToString());
                Type_elem.AppendChild(CharSpace_elem);

                // Alignment is always written as 0/0, since position already encodes the anchor.
                CharPosition_elem = xmlDocument.CreateElement("align");
                CharPosition_elem.SetAttribute("vertical", "0");
                CharPosition_elem.SetAttribute("horizon", "0");
                Type_elem.AppendChild(CharPosition_elem);

                SelectChar_elem = xmlDocument.CreateElement("data");
                Type_elem.AppendChild(SelectChar_elem);
                SelectChar_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
                // Each item carries only its own line's text.
                SelectChar_node.Value = CharGyou[LineNo];
                SelectChar_elem.AppendChild(SelectChar_node);

                // Moves the next line one FontSize further: down for horizontal text, one column
                // left for columns.
                LineOffset += Fig.m_FontSize;
            }
        }

        /// <summary>
        /// 2点から左上・右下の座標を求める
        /// </summary>
        /// <param name="sp">始点</param>
        /// <param name="ep">終点</param>
        /// <param name="ptWorkLtop">左上の座標</param>
        /// <param name="ptWorkRbottom">右下の座標</param>
        /// <remarks></remarks>
        public void GetPoint(PointF sp, PointF ep, ref PointF ptWorkLtop, ref PointF ptWorkRbottom)
        {
            //始点ｘ
            if (sp.X <= ep.X)
            {
                // On a tie the start coordinate goes to the top-left side.
                ptWorkLtop.X = sp.X;
                ptWorkRbottom.X = ep.X;
            }
            else
            {
                ptWorkLtop.X = ep.X;
                ptWorkRbottom.X = sp.X;
            }
            //終点ｙ
            if (sp.Y <= ep.Y)
            {
                // Same normalisation on the y axis.
                ptWorkLtop.Y = sp.Y;
                ptWorkRbottom.Y = ep.Y;
            }
            else
            {
                ptWorkLtop.Y = ep.Y;
                ptWorkRbottom.Y = sp.Y;
            }

        }

        /// <summary>
        /// 半角・全角判別（SJIS）
        /// </summary>
        /// <param name="str">半角・全角かを判別する文字列</param>
        /// <returns>true＝半角文字列、false＝全角文字列</returns>
        public bool isOneByteChar(string str)
        {

            // Encodes with code page 932 (Shift-JIS); if the byte count equals the character
            // count, every character took one byte and the result is true, so an empty string also
            // returns true.
            byte[] bs = Encoding.GetEncoding(932).GetBytes(str);
            if ((bs.Length == str.Length))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SetFontStyle(FONTSTYLEMODE Stylemode, ref FontStyle FntStyle)
        {
            // Maps the figure's style enum to GDI+ FontStyle; any other value leaves FntStyle as
            // the caller set it.
            if (Stylemode == FONTSTYLEMODE.regular)
            {
                FntStyle = System.Drawing.FontStyle.Regular;
            }
            else if (Stylemode == FONTSTYLEMODE.italic)
            {
                FntStyle = System.Drawing.FontStyle.Italic;
            }
            else if (Stylemode == FONTSTYLEMODE.bold)
            {
                FntStyle = System.Drawing.FontStyle.Bold;
            }
            else if (Stylemode == FONTSTYLEMODE.italic_bold)
            {
                FntStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
            }

        }

        public void SetAryCharptEnd(PointF ptStart, ref PointF ptEnd, PointF ptEndWork, string FontKind, FONTSTYLEMODE FontStyle, float FontSize, string SelectChar, FONTDIRECTIONMODE Fontdirection, float FontSpace, float Fontangle, int ViewWidth, int ViewHeight, float zoomratio, Graphics g)
        {

            // Computes the end point ptEnd from ptStart so the rectangle fits the text: height (or
            // width for vertical) is line count times FontSize, and the other side is the widest
            // line measured with the font, plus the letter gaps; the result is then rotated about
            // ptStart by Fontangle.
            float Pen_z = (float)(1.0f / zoomratio);
            FontStyle FntStyle;
            string Gyou = "\n";
            string BiggStr = "";
            float RowWidth = 0;
            FntStyle = System.Drawing.FontStyle.Regular;
       
            // Lines are split on '\n' as in the drawing code.
            string[] splitStr = Strings.Split(SelectChar, Gyou, -1, CompareMethod.Text);


            int i2 = 0;
            int i1 = 0;
            float Lineang = 0f;
            float ang = 0f;


            foreach (string itmp in splitStr)
            {
                Lineang = 0f;
                i1 = 0;
                i2 = 0;
                //ここの処理は、最大の文字を算出するために文字種別の判定を行っているが、フォントの大きさを超える文字幅がある場合は、
                //先頭行の最終文字が半角で最文字幅が全角の次の行にある場合、終端判定が文字種別でしているので間違ったと判定してしまう。
                //よって、文字種別での判定はやめて、文字列を比較することで最大判定する。
                for (int counter = 0; counter < itmp.Length; counter++)
                {
                    if (isOneByteChar((char.ToString(itmp[counter]))) == true)
                    {

                        i1 += 1;


                    }
                    else
                    {
                        i2 += 1;



                    }

                }

                // Same half/full estimate as in DispZukei.
                Lineang = i2 * FontSize + i1 * FontSize / 2;

                if (Fontdirection == FONTDIRECTIONMODE.Hwrite || Fontdirection == FONTDIRECTIONMODE.rotation)
                {
                    if (ang <= Lineang)
                    {
                        ang = Lineang;
                   
                    }
                }
            }







            // The font used to measure is built here.
            SetFontStyle(FontStyle, ref FntStyle);

            // Unlike DispZukei, the point size is rounded to a whole number: FontSize 5 at zoom 1
            // gives 14.2045, so 14; at zoom 2 it gives 28.409, so 28.
            float FntSize = (float)Math.Round((double)(FontSize / Pen_z / 0.352f), 0, MidpointRounding.AwayFromZero);
            Font fnt;
            fnt = new Font(FontKind, FntSize, FntStyle);
            StringFormat sf = new StringFormat();

            splitStr = Strings.Split(SelectChar, Gyou, -1, CompareMethod.Text);

            float width = 0f;
            // width sums one FontSize per line, empty or not, so 3 lines at FontSize 5 give 15 mm.
            foreach (string itmp in splitStr)
            {
                // An empty line is counted but not measured.
                if (itmp.Length == 0)
                {

                    width += FontSize;


                }
                else
                {
                    //StringFormatにCharacterRangeを設定します
                    sf.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, itmp.Length) });

                    //測定する範囲を表すRectangleFを作成します
                    RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);

                    //行の文字列の範囲を測定します
                    Region[] regions = g.MeasureCharacterRanges(itmp, fnt, layoutRect, sf);
                    RectangleF rect0 = regions[0].GetBounds(g);

                    // Each non-empty line also adds one FontSize.
                    width += FontSize;

                    // Vertical text keeps the longest line by character count; other directions
                    // keep the widest measured line, and in both a later line wins a tie.
                    if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
                    {
                        if (BiggStr.Length <= itmp.Length)
                        {
                            BiggStr = itmp;
                        }
                    }
                    else if (RowWidth <= rect0.Width)
                    {
                        // RowWidth keeps the widest measured pixel width found so far.
                        BiggStr = itmp;
                        RowWidth = rect0.Width;
                    }
    
                }
            }


            // When every line is empty, BiggStr stays empty and ptEnd is left as the caller passed
            // it.
            if (BiggStr.Length != 0)
            {
                //StringFormatにCharacterRangeを設定します
                sf.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, BiggStr.Length) });

                //測定する範囲を表すRectangleFを作成します
                RectangleF layoutRect = new RectangleF(0, 0, ViewWidth, ViewHeight);

                //最も長い行の文字列の範囲を測定します
                Region[] regions = g.MeasureCharacterRanges(BiggStr, fnt, layoutRect, sf);
                // The chosen line is measured again as a whole to get its pixel width.
                RectangleF rect0 = regions[0].GetBounds(g);

                // Vertical: width is the columns and height the longest line plus gaps, so 3
                // lines, 4 characters, FontSize 5 and spacing 1 give an offset of (15, 3 + 20);
                // horizontal: width is the measured line in mm plus gaps and height the line
                // count.
                if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {

                    //CADの単位mmに変換
                    ptEndWork = new PointF(ptStart.X + width, ptStart.Y + (BiggStr.Length - 1) * FontSpace +FontSize * BiggStr.Length);
                }
                else
                {
                    //CADの単位mmに変換
                    ptEndWork = new PointF(ptStart.X + (BiggStr.Length - 1) * FontSpace + (rect0.Width) * Pen_z / g.DpiX * 25.4f, ptStart.Y + width);
                }

                //2008/11/18 ここから修正
                ptEnd = ptEndWork;

                //Fontangleを0に固定してEnd座標算出して、Fontangleを戻して終点座標を割り当てて返却する
                //回転が入っている為、文字列長で調整して返却する
                if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
                {
                    // Vertical text is never rotated, so the angle is set to 0, cos is 1 and sin
                    // 0, and ptEnd equals ptEndWork.
                    Fontangle = 0;
                    ptEnd.X = (ptEndWork.X - ptStart.X) * (float)Math.Cos((double)Fontangle * 3.14 / 180) - (ptEndWork.Y - ptStart.Y) * (float)Math.Sin((double)Fontangle * 3.14 / 180) + ptStart.X;
                    ptEnd.Y = (ptEndWork.X - ptStart.X) * (float)Math.Sin((double)Fontangle * 3.14 / 180) + (ptEndWork.Y - ptStart.Y) * (float)Math.Cos((double)Fontangle * 3.14 / 180) + ptStart.Y;
                }
                else
                {
                    // Rotates the offset from ptStart by Fontangle degrees, using 3.14 for the
                    // degree to radian conversion: at 90 degrees an offset of (20, 15) becomes
                    // about (-15, 20).
                    ptEnd.X = (ptEndWork.X - ptStart.X) * (float)Math.Cos((double)Fontangle * 3.14 / 180) - (ptEndWork.Y - ptStart.Y) * (float)Math.Sin((double)Fontangle * 3.14 / 180) + ptStart.X;
                    ptEnd.Y = (ptEndWork.X - ptStart.X) * (float)Math.Sin((double)Fontangle * 3.14 / 180) + (ptEndWork.Y - ptStart.Y) * (float)Math.Cos((double)Fontangle * 3.14 / 180) + ptStart.Y;
                }
            }


        }

            /// <summary>
            /// Measures a string by drawing it in black into a bitmap of proposedSize at ptStart
            /// and finding the pixels that differ from the bitmap's top-left pixel. The result is
            /// in bitmap pixels, and Rectangle.Empty if nothing was drawn.
            /// </summary>
            public System.Drawing.Rectangle MeasureStringPrecisely(Graphics g, string text, Font font, Size proposedSize, StringFormat stringFormat,PointF ptStart)
            {
                //作業用のBitmapとGraphicsを作成する
                Bitmap bmp = new Bitmap(proposedSize.Width, proposedSize.Height, g);
                // The Bitmap built with g takes its resolution from g, so sizes match what g would
                // use.
                Graphics g2 = Graphics.FromImage(bmp);
                // Rendering settings are copied from g so anti-aliasing and offsets match the real
                // drawing.
                g2.TextRenderingHint = g.TextRenderingHint;
                g2.TextContrast = g.TextContrast;
                g2.PixelOffsetMode = g.PixelOffsetMode;

                //Bitmapの背景色を取得する
                Color backColor = bmp.GetPixel(0, 0);

                //背景に文字列を描画する
                g2.DrawString(text, font, Brushes.Black, new RectangleF(ptStart.X,ptStart.Y, proposedSize.Width, proposedSize.Height), stringFormat);
                // The drawing Graphics is released before its bitmap is scanned.
                g2.Dispose();

                //前景色がどの範囲に描画されたか調べる
                Rectangle r = MeasureForegroundArea(bmp, backColor);

                // The bitmap is released after scanning; only the rectangle is returned.
                bmp.Dispose();

                return r;
            }


            /// <summary>
            /// Scans with GetPixel, so the cost grows with the bitmap's area. It finds left, right,
            /// top and bottom in that order, each scan narrowing the next.
            /// </summary>
            private static Rectangle MeasureForegroundArea(Bitmap bmp, Color backColor)
            {
                //背景色を調べる
                int backArgb = backColor.ToArgb();
                // Width and height bound every scan.
                int w = bmp.Width;
                int h = bmp.Height;

                //左端を調べる
                int left = -1;
                // Left edge: first column, scanning left to right, that holds a pixel unlike the
                // background.
                for (int x = 0; x < w; x++)
                {
                    for (int y = 0; y < h; y++)
                    {
                        if (bmp.GetPixel(x, y).ToArgb() != backArgb)
                        {
                            left = x;
                            break;
                        }
                    }
                    if (0 <= left)
                        break;
                }
                // No foreground pixel at all returns Rectangle.Empty.
                if (left < 0)
                    return Rectangle.Empty;

                //右端を調べる
                int right = -1;
                // Right edge: scans from the last column down to just past left, so a one-column
                // drawing leaves right at -1.
                for (int x = w - 1; left < x; x--)
                {
                    for (int y = 0; y < h; y++)
                    {
                        if (bmp.GetPixel(x, y).ToArgb() != backArgb)
                        {
                            right = x;
                            break;
                        }
                    }
                    if (0 <= right)
                        break;
                }
                // In that case right is set to left.
                if (right < 0)
                    right = left;

                //上端を調べる
                int top = -1;
                // Top edge: only columns from left to right are checked, row by row from the top.
                for (int y = 0; y < h; y++)
                {
                    for (int x = left; x <= right; x++)
                    {
                        if (bmp.GetPixel(x, y).ToArgb() != backArgb)
                        {
                            top = y;
                            break;
                        }
                    }
                    if (0 <= top)
                        break;
                }
                // Returns Rectangle.Empty if no row has a foreground pixel in those columns.
                if (top < 0)
                    return Rectangle.Empty;

                //下端を調べる
                int bottom = -1;
                // Bottom edge: scanned from the last row up to just past top, falling back to top.
                for (int y = h - 1; top < y; y--)
                {
                    for (int x = left; x <= right; x++)
                    {
                        if (bmp.GetPixel(x, y).ToArgb() != backArgb)
                        {
                            bottom = y;
                            break;
                        }
                    }
                    if (0 <= bottom)
                        break;
                }
                if (bottom < 0)
                    bottom = top;

                // Width and height are the differences of the edges: left 3 and right 10 give
                // width 7.
                return new Rectangle(left, top, right - left, bottom - top);
            }

            /// <summary>
            /// Overload that treats the top-left pixel as the background colour.
            /// </summary>
            private static Rectangle MeasureForegroundArea(Bitmap bmp)
            {
                return MeasureForegroundArea(bmp, bmp.GetPixel(0, 0));
            }

            //デバッグ用（文字種別確認）
            public void drawStr(int ViewWidth, int ViewHeight)
            {
             
                // Debug drawing on a local bitmap comparing a MeasureString box (red) with the
                // pixel-scan box (blue) for a sample string.
                string stText = "SAMPLE.EXAMPLE";
                Bitmap bmp = new Bitmap(ViewWidth, ViewHeight);
                Graphics g = Graphics.FromImage(bmp);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // A bold 25-point font is built for the sample.
                Font stFont = new Font("Tunga", 25, FontStyle.Bold);
                StringFormat sft = new StringFormat();

                //指定した幅での文字列の大きさを測る
                SizeF stSizeF = g.MeasureString(stText, stFont, 1000, sft);

                //測定された矩形の描画
                g.DrawRectangle(Pens.Red, 0, 0,stSizeF.Width,stSizeF.Height);

                //前景色がどの範囲に描画されたか調べる
                Rectangle r = MeasureStringPrecisely(g, stText, stFont, bmp.Size, sft,m_ptStart);

                //測定された矩形の描画
                g.DrawRectangle(Pens.Blue, r.Left, r.Top, r.Width, r.Height);

                // The text is drawn last, over both rectangles, at the origin.
                g.DrawString(stText, stFont, Brushes.Black, 0, 0, sft);

                // Font, format and Graphics are disposed before returning.
                stFont.Dispose();
                sft.Dispose();
                g.Dispose();

            }
    }

}
