/*
 * Draws tables into a white 600 by 400 bitmap at 96 dpi and checks its pixels. A table built in
 * code is written to layout XML and read back, then must show its rules and cell texts in the
 * right cells. A proposal table must paint its material image inside the table box. Positions are
 * given in mm and turned into pixels with Px, and ink is found by counting dark or exactly
 * coloured pixels in small rectangles.
 */
using System;
using System.Drawing;
using System.IO;
using CallaRen;
using Xunit;

namespace Tests
{
    public class CallaRenTableTests
    {
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "table-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static Bitmap Draw(clsTable table, string reportFolder)
        {
            Bitmap bmp = new Bitmap(600, 400);
            bmp.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                table.DispZukei(g, g, 1, 600, 400, reportFolder, reportFolder, 0, 0, 0, true);
            }
            return bmp;
        }

        static int Dark(Bitmap bmp, Rectangle area)
        {
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    Color c = bmp.GetPixel(x, y);
                    // A pixel counts as dark when its channel sum is below 384, an average under
                    // 128, so white (765) and light anti-aliased edges are left out.
                    if (c.R + c.G + c.B < 384)
                    {
                        n++;
                    }
                }
            }
            return n;
        }

        static int Px(float mm)
        {
            // Rounds mm at 96 dpi to the nearest pixel: 10 mm is 37.8, so 38, and 40 mm is 151.2,
            // so 151.
            return (int)Math.Round(mm * 96 / 25.4);
        }

        [Fact]
        public void TableFromLayoutIsDrawnWithItsRulesAndCellTexts()
        {
            clsTable table = new clsTable();
            table.m_ZukeiType = "表";
            table.m_TableType = "工事内訳";
            table.m_ptStart = new PointF(10, 10);
            table.m_ptEnd = new PointF(90, 36);
            // Two columns of 30 and 50 mm fill the 80 mm from x 10 to 90. A title row of 8 mm plus
            // three rows of 6 mm fill the 26 mm from y 10 to 36.
            clsTableSet set = CallaRenTests.TableSet(3, new float[] { 30, 50 }, "DejaVu Sans");
            set.lstCell.Add(new clsTableDataCell { m_Row = 1, m_Col = 1, m_Value = "WWWW", m_Alignmet = FONTPOSITIONMODE.near, m_FntStyle = FontStyle.Bold });
            set.lstCell.Add(new clsTableDataCell { m_Row = 3, m_Col = 2, m_Value = "8888", m_Alignmet = FONTPOSITIONMODE.far, m_FntStyle = FontStyle.Regular });
            table.m_TableDic.Add(0, set);
            string layout = Path.Combine(NewFolder(), "page.xml");
            CallaRenTests.WriteLayout(layout, new clsFigure[] { table });
            clsReportData report = new clsReportData();
            // The figure drawn is the one read back from the file, not the one built here, so the
            // test covers the layout round trip too.
            report.ReadLayout(layout);

            using (Bitmap bmp = Draw((clsTable)report.lstFigure[0], NewFolder()))
            {
                // Row rules below the title and between rows, and the column rule at 10 + 30 mm.
                foreach (float y in new[] { 18f, 24f, 30f })
                {
                    // A 1 by 3 pixel strip at x 60 mm straddles the rule's row by one pixel each
                    // way to absorb rounding.
                    Assert.True(Dark(bmp, new Rectangle(Px(60), Px(y) - 1, 1, 3)) > 0, "no rule at " + y + " mm");
                }
                Assert.True(Dark(bmp, new Rectangle(Px(40) - 1, Px(28), 3, 1)) > 0, "no column rule");
                // Each text lies inside its own cell, and the other cells stay empty.
                Rectangle cell11 = Rectangle.FromLTRB(Px(10) + 2, Px(18) + 2, Px(40) - 2, Px(24) - 2);
                // These cells and the one above are shrunk by 2 pixels on each side so the rules
                // around them are not counted as text.
                Rectangle cell32 = Rectangle.FromLTRB(Px(40) + 2, Px(30) + 2, Px(90) - 2, Px(36) - 2);
                Rectangle cell12 = Rectangle.FromLTRB(Px(40) + 2, Px(18) + 2, Px(90) - 2, Px(24) - 2);
                Rectangle cell31 = Rectangle.FromLTRB(Px(10) + 2, Px(30) + 2, Px(40) - 2, Px(36) - 2);
                Assert.True(Dark(bmp, cell11) > 10);
                Assert.True(Dark(bmp, cell32) > 10);
                Assert.Equal(0, Dark(bmp, cell12));
                Assert.Equal(0, Dark(bmp, cell31));
                // The right-aligned text keeps to the right half of its cell.
                Assert.Equal(0, Dark(bmp, Rectangle.FromLTRB(Px(40) + 2, Px(30) + 2, Px(60), Px(36) - 2)));
            }
        }

        [Fact]
        public void ProposalTableDrawsItsMaterialImage()
        {
            string report = NewFolder();
            CallaRenTests.WritePng(report, "wall.png", Color.FromArgb(0, 160, 0), 40, 30);
            clsTable table = CallaRenTests.ProposalTable();

            using (Bitmap bmp = Draw(table, report))
            {
                int green = 0;
                for (int x = 0; x < bmp.Width; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // Only the exact green of wall.png counts, so blended edge pixels neither
                        // break the bounds checks nor add to the total.
                        if (c.G == 160 && c.R == 0 && c.B == 0)
                        {
                            Assert.InRange(x, Px(10), Px(110));
                            Assert.InRange(y, Px(10), Px(60));
                            green++;
                        }
                    }
                }
                Assert.True(green > 100);
            }
        }
    }
}
