/*
 * Builds layout figures of every kind with shared test values and writes them to layout XML
 * through clsFigure's own writing methods. It then checks that clsReportData.ReadLayout gives them
 * back in order with their fields. Other tests draw each figure kind on a white 800 by 400 bitmap
 * at 96 dpi and require changed pixels inside the figure's box and none outside it. One test loads
 * a PNG through clsLead16Net to check its size and its colour and grey painting. WriteLayout,
 * TableSet, ProposalTable and WritePng are shared with the table drawing tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using CallaRen;
using Xunit;

namespace Tests
{
    public class CallaRenTests
    {
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "callaren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes the figures as SelvoTro's SaveData does: document, page size, then each figure.</summary>
        internal static void WriteLayout(string path, IEnumerable<clsFigure> figures)
        {
            // A blank figure serves only to reach the writing methods, which run in this order:
            // document and root, then page size, then figures.
            clsFigure header = new clsFigure();
            XmlDocument doc = new XmlDocument();
            XmlElement root = null;
            // root starts null and comes back through ref; the page size and figure writers are
            // then handed this root.
            header.Write_XMLDocument(ref doc, ref root);
            clsGrid grid = new clsGrid();
            // The page size A4-横 and the grid margins, colours and dash styles all come from a
            // fresh clsGrid's values, and the file path goes along to the writer.
            header.Write_XMLPageSize(doc, root, "A4-横", grid.m_Tspace, grid.m_Bspace, grid.m_Lspace, grid.m_Rspace, grid.m_GridColor,
                grid.m_GridWidth, grid.m_Griddashstyle, grid.m_Gridpartition, grid.m_Partitiondashstyle, grid.m_PartitionLineColor, 1, true, path);
            foreach (clsFigure f in figures)
            {
                f.Write_XML(f, doc, root, path);
            }
        }

        static T Box<T>(T f, string type, float sx, float sy, float ex, float ey) where T : clsFigure
        {
            // Sets fields that every figure kind carries, each to a distinct value (pen 200,10,20,
            // blue fill, pen width 0.5), so a field read back can be matched to what was written.
            // The figure comes back typed as T so callers can go on to set subtype fields.
            f.m_ZukeiType = type;
            f.m_ptStart = new PointF(sx, sy);
            f.m_ptEnd = new PointF(ex, ey);
            f.m_PenColor = Color.FromArgb(200, 10, 20);
            f.m_PenWidth = 0.5f;
            f.m_PenDashStyle = DashStyle.Solid;
            f.m_FillColor = Color.FromArgb(0, 0, 255);
            f.m_FillFlag = true;
            f.m_FontKind = "ＭＳ ゴシック";
            f.m_FontSize = 12f;
            f.m_Haitikijun = HAITIKIJUN.center;
            return f;
        }

        /// <summary>A table mode with a title row of 8 mm, rows of 6 mm, black lines and text on white.</summary>
        internal static clsTableSet TableSet(int rows, float[] columnWidths, string fontKind)
        {
            clsTableSet set = new clsTableSet();
            // The column count follows the width array, so {30, 50} gives 2 columns 80 mm wide and
            // {40, 60} gives 2 columns 100 mm wide.
            set.m_ColumnCount = columnWidths.Length;
            set.m_RowCount = rows;
            set.m_ColumnWidth = columnWidths;
            set.m_TitleRowheight = 8;
            set.m_Rowheight = 6;
            set.m_FontKind = fontKind;
            set.m_PenColor = Color.Black;
            set.m_FontColor = Color.Black;
            set.m_TitleBackColor = Color.White;
            set.m_MeisyoBackColor = Color.White;
            set.m_OtherBackColor = Color.White;
            return set;
        }

        internal static clsTable ProposalTable()
        {
            // The box from 10,10 to 110,60 is 100 mm wide, the sum of the 40 and 60 mm columns set
            // below.
            clsTable table = Box(new clsTable(), "表", 10, 10, 110, 60);
            table.m_TableType = "提案資料";
            clsTableSet set = TableSet(2, new float[] { 40, 60 }, "ＭＳ ゴシック");
            clsTeianSiryouData item = new clsTeianSiryouData();
            item.m_TeianDataMode = 1;
            item.m_Title = "外壁";
            item.m_Substr_1 = "サイディング";
            item.m_Substr_2 = "";
            item.m_Substr_3 = "";
            // The first entry names wall.png with an empty folder path;
            // ProposalTableDrawsItsMaterialImage puts that file in the report folder it draws with
            // and looks for its green inside this box.
            item.m_FolderPath = "";
            item.m_Value = "wall.png";
            item.m_fltBuzaiImgScale = 87.5f;
            item.m_Alignmet = FONTPOSITIONMODE.center;
            set.lstTeianData.Add(item);
            clsTeianSiryouData cover = new clsTeianSiryouData();
            cover.m_TeianDataMode = 3;
            cover.m_PageCount = 4;
            cover.m_KoujiName = "山田邸";
            cover.m_CompanyName = "工務店";
            cover.m_Title = "ご提案";
            set.lstTeianData.Add(cover);
            table.m_TableDic.Add(0, set);
            table.m_CurrentTableMode = 0;
            table.m_GoukeiDisp = true;
            table.m_KoujiGoukeiDisp = true;
            return table;
        }

        [Fact]
        public void LayoutWithEachFigureKindIsReadBackWithItsFields()
        {
            string dir = NewFolder();
            string path = Path.Combine(dir, "layout.xml");
            clsArryChar text = Box(new clsArryChar(), "任意文字", 10, 70, 80, 90);
            text.m_SelectChar = "見積書";
            text.m_FontStyle = FONTSTYLEMODE.bold;
            clsRendoKomoku rendo = Box(new clsRendoKomoku(), "連動項目", 90, 70, 150, 90);
            rendo.m_SelectChar = "[工事名]";
            rendo.m_DispMode = RENDODISPMODE.DispValue;
            clsPicture picture = Box(new clsPicture(), "画像", 160, 10, 200, 50);
            picture.m_FileName = "logo.png";
            picture.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
            picture.m_ImageDispmode = IMGDISPMODE.stretch;
            picture.m_SetHyousiexist = false;
            WriteLayout(path, new clsFigure[]
            {
                Box(new clsLine(), "直線", 5, 5, 100, 5),
                Box(new clsRectangle(), "四角形", 10, 10, 50, 40),
                Box(new clsEllipse(), "円", 60, 10, 90, 40),
                text, rendo, ProposalTable(), picture,
            });

            clsReportData report = new clsReportData();
            report.ReadLayout(path);

            // Figures must come back in the order written, which is checked through their type
            // strings before any field.
            Assert.Equal(new[] { "直線", "四角形", "円", "任意文字", "連動項目", "表", "画像" },
                report.lstFigure.ConvertAll(f => f.m_ZukeiType).ToArray());
            Assert.IsType<clsLine>(report.lstFigure[0]);
            Assert.Equal(new PointF(5, 5), report.lstFigure[0].m_ptStart);
            Assert.Equal(new PointF(100, 5), report.lstFigure[0].m_ptEnd);
            // Colours are compared through ToArgb because Color equality also weighs whether a
            // colour is named, which a colour read back need not match.
            Assert.Equal(Color.FromArgb(200, 10, 20).ToArgb(), report.lstFigure[1].m_PenColor.ToArgb());
            Assert.True(report.lstFigure[1].m_FillFlag);
            Assert.Equal(0.5f, report.lstFigure[2].m_PenWidth);
            Assert.Equal("見積書", report.lstFigure[3].m_SelectChar);
            Assert.Equal(FONTSTYLEMODE.bold, report.lstFigure[3].m_FontStyle);
            Assert.Equal(HAITIKIJUN.center, report.lstFigure[3].m_Haitikijun);
            Assert.Equal("[工事名]", report.lstFigure[4].m_SelectChar);
            Assert.Equal(RENDODISPMODE.DispValue, report.lstFigure[4].m_DispMode);

            clsFigure table = report.lstFigure[5];
            Assert.Equal("提案資料", table.m_TableType);
            Assert.Equal(new float[] { 40, 60 }, table.m_TableDic[0].m_ColumnWidth);
            Assert.Equal(8f, table.m_TableDic[0].m_TitleRowheight);
            Assert.True(table.m_GoukeiDisp);
            Assert.True(table.m_KoujiGoukeiDisp);
            clsTeianSiryouData item = table.m_TableDic[0].lstTeianData[0];
            Assert.Equal("外壁", item.m_Title);
            Assert.Equal("wall.png", item.m_Value);
            Assert.Equal(87.5f, item.m_fltBuzaiImgScale);
            clsTeianSiryouData cover = table.m_TableDic[0].lstTeianData[1];
            Assert.Equal(4, cover.m_PageCount);
            Assert.Equal("山田邸", cover.m_KoujiName);
            Assert.Equal("工務店", cover.m_CompanyName);

            clsFigure pic = report.lstFigure[6];
            Assert.Equal("logo.png", pic.m_FileName);
            Assert.Equal(IMGSELECTMODE.hyousigazou, pic.m_ImageSelectmode);
            Assert.Equal(IMGDISPMODE.stretch, pic.m_ImageDispmode);
            Assert.False(pic.m_SetHyousiexist);
        }

        [Fact]
        public void MissingLayoutGivesNoFigures()
        {
            clsReportData report = new clsReportData();
            // A layout path that does not exist must leave the figure list empty rather than
            // throw.
            report.ReadLayout(Path.Combine(NewFolder(), "none.xml"));
            Assert.Empty(report.lstFigure);
        }

        static int Changed(Bitmap bmp, Rectangle area, bool inside)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    // With inside true this counts the non-white pixels in area, and with false
                    // those outside it; the whole bitmap is scanned either way.
                    if (area.Contains(x, y) == inside && bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                    {
                        n++;
                    }
                }
            }
            return n;
        }

        /// <summary>The figure's box in pixels at 96 dpi and zoom 1, grown by a margin for pens and caps.</summary>
        static Rectangle PixelBox(clsFigure f, int margin)
        {
            // k is about 3.78 pixels per mm and (int) truncates. For example, the box 20,40 to
            // 120,60 with margin 6 becomes 69,145 to 459,232 (75-6, 151-6, 453+6, 226+6).
            float k = 96f / 25.4f;
            return Rectangle.FromLTRB((int)(f.m_ptStart.X * k) - margin, (int)(f.m_ptStart.Y * k) - margin,
                (int)(f.m_ptEnd.X * k) + margin, (int)(f.m_ptEnd.Y * k) + margin);
        }

        static Bitmap Page()
        {
            Bitmap bmp = new Bitmap(800, 400);
            // At 96 dpi, a Graphics made from this bitmap reports the same rate that PixelBox
            // assumes.
            bmp.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        internal static string WritePng(string dir, string name, Color color, int w, int h)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(color);
                }
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void EachFigureKindDrawsInItsPlaceOnly()
        {
            string dir = NewFolder();
            WritePng(dir, "logo.png", Color.Green, 20, 10);
            // Every figure gets the same box, 20,40 to 120,60 mm, so one PixelBox check fits them
            // all.
            clsArryChar text = Box(new clsArryChar(), "任意文字", 20, 40, 120, 60);
            text.m_SelectChar = "見積書ABC";
            text.m_FillColor = Color.Black;
            clsRendoKomoku rendo = Box(new clsRendoKomoku(), "連動項目", 20, 40, 120, 60);
            rendo.m_SelectChar = "[工事名]";
            rendo.m_FillColor = Color.Black;
            clsPicture picture = Box(new clsPicture(), "画像", 20, 40, 120, 60);
            picture.m_FileName = "logo.png";
            picture.m_ImageDispmode = IMGDISPMODE.stretch;
            picture.m_ImageWidth = 20;
            picture.m_ImageHeight = 10;

            List<KeyValuePair<clsFigure, Action<Graphics>>> draws = new List<KeyValuePair<clsFigure, Action<Graphics>>>();
            foreach (clsFigure f in new clsFigure[] { Box(new clsLine(), "直線", 20, 40, 120, 60), Box(new clsRectangle(), "四角形", 20, 40, 120, 60), Box(new clsEllipse(), "円", 20, 40, 120, 60) })
            {
                // Each lambda captures its own local figure and calls the DispZukei overload that
                // this figure kind offers, since the kinds take different arguments.
                clsFigure fig = f;
                draws.Add(new KeyValuePair<clsFigure, Action<Graphics>>(fig, g => fig.DispZukei(g, 1, 800, 400, 0, 0)));
            }
            draws.Add(new KeyValuePair<clsFigure, Action<Graphics>>(text, g => text.DispZukei(g, g, 1, 800, 400, 0, 0)));
            draws.Add(new KeyValuePair<clsFigure, Action<Graphics>>(rendo, g => rendo.DispZukei(g, g, 1, 800, 400, 0, 0)));
            // The picture is pointed at the temp folder holding logo.png, given with a trailing
            // backslash.
            draws.Add(new KeyValuePair<clsFigure, Action<Graphics>>(picture, g => picture.DispZukei(g, 1, 800, 400, dir + "\\", 1, 0, 0, true)));

            // A fresh white page for each figure keeps one figure's ink out of the next one's
            // checks.
            foreach (KeyValuePair<clsFigure, Action<Graphics>> draw in draws)
            {
                using (Bitmap bmp = Page())
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        draw.Value(g);
                    }
                    Rectangle box = PixelBox(draw.Key, 6);
                    // More than 20 changed pixels inside the box grown by 6 pixels show that the
                    // figure drew. No changed pixels outside show that it kept to its place, pens
                    // and caps included.
                    Assert.True(Changed(bmp, box, true) > 20, draw.Key.m_ZukeiType + " drew nothing in its place");
                    Assert.True(Changed(bmp, box, false) == 0, draw.Key.m_ZukeiType + " drew outside its place");
                }
            }
        }

        [Fact]
        public void ImageIsLoadedMeasuredAndPaintedInColourAndGrey()
        {
            string path = WritePng(NewFolder(), "red.png", Color.FromArgb(255, 0, 0), 30, 20);
            clsLead16Net lead = new clsLead16Net();
            // The PNG path is handed over with backslashes, and its size comes back as 30 by 20
            // pixels.
            Assert.True(lead.LoadImage(path.Replace('/', '\\')));
            float w = 0, h = 0;
            lead.GetImageSize(ref w, ref h);
            Assert.Equal(30f, w);
            Assert.Equal(20f, h);

            using (Bitmap bmp = Page())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The same image is painted into two 60 by 40 rectangles: at x 0 with true and
                    // at x 100 with false.
                    lead.PaintImageF(g, new RectangleF(0, 0, 60, 40), Leadtools.RasterPaintProperties.Default, true);
                    lead.PaintImageF(g, new RectangleF(100, 0, 60, 40), Leadtools.RasterPaintProperties.Default, false);
                }
                // (30, 20) is the middle of the first rectangle and stays pure red; (130, 20), the
                // middle of the second, must be an even grey from 70 to 82.
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(30, 20).ToArgb());
                Color grey = bmp.GetPixel(130, 20);
                Assert.Equal(grey.R, grey.G);
                Assert.Equal(grey.G, grey.B);
                Assert.InRange(grey.R, 70, 82);
                // (300, 100) lies outside both rectangles, so nothing may be painted there.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(300, 100).ToArgb());
            }
        }
    }
}
