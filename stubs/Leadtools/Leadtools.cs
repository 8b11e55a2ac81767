// Stand-in for the LEADTOOLS v16 imaging SDK (Leadtools, Leadtools.Codecs, Leadtools.ImageProcessing), a commercial
// SDK that is not served. It holds only the types and members that CallaRen's clsLead16Net names, and does their work
// with System.Drawing: an image is a Bitmap. Paths have '\' turned into '/' before they reach System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Leadtools
{
    /// <summary>
    /// Imitates LEADTOOLS imaging types on System.Drawing: each RasterImage wraps one Bitmap that
    /// RasterCodecs loads and saves, ResizeCommand draws into, and the Paint methods draw onto a
    /// Graphics.
    /// </summary>
    public enum RasterMemoryFlags { Conventional }
    public enum RasterByteOrder { Bgr, Rgb }
    public enum RasterViewPerspective { TopLeft, BottomLeft }
    public enum RasterRegionCombineMode { Set, SetNot }
    public enum RasterImageFormat { Bmp, Jpeg, Png, Gif, Tif, Emf, Wmf, Img }
    public enum RasterSizeFlags { None, Bicubic }

    public struct RasterColor
    {
        public Color GdiPlusColor;

        public static RasterColor FromGdiPlusColor(Color color)
        {
            RasterColor c;
            c.GdiPlusColor = color;
            return c;
        }
    }

    /// <summary>How an image is painted; the stand-in paints every image the same way.</summary>
    public class RasterPaintProperties
    {
        public static RasterPaintProperties Default
        {
            get { return new RasterPaintProperties(); }
        }
    }

    public class RasterImageGdiPlusGraphicsContainer
    {
        public Graphics Graphics { get; private set; }

        internal RasterImageGdiPlusGraphicsContainer(Graphics g)
        {
            Graphics = g;
        }
    }

    /// <summary>An image held as a GDI+ bitmap.</summary>
    public class RasterImage
    {
        internal Bitmap Bitmap;
        private Color? m_RegionExcluded;

        public RasterImage(Image image)
        {
            Bitmap = new Bitmap(image);
            BitsPerPixel = Image.GetPixelFormatSize(image.PixelFormat);
        }

        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order,
                           RasterViewPerspective viewPerspective, RasterColor[] palette, IntPtr userData, long userDataLength)
        {
            // The bitmap is always 24-bit, whatever bitsPerPixel says, though BitsPerPixel reports
            // the requested value; LEADTOOLS allocates the requested depth.
            Bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitsPerPixel = bitsPerPixel;
            Order = order;
            ViewPerspective = viewPerspective;
        }

        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order,
                           RasterViewPerspective viewPerspective, RasterColor[] palette, byte[] userData, long userDataLength)
            : this(flags, width, height, bitsPerPixel, order, viewPerspective, palette, IntPtr.Zero, userDataLength)
        {
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }
        public int BitsPerPixel { get; private set; }
        public RasterByteOrder Order { get; private set; }
        public RasterViewPerspective ViewPerspective { get; private set; }

        public RasterColor[] GetPalette()
        {
            return null;
        }

        /// <summary>A new GDI+ image that the caller owns.</summary>
        public Image ConvertToGdiPlusImage()
        {
            return new Bitmap(Bitmap);
        }

        /// <summary>Releases the bitmap.</summary>
        public void Dispose()
        {
            Bitmap.Dispose();
        }

        public RasterImageGdiPlusGraphicsContainer CreateGdiPlusGraphics()
        {
            return new RasterImageGdiPlusGraphicsContainer(Graphics.FromImage(Bitmap));
        }

        public void Paint(Graphics g, Rectangle destRect, RasterPaintProperties properties)
        {
            g.DrawImage(Bitmap, destRect);
        }

        /// <summary>With SetNot the region is every pixel but those of the colour.</summary>
        public void AddColorToRegion(RasterColor color, RasterRegionCombineMode combineMode)
        {
            // Set forgets any colour, so PaintRegion then draws the whole image, unlike LEADTOOLS,
            // where Set makes the region the pixels of that colour.
            m_RegionExcluded = combineMode == RasterRegionCombineMode.SetNot ? color.GdiPlusColor : (Color?)null;
        }

        /// <summary>Paints the pixels of the region into destRect.</summary>
        public void PaintRegion(Graphics g, Rectangle srcRect, Rectangle srcClipRect, Rectangle destRect, Rectangle destClipRect,
                                RasterPaintProperties properties)
        {
            // srcRect and both clip rectangles are ignored; LEADTOOLS uses them to pick and clip
            // the painted part.
            using (Bitmap region = new Bitmap(Bitmap))
            {
                if (m_RegionExcluded.HasValue)
                {
                    region.MakeTransparent(m_RegionExcluded.Value);
                }
                g.DrawImage(region, destRect);
            }
        }

        internal static string ToLocalPath(string path)
        {
            return path.Replace('\\', '/');
        }
    }
}

namespace Leadtools.Codecs
{
    public enum CodecsLoadByteOrder { Bgr, Rgb }

    /// <summary>Reads and writes image files; GDI+ tells the format from the content.</summary>
    public class RasterCodecs
    {
        public static void Startup()
        {
        }

        public static void Shutdown()
        {
        }

        /// <summary>
        /// bitsPerPixel, order and the page range are ignored, so the image keeps the file's depth,
        /// whereas LEADTOOLS converts to a nonzero bitsPerPixel.
        /// </summary>
        public RasterImage Load(string fileName, int bitsPerPixel, CodecsLoadByteOrder order, int firstPage, int lastPage)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(RasterImage.ToLocalPath(fileName))))
            using (Image image = Image.FromStream(stream))
            {
                return new RasterImage(image);
            }
        }

        /// <summary>
        /// bitsPerPixel is ignored here, unlike LEADTOOLS, which writes at the requested depth.
        /// </summary>
        public void Save(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel)
        {
            ImageFormat gdiFormat;
            switch (format)
            {
                case RasterImageFormat.Jpeg: gdiFormat = ImageFormat.Jpeg; break;
                case RasterImageFormat.Png: gdiFormat = ImageFormat.Png; break;
                case RasterImageFormat.Gif: gdiFormat = ImageFormat.Gif; break;
                case RasterImageFormat.Tif: gdiFormat = ImageFormat.Tiff; break;
                case RasterImageFormat.Emf: gdiFormat = ImageFormat.Emf; break;
                case RasterImageFormat.Wmf: gdiFormat = ImageFormat.Wmf; break;
                default: gdiFormat = ImageFormat.Bmp; break;
            }
            image.Bitmap.Save(RasterImage.ToLocalPath(fileName), gdiFormat);
        }
    }
}

namespace Leadtools.ImageProcessing
{
    /// <summary>Resizes an image into DestinationImage.</summary>
    public class ResizeCommand
    {
        public RasterImage DestinationImage { get; set; }
        public RasterSizeFlags Flags { get; set; }

        public void Run(RasterImage image)
        {
            using (Graphics g = Graphics.FromImage(DestinationImage.Bitmap))
            {
                g.InterpolationMode = Flags == RasterSizeFlags.Bicubic ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                g.DrawImage(image.Bitmap, 0, 0, DestinationImage.Width, DestinationImage.Height);
            }
        }
    }
}
