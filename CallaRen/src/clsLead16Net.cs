using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Leadtools;
using Leadtools.ImageProcessing;
using Leadtools.Codecs;

//
//  画像の読み込みと表示に LEADTools V16を使用
//

namespace CallaRen
{
    /// <summary>
    /// Wraps one working raster image (srcImage). Every paint, save and resize method reads
    /// srcImage, so LoadImage, FromImage or CreateNewImage must have set it first.
    /// </summary>
    public class clsLead16Net
    {
        #region 列挙型
        /// <summary>
        /// 用紙サイズ
        /// </summary>
        public enum PaperSize
        {
            /// <summary>
            ///  A4縦
            /// </summary>
            A4Tate,
            /// <summary>
            ///  A5横
            /// </summary>
            A5Yoko
        }

        /// <summary>
        /// サイズ、アスペクト比の選択
        /// </summary>
        public enum AspectRatio
        {
            /// <summary>
            /// サイズ固定
            /// </summary>
            Non,
            /// <summary>
            /// アスペクト比固定（中央）
            /// </summary>
            KeepCenter,
            /// <summary>
            /// アスペクト比固定（左上）
            /// </summary>
            KeepTopLeft
        }
        #endregion

        #region private 変数

        /// <summary>
        /// Holds the image that all paint methods draw. ResizeImage, LoadImage, FromImage and
        /// CreateNewImage replace it.
        /// </summary>
        private RasterImage srcImage;		// アプリケーションで利用する画像
        private RasterImage destImage;      // 修正用
        private RasterCodecs codecs;			// 大容量の画像の読み込み、書き込みに対応
        /// <summary>
        /// Kept as a field so the GDI+ graphics handed out by CreateNewImage and GetGraphics stays
        /// referenced while callers draw on it.
        /// </summary>
        private RasterImageGdiPlusGraphicsContainer container;

        #endregion

        #region 基本処理

