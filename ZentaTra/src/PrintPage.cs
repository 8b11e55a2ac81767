/*
 * Shows a report layout as a zoomable page preview inside a scrolling panel, and prints the same
 * layout through a PrintDocument. SetLayoutData reads a page's layout into cReportData.
 * BackImageMake then draws it figure by figure into a bitmap for the screen, while
 * printDocument1_PrintPage draws it straight onto the printer Graphics. ScaleChange, AllShow,
 * SetCenter and MoveAutoScroll share the zoom state (m_zoomRatio, m_fltBeforezoomRatio) and the
 * page size in pixels (m_dblWidth, m_dblHeight). While both press flags are set, the MouseMove
 * handlers pick a drag mode from the pointer's direction, and the MouseUp handlers then zoom in,
 * shrink, fit, toggle back or scroll. mainWin must be set before painting, printing or zooming,
 * since folders, color mode, print offsets and shared zoom and scroll values are read from it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Printing;

//ドキュメント表示画面
namespace ZentaTra
{
    /// <summary>
    /// 印刷プレビューUserControl-Class
    /// </summary>
    public class PrintPage : UserControl
    {
        /// <summary>
        /// Drag mode chosen by the MouseMove handlers from where the pointer sits relative to the
        /// press point while both button flags are set; the MouseUp handlers act on it, and it
        /// returns to nothing once both flags are clear.
        /// </summary>
        public enum MOUSEDRAGMODE
        {
            nothing,
            Kakudai,
            Syukusyo,
            Zentai,
            ///<summary> 全倍率 </summary>
            Zenbairitu,
            Idou
        }

        #region コントロール
        private System.ComponentModel.IContainer components;
        public System.Drawing.Printing.PrintDocument printDocument1;
        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Panel panel1;
        #endregion

        #region メンバー変数
        /// <summary>
        /// Total pages for an all-pages print; printDocument1_PrintPage stops requesting pages once
        /// curPageNumber + 1 equals this value.
        /// </summary>
        public int m_PageCount;
        /// <summary>
        /// Current zoom as picture pixels per page pixel, so the picture box is m_dblWidth ×
        /// m_zoomRatio wide; the mouse handlers divide by it, so it has to stay non-zero.
        /// </summary>
        public float m_zoomRatio = 1;
        /// <summary>
        /// Zoom in effect before the last ScaleChange or AllShow change; the Zenbairitu drag
        /// returns to it, and because ScaleChange overwrites it with the outgoing zoom, repeated
        /// use flips between two zooms.
        /// </summary>
        public float m_fltBeforezoomRatio = 1.0f;
        /// <summary>
        /// Index into cSetPrintData.lstPrintData of the next page in all-pages mode; the print
        /// handler advances it but never puts it back to 0.
        /// </summary>
        public int curPageNumber = 0;
        /// <summary>
        /// Index of the single page printed when m_AllPageprint is false.
        /// </summary>
        private int m_CurPageIndex;
        /// <summary>
        /// Scroll position as read from panel1.AutoScrollPosition, so both parts are zero or
        /// negative; every use negates it before writing it back to the setter.
        /// </summary>
        private Point m_ptBeforeScrollPosition = new Point();
        /// <summary>
        /// Page width and height in screen pixels once Sizechange has run; before that they hold
        /// 297 and 210, which ScaleChange and AllShow treat as pixels all the same.
        /// </summary>
        public double m_dblWidth = 297;
        public double m_dblHeight = 210;
        public string m_SheetKind = "A4";
        /// <summary>
        /// Owner window supplying folders, color mode, print offsets, form size, thumbnail counter
        /// and the shared fit zoom and scroll values; it must be set before any drawing, printing
        /// or zooming.
        /// </summary>
        public MainWindow mainWin;
        /// <summary>
        /// Figures of the layout last read by SetLayoutData; every draw loop walks lstFigure in
        /// list order, so later figures paint over earlier ones.
        /// </summary>
        public CallaRen.clsReportData cReportData = new CallaRen.clsReportData();
        /// <summary>
        /// Page list for printing; each entry's m_FilePath names the layout file read for that
        /// page.
        /// </summary>
        public clsSetPrintData cSetPrintData = new clsSetPrintData();
        /// <summary>
        /// True prints pages from curPageNumber up to m_PageCount; false prints only the page at
        /// m_CurPageIndex and ends the job after it.
        /// </summary>
        private bool m_AllPageprint = true;
        /// <summary>
        /// Button flags kept across events; a drag mode is only chosen in MouseMove and acted on in
        /// MouseUp while both are true.
        /// </summary>
        private bool m_blnMouseleft = false;
        private bool m_blnMouseright = false;
        /// <summary>
        /// Press point in millimetres of the unzoomed page at screen DPI, truncated to whole
        /// numbers; the MouseUp handlers convert it back to pixels in place, so it is only
        /// meaningful from one press to its release.
        /// </summary>
        private PointF m_ptCurMousedown = new PointF();
        private CallaRen.clsLead16Net mclsLead = new CallaRen.clsLead16Net();
        /// <summary>
        /// Last bitmap rendered by BackImageMake; at zoom 4 or more it is disposed once its resized
        /// copy becomes the background.
        /// </summary>
        public Bitmap image;
        private PrintPage.MOUSEDRAGMODE dragFlag;

        /// <summary> 余白</summary>
        public float fltYohaku_Width = 15;//15mm
        /// <summary>
        /// Margins used when fitting and centring; AllShow subtracts them directly as pixels, while
        /// SetCenter converts them with value / DPI × 25.4, about 3.97 pixels at 96 DPI.
        /// </summary>
        public float fltYohaku_Height = 15;//15mm
        #endregion
        #region カスタムプロパティ
        /// <summary>
        /// ページ数カウント変数
        /// </summary>
        /// <remarks>ページ数カウント変数</remarks>
        public int SetPageCount
        {
            get
            {
                return m_PageCount;
            }
            set
            {
                // Not checked against cSetPrintData.lstPrintData.Count, yet printing indexes that
                // list up to this count minus one.
                m_PageCount = value;
            }
        }

        /// <summary>
        /// プリント設定データ 
        /// </summary>
        /// <remarks>プリント設定データ</remarks>
        public clsSetPrintData SetPrintData
        {
            get
            {
                return cSetPrintData;
            }
            set
            {
                cSetPrintData = value;
            }
        }

        /// <summary>
        /// 表示ページAccess Propaty
        /// </summary>
        /// <remarks>表示ページAccess Propaty</remarks>
        public int SetCurPageIndex
        {
            get
            {
                return m_CurPageIndex;
            }
            set
            {
                // Must be a valid index into cSetPrintData.lstPrintData before a single-page print
                // starts.
                m_CurPageIndex = value;
            }
        }

        /// <summary>
        /// 全ページ印刷フラグAccess Propaty
        /// </summary>
        /// <remarks>全ページ印刷フラグAccess Propaty</remarks>
        public bool SetAllPagaprint
        {
            get
            {
                return m_AllPageprint;
            }
            set
            {
                // Read at every page event, so the branch taken follows whatever value it holds
                // when each page is printed.
                m_AllPageprint = value;
            }
        }

        /// <summary>
        /// 親ウィンドウの設定
        /// </summary>
        /// <remarks>親ウィンドウの設定</remarks>
        public MainWindow SetmainWin
        {
            set
            {
                this.mainWin = value;
            }
            get
            {
                return this.mainWin;
            }
        }
        #endregion
        #region デザイナーで生成されたコード
        /// <summary>
        /// 使用中のリソースを解放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base class handles
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(827, 555);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(426, 314);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // PrintPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "PrintPage";
            this.Size = new System.Drawing.Size(827, 555);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region メソッド
        /// <summary>
        /// プロジェクトのコンストラクタ
        /// </summary>
        /// <remarks>プロジェクトのコンストラクタ</remarks>
        public PrintPage()
        {
            //This call is required by the Windows Form Desinger.
            InitializeComponent();
            // MouseWheel is hooked here because the designer code does not wire it; the Paint and
            // MouseEnter handlers give panel1 focus so wheel input, which WinForms sends to the
            // focused control, reaches this handler.
            panel1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseWheel);
        }

        /// <summary>
        /// パネルのマウスホイール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>パネルのマウスホイール</remarks>
        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Delta is 120 per notch, so each notch shifts the view 8 pixels: +120 moves toward
            // the top and -120 toward the bottom.
            if (e.Delta >= 120)
            {
                // AutoScrollPosition reads back negative, so both parts are negated for the
                // setter; a reading of (0, -200) with Delta 120 sets (0, 192).
                panel1.AutoScrollPosition = new Point(-panel1.AutoScrollPosition.X, -panel1.AutoScrollPosition.Y - e.Delta / 15);
            }
            else
            {
                panel1.AutoScrollPosition = new Point(-panel1.AutoScrollPosition.X, -panel1.AutoScrollPosition.Y - e.Delta / 15);
            }
        }

        /// <summary>
        /// 印刷イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>印刷イベント</remarks>
        public void printDocument1_PrintPage(Object sender, PrintPageEventArgs e)
        {
            // Saves the preview's scroll in mainWin so ScaleChangeReport, reached through
            // SetLayoutData, can put the panel back after it resizes the picture.
            mainWin.m_AutoScrollPos = new PointF(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
            Graphics g = e.Graphics;
            // Figures are drawn in pixels at zoom 1 and receive pictureBox1's current size plus
            // mainWin's printer offsets, so the printed placement follows the preview picture
            // size.
            g.PageUnit = GraphicsUnit.Pixel;
            // A screen Graphics from this control goes to tables, sequence text and linked items
            // as a second Graphics beside the printer's.
            Graphics tmpGraphics = this.CreateGraphics();
            if (m_AllPageprint == true)
            {
                // Each page event reads that page's layout file into cReportData before drawing
                // it.
                SetLayoutData(cSetPrintData.lstPrintData[curPageNumber].m_FilePath);
                for (int i = 0; i < this.cReportData.lstFigure.Count; i++)
                {
                    // Figures are dispatched on the m_ZukeiType string; any type not named here
                    // falls to the base DispZukei call at the end of the chain.
                    if ((this.cReportData.lstFigure[i].m_ZukeiType == "画像") || (this.cReportData.lstFigure[i].m_ZukeiType == "表"))
                    {
                        if (this.cReportData.lstFigure[i].m_ZukeiType == "画像")
                        {
                            CallaRen.clsPicture pic = new CallaRen.clsPicture();
                            // The freshly made instance is replaced at once by the cast, which
                            // throws if a figure typed 画像 is not a clsPicture.
                            pic = (CallaRen.clsPicture)(this.cReportData.lstFigure[i]);
                            // Pictures marked hyousigazou are read from the product Temp folder. All
                            // other pictures are read from the layout data folder. Thumbnails are
                            // not used when printing.
                            if (this.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
                            {
                                // The paired calls differ only in the final bool, which carries
                                // mainWin.m_ColorDisp.
                                if (mainWin.m_ColorDisp)
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                            else
                            {
                                if (mainWin.m_ColorDisp)
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                        }
                        else if (this.cReportData.lstFigure[i].m_ZukeiType == "表")
                        {
                            CallaRen.clsTable tbl = new CallaRen.clsTable();
                            tbl = (CallaRen.clsTable)(this.cReportData.lstFigure[i]);
                            // Tables marked hyousigazou are skipped completely and print nothing.
                            if (this.cReportData.lstFigure[i].m_ImageSelectmode != CallaRen.IMGSELECTMODE.hyousigazou)
                            {
                                // A 実行予算書 table is recentred, together with a title band 13 units
                                // high above it, before it is drawn; the positions written here
                                // stay in cReportData.
                                if (tbl.m_TableType == "実行予算書")
                                {
                                    float fltWidth = 0;
                                    float fltHeight = 0;
                                    // Width is the sum of the column widths in the current table
                                    // mode; height is the title row plus m_RowCount rows of
                                    // m_Rowheight.
                                    for (int colNum = 0; colNum < tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnCount; colNum++)
                                    {
                                        fltWidth = fltWidth + tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnWidth[colNum];
                                    }
                                    fltHeight = tbl.m_TableDic[tbl.m_CurrentTableMode].m_TitleRowheight
                                                  + tbl.m_TableDic[tbl.m_CurrentTableMode].m_Rowheight * tbl.m_TableDic[tbl.m_CurrentTableMode].m_RowCount;

                                    // Centres the table across 297 and centres band plus table
                                    // down 210: width 250 and height 150 give a start of (23.5,
                                    // 36.5), a band from 23.5 to 36.5 and a table ending at 186.5,
                                    // leaving 23.5 below.
                                    tbl.m_ptStart = new PointF(0 + (297 - fltWidth) / 2, 0 + (210 - fltHeight + 13) / 2);
                                    tbl.m_ptEnd = new PointF(tbl.m_ptStart.X + fltWidth, tbl.m_ptStart.Y + fltHeight);

                                    // Every 四角形 figure is moved to form the band, with the table's
                                    // left edge and width, 13 units tall and ending at the table
                                    // top; figures that come before the table in lstFigure were
                                    // already drawn this pass, so only later ones appear in the
                                    // new place.
                                    for (int j = 0; j < this.cReportData.lstFigure.Count; j++)
                                    {
                                        if (this.cReportData.lstFigure[j].m_ZukeiType == "四角形")
                                        {
                                            this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13);
                                            this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                          tbl.m_ptStart.Y);
                                        }
                                        // Only the text figure whose m_SelectChar is exactly that
                                        // string is centred in the band: with font size 5 its top
                                        // sits (13 - 5) / 2 = 4 below the band top, and its box is
                                        // as wide as the table and as tall as the font size.
                                        if ((this.cReportData.lstFigure[j].m_ZukeiType == "任意文字") && (this.cReportData.lstFigure[j].m_SelectChar == "実　行　予　算　書"))
                                        {
                                            this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13 + (13 - this.cReportData.lstFigure[j].m_FontSize) / 2);
                                            this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                                this.cReportData.lstFigure[j].m_ptStart.Y + this.cReportData.lstFigure[j].m_FontSize);
                                        }
                                    }
                                }
                                if (mainWin.m_ColorDisp)
                                {
                                    // Tables also get the Report and Runtime folders and
                                    // mainWin.m_FormSize besides the offsets and color flag.
                                    tbl.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                        + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                        , mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    tbl.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                        + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                        , mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                        }
                    }
                    //連番項目
                    else if (this.cReportData.lstFigure[i].m_ZukeiType == "任意文字")
                    {
                        CallaRen.clsArryChar arryChar = new CallaRen.clsArryChar();
                        arryChar = (CallaRen.clsArryChar)(this.cReportData.lstFigure[i]);
                        // Sequence text is drawn with both Graphics objects and the printer
                        // offsets, without folders or color flag.
                        arryChar.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                    //連動項目
                    else if (this.cReportData.lstFigure[i].m_ZukeiType == "連動項目")
                    {
                        CallaRen.clsRendoKomoku Rendo = new CallaRen.clsRendoKomoku();
                        Rendo = (CallaRen.clsRendoKomoku)(this.cReportData.lstFigure[i]);
                        Rendo.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                    else
                    {
                        // Any other figure type uses the base DispZukei, which takes neither a
                        // second Graphics nor a color flag.
                        this.cReportData.lstFigure[i].DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                }
                // With m_PageCount 3, indexes 0 and 1 set HasMorePages and advance curPageNumber,
                // and index 2 ends the job, leaving curPageNumber at 2; it must be set back to 0
                // before another all-pages print.
                if (m_PageCount == curPageNumber + 1)
                {
                    e.HasMorePages = false;
                }
                else
                {
                    e.HasMorePages = true;
                    curPageNumber++;
                }
            }
            else if (m_AllPageprint == false)
            {
                // Single-page branch: the same drawing loop runs for the page at m_CurPageIndex,
                // and the job ends after this one page.
                SetLayoutData(cSetPrintData.lstPrintData[m_CurPageIndex].m_FilePath);
                for (int i = 0; i < this.cReportData.lstFigure.Count; i++)
                {
                    if ((this.cReportData.lstFigure[i].m_ZukeiType == "画像") || (this.cReportData.lstFigure[i].m_ZukeiType == "表"))
                    {
                        if (this.cReportData.lstFigure[i].m_ZukeiType == "画像")
                        {
                            CallaRen.clsPicture pic = new CallaRen.clsPicture();
                            pic = (CallaRen.clsPicture)(this.cReportData.lstFigure[i]);
                            if (this.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
                            {
                                if (mainWin.m_ColorDisp)
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                            else
                            {
                                if (mainWin.m_ColorDisp)
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    pic.DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                        }
                        else if (this.cReportData.lstFigure[i].m_ZukeiType == "表")
                        {
                            CallaRen.clsTable tbl = new CallaRen.clsTable();
                            tbl = (CallaRen.clsTable)(this.cReportData.lstFigure[i]);
                            if (this.cReportData.lstFigure[i].m_ImageSelectmode != CallaRen.IMGSELECTMODE.hyousigazou)
                            {
                                if (tbl.m_TableType == "実行予算書")
                                {
                                    float fltWidth = 0;
                                    float fltHeight = 0;
                                    for (int colNum = 0; colNum < tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnCount; colNum++)
                                    {
                                        fltWidth = fltWidth + tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnWidth[colNum];
                                    }
                                    fltHeight = tbl.m_TableDic[tbl.m_CurrentTableMode].m_TitleRowheight
                                                  + tbl.m_TableDic[tbl.m_CurrentTableMode].m_Rowheight * tbl.m_TableDic[tbl.m_CurrentTableMode].m_RowCount;

                                    tbl.m_ptStart = new PointF(0 + (297 - fltWidth) / 2, 0 + (210 - fltHeight + 13) / 2);
                                    tbl.m_ptEnd = new PointF(tbl.m_ptStart.X + fltWidth, tbl.m_ptStart.Y + fltHeight);

                                    for (int j = 0; j < this.cReportData.lstFigure.Count; j++)
                                    {
                                        if (this.cReportData.lstFigure[j].m_ZukeiType == "四角形")
                                        {
                                            this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13);
                                            this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                          tbl.m_ptStart.Y);
                                        }
                                        if ((this.cReportData.lstFigure[j].m_ZukeiType == "任意文字") && (this.cReportData.lstFigure[j].m_SelectChar == "実　行　予　算　書"))
                                        {
                                            this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13 + (13 - this.cReportData.lstFigure[j].m_FontSize) / 2);
                                            this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                                this.cReportData.lstFigure[j].m_ptStart.Y + this.cReportData.lstFigure[j].m_FontSize);
                                        }
                                    }
                                }
                                if (mainWin.m_ColorDisp)
                                {
                                    tbl.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                        + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                        , mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, true);
                                }
                                else
                                {
                                    tbl.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                        + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                        , mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y, false);
                                }
                            }
                        }
                    }
                    //連番項目
                    else if (this.cReportData.lstFigure[i].m_ZukeiType == "任意文字")
                    {
                        CallaRen.clsArryChar arryChar = new CallaRen.clsArryChar();
                        arryChar = (CallaRen.clsArryChar)(this.cReportData.lstFigure[i]);
                        arryChar.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                    //連動項目
                    else if (this.cReportData.lstFigure[i].m_ZukeiType == "連動項目")
                    {
                        CallaRen.clsRendoKomoku Rendo = new CallaRen.clsRendoKomoku();
                        Rendo = (CallaRen.clsRendoKomoku)(this.cReportData.lstFigure[i]);
                        Rendo.DispZukei(g, tmpGraphics, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                    else
                    {
                        this.cReportData.lstFigure[i].DispZukei(g, 1, pictureBox1.Width, pictureBox1.Height, mainWin.m_PrintPosGap_X, mainWin.m_PrintPosGap_Y);
                    }
                }
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// 用紙方向設定
        /// </summary>
        /// <param name="flag"></param>
        /// <remarks>用紙方向設定</remarks>
        public void SetLanscape(bool flag)
        {
            // Only the print document's default page orientation changes; the preview size is left
            // to Sizechange.
            printDocument1.DefaultPageSettings.Landscape = flag;
        }

        /// <summary>
        /// レイアウトデータセット
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <remarks>レイアウトデータセット</remarks>
        public void SetLayoutData(string strFilePath)
        {
            // Reads the file into cReportData, then resizes the preview only when the current zoom
            // differs from mainWin's fit-to-window zoom; at that zoom the picture box is left as
            // it is.
            cReportData.ReadLayout(strFilePath);
            if (mainWin.m_fltAllShowZoomRatio == m_zoomRatio)
            {
                return;
            }
            // The picture is resized at m_zoomRatio, and m_zoomRatio itself is left unchanged.
            ScaleChangeReport(m_zoomRatio);
        }

        /// <summary>
        /// サムネイル作成
        /// </summary>
        /// <param name="strImageFile"></param>
        /// <param name="fltImageWidth"></param>
        /// <param name="fltImageHeight"></param>
        /// <returns></returns>
        /// <remarks>サムネイル作成</remarks>
        public string CreateThumbnail(string strImageFile, float fltImageWidth, float fltImageHeight)
        {
            // A missing file returns the input path unchanged; otherwise the return value is only
            // a file name inside the Temp folder, not a full path.
            if (File.Exists(strImageFile))
            {
                using (FileStream fs = File.OpenRead(strImageFile))
                {
                    BribeRio.clsDirectory cls = new BribeRio.clsDirectory();
                    // The Temp folder is under the app-data directory of eTSAPP_EIGYOUM. The JPEG is
                    // written there, and that folder must already exist.
                    string strBinFolder = cls.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                    string strTempFolder = strBinFolder + "\\Temp";
                    float fltWidth = 0;
                    float fltHeight = 0;
                    // Validation is turned off when loading, and the stream stays open until the
                    // using block ends, which GDI+ needs while the image is in use.
                    Image Img = Image.FromStream(fs, false, false);
                    // Target sides keep the fltImageWidth : fltImageHeight ratio with their
                    // product fixed at 891662: for 3000 × 2000, fltLength = sqrt(1.5 × 891662) ≈
                    // 1156.5 and fltChgHeight = 2000 / 3000 × 1156.5 ≈ 771, giving 1156 × 771
                    // after truncation.
                    float fltLength = (float)Math.Sqrt((double)fltImageWidth / fltImageHeight * 891662);//サムネイル画像サイズを適切なサイズへ
                    float fltChgHeight = fltImageHeight / fltImageWidth * fltLength;
                    // Puts the longer side in fltWidth and the shorter in fltHeight.
                    if (fltChgHeight > fltLength)
                    {
                        fltWidth = fltChgHeight;
                        fltHeight = fltLength;
                    }
                    else
                    {
                        fltWidth = fltLength;
                        fltHeight = fltChgHeight;
                    }
                    // The longer side then becomes the thumbnail width for landscape input and its
                    // height otherwise, so orientation follows the sizes passed in, not the file's
                    // own pixel size.
                    if (fltImageWidth > fltImageHeight)
                    {
                        fltChgHeight = fltWidth;
                        fltLength = fltHeight;
                    }
                    else
                    {
                        fltChgHeight = fltHeight;
                        fltLength = fltWidth;
                    }

                    // GetThumbnailImage takes width, then height, and the abort callback never
                    // cancels.
                    Image ImgView = Img.GetThumbnailImage((int)fltChgHeight, (int)fltLength,
                                                    new Image.GetThumbnailImageAbort(() => { return false; /* Do not abort. */}), IntPtr.Zero);
                    // Counter value plus 1 in six digits: m_intThumbnailCnt 41 gives tn000042_
                    // followed by the source file name. The counter is not advanced here, so names
                    // only differ if the caller advances it.
                    string strNumber = string.Format("{0:000000}", mainWin.m_intThumbnailCnt + 1);
                    //一時フォルダコピー
                    ImgView.Save(strTempFolder + "\\tn" + strNumber + "_" + Path.GetFileName(strImageFile), System.Drawing.Imaging.ImageFormat.Jpeg);
                    string thumbnailName = "tn" + strNumber + "_" + Path.GetFileName(strImageFile);
                    // Both images are released before returning; the saved JPEG is all that
                    // remains.
                    Img.Dispose();
                    ImgView.Dispose();
                    return thumbnailName;
                }
            }
            else
            {
                return strImageFile;
            }
        }
        /// <summary>
		/// 画面拡大比率リサイズ処理
		/// </summary>
		/// <param name="fltzoomRatio"></param>
        /// <remarks>画面拡大比率リサイズ処理</remarks>
        public void ScaleChange(float fltzoomRatio)
        {
            // Clears the background so the old bitmap is not stretched to the new size; the
            // picture stays blank until BackImageMake runs.
            pictureBox1.BackgroundImage = null;
            // Keeps the outgoing zoom for the Zenbairitu toggle.
            this.m_fltBeforezoomRatio = this.m_zoomRatio;
            this.m_zoomRatio = fltzoomRatio;
            // Scroll and picture location are reset to the origin, so any scroll wanted
            // afterwards, such as MoveAutoScroll or the Zenbairitu restore, must be applied after
            // this call.
            this.panel1.AutoScrollPosition = new Point(0, 0);
            this.pictureBox1.Left = 0;
            this.pictureBox1.Top = 0;

            // For a 1123 × 794 page at zoom 0.5 the picture becomes 562 × 397; Math.Round takes
            // 561.5 to the even 562.
            pictureBox1.Size = new Size((int)(Math.Round(m_dblWidth * m_zoomRatio)), (int)(Math.Round(m_dblHeight * m_zoomRatio)));

            // SetCenter handles both axes each time, so it runs if the picture fits the panel in
            // either direction and may run twice.
            if (pictureBox1.ClientSize.Width <= panel1.Width)
            {
                SetCenter();
            }

            if (pictureBox1.ClientSize.Height <= panel1.Height)
            {
                SetCenter();
            }
        }

        public void ScaleChangeReport(float fltzoomRatio)
        {
            // Unlike ScaleChange, this neither changes m_zoomRatio nor resets the picture
            // location; it only resizes at the given zoom and restores the saved scroll.
            pictureBox1.BackgroundImage = null;
            m_fltBeforezoomRatio = this.m_zoomRatio;
            pictureBox1.Size = new Size((int)(Math.Round(m_dblWidth * fltzoomRatio)), (int)(Math.Round(m_dblHeight * fltzoomRatio)));

            // mainWin.m_AutoScrollPos came from the AutoScrollPosition getter and is negative, so
            // it is negated for the setter.
            this.panel1.AutoScrollPosition = new System.Drawing.Point((int)(-mainWin.m_AutoScrollPos.X), (int)(-mainWin.m_AutoScrollPos.Y));
        }

        public void Sizechange(double Width, double Height, string SheetKind)
        {
            Graphics tmpG = this.CreateGraphics();
            this.m_SheetKind = SheetKind;
            // Millimetres to pixels at the screen DPI: 297 × 96 / 25.4 ≈ 1122.5 rounds to 1123,
            // and 210 gives 794; these are the sizes later multiplied by the zoom.
            double Dx = Math.Round(Width * tmpG.DpiX / 25.4f);
            double Dy = Math.Round(Height * tmpG.DpiY / 25.4f);

            m_dblWidth = Dx;
            m_dblHeight = Dy;
            // The picture is set to its zoom-1 size, and m_zoomRatio is not touched.
            pictureBox1.Size = new Size((int)Dx, (int)Dy);
        }

        /// <summary>
		/// スクロールバー移動
		/// </summary>
		/// <param name="ptScrolBar"></param>
        /// <remarks>スクロールバー移動</remarks>
        public void MoveAutoScroll(PointF ptScrolBar)
        {
            Size clSize;
            // DisplayRectangle spans the scrollable content, so ClientRectangle minus it is zero
            // or negative on each axis, and its negation is the largest scroll offset.
            Size p_DropDownSize = panel1.DisplayRectangle.Size;

            clSize = panel1.ClientRectangle.Size;
            clSize.Width = clSize.Width - p_DropDownSize.Width;
            clSize.Height = clSize.Height - p_DropDownSize.Height;

            // The rate is the picture's overflow past the panel divided by that scroll range, in
            // integer division; when the range equals the overflow it is 1.
            int WidthDiff = pictureBox1.Width - panel1.ClientSize.Width;
            int HeightDiff = pictureBox1.Height - panel1.ClientSize.Height;

            int WidthScrlBarRate = 0;
            int HeightScrlBarRate = 0;

            if (clSize.Width != 0)
            {
                WidthScrlBarRate = WidthDiff / (-clSize.Width);
            }

            if (clSize.Height != 0)
            {
                HeightScrlBarRate = HeightDiff / (-clSize.Height);
            }

            // Reference point half a client width in from the picture's far edge: placing any
            // target at or past it in the middle would need more than the full scroll range.
            Point ptPicBoxCenter = new Point(pictureBox1.Width - panel1.ClientSize.Width / 2, pictureBox1.Height - panel1.ClientSize.Height / 2);

            // ptScrolBar is in unzoomed picture pixels and is scaled by m_zoomRatio here.
            int WidthCenterDiff = (int)Math.Abs((ptScrolBar.X * m_zoomRatio) - ptPicBoxCenter.X);
            int HeightCenterDiff = (int)Math.Abs((ptScrolBar.Y * m_zoomRatio) - ptPicBoxCenter.Y);

            int WidthCurBarPos = 0;
            int HeightCurBarPos = 0;

            if (clSize.Width != 0)
            {
                WidthCurBarPos = WidthCenterDiff / WidthScrlBarRate;
            }
            if (clSize.Height != 0)
            {
                HeightCurBarPos = HeightCenterDiff / HeightScrlBarRate;
            }

            //スクロールバーの縦横移動
            if (ptScrolBar.X * m_zoomRatio >= ptPicBoxCenter.X && ptScrolBar.Y * m_zoomRatio >= ptPicBoxCenter.Y)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height);
            }
            //スクロールバーの下側移動（横）
            else if (ptScrolBar.X * m_zoomRatio >= ptPicBoxCenter.X)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
            }
            //スクロールバーの右側移動（縦）
            else if (ptScrolBar.Y * m_zoomRatio >= ptPicBoxCenter.Y)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height);
            }
            //スクロールバーの逆側移動
            else
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
            }
        }

        /// <summary>
		/// スクロールバー移動
		/// </summary>
		/// <param name="ptScrolBar"></param>
        /// <remarks>スクロールバー移動</remarks>
        public void MoveAutoScroll(PointF ptScrolBar, ref PointF ptAutoScrollPos)
        {
            Size clSize;
            Size p_DropDownSize = panel1.DisplayRectangle.Size;

            clSize = panel1.ClientRectangle.Size;
            clSize.Width = clSize.Width - p_DropDownSize.Width;
            clSize.Height = clSize.Height - p_DropDownSize.Height;

            int WidthDiff = pictureBox1.Width - panel1.ClientSize.Width;
            int HeightDiff = pictureBox1.Height - panel1.ClientSize.Height;

            int WidthScrlBarRate = 0;
            int HeightScrlBarRate = 0;

            if (clSize.Width != 0)
            {
                WidthScrlBarRate = WidthDiff / (-clSize.Width);
            }

            if (clSize.Height != 0)
            {
                HeightScrlBarRate = HeightDiff / (-clSize.Height);
            }

            // A centred picture has a positive Left and Top, which pull the reference point in by
            // that offset.
            Point ptPicBoxCenter = new Point(-pictureBox1.Left + pictureBox1.Width - panel1.ClientSize.Width / 2, -pictureBox1.Top + pictureBox1.Height - panel1.ClientSize.Height / 2);

            int WidthCenterDiff = (int)Math.Abs((ptScrolBar.X * m_zoomRatio) - ptPicBoxCenter.X);
            int HeightCenterDiff = (int)Math.Abs((ptScrolBar.Y * m_zoomRatio) - ptPicBoxCenter.Y);

            int WidthCurBarPos = 0;
            int HeightCurBarPos = 0;

            if (clSize.Width != 0)
            {
                WidthCurBarPos = WidthCenterDiff / WidthScrlBarRate;
            }
            if (clSize.Height != 0)
            {
                HeightCurBarPos = HeightCenterDiff / HeightScrlBarRate;
            }

            //スクロールバーの縦横移動
            if (ptScrolBar.X * m_zoomRatio >= ptPicBoxCenter.X && ptScrolBar.Y * m_zoomRatio >= ptPicBoxCenter.Y)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height);
                // ptAutoScrollPos receives the same positive setter values just applied to the
                // panel.
                ptAutoScrollPos = new Point(-clSize.Width, -clSize.Height);
            }
            //スクロールバーの下側移動（横）
            else if (ptScrolBar.X * m_zoomRatio >= ptPicBoxCenter.X)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
                ptAutoScrollPos = new Point(-clSize.Width, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
            }
            //スクロールバーの右側移動（縦）
            else if (ptScrolBar.Y * m_zoomRatio >= ptPicBoxCenter.Y)
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height);
                ptAutoScrollPos = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height);
            }
            //スクロールバーの逆側移動
            else
            {
                this.panel1.AutoScrollPosition = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
                ptAutoScrollPos = new Point(-clSize.Width - WidthCurBarPos * WidthScrlBarRate + 3, -clSize.Height - HeightCurBarPos * HeightScrlBarRate + 4);
            }
        }

        /// <summary>
		/// 二点間の中心を取得
		/// </summary>
		/// <param name="ptFirst"></param>
		/// <param name="ptSecond"></param>
		/// <param name="ptCenter"></param>
        /// <remarks>二点間の中心を取得</remarks>
        public void GetCenterPoint(PointF ptFirst, PointF ptSecond, ref PointF ptCenter)
        {
            // Half the distance is truncated to a whole number before the smaller coordinate is
            // added: (10, 4) and (25, 9) give (17, 6).
            ptCenter.X = (int)Math.Abs(ptFirst.X - ptSecond.X) / 2;
            ptCenter.Y = (int)Math.Abs(ptFirst.Y - ptSecond.Y) / 2;

            if (ptFirst.X <= ptSecond.X)
            {
                ptCenter.X = ptCenter.X + ptFirst.X;
            }
            else
            {
                ptCenter.X = ptCenter.X + ptSecond.X;
            }

            if (ptFirst.Y <= ptSecond.Y)
            {
                ptCenter.Y = ptCenter.Y + ptFirst.Y;
            }
            else
            {
                ptCenter.Y = ptCenter.Y + ptSecond.Y;
            }
        }

        /// <summary>
		/// 原点セット
		/// </summary>
        /// <remarks>原点セット</remarks>
        public void SetCenter()
        {
            Graphics tmpGraphics = this.CreateGraphics();
            float screenWidth;
            float screenHeight;
            float LayoutWidth;
            float LayoutHeight;

            // Usable panel area, less the margin converted as fltYohaku / DPI × 25.4.
            screenWidth = panel1.ClientSize.Width - fltYohaku_Width / tmpGraphics.DpiX * 25.4f;
            screenHeight = panel1.ClientSize.Height - fltYohaku_Height / tmpGraphics.DpiY * 25.4f;
            LayoutWidth = pictureBox1.Width;
            LayoutHeight = pictureBox1.Height;

            // A picture smaller than that area is centred in it, and a larger one is pinned to 0
            // and reached by scrolling: an area 823 wide and a picture 562 wide give Left 130.
            if (screenWidth - LayoutWidth > 0)
            {
                pictureBox1.Left = (int)((screenWidth - LayoutWidth) / 2);
            }
            else
            {
                pictureBox1.Left = 0;
            }
            if (screenHeight - LayoutHeight > 0)
            {
                pictureBox1.Top = (int)((screenHeight - LayoutHeight) / 2);
            }
            else
            {
                pictureBox1.Top = 0;
            }
        }

        /// <summary>
		/// 全体表示
		/// </summary>
        /// <remarks>全体表示</remarks>
        public void AllShow()
        {
            // Stores the fit zoom in mainWin first; SetLayoutData and the guards below compare
            // against that value to skip resizing when already at fit.
            GetAllShowZoomRatio(ref mainWin.m_fltAllShowZoomRatio);
            // Saves the current scroll so a later Zenbairitu drag can return to it.
            m_ptBeforeScrollPosition = new Point(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
            double dblPanelRatio = 1;
            double dblPageRatio = 1;
            Size clSize;
            clSize = panel1.ClientSize;
            // Each ratio is the scale that fits the page to the panel on one axis, rounded to
            // three places; the smaller one decides which axis limits the fit.
            dblPanelRatio = Math.Round((double)clSize.Height / m_dblHeight, 3, MidpointRounding.AwayFromZero);
            dblPageRatio = Math.Round((double)panel1.ClientSize.Width / m_dblWidth, 3, MidpointRounding.AwayFromZero);
            // A height ratio not smaller than the width ratio means width limits: zoom = (panel
            // width - 15) / page width. With panel 827 × 555 and page 1123 × 794 the width ratio
            // .736 exceeds the height ratio .699, so the other branch gives (555 - 15) / 794 =
            // 0.680.
            if (dblPanelRatio >= dblPageRatio)
            {
                //横に画面の人を合わせる場合
                if (mainWin.m_fltAllShowZoomRatio != m_zoomRatio)
                {
                    // Only changes when not already at the fit zoom; scroll resets and the picture
                    // is resized, but no recentring or bitmap rebuild happens here, and the shown
                    // callers run BackImageMake afterwards.
                    m_fltBeforezoomRatio = m_zoomRatio;
                    m_zoomRatio = (float)Math.Round((double)((float)panel1.Width - fltYohaku_Width) / (float)m_dblWidth, 3, MidpointRounding.AwayFromZero);
                    this.panel1.AutoScrollPosition = new Point(0, 0);
                    pictureBox1.Size = new Size((int)(Math.Round(m_dblWidth * m_zoomRatio)), (int)(Math.Round(m_dblHeight * m_zoomRatio)));
                }
            }
            //縦に画面を合わせる場合
            else if (dblPageRatio > dblPanelRatio)
            {
                if (mainWin.m_fltAllShowZoomRatio != m_zoomRatio)
                {
                    m_fltBeforezoomRatio = m_zoomRatio;
                    m_zoomRatio = (float)Math.Round((double)((float)panel1.Height - fltYohaku_Height) / (float)m_dblHeight, 3, MidpointRounding.AwayFromZero);
                    this.panel1.AutoScrollPosition = new Point(0, 0);
                    pictureBox1.Size = new Size((int)(Math.Round(m_dblWidth * m_zoomRatio)), (int)(Math.Round(m_dblHeight * m_zoomRatio)));
                }
            }
        }

        /// <summary>
		/// 全体表示の倍率を取得
		/// </summary>
		/// <param name="fltAllShowZoomRatio"></param>
        /// <remarks>全体表示の倍率を取得</remarks>
        public void GetAllShowZoomRatio(ref float fltAllShowZoomRatio)
        {
            // Same fit rule as AllShow, but it only writes the ref argument, and only when the
            // panel's client size on the limiting axis differs from the picture's; otherwise the
            // caller's value is left as it was.
            double dblPanelRatio = 1;
            double dblPageRatio = 1;
            Size clSize;
            clSize = panel1.ClientSize;
            dblPanelRatio = Math.Round((double)clSize.Height / m_dblHeight, 3, MidpointRounding.AwayFromZero);
            dblPageRatio = Math.Round((double)panel1.ClientSize.Width / m_dblWidth, 3, MidpointRounding.AwayFromZero);
            if (dblPanelRatio >= dblPageRatio)
            {
                //横に画面の人を合わせる場合
                if (panel1.ClientSize.Width != this.pictureBox1.Width)
                {
                    fltAllShowZoomRatio = (float)Math.Round((double)((float)panel1.Width - fltYohaku_Width) / (float)m_dblWidth, 3, MidpointRounding.AwayFromZero);
                }
            }
            //縦に画面を合わせる場合
            else if (dblPageRatio > dblPanelRatio)
            {
                if (panel1.ClientSize.Height != this.pictureBox1.Height)
                {
                    fltAllShowZoomRatio = (float)Math.Round((double)((float)panel1.Height - fltYohaku_Height) / (float)m_dblHeight, 3, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// BackGround描画
        /// </summary>
        /// <remarks>BackGround描画</remarks>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Every repaint hands focus back to panel1 so wheel scrolling keeps working over the
            // picture.
            this.panel1.Focus();
        }

        /// <summary>
        /// Renders every figure of cReportData at m_zoomRatio, with print offsets 0, into a white
        /// bitmap the size of the picture box and shows it as the picture's stretched background;
        /// figures are drawn in list order, so later ones cover earlier ones.
        /// </summary>
        public void BackImageMake()
        {
            // The background is cleared before the old bitmap is disposed, so the picture never
            // paints a disposed image.
            pictureBox1.BackgroundImage = null;
            if (image != null)//イメージ解放処理
            {
                image.Dispose();
            }
            // At zoom 400% or more the bitmap is limited to the same pixel budget as the
            // background thumbnail below, and the drawing is scaled down to fit it.
            float fltRenderScale = 1f;
            if (this.m_zoomRatio >= 4)
            {
                // For zoom 5 on a 1123 × 794 page the picture is 5615 × 3970 = 22291550 pixels;
                // sqrt(891662 × 16 / 22291550) ≈ 0.80, so the bitmap is about 4492 × 3176.
                fltRenderScale = (float)Math.Min(1.0, Math.Sqrt(891662.0 * 16 / ((double)pictureBox1.ClientSize.Width * pictureBox1.ClientSize.Height)));
            }
            image = new Bitmap((int)(pictureBox1.ClientSize.Width * fltRenderScale), (int)(pictureBox1.ClientSize.Height * fltRenderScale));
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.White);
            // ScaleTransform lets figures draw in full picture coordinates while landing in the
            // smaller bitmap.
            g.ScaleTransform(fltRenderScale, fltRenderScale);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            for (int iData = 0; iData < this.cReportData.lstFigure.Count; iData++)
            {
                if ((this.cReportData.lstFigure[iData].m_ZukeiType == "画像") || (this.cReportData.lstFigure[iData].m_ZukeiType == "表"))
                {
                    if (this.cReportData.lstFigure[iData].m_ZukeiType == "画像")
                    {
                        CallaRen.clsPicture pic = new CallaRen.clsPicture();
                        pic = (CallaRen.clsPicture)(this.cReportData.lstFigure[iData]);
                        if (this.cReportData.lstFigure[iData].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
                        {
                            if (mainWin.m_ColorDisp)
                            {
                                pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, 0, 0, true);
                            }
                            else
                            {
                                pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, 0, 0, false);
                            }
                        }
                        else
                        {
                            // For the preview, pictures other than hyousigazou read from the Temp
                            // folder whenever m_ThumbnailName is non-empty, and from the layout
                            // data folder otherwise; hyousigazou pictures always read from Temp.
                            if (mainWin.m_ColorDisp)
                            {
                                if (pic.m_ThumbnailName != "")
                                {
                                    pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, 0, 0, true);
                                }
                                else
                                {
                                    pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, 0, 0, true);
                                }
                            }
                            else
                            {
                                if (pic.m_ThumbnailName != "")
                                {
                                    pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder + "\\Temp\\", 1, 0, 0, false);
                                }
                                else
                                {
                                    pic.DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_LayoutDataFolder + "\\", 1, 0, 0, false);
                                }
                            }
                        }
                    }
                    else if (this.cReportData.lstFigure[iData].m_ZukeiType == "表")
                    {
                        CallaRen.clsTable tbl = new CallaRen.clsTable();
                        tbl = (CallaRen.clsTable)(this.cReportData.lstFigure[iData]);
                        if (this.cReportData.lstFigure[iData].m_ImageSelectmode != CallaRen.IMGSELECTMODE.hyousigazou)
                        {
                            if (tbl.m_TableType == "実行予算書")
                            {
                                float fltWidth = 0;
                                float fltHeight = 0;
                                for (int colNum = 0; colNum < tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnCount; colNum++)
                                {
                                    fltWidth = fltWidth + tbl.m_TableDic[tbl.m_CurrentTableMode].m_ColumnWidth[colNum];
                                }
                                fltHeight = tbl.m_TableDic[tbl.m_CurrentTableMode].m_TitleRowheight
                                              + tbl.m_TableDic[tbl.m_CurrentTableMode].m_Rowheight * tbl.m_TableDic[tbl.m_CurrentTableMode].m_RowCount;

                                // Same 実行予算書 recentring as in printing, with band and title text
                                // moved to match; the positions stay in cReportData after this
                                // repaint.
                                tbl.m_ptStart = new PointF(0 + (297 - fltWidth) / 2, 0 + (210 - fltHeight + 13) / 2);
                                tbl.m_ptEnd = new PointF(tbl.m_ptStart.X + fltWidth, tbl.m_ptStart.Y + fltHeight);

                                for (int j = 0; j < this.cReportData.lstFigure.Count; j++)
                                {
                                    if (this.cReportData.lstFigure[j].m_ZukeiType == "四角形")
                                    {
                                        this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13);
                                        this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                      tbl.m_ptStart.Y);
                                    }
                                    if ((this.cReportData.lstFigure[j].m_ZukeiType == "任意文字") && (this.cReportData.lstFigure[j].m_SelectChar == "実　行　予　算　書"))
                                    {
                                        this.cReportData.lstFigure[j].m_ptStart = new PointF(tbl.m_ptStart.X, tbl.m_ptStart.Y - 13 + (13 - this.cReportData.lstFigure[j].m_FontSize) / 2);
                                        this.cReportData.lstFigure[j].m_ptEnd = new PointF(this.cReportData.lstFigure[j].m_ptStart.X + (tbl.m_ptEnd.X - tbl.m_ptStart.X),
                                                                                            this.cReportData.lstFigure[j].m_ptStart.Y + this.cReportData.lstFigure[j].m_FontSize);
                                    }
                                }
                            }
                            if (mainWin.m_ColorDisp)
                            {
                                // The bitmap Graphics is passed for both Graphics arguments, and
                                // the offsets are 0 instead of the printer gaps.
                                tbl.DispZukei(g, g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                    + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                    , 0, 0, true);
                            }
                            else
                            {
                                tbl.DispZukei(g, g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, mainWin.m_ProductFolder
                                                    + "\\Report", mainWin.m_ProgramFolder + "\\Runtime", mainWin.m_FormSize
                                                    , 0, 0, false);
                            }
                        }
                    }
                }
                //連番項目
                else if (this.cReportData.lstFigure[iData].m_ZukeiType == "任意文字")
                {
                    CallaRen.clsArryChar arryChar = new CallaRen.clsArryChar();
                    arryChar = (CallaRen.clsArryChar)(this.cReportData.lstFigure[iData]);
                    arryChar.DispZukei(g, g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, 0, 0);
                }
                //連動項目
                else if (this.cReportData.lstFigure[iData].m_ZukeiType == "連動項目")
                {
                    CallaRen.clsRendoKomoku Rendo = new CallaRen.clsRendoKomoku();
                    Rendo = (CallaRen.clsRendoKomoku)(this.cReportData.lstFigure[iData]);
                    Rendo.DispZukei(g, g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, 0, 0);
                }
                else
                {
                    this.cReportData.lstFigure[iData].DispZukei(g, m_zoomRatio, pictureBox1.Width, pictureBox1.Height, 0, 0);
                }
            }

            if (pictureBox1.BackgroundImage != null)
            {
                pictureBox1.BackgroundImage.Dispose();
            }

            // fltTrans multiplies the thumbnail's pixel budget below: 16 at zoom 4 or more.
            float fltTrans = 1f;

            //背景画像の最適化
            if (this.m_zoomRatio >= 4)//拡大率が400％以上の場合は1600％の画像にする
            {
                fltTrans = 16f;
                BribeRio.clsDirectory cls = new BribeRio.clsDirectory();
                string strBinFolder = cls.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                float fltWidth = 0;
                float fltHeight = 0;

                Image Img = this.image;
                float fltLength = 0;
                float fltChgHeight = 0;
                // m_FormSize 0 bases fltLength on width over height, and any other value on height
                // over width; afterwards the longer result becomes the width for a bitmap wider
                // than tall.
                if (mainWin.m_FormSize == 0)
                {
                    // For a 4492 × 3176 bitmap with m_FormSize 0, fltLength = sqrt(1.414 × 891662
                    // × 16) ≈ 4492 and fltChgHeight ≈ 1.414 × 4492 ≈ 6353, so the copy is 6353 ×
                    // 4492 with the bitmap's aspect kept.
                    fltLength = (float)Math.Sqrt((double)this.image.Width / this.image.Height * 891662 * fltTrans);//サムネイル画像サイズを適切なサイズへ
                    fltChgHeight = (float)this.image.Width / this.image.Height * fltLength;
                }
                else
                {
                    fltLength = (float)Math.Sqrt((double)this.image.Height / this.image.Width * 891662 * fltTrans);//サムネイル画像サイズを適切なサイズへ
                    fltChgHeight = (float)this.image.Height / this.image.Width * fltLength;
                }
                if (fltChgHeight > fltLength)
                {
                    fltWidth = fltChgHeight;
                    fltHeight = fltLength;
                }
                else
                {
                    fltWidth = fltLength;
                    fltHeight = fltChgHeight;
                }
                if (this.image.Width > this.image.Height)
                {
                    fltChgHeight = fltWidth;
                    fltLength = fltHeight;
                }
                else
                {
                    fltChgHeight = fltHeight;
                    fltLength = fltWidth;
                }

                Image ImgView = Img.GetThumbnailImage((int)fltChgHeight, (int)fltLength,
                                                new Image.GetThumbnailImageAbort(() => { return false; /* Do not abort. */}), IntPtr.Zero);
                // Stretch makes the copy fill the whole picture box whatever its pixel size.
                this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
                this.pictureBox1.BackgroundImage = ImgView;
                // Img is the same object as image, so the full bitmap is disposed here and only
                // the copy remains; nothing may draw from image after this path.
                Img.Dispose();
            }
            else//拡大率が400%以下の通常の場合
            {
                this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
                // Below zoom 4 the rendered bitmap itself is the background and stays alive in
                // image until the next call.
                this.pictureBox1.BackgroundImage = image;
            }

            g.Dispose();

            // Requests a garbage collection after the large bitmaps have been dropped.
            System.GC.Collect();//メモリの解放
        }
        /// <summary>
		/// リサイズイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>リサイズイベント</remarks>
        private void panel1_Resize(object sender, System.EventArgs e)
        {
            // Recentres the picture when the panel changes size; the zoom is not recomputed.
            SetCenter();
        }

        /// <summary>
		/// マウスイベントを捕える
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>マウスイベントを捕える</remarks>
        private void pictureBox1_MouseEnter(object sender, System.EventArgs e)
        {
            // Gives panel1 focus as the pointer enters the picture so wheel input reaches
            // panel1_MouseWheel.
            panel1.Focus();
        }

        /// <summary>
		/// マウスのボタンを押したイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>マウスのボタンを押したイベント</remarks>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            Graphics tmpGr = pictureBox1.CreateGraphics();
            // Press point to millimetres at zoom 1: at 96 DPI, zoom 2 and e.X 200, 200 / 96 × 25.4
            // ≈ 52.9 truncates to 52, then 52 / 2 = 26.
            this.m_ptCurMousedown.X = (int)((e.X) / tmpGr.DpiX * 25.4f);
            this.m_ptCurMousedown.Y = (int)((e.Y) / tmpGr.DpiY * 25.4f);
            this.m_ptCurMousedown.X = (int)Math.Round((double)(m_ptCurMousedown.X * (1 / m_zoomRatio)), 2, MidpointRounding.AwayFromZero);
            this.m_ptCurMousedown.Y = (int)Math.Round((double)(m_ptCurMousedown.Y * (1 / m_zoomRatio)), 2, MidpointRounding.AwayFromZero);

            // Left sets its own flag; a right press, or any press while the left flag is clear,
            // sets the right flag. With both set, the Idou mode starts under the dmouse_sh cursor.
            if (e.Button == MouseButtons.Left)
            {
                m_blnMouseleft = true;
            }

            if ((e.Button == MouseButtons.Right) || (m_blnMouseleft == false))
            {
                m_blnMouseright = true;
            }

            if (m_blnMouseleft == true && m_blnMouseright == true)
            {
                using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.dmouse_sh))//枝番付き
                {
                    this.Cursor = new Cursor(stream);
                }
                this.dragFlag = PrintPage.MOUSEDRAGMODE.Idou;
            }
            tmpGr.Dispose();
            // The refresh erases any rubber rectangle drawn straight to the screen.
            this.pictureBox1.Refresh();
        }

        /// <summary>
		/// マウスのボタンを離したイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>マウスのボタンを離したイベント</remarks>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            Point Mousepoint = new Point();
            Mousepoint.X = e.X;
            Mousepoint.Y = e.Y;
            Graphics g = this.pictureBox1.CreateGraphics();

            // Acts only if both flags are still set at release; the flags are cleared per released
            // button afterwards.
            if ((m_blnMouseleft == true) && (m_blnMouseright == true))
            {
                //拡大の場合
                if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Kakudai)
                {
                    int Flg = 0;
                    // Flg records where the release lies against the picture size: 0 right of it,
                    // 1 below it, 2 past both and 3 otherwise. It decides which axis is pushed to
                    // its scroll limit after zooming.
                    if (pictureBox1.Width < Mousepoint.X && pictureBox1.Height > Mousepoint.Y)
                    {
                        Flg = 0;
                    }
                    else if (pictureBox1.Width > Mousepoint.X && pictureBox1.Height < Mousepoint.Y)
                    {
                        Flg = 1;
                    }
                    else if (pictureBox1.Width < Mousepoint.X && pictureBox1.Height < Mousepoint.Y)
                    {
                        Flg = 2;
                    }
                    else
                    {
                        Flg = 3;
                    }
                     // The press point goes back to unzoomed pixels (mm × DPI / 25.4) and the
                     // release point is divided by the zoom, so both are in unzoomed picture
                     // pixels.
                     this.m_ptCurMousedown.X = (int)(this.m_ptCurMousedown.X * g.DpiX / 25.4f);//mm→pixelへ変換する。
                     this.m_ptCurMousedown.Y = (int)(this.m_ptCurMousedown.Y * g.DpiY / 25.4f);//mm→pixelへ変換する。
                    Mousepoint.X = (int)(Mousepoint.X * (1 / m_zoomRatio));
                    Mousepoint.Y = (int)(Mousepoint.Y * (1 / m_zoomRatio));

                    //単独でスクロールしていた場合の処理を加える
                    this.m_ptBeforeScrollPosition = new Point(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);

                    float fltMagRate = 0.0f;

                    // The longer side of the drag sets the zoom: a box taller than wide fits panel
                    // height, otherwise panel width. A 100 × 50 box in a panel 800 wide gives 800
                    // / 100 = 8. A zero-size drag divides by zero, giving infinity, which the cap
                    // of 10 below brings back to 10.
                    double dblWidth = Math.Abs(this.m_ptCurMousedown.Y - Mousepoint.Y);
                    double dblHeight = Math.Abs(this.m_ptCurMousedown.X - Mousepoint.X);
                    if (dblWidth > dblHeight)
                    {
                        Size panelSize = panel1.ClientSize;
                        fltMagRate = (float)Math.Round((double)panelSize.Height / dblWidth, 3, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        fltMagRate = (float)Math.Round((double)panel1.ClientSize.Width / dblHeight, 3, MidpointRounding.AwayFromZero);
                    }

                    PointF ptCenterRect = new PointF();
                    GetCenterPoint(this.m_ptCurMousedown, Mousepoint, ref ptCenterRect);
                    if (fltMagRate > 10)//拡大率上限10倍セット
                    {
                        fltMagRate = 10;
                    }

                    // ScaleChange resets the scroll and keeps the old zoom; m_zoomRatio is then
                    // the new zoom that MoveAutoScroll multiplies by.
                    ScaleChange(fltMagRate);
                    m_zoomRatio = fltMagRate;
                    PointF ptAutoScrollPos = new PointF();
                    // Centres the view on the box centre and returns the position chosen.
                    MoveAutoScroll(ptCenterRect, ref ptAutoScrollPos);

                    Size clSize;
                    Size p_DropDownSize = panel1.DisplayRectangle.Size;

                    clSize = panel1.ClientRectangle.Size;
                    clSize.Width = clSize.Width - p_DropDownSize.Width;
                    clSize.Height = clSize.Height - p_DropDownSize.Height;

                    // Flg 0 and 2 push X to the full range and Flg 1 and 2 push Y; Flg 3 keeps the
                    // centred position.
                    if (Flg == 0)
                    {
                        this.panel1.AutoScrollPosition = new Point(-clSize.Width, (int)ptAutoScrollPos.Y);
                    }
                    else if (Flg == 1)
                    {
                        this.panel1.AutoScrollPosition = new Point((int)ptAutoScrollPos.X, -clSize.Height);
                    }
                    else if (Flg == 2)
                    {
                        this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height);
                    }

                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // The bitmap is rebuilt last, at the new zoom and under a wait cursor.
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Syukusyo)
                {
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X * g.DpiX / 25.4f);//mm→pixelへ変換する。
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y * g.DpiY / 25.4f);//mm→pixelへ変換する。
                    Mousepoint.X = (int)(Mousepoint.X * (1 / m_zoomRatio));
                    Mousepoint.Y = (int)(Mousepoint.Y * (1 / m_zoomRatio));
                    this.m_ptBeforeScrollPosition = new Point(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                    // Each shrink halves the zoom, rounded to two places, with a floor of 0.5: 1.5
                    // becomes 0.75, and 0.8 becomes 0.4 and then 0.5.
                    float fltMagRate = (float)Math.Round((double)(m_zoomRatio / 2), 2, MidpointRounding.AwayFromZero);
                    PointF ptCenterRect = new PointF();
                    GetCenterPoint(this.m_ptCurMousedown, Mousepoint, ref ptCenterRect);

                    if (fltMagRate < 0.5)//縮小率下限0.5倍セット
                    {
                        fltMagRate = 0.5f;
                    }

                    ScaleChange(fltMagRate);
                    m_zoomRatio = fltMagRate;

                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;

                    // Here the scroll to the box centre comes after the bitmap rebuild.
                    MoveAutoScroll(ptCenterRect);
                }
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Zentai)
                {
                    // Fits the page to the panel, repaints, then rebuilds the bitmap at the fit
                    // zoom.
                    AllShow();
                    this.pictureBox1.Refresh();
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Zenbairitu)
                {
                    //表示位置を取得する
                    Point ptAutoScrollPosition = this.panel1.AutoScrollPosition;

                    //この前の表示位置を取得する
                    Point ptPrevScrollPosition = new Point(ptAutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                    // The current position has to be read before this call, because ScaleChange
                    // resets scroll to the origin. ScaleChange also stores the current zoom as the
                    // before zoom while returning to the old one, and the scroll positions are
                    // swapped the same way, so repeated Zenbairitu drags toggle between two views.
                    ScaleChange(m_fltBeforezoomRatio);
                    // The saved value came from the AutoScrollPosition getter, so it is negated
                    // for the setter.
                    this.panel1.AutoScrollPosition = new Point(-m_ptBeforeScrollPosition.X, -m_ptBeforeScrollPosition.Y);
                    m_ptBeforeScrollPosition = new Point(ptPrevScrollPosition.X, ptPrevScrollPosition.Y);
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Idou)
                {
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X * g.DpiX / 25.4f);//mm→pixelへ変換する。
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y * g.DpiY / 25.4f);//mm→pixelへ変換する。
                    // Idou scrolls so the press point comes near the middle of the view, after
                    // converting it to the unzoomed pixels MoveAutoScroll expects.
                    MoveAutoScroll(this.m_ptCurMousedown);
                }
            }
            // Each released button clears its own flag, and the mode returns to nothing only when
            // both are clear, so releasing one button of the pair leaves the mode set.
            if (e.Button == MouseButtons.Left)
            {
                m_blnMouseleft = false;
            }

            if (e.Button == MouseButtons.Right)
            {
                m_blnMouseright = false;
            }

            if (m_blnMouseleft == false && m_blnMouseright == false)
            {
                this.dragFlag = PrintPage.MOUSEDRAGMODE.nothing;
            }

            this.pictureBox1.Refresh();
            // Focus returns to panel1 so wheel scrolling keeps working after the drag.
            panel1.Focus();
        }

        /// <summary>
		/// マウス移動イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>マウス移動イベント</remarks>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            PointF TmpMousepoint = new PointF();
            TmpMousepoint.X = (float)e.X;
            TmpMousepoint.Y = (float)e.Y;
            this.CreateGraphics();
            // A mode is chosen only while both flags are set; otherwise the default cursor is
            // shown.
            if (m_blnMouseleft == true && m_blnMouseright == true)
            {
                if (m_blnMouseleft == true && m_blnMouseright == true)
                {
                    // The press point is turned into current picture pixels (mm ÷ sizeCal × DPI /
                    // 25.4, that is, times the zoom), and a band 4 pixels either side of it on
                    // each axis selects Idou.
                    float sizeCal = 1 / m_zoomRatio;
                    Graphics g = pictureBox1.CreateGraphics();

                    //拡大ツール切り替え
                    if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f + 4 < TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f - 4 > TmpMousepoint.Y)
                    {
                        // Pointer up and to the right of the press point selects Zentai.
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00009))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        // The refresh on a mode change erases any rubber rectangle left by a
                        // Kakudai drag.
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Zentai;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //縮小カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f - 4 > TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f - 4 > TmpMousepoint.Y)
                    {
                        // Pointer up and to the left selects Syukusyo.
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00008))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Syukusyo;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //全倍率カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f - 4 > TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f + 4 < TmpMousepoint.Y)
                    {
                        // Pointer down and to the left selects Zenbairitu.
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00011))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Zenbairitu;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //拡大カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f + 4 < TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f + 4 < TmpMousepoint.Y)
                    {
                        // Pointer down and to the right selects Kakudai and draws the rubber
                        // rectangle.
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00010))
                        {
                            this.Cursor = new Cursor(stream);
                        }

                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Kakudai;//マウスドラッグの挙動判定用変数をセットする
                        if (m_ptCurMousedown.X < TmpMousepoint.X)
                        {
                            // DrawRubberRectangle converts the stored press point to picture
                            // pixels itself, so it is passed unconverted.
                            DrawRubberRectangle(m_ptCurMousedown, TmpMousepoint);
                        }
                    }
                    //移動カーソル
                    else
                    {
                        // A pointer within the 4-pixel band on either axis selects Idou.
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.dmouse_sh))//枝番付き
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Idou;
                    }
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
		/// 拡大枠の表示
		/// </summary>
		/// <param name="sp"></param>
		/// <param name="ep"></param>
        /// <remarks>拡大枠の表示</remarks>
        private void DrawRubberRectangle(PointF sp, PointF ep)
        {
            float sx;
            float sy;
            float iw;
            float ih;
            Graphics g = this.pictureBox1.CreateGraphics();
            // Pen width 0.1 × DPI / 25.4, about 0.38 pixels at 96 DPI.
            Pen p = new Pen(Color.Red, 0.1f * g.DpiX / 25.4f);//描画する際のペンを作成する
            float fuction = 1 / m_zoomRatio;

            // Start point from unzoomed millimetres to current picture pixels; ep already arrives
            // in picture pixels.
            sp.X = (sp.X / fuction) * g.DpiX / 25.4f;
            sp.Y = (sp.Y / fuction) * g.DpiY / 25.4f;
            // Nothing drawn through CreateGraphics is kept, so the refresh wipes the previous
            // rectangle and crosshair before new ones are drawn.
            this.pictureBox1.Refresh();//マウス移動後のための矩形削除
            // The top-left corner takes the smaller coordinate on each axis and the size is the
            // absolute difference, so a drag in any direction gives a valid rectangle.
            if (sp.X < ep.X)
            {
                sx = sp.X;
            }
            else
            {
                sx = ep.X;
            }

            if (sp.Y < ep.Y)
            {
                sy = sp.Y;
            }
            else
            {
                sy = ep.Y;
            }

            iw = Math.Abs(ep.X - sp.X);
            ih = Math.Abs(ep.Y - sp.Y);
            g.DrawRectangle(p, sx, sy, iw, ih);
            Pen rp = new Pen(Color.Purple);
            // Purple crosshair through the pointer, running across the whole picture.
            g.DrawLine(rp, 0, ep.Y, pictureBox1.Width, ep.Y);
            g.DrawLine(rp, ep.X, 0, ep.X, pictureBox1.Height);
            g.Dispose();
            p.Dispose();
            rp.Dispose();
        }

        /// <summary>
		/// Panelのマウスのボタンを押したイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>Panelのマウスのボタンを押したイベント</remarks>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            Graphics tmpGr = pictureBox1.CreateGraphics();
            if (tmpGr != null)
            {
                // Same conversion as pictureBox1_MouseDown, but e is relative to panel1, so the
                // stored point includes the picture's offset in the panel.
                this.m_ptCurMousedown.X = (int)((e.X) / tmpGr.DpiX * 25.4f);
                this.m_ptCurMousedown.Y = (int)((e.Y) / tmpGr.DpiY * 25.4f);
                this.m_ptCurMousedown.X = (float)(int)Math.Round((double)(m_ptCurMousedown.X * (1 / m_zoomRatio)), 2, MidpointRounding.AwayFromZero);
                this.m_ptCurMousedown.Y = (float)(int)Math.Round((double)(m_ptCurMousedown.Y * (1 / m_zoomRatio)), 2, MidpointRounding.AwayFromZero);

                if (e.Button == MouseButtons.Left)
                {
                    this.m_blnMouseleft = true;
                }

                if ((e.Button == MouseButtons.Right) || (this.m_blnMouseleft == false))
                {
                    this.m_blnMouseright = true;
                }

                if (this.m_blnMouseleft == true && this.m_blnMouseright == true)
                {
                    using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.dmouse_sh))//枝番付き
                    {
                        this.Cursor = new Cursor(stream);
                    }
                    this.dragFlag = PrintPage.MOUSEDRAGMODE.Idou;//マウスドラッグの挙動判定用変数をセットする
                }
                tmpGr.Dispose();
            }

            this.pictureBox1.Refresh();
        }
        /// <summary>
		/// Panelのマウス移動イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>Panelのマウス移動イベント</remarks>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Repaints the picture on every move over the panel, which wipes rubber rectangles.
            Graphics g1 = this.CreateGraphics();
            if (g1 != null)
            {
                g1.Dispose();
                this.pictureBox1.Refresh();
            }

            PointF TmpMousepoint = new PointF();
            TmpMousepoint.X = (float)e.X;
            TmpMousepoint.Y = (float)e.Y;
            this.CreateGraphics();
            // Same direction rules as pictureBox1_MouseMove, in panel coordinates, except that the
            // Kakudai branch draws no rubber rectangle.
            if (m_blnMouseleft == true && m_blnMouseright == true)
            {
                if (m_blnMouseleft == true && m_blnMouseright == true)
                {
                    float sizeCal = 1 / m_zoomRatio;
                    Graphics g = pictureBox1.CreateGraphics();

                    //拡大ツール切り替え
                    if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f + 4 < TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f - 4 > TmpMousepoint.Y)
                    {
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00009))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Zentai;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //縮小カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f - 4 > TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f - 4 > TmpMousepoint.Y)
                    {
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00008))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Syukusyo;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //全倍率カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f - 4 > TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f + 4 < TmpMousepoint.Y)
                    {
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00011))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Zenbairitu;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //拡大カーソル
                    else if (this.m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f + 4 < TmpMousepoint.X && this.m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f + 4 < TmpMousepoint.Y)
                    {
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.cur00010))
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Kakudai;//マウスドラッグの挙動判定用変数をセットする
                    }
                    //移動カーソル
                    else
                    {
                        using (var stream = new MemoryStream(global::ZentaTra.Properties.Resources.dmouse_sh))//枝番付き
                        {
                            this.Cursor = new Cursor(stream);
                        }
                        if (g != null)
                        {
                            g.Dispose();
                            this.pictureBox1.Refresh();
                        }
                        this.dragFlag = PrintPage.MOUSEDRAGMODE.Idou;
                    }
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
		/// Panelのマウスのボタンを離したイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        /// <remarks>Panelのマウスのボタンを離したイベント</remarks>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            Point Mousepoint = new Point();
            // The release point is made relative to the picture by subtracting its Left and Top.
            Mousepoint.X = e.X - pictureBox1.Left;
            Mousepoint.Y = e.Y - pictureBox1.Top;

            float sizeCal = 1 / m_zoomRatio;
            Graphics g = pictureBox1.CreateGraphics();
            // The panel has no Idou action, so a release in that mode only clears the flags.
            if (m_blnMouseleft == true && m_blnMouseright == true)
            {
                //拡大の場合
                if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Kakudai)
                {
                    // The press point goes from unzoomed mm to current panel pixels and is then
                    // made relative to the picture the same way, so both points share one frame
                    // before the drag extent is taken.
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f);//mm→pixelへ変換する。
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f);//mm→pixelへ変換する。
                    this.m_ptCurMousedown.X = this.m_ptCurMousedown.X - pictureBox1.Left;
                    this.m_ptCurMousedown.Y = this.m_ptCurMousedown.Y - pictureBox1.Top;
                    double dblMoveWidth = Math.Abs(Mousepoint.X - this.m_ptCurMousedown.X);
                    double dblMoveHeight = Math.Abs(Mousepoint.Y - this.m_ptCurMousedown.Y);
                    this.Cursor = Cursors.Default;
                    int Flg = 0;
                    // A release outside the picture is clamped to its edge: Flg 0 past the right
                    // edge, 4 past the right and above the top, 1 below, 2 past both and 3
                    // otherwise. The X clamp uses panel1.Left + picture width.
                    if (pictureBox1.Left + pictureBox1.Width < Mousepoint.X + pictureBox1.Left && pictureBox1.Top + pictureBox1.Height > Mousepoint.Y + pictureBox1.Top)
                    {
                        Mousepoint.X = (int)(panel1.Left + pictureBox1.Width);
                        if (pictureBox1.Top > Mousepoint.Y + pictureBox1.Top)
                        {
                            Flg = 4;
                        }
                        else
                        {
                            Flg = 0;
                        }
                    }
                    else if (pictureBox1.Left + pictureBox1.Width > Mousepoint.X + pictureBox1.Left && pictureBox1.Top + pictureBox1.Height < Mousepoint.Y + pictureBox1.Top)
                    {
                        Mousepoint.Y = (int)(pictureBox1.Height);
                        Flg = 1;
                    }
                    else if (pictureBox1.Left + pictureBox1.Width < Mousepoint.X + pictureBox1.Left && pictureBox1.Top + pictureBox1.Height < Mousepoint.Y + pictureBox1.Top)
                    {
                        Mousepoint.X = (int)(pictureBox1.Width);
                        Mousepoint.Y = (int)(pictureBox1.Height);
                        Flg = 2;
                    }
                    else
                    {
                        Flg = 3;
                    }
                    // The press point is rebuilt as the clamped release point minus the drag
                    // extent, so the box keeps its size but ends at the clamp.
                    this.m_ptCurMousedown.X = (int)(Mousepoint.X - dblMoveWidth);
                    this.m_ptCurMousedown.Y = (int)(Mousepoint.Y - dblMoveHeight);
                    // Both points then go to unzoomed pixels, and from here the zoom and centre
                    // steps match pictureBox1_MouseUp.
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X * (1 / m_zoomRatio));
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y * (1 / m_zoomRatio));
                    Mousepoint.X = (int)(Mousepoint.X * (1 / m_zoomRatio));
                    Mousepoint.Y = (int)(Mousepoint.Y * (1 / m_zoomRatio));

                    //単独でスクロールしていた場合の処理を加える
                    this.m_ptBeforeScrollPosition = new Point(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);

                    float fltMagRate = 0.0f;

                    double dblWidth = Math.Abs(this.m_ptCurMousedown.Y - Mousepoint.Y);
                    double dblHeight = Math.Abs(this.m_ptCurMousedown.X - Mousepoint.X);
                    if (dblWidth > dblHeight)
                    {
                        Size panelSize = panel1.ClientSize;
                        fltMagRate = (float)Math.Round((double)panelSize.Height / dblWidth, 3, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        fltMagRate = (float)Math.Round((double)panel1.ClientSize.Width / dblHeight, 3, MidpointRounding.AwayFromZero);
                    }

                    PointF ptCenterRect = new PointF();
                    GetCenterPoint(this.m_ptCurMousedown, Mousepoint, ref ptCenterRect);
                    if (fltMagRate > 10)
                    {        //拡大率上限10倍セット
                        fltMagRate = 10;
                    }

                    ScaleChange(fltMagRate);
                    m_zoomRatio = fltMagRate;
                    PointF ptAutoScrollPos = new PointF();
                    MoveAutoScroll(ptCenterRect, ref ptAutoScrollPos);

                    Size clSize;
                    Size p_DropDownSize = panel1.DisplayRectangle.Size;

                    clSize = panel1.ClientRectangle.Size;
                    clSize.Width = clSize.Width - p_DropDownSize.Width;
                    clSize.Height = clSize.Height - p_DropDownSize.Height;

                    // Flg 3 and 4 keep MoveAutoScroll's position.
                    if (Flg == 0)
                    {
                        this.panel1.AutoScrollPosition = new Point(-clSize.Width, (int)ptAutoScrollPos.Y);
                    }
                    else if (Flg == 1)
                    {
                        this.panel1.AutoScrollPosition = new Point((int)ptAutoScrollPos.X, -clSize.Height);
                    }
                    else if (Flg == 2)
                    {
                        this.panel1.AutoScrollPosition = new Point(-clSize.Width, -clSize.Height);
                    }
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                //縮小の場合
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Syukusyo)
                {
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X / sizeCal * g.DpiX / 25.4f);//mm→pixelへ変換する。
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y / sizeCal * g.DpiY / 25.4f);//mm→pixelへ変換する。

                    // Release point clamped: past the right only pins X and below only pins Y,
                    // while any other case, including one inside the picture, pins both to the
                    // bottom-right corner.
                    if (pictureBox1.Width < Mousepoint.X && pictureBox1.Height > Mousepoint.Y)
                    {
                        Mousepoint.X = (int)(pictureBox1.Width);
                    }
                    else if (pictureBox1.Width > Mousepoint.X && pictureBox1.Height < Mousepoint.Y)
                    {
                        Mousepoint.Y = (int)(pictureBox1.Height);
                    }
                    else
                    {
                        Mousepoint.X = (int)(pictureBox1.Width);
                        Mousepoint.Y = (int)(pictureBox1.Height);
                    }

                    // The press point is moved to keep its distance from the clamped release
                    // point.
                    this.m_ptCurMousedown.X = Mousepoint.X - Math.Abs(Mousepoint.X - this.m_ptCurMousedown.X);
                    this.m_ptCurMousedown.Y = Mousepoint.Y - Math.Abs(Mousepoint.Y - this.m_ptCurMousedown.Y);
                    this.m_ptCurMousedown.X = (int)(m_ptCurMousedown.X * (1 / m_zoomRatio));
                    this.m_ptCurMousedown.Y = (int)(m_ptCurMousedown.Y * (1 / m_zoomRatio));
                    Mousepoint.X = (int)(Mousepoint.X * (1 / m_zoomRatio));
                    Mousepoint.Y = (int)(Mousepoint.Y * (1 / m_zoomRatio));
                    this.m_ptBeforeScrollPosition = new Point(panel1.AutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                    float fltMagRate = (float)Math.Round((double)(m_zoomRatio / 2), 2, MidpointRounding.AwayFromZero);
                    PointF ptCenterRect = new PointF();
                    GetCenterPoint(this.m_ptCurMousedown, Mousepoint, ref ptCenterRect);
                    if (fltMagRate < 0.5)
                    {       //縮小率下限0.5倍セット
                        fltMagRate = 0.5f;
                    }

                    ScaleChange(fltMagRate);
                    m_zoomRatio = fltMagRate;

                    // Here the scroll comes before the bitmap rebuild, the reverse of the order in
                    // pictureBox1_MouseUp's shrink.
                    MoveAutoScroll(ptCenterRect);
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                //全体表示の場合
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Zentai)
                {
                    AllShow();
                    this.pictureBox1.Refresh();
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
                //全倍率の場合
                else if (this.dragFlag == PrintPage.MOUSEDRAGMODE.Zenbairitu)
                {
                    //表示位置を取得する
                    Point ptAutoScrollPosition = this.panel1.AutoScrollPosition;

                    //この前の表示位置を取得する
                    Point ptPrevScrollPosition = new Point(ptAutoScrollPosition.X, panel1.AutoScrollPosition.Y);
                    // Toggles back to the previous zoom and swaps the two scroll positions, as in
                    // pictureBox1_MouseUp.
                    ScaleChange(m_fltBeforezoomRatio);
                    this.panel1.AutoScrollPosition = new Point(-m_ptBeforeScrollPosition.X, -m_ptBeforeScrollPosition.Y);
                    m_ptBeforeScrollPosition = new Point(ptPrevScrollPosition.X, ptPrevScrollPosition.Y);
                    Cursor cursor_C = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    BackImageMake();
                    Cursor.Current = cursor_C;
                }
            }

            //マウスボタンで取得したマウスボタンの情報を初期化する
            if (e.Button == MouseButtons.Left)
            {
                this.m_blnMouseleft = false;
            }

            if (e.Button == MouseButtons.Right)
            {
                this.m_blnMouseright = false;
            }

            // The mode is cleared only when both buttons have been released.
            if (this.m_blnMouseleft == false && this.m_blnMouseright == false)
            {
                //ドラッグフラグを解除
                this.dragFlag = PrintPage.MOUSEDRAGMODE.nothing;
            }

            this.pictureBox1.Refresh();
            panel1.Focus();
        }
        #endregion
    }
}
