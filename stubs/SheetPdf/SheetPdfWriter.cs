// Stand-in for the PDF maker that ZentaTra's TEMPDF mode hands its "sheet" XML to (not part of this source). It draws each
// page's items - lines, rectangles, circles (ellipses), texts and images, positions in mm - into a PDF, handing on to PDFsharp.
// Fonts are found through fontconfig, so Japanese text needs a font with Japanese glyphs on the machine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace SheetPdf
{
    public static class SheetPdfWriter
    {
        private static readonly object FontLock = new object();

        /// <summary>Writes the pages of the sheet XML as a PDF at pdfPath.</summary>
        public static void Write(string sheetXmlPath, string pdfPath)
        {
            lock (FontLock)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new FontconfigResolver();
                }
            }
            XmlDocument sheet = new XmlDocument();
            sheet.Load(sheetXmlPath.Replace('\\', '/'));
            PdfDocument pdf = new PdfDocument();
            foreach (XmlNode pageNode in sheet.DocumentElement.ChildNodes)
            {
                XmlElement pageElement = pageNode as XmlElement;
                if (pageElement == null)
                {
                    continue;
                }
                bool landscape = pageElement.GetAttribute("landscape") != "1";
                PdfPage page = pdf.AddPage();
                page.Width = XUnit.FromMillimeter(landscape ? 297 : 210);
                page.Height = XUnit.FromMillimeter(landscape ? 210 : 297);
                using (XGraphics g = XGraphics.FromPdfPage(page))
                {
                    foreach (XmlElement item in pageElement.SelectNodes("item"))
                    {
                        DrawItem(g, item);
                    }
                }
            }
            pdf.Save(pdfPath.Replace('\\', '/'));
        }

        static double Mm(XmlElement e, string child, string attribute)
        {
            XmlElement c = e[child];
            double value;
            if (c == null || !double.TryParse(c.GetAttribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return 0;
            }
            return value * 72.0 / 25.4;
        }

        static XColor Colour(XmlElement e, string child)
        {
            XmlElement c = e[child];
            if (c == null)
            {
                return XColors.Black;
            }
            return XColor.FromArgb(int.Parse(c.GetAttribute("r")), int.Parse(c.GetAttribute("g")), int.Parse(c.GetAttribute("b")));
        }

        static void DrawItem(XGraphics g, XmlElement item)
        {
            double sx = Mm(item, "position", "sx"), sy = Mm(item, "position", "sy");
            double ex = Mm(item, "position", "ex"), ey = Mm(item, "position", "ey");
            XRect box = new XRect(Math.Min(sx, ex), Math.Min(sy, ey), Math.Abs(ex - sx), Math.Abs(ey - sy));
            XPen pen = new XPen(Colour(item, "color"), Math.Max(0.1, Mm(item, "width", "value")));
            XmlElement back = item["backcolor"];
            XBrush fill = (back != null && back.GetAttribute("fill") == "1") ? new XSolidBrush(Colour(item, "backcolor")) : null;
            switch (item.GetAttribute("type"))
            {
                case "line":
                    g.DrawLine(pen, sx, sy, ex, ey);
                    break;
                case "rect":
                    if (fill != null)
                    {
                        g.DrawRectangle(pen, fill, box);
                    }
                    else
                    {
                        g.DrawRectangle(pen, box);
                    }
                    break;
                case "circle":
                    if (fill != null)
                    {
                        g.DrawEllipse(pen, fill, box);
                    }
                    else
                    {
                        g.DrawEllipse(pen, box);
                    }
                    break;
                case "text":
                    {
                        XmlElement font = item["font"];
                        double size;
                        double.TryParse(font == null ? "" : font.GetAttribute("size"), NumberStyles.Float, CultureInfo.InvariantCulture, out size);
                        XFontStyleEx style = XFontStyleEx.Regular;
                        if (font != null && font.GetAttribute("bold") == "1") style |= XFontStyleEx.Bold;
                        if (font != null && font.GetAttribute("italic") == "1") style |= XFontStyleEx.Italic;
                        XFont xfont = new XFont(font == null ? "sans" : font.GetAttribute("name"), Math.Max(1, size / 0.352), style);
                        XmlElement data = item["data"];
                        g.DrawString(data == null ? "" : data.InnerText, xfont, new XSolidBrush(Colour(item, "color")), new XPoint(sx, sy), XStringFormats.TopLeft);
                    }
                    break;
                case "image":
                    {
                        XmlElement file = item["file"];
                        string path = file == null ? "" : file.InnerText.Replace('\\', '/');
                        if (File.Exists(path))
                        {
                            using (XImage image = XImage.FromFile(path))
                            {
                                g.DrawImage(image, box);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>Finds a font file for a family through fontconfig's fc-match, preferring one with Japanese glyphs.</summary>
        class FontconfigResolver : IFontResolver
        {
            readonly Dictionary<string, byte[]> mFonts = new Dictionary<string, byte[]>();

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(familyName + (bold ? ":bold" : "") + (italic ? ":italic" : ""));
            }

            public byte[] GetFont(string faceName)
            {
                lock (mFonts)
                {
                    byte[] font;
                    if (!mFonts.TryGetValue(faceName, out font))
                    {
                        font = File.ReadAllBytes(Match(faceName + ":lang=ja"));
                        mFonts.Add(faceName, font);
                    }
                    return font;
                }
            }

            static string Match(string pattern)
            {
                ProcessStartInfo start = new ProcessStartInfo("fc-match", "-f %{file} \"" + pattern.Replace("\"", "") + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                using (Process process = Process.Start(start))
                {
                    string file = process.StandardOutput.ReadToEnd().Trim();
                    process.WaitForExit();
                    return file;
                }
            }
        }
    }
}