        /// <summary>
        /// constructor
        /// </summary>
        public clsLead16Net()
        {
            // Startup must run before the first RasterCodecs is constructed.
            RasterCodecs.Startup();					// LEADTOOLSのDLLの初期化
            codecs = new RasterCodecs();
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~clsLead16Net()
        {
            // Runs when this instance is finalized, so each instance pairs its own Startup with a
            // Shutdown at garbage-collection time rather than at a fixed point.
            RasterCodecs.Shutdown();
        }


        /// <summary>
        /// 画像の読み込み
        /// </summary>
        /// <param name="strFilename">画像ファイル名</param>
        /// <returns></returns>
        public bool LoadImage(string strFilename)
        {
            try
            {
                // The last two arguments give first and last page as 1, so only the first page is
                // loaded.
                srcImage = codecs.Load(strFilename,
                                    0,								// pages = 0 ---> all pages
                                    CodecsLoadByteOrder.Bgr,	// format of the loaded file
                                    1, 1);
            }
            catch (Exception ex)
            {
                // On failure the user sees the message, srcImage keeps its previous value, and
                // false is returned.
                MessageBox.Show("画像ファイルを読み出し中にエラーが検出されました\n" + ex.Message, "ファイル読み込みエラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 画像のサイズを求める
        /// </summary>
        /// <param name="imgWidth">画像の幅</param>
        /// <param name="imgHeight">画像の高さ</param>
        public void GetImageSize(ref float imgWidth, ref float imgHeight)
        {
            // With no image loaded, the ref arguments come back with whatever the caller put in.
            if (srcImage != null)
            {
                imgWidth = srcImage.Width;
                imgHeight = srcImage.Height;
            }
        }
      
        //
        // image を srcImage に設定 (新規作成時)
        //
        public void FromImage(Image img)
        {
            srcImage = new RasterImage(img);
        }

        //
        //イメージをグレースケールに変換
        //
        public static Image CreateGrayscaleImage(System.Drawing.Image img)
        {
            //変換先の画像を作成する
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            // The result is a new bitmap owned by the caller; the input image is neither changed
            // nor disposed.
            Graphics g = Graphics.FromImage(bmp);

            //よく使われる変換行列
            float[][] clrMatrix ={
                new float[] {0.299f, 0.299f, 0.299f, 0, 0},
                new float[] {0.587f, 0.587f, 0.587f, 0, 0},
                new float[] {0.114f, 0.114f, 0.114f, 0, 0},
                new float[] {0,      0,      0,      1, 0},
                new float[] {0,      0,      0,      0, 1}
            };

            //変換行列を作る
            System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(clrMatrix);

            //ImageAttribute作る
            System.Drawing.Imaging.ImageAttributes ia = new ImageAttributes();

            //ImageAttributesに変換行列をセットする
            ia.SetColorMatrix(cm);

            //画像描く
            g.DrawImage(img,
                new Rectangle(0, 0, img.Width, img.Height),
                0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);

            //NetGraphicsオブジェクトを削除する
            g.Dispose();


            // Each output channel becomes 0.299R + 0.587G + 0.114B, and alpha passes through. For
            // example, pure red (255,0,0) becomes gray 76, and white stays 255.
            return bmp;
        }

        /// <summary>
        /// 画像の保存
        /// </summary>
        /// <param name="strFilename">画像ファイル名</param>
        /// <returns>成功:true/失敗:false</returns>
        public bool SaveImage(string strFilename)
        {

            // The defaults apply to every listed format except GIF, which is saved at 8 bits per
            // pixel.
            RasterImageFormat n = RasterImageFormat.Bmp;	
		    int bitsPerPixel = 24;

		    // Save the file using the Filename Extension
            string strExtension = Path.GetExtension(strFilename).ToLower();
		    // The extension is lower-cased, so ".JPG" and ".jpg" both match. Any extension not
		    // listed returns false before anything is written.
		    if      (strExtension.CompareTo(".bmp")==0)
		    {
			    // Windows bitmap
			    n = RasterImageFormat.Bmp;		//	Bitmap formatRasterImageFormat Enumeration   
		    }
		    else if (strExtension.CompareTo(".jpeg")==0 || strExtension.CompareTo(".jpg")==0)
		    {
			    // JPEG
			    n = RasterImageFormat.Jpeg;
		    }
		    else if (strExtension.CompareTo(".png")==0)
		    {
			    // PNG
			    n = RasterImageFormat.Png;
		    }
		    else if (strExtension.CompareTo(".gif")==0)
		    {
			    // GIF
			    n = RasterImageFormat.Gif;
			    bitsPerPixel = 8;
		    }
		    else if (strExtension.CompareTo(".tiff")==0 || strExtension.CompareTo(".tif")==0)
		    {
			    // TIFF
			    n = RasterImageFormat.Tif;
		    }
            else if (strExtension.CompareTo(".emf") == 0)
            {
                // EMF(Enhanced MetaFile)
                n = RasterImageFormat.Emf;
            }
            else if (strExtension.CompareTo(".wmf") == 0)
            {
                // WMF(windows MetaFile)
                n = RasterImageFormat.Wmf;
            }
            else if (strExtension.CompareTo(".img") == 0)
            {
                n = RasterImageFormat.Img;
            }
		    else
		    {
			    // An unknown extension, or none at all, ends here without touching the file.
			    return false;
		    }

		    try
		    {
			    // Any exception from the codec is swallowed and reported only as false.
			    codecs.Save(srcImage, strFilename, n, bitsPerPixel);
		    }
		    catch (Exception)
		    {
			    return false;
		    }
            
		    return true;
        }

        //
        // 画像ファイルからの読み出しで、縦横のサイズを再設定する
        //
        public void ResizeImage(int iWidth, int iHeight)
        {
            ResizeCommand comm = new ResizeCommand();
            // The destination copies bit depth, byte order, view perspective and palette from
            // srcImage, so only the pixel size changes.
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, iWidth, iHeight, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            // Bicubic resampling fills newImg from srcImage; srcImage itself is not modified.
            comm.Run(srcImage);

            // From here on, every other method works on the resized image.
            srcImage = newImg;
        }

        /// <summary>
        /// 空の画像を作る
        /// </summary>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        public void CreateNewImage(int iWidth, int iHeight)
        {

            // New images are always 24-bit BGR with a bottom-left origin, whatever was loaded
            // before.
            srcImage = new RasterImage(
                           RasterMemoryFlags.Conventional, // The image is allocated in RAM and not to 16 color grayscale
                           iWidth,                         // The width, in pixels
                           iHeight,                        // The height, in pixels
                           24,                             // BitsPerPixel
                           RasterByteOrder.Bgr,            // The ordering of the color values
                           RasterViewPerspective.BottomLeft, // The starting location of the image
                           null,                           // the initial color of the image
                           null,                           // The location of the image data
                           0);                             // the size of the start of each scan line  

            // The new pixel buffer is filled white through GDI+, so a fresh image starts as a
            // white page.
            container = srcImage.CreateGdiPlusGraphics();
            SolidBrush b = new SolidBrush(Color.White);
            container.Graphics.FillRectangle(b, 0, 0, iWidth, iHeight);
        }

        /// <summary>
        /// gdi+ graphics を返す
        /// </summary>
        /// <returns></returns>
        public Graphics GetGraphics()
        {
            // Each call creates a new container and overwrites the field, so only the latest
            // Graphics remains referenced here.
            container = srcImage.CreateGdiPlusGraphics();
            return container.Graphics;
        }

        #endregion

        #region 画像の表示

        /// <summary>
        /// 画像の表示
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        public void PaintImage(Graphics g, Rectangle rc, RasterPaintProperties prop)
        {
            // Draws srcImage into rc at whatever size rc has.
            srcImage.Paint(g, rc, prop);
        }

        #region 座標変換対応
        /// <summary>
        /// 画像の表示(Float)
        /// </summary>
        /// <param name="g"> Cdcclass: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc"> Picturebox の Rectangle</param>
        /// <param name="prop"> RasterPaintProperties</param>
        /// <param name="ColorDisp">true:カラー表示/false:モノクロ表示</param>
        public void PaintImageF(Graphics g, RectangleF rc, RasterPaintProperties prop,bool ColorDisp)
        {
            // The conversion runs on every paint, so a large srcImage costs a full copy per
            // repaint.
            Image paintImg = srcImage.ConvertToGdiPlusImage();
            if (ColorDisp == false)
            {
                // Grayscale is applied to the converted copy only; srcImage stays in colour.
                Image colorImg = paintImg;
                paintImg = CreateGrayscaleImage(colorImg);
                colorImg.Dispose();
            }
            g.DrawImage(paintImg, rc.X, rc.Y, rc.Width, rc.Height);
            if (paintImg != null)
            {
                paintImg.Dispose();
            }
        }
        /// <summary>
        /// 透明用紙色で画像を表示する
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc"></param>
        /// <param name="prop"></param>
        /// <param name="clr"></param>
        /// <param name="ColorDisp"></param>
        public void PaintImageTransparentF(Graphics g, RectangleF rc, RasterPaintProperties prop,Color clr,bool ColorDisp)
        {
            //通常時の処理---------
            Image paintImg = srcImage.ConvertToGdiPlusImage();

            // Grayscale happens before the transparency step, so with ColorDisp false the pixels
            // still match clr only if clr is already a gray that the conversion leaves unchanged,
            // such as white.
            if (ColorDisp == false)
            {
                Image colorImg = paintImg;
                paintImg = CreateGrayscaleImage(colorImg);
                colorImg.Dispose();
            }
            //----------

            //透明色変換----------
            Bitmap bmpTmp = new Bitmap(paintImg);
            // Pixels exactly equal to clr become fully transparent, so the paper colour shows
            // through.
            bmpTmp.MakeTransparent(clr);
            //-------------
            g.DrawImage(bmpTmp, rc.X, rc.Y, rc.Width, rc.Height);
            bmpTmp.Dispose();
            paintImg.Dispose();
        }
        /// <summary>
        /// 画像のサイズを変更して表示（旧式）←クリッピング問題あり？
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        public void PaintResize(Graphics g, Rectangle rc, RasterPaintProperties prop)
        {
            // The image is resampled to the exact pixel size of rc, then drawn at that same size.
            ResizeCommand comm = new ResizeCommand();
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, rc.Width, rc.Height, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            comm.Run(srcImage);

            Image resizeImg = newImg.ConvertToGdiPlusImage();

            g.DrawImage(resizeImg, rc.X, rc.Y, rc.Width, rc.Height);
            resizeImg.Dispose();
            newImg.Dispose();
        }

        /// <summary>
        /// 画像のサイズを変更して表示(Float)
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        /// <param name="ColorDisp">true:カラー表示/false:モノクロ表示</param>
        public void PaintResizeF(Graphics g, RectangleF rc, RasterPaintProperties prop, bool ColorDisp)
        {
            ResizeCommand comm = new ResizeCommand();
            // The float size is truncated for the resample: a width of 100.7 becomes 100 pixels,
            // and DrawImage then stretches it back to 100.7.
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, (int)rc.Width, (int)rc.Height, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            comm.Run(srcImage);

            Image resizeImg = newImg.ConvertToGdiPlusImage();

            if (ColorDisp == false)
            {
                // Grayscale is applied after resizing, which is cheaper when rc is smaller than
                // the source.
                Image colorImg = resizeImg;
                resizeImg = CreateGrayscaleImage(colorImg);
                colorImg.Dispose();
            }

            g.DrawImage(resizeImg, rc.X, rc.Y, rc.Width, rc.Height);
            resizeImg.Dispose();
            newImg.Dispose();
        }
        /// <summary>
        /// 透明色を付けて、画像のサイズを変更して表示
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        /// <param name="clr"></param>
        public void PaintResizeTransparent(Graphics g, Rectangle rc, RasterPaintProperties prop,Color clr)
        {
            ResizeCommand comm = new ResizeCommand();
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, rc.Width, rc.Height, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            comm.Run(srcImage);

            Image resizeImg = newImg.ConvertToGdiPlusImage();

            // MakeTransparent runs on the resized pixels, so bicubic edge blending can leave
            // near-matching colours around clr that stay opaque.
            Bitmap bmp = new Bitmap(resizeImg);
            bmp.MakeTransparent(clr);

            g.DrawImage(bmp, rc.X, rc.Y, rc.Width, rc.Height);
            bmp.Dispose();
            resizeImg.Dispose();
            newImg.Dispose();
        }
        /// <summary>
        /// 透明色を付けて、画像のサイズを変更して表示
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        /// <param name="clr"></param>
        /// <param name="ColorDisp">true:カラー表示/false:モノクロ表示</param>
        public void PaintResizeTransparentF(Graphics g, RectangleF rc, RasterPaintProperties prop, Color clr,bool ColorDisp)
        {
            ResizeCommand comm = new ResizeCommand();
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, (int)rc.Width, (int)rc.Height, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            comm.Run(srcImage);

            Image resizeImg = newImg.ConvertToGdiPlusImage();

            // As in PaintImageTransparentF, conversion precedes MakeTransparent, so clr is
            // compared against gray pixels when ColorDisp is false.
            if (ColorDisp == false)
            {
                Image colorImg = resizeImg;
                resizeImg = CreateGrayscaleImage(colorImg);
                colorImg.Dispose();
            }



            Bitmap bmp = new Bitmap(resizeImg);
            bmp.MakeTransparent(clr);

            g.DrawImage(bmp, rc.X, rc.Y, rc.Width, rc.Height);
            bmp.Dispose();
            resizeImg.Dispose();
            newImg.Dispose();
        }
#endregion
        /// <summary>
        /// 画像のサイズを変更して表示
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        public void PaintResizeref(Graphics g, ref Rectangle rc, RasterPaintProperties prop)
        {
            // rc is passed by ref but never reassigned here, so the caller's rectangle comes back
            // unchanged.
            ResizeCommand comm = new ResizeCommand();
            RasterImage newImg = new RasterImage(RasterMemoryFlags.Conventional, rc.Width, rc.Height, srcImage.BitsPerPixel,
                                                srcImage.Order, srcImage.ViewPerspective, srcImage.GetPalette(), IntPtr.Zero, 0);
            comm.DestinationImage = newImg;
            comm.Flags = RasterSizeFlags.Bicubic;  // Identifies how to size the existing image into the new destination image

            comm.Run(srcImage);

            // Paint the resized image on the screen
            newImg.Paint(g, rc, prop);
            newImg.Dispose();
        }

        /// <summary>
        /// 画像のサイズを変更して表示
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        /// <param name="asMode">アスペクト比の指定</param>
        /// <param name="x">描画位置の補正値</param>
        /// <param name="y">描画位置の補正値</param>
        public void PaintResize(Graphics g, Rectangle rc, RasterPaintProperties prop, AspectRatio asMode, float x, float y)
        {
            ResizeCommand comm = new ResizeCommand();
            int destW = rc.Width;
            int destH = rc.Height;

            // With AspectRatio.Non, rc is used as given and the image is stretched to fill it.
            if (asMode != AspectRatio.Non)
            {
                // This is a fit ratio per axis, and the smaller one limits the size. For example,
                // rc 400x300 with an 800x400 image gives wRatio 0.5 and hRatio 0.75. The image is
                // width-limited, so the drawn size is 400x200 and the top offset is 50.
                double wRatio = (double)destW / (double)srcImage.Width;
                double hRatio = (double)destH / (double)srcImage.Height;
                int iSDrawW, iSDrawH, iSLeft, iSTop;
                if (wRatio < hRatio)
                {
                    iSDrawH = (int)(srcImage.Height * wRatio);
                    iSDrawW = destW;
                    iSTop = (rc.Height - iSDrawH) / 2;
                    iSLeft = 0;
                }
                else
                {
                    iSDrawH = destH;
                    iSDrawW = (int)(srcImage.Width * hRatio);
                    iSLeft = (rc.Width - iSDrawW) / 2;
                    iSTop = 0;
                }

                switch (asMode)
                {
                    // The rectangle keeps its origin and takes the fitted size.
                    case AspectRatio.KeepTopLeft:
                        rc = new Rectangle(rc.Left,
                                            rc.Top,
                                            iSDrawW,
                                            iSDrawH);
                        break;
                    // The image keeps its original pixel size, shifted by the x and y correction
                    // values; the fitted size is not used here.
                    case AspectRatio.KeepCenter:
                        rc = new Rectangle((int)(rc.Left + x),
                                            (int)(rc.Top + y),
                                            (int)(srcImage.Width + 0),
                                            (int)(srcImage.Height + 0));
                        break;
                }
            }

            // Paint the image onto the PictureBox context
            PaintResize(g, rc, prop);
        }

        /// <summary>
        /// 画像に、指定色（透明にしたい部分）を設定して表示する
        /// </summary>
        /// <param name="g">CDC class: Pictureboxの Paint イベント引数の Graphics</param>
        /// <param name="rc">Picturebox の Rectangle</param>
        /// <param name="prop">RasterPaintProperties</param>
        /// <param name="clr">指定色</param>
        public void PaintTransparent(Graphics g, Rectangle rc, RasterPaintProperties prop, System.Drawing.Color clr)
        {
            // Conversion to a LEADTOOLS colour is needed before building the region.
            RasterColor tColor = RasterColor.FromGdiPlusColor(clr);

            // Add the colors to the region
            srcImage.AddColorToRegion(tColor, RasterRegionCombineMode.SetNot);

            // Empty rectangles select the whole image for source and clipping, so only rc decides
            // where it lands.
            srcImage.PaintRegion(g, Rectangle.Empty, Rectangle.Empty, rc, Rectangle.Empty, prop);
        }

        #endregion

        #region 印刷

        /// <summary>
        /// 印刷用の枠を描画する
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rc">枠Rectangle</param>
        /// <param name="nSize"></param>
        /// <param name="bCenter"></param>
        /// <param name="bBackPaint"></param>
        /// <param name="BackColor"></param>
        /// <param name="bFrameDraw"></param>
        /// <param name="FrameColor"></param>
        public void DrawPaperFrame(Graphics g, Rectangle rc, PaperSize nSize, bool bCenter, bool bBackPaint, Color BackColor, bool bFrameDraw, Color FrameColor)
        {
            // Fits a paper outline in millimetres into rc while keeping the paper's proportions.
            int iBaseW = rc.Width;
            int iBaseH = rc.Height;

            int iSetW = 0;
            int iSetH = 0;

            // Sizes are width x height in millimetres. A5Yoko is landscape, so it is wider than
            // tall.
            switch (nSize)
            {
                case PaperSize.A4Tate:
                    iSetW = 210;
                    iSetH = 297;
                    break;
                case PaperSize.A5Yoko:
                    iSetW = 210;
                    iSetH = 148;
                    break;
            }

            // For example, rc 400x400 with A4Tate gives wRatio 1.905 and hRatio 1.347. The frame
            // is height-limited: 282x400 with a left offset of 59.
            double wRatio = (double)iBaseW / (double)iSetW;
            double hRatio = (double)iBaseH / (double)iSetH;

            int iSDrawW, iSDrawH, iSLeft, iSTop;
            if (wRatio < hRatio)
            {
                iSDrawH = (int)(iSetH * wRatio);
                iSDrawW = iBaseW;
                iSTop = (rc.Height - iSDrawH) / 2;
                iSLeft = 0;
            }
            else
            {
                iSDrawH = iBaseH;
                iSDrawW = (int)(iSetW * hRatio);
                iSLeft = (rc.Width - iSDrawW) / 2;
                iSTop = 0;
            }

            // When bCenter is false, the frame is pinned to rc's top-left corner and the offsets
            // are ignored.
            if (bCenter == true)
            {
                rc = new Rectangle(rc.Left + iSLeft,
                                    rc.Top + iSTop,
                                    iSDrawW,
                                    iSDrawH);
            }
            else
            {
                rc = new Rectangle(rc.Left,
                                    rc.Top,
                                    iSDrawW,
                                    iSDrawH);
            }

            // Paint the image onto the PictureBox context
            if (bBackPaint == true)
            {
                // The background is filled before the outline is drawn, so the outline stays
                // visible on top.
                SolidBrush wb = new SolidBrush(BackColor);
                g.FillRectangle(wb, rc);

            }

            if (bFrameDraw == true)
            {
                Pen fp = new Pen(FrameColor);
                g.DrawRectangle(fp, rc);

            }
        }
        #endregion
    }
}
