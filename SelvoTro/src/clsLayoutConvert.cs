/*
 * Converts an old comma-separated layout file into figure objects and writes them out as XML.
 * LayoutConvert_VB reads each row, picks a converter by the tag in field 0, and adds every
 * non-null result to mclsReport.lstFigure. A settings row instead fills the shared sheet, grid,
 * margin and page state. SaveData must run after a conversion, because it writes that shared state
 * first and then each collected figure in order. IsLayoutVersion tells the current XML format from
 * the old text header, and LayoutConvert_VB_CustomColor moves old INI custom colours into an XML
 * list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using CallaRen;

using System.Xml;

namespace SelvoTro
{
    /// <summary>
    /// One instance carries state from LayoutConvert_VB to SaveData: the figure list, sheet kind,
    /// grid settings, grid visibility and display page. Only the figure list is cleared between
    /// conversions, so reusing an instance keeps the other values from the previous file.
    /// </summary>
    public class clsLayoutConvert
    {
        #region -------- 変数(ワークテーブル、スキーマ) --------
        /// <summary>
        /// Display page number read from LAYOUTSETTING.INI by the settings row and passed to
        /// SaveData. It is set to 0 when the INI file is absent, and it is left unchanged when the
        /// layout has no settings row.
        /// </summary>
        int mintDispPage = 0;

        /// <summary>
        /// Byte-array form of the ANSI call, used when the key name is null. In that case Windows
        /// fills the buffer with every key name in the section, each ending in a null character and
        /// the list ending in an extra null. The return value counts the characters copied, not
        /// counting the final terminator.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            byte[] lpReturnedString,
            uint nSize,
            string lpFileName);

        /// <summary>
        /// With the default ANSI character set, the runtime resolves this name to the A export.
        /// Values are therefore read in the system code page into the StringBuilder, up to nSize
        /// characters.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
        public static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);

        #endregion

        #region  メソッド(Convert系)
        /// <summary>
        /// 旧レイアウト設定連動文章金額項目の取込
        /// </summary>
        private clsRendoKomoku LayoutConvert_VB_Rendo(List<string> lstLine, int HacyuMode)
        {
            // A linked-field row must have exactly 17 fields; any other count skips the row
            // instead of failing the file.
            if (lstLine.Count != 17) return null;

            // Fields read from a linked-item row: 1–4 are the corners, 5 the direction, 6 the
            // alignment, 8 the spacing, 9 the colour, 10 the size, 11 and 12 the bold and italic
            // flags, 13 the font and 15 the item number. Fields 7, 14 and 16 are not read.
            clsRendoKomoku clsRendoKomokuWork = new clsRendoKomoku();
            clsRendoKomokuWork.m_ZukeiType = "連動項目";

            // Old coordinates are stored in tenths, so 1234 becomes 123.4; a non-numeric field
            // throws and fails the whole file.
            clsRendoKomokuWork.m_ptStart.X = float.Parse( lstLine[1]) / (float)10.0;
            clsRendoKomokuWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsRendoKomokuWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsRendoKomokuWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;
            // One variable is reused for the direction, the alignment and the item number. Each
            // TryParse writes to it again, so no value carries over from one field to the next.
            int work = 0;
            // TryParse leaves work at 0 on bad input, so an unreadable direction falls back to
            // horizontal text.
            int.TryParse( lstLine[5] , out work);

            // Direction codes: 1 is vertical writing and 2 is rotation, and only rotation sets an
            // angle, fixed at 90. Every other value, including 0 and an unparsable field, gives
            // horizontal writing.
            if (work == 1)
            {
                clsRendoKomokuWork.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
            }
            else if (work == 2)
            {
                clsRendoKomokuWork.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                clsRendoKomokuWork.m_Fontangle = 90;
            }
            else
            {
                clsRendoKomokuWork.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
            }

            work = 0;
            int.TryParse(lstLine[6], out work);

            // Alignment codes: 1 is right-centre, 2 is left-centre, and any other value is centre.
            if (work == 1)
            {
                clsRendoKomokuWork.m_Haitikijun = HAITIKIJUN.rightcenter;
            }
            else if (work == 2)
            {
                clsRendoKomokuWork.m_Haitikijun = HAITIKIJUN.leftcenter;
            }
            else
            {
                clsRendoKomokuWork.m_Haitikijun = HAITIKIJUN.center;
            }

            // Stored in tenths; 125 becomes 12.5 and is then floored to 12.
            clsRendoKomokuWork.m_FontSpace  = (float.Parse(lstLine[8]) / (float)10.0);
            //文字間隔は、０～９９９が有効範囲だったものを、
            //０～９９になるように、小数点以下切り捨てをする
            if ((float)0.0 <= clsRendoKomokuWork.m_FontSpace && clsRendoKomokuWork.m_FontSpace <= (float)999.0)
            {
                // Floor truncates toward negative infinity, but the range check has already
                // admitted only values of 0 or more. For example, 999.9 becomes 999, and a stored
                // 9999 gives exactly 999.9 before flooring.
                clsRendoKomokuWork.m_FontSpace = (float)(System.Math.Floor(clsRendoKomokuWork.m_FontSpace));
            }
            else
            {
                // Negative or over-range spacing is reset to 0 rather than clamped.
                clsRendoKomokuWork.m_FontSpace = 0;
            }
            Color TempColor;
            // Convert.ToInt32 throws on a non-numeric field, which aborts the whole import through
            // the catch in LayoutConvert_VB.
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[9]));
            // The stored integer holds red in its low byte and blue in the third byte, so R and B
            // are swapped when rebuilding the colour; alpha is dropped and the result is opaque.
            // Example: 255 (0x0000FF) gives FromArgb(255) with B=255, and becomes pure red.
            clsRendoKomokuWork.m_FillColor = Color.FromArgb( TempColor.B, TempColor.G, TempColor.R);
            // The font size is also stored in tenths but has no range check or flooring. For
            // example, 105 becomes 10.5 and keeps its fraction, unlike the spacing.
            clsRendoKomokuWork.m_FontSize = ( float.Parse( lstLine[10]) / (float)10.0);
            int workBold = 0;
            int workItalic = 0;
            // A blank or non-numeric flag parses as 0, so it counts as "off" in the style choice
            // below.
            int.TryParse(lstLine[11], out workBold);
            int.TryParse(lstLine[12], out workItalic);

            // Only the exact values 1 and 0 are recognised; any other flag value ends up regular.
            if (workBold == 1 && workItalic == 0)
            {
                clsRendoKomokuWork.m_FontStyle = FONTSTYLEMODE.bold;
            }
            else if (workBold == 0 && workItalic == 1)
            {
                clsRendoKomokuWork.m_FontStyle = FONTSTYLEMODE.italic;
            }
            else if (workBold == 1 && workItalic == 1)
            {
                clsRendoKomokuWork.m_FontStyle = FONTSTYLEMODE.italic_bold;
            }
            else
            {
                clsRendoKomokuWork.m_FontStyle = FONTSTYLEMODE.regular;
            }

            // The name is compared exactly, with ordinal case-sensitive string equality, against
            // installed family names. No "@" is stripped here, unlike the text row, so a name
            // carrying that prefix never matches and falls back to the default font.
            string FontKind = lstLine[13];
			
            //フォントがインストールされているかどうかを確認
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            System.Drawing.FontFamily[] fontFamilies = installedFontCollection.Families;
            bool bolcheck = false;
            // The loop keeps going after a match; only regular-style families count, so a font
            // installed without a regular face falls back.
            foreach (FontFamily family in fontFamilies)
            {
                if (family.IsStyleAvailable(FontStyle.Regular))
                {
                    if (family.Name == FontKind)
                    {
                        bolcheck = true;
                    }
                }
            }

            if (bolcheck)
            {
                clsRendoKomokuWork.m_FontKind = FontKind;
            }
            else
            {
                // A font not installed here is replaced by this default so the layout still
                // renders.
                clsRendoKomokuWork.m_FontKind = "ＭＳ ゴシック";
            }
			
			// Field 14 is never read; field 15 holds the linked-item number. A bad number leaves
			// work at its previous value from the alignment parse.
			int.TryParse(lstLine[15], out work);
            // Field 15 is mapped through RendoKoumokuName. An unparsable value makes TryParse
            // write 0, which yields the first name in that table. A number outside 0–37 gives an
            // empty name, which is still stored.
            clsRendoKomokuWork.m_SelectChar = RendoKoumokuName(work);

            // Order layouts use their own tax labels, which are mapped back to the generic ones.
            if (HacyuMode == 1 && clsRendoKomokuWork.m_SelectChar == "発注消費税額")
            {
                clsRendoKomokuWork.m_SelectChar = "消費税額";
            }
            if (HacyuMode == 1 && clsRendoKomokuWork.m_SelectChar == "発注消費税コメント")
            {
                clsRendoKomokuWork.m_SelectChar = "消費税コメント";
            }
			
            // Every branch above sets direction, alignment, spacing, colour, size, style, font and
            // item name. The returned object therefore has no field left at its constructor value
            // apart from those this method never touches.
            return clsRendoKomokuWork;
        }

        /// <summary>
        /// 旧BASE連動項目名対応新BASE連動項目名
        /// </summary>
        /// <param name="intRendoNo"></param>
        /// <returns></returns>
        private string RendoKoumokuName(int intRendoNo)
        {
            // Numbers outside 0–37 yield an empty name rather than an error.
            string strWork = "";
            // Maps an old item number to the name string stored in the new layout. For example, 5
            // gives the estimate submission date item and 37 gives the output date item. Several
            // order-related numbers (19–24) only appear meaningfully in order layouts.
            switch (intRendoNo)
            {
                case 0 : strWork = "見積金額"; break;
                case 1 : strWork = "消費税額"; break;
                case 2 : strWork = "提案資料タイトル"; break;
                case 3 : strWork = "顧客名"; break;
                case 4 : strWork = "工事名称"; break;
                case 5 : strWork = "見積提出日"; break;
                case 6 : strWork = "見積有効期限"; break;
                case 7 : strWork = "消費税コメント"; break;
                case 8 : strWork = "会社名"; break;
                case 9 : strWork = "代表者"; break;
                case 10: strWork = "郵便番号"; break;
                case 11: strWork = "住所"; break;
                case 12: strWork = "電話番号"; break;
                case 13: strWork = "FAX番号"; break;
                case 14: strWork = "Eﾒｰﾙ"; break;
                case 15: strWork = "URL"; break;
                case 16: strWork = "担当者"; break;
                case 17: strWork = "契約日"; break;
                case 18: strWork = "契約金額"; break;
                case 19: strWork = "発注先名称"; break;
                case 20: strWork = "発注日"; break;
                case 21: strWork = "発注合計額"; break;
                case 22: strWork = "発注額"; break;
                case 23: strWork = "発注消費税額"; break;
                case 24: strWork = "発注消費税コメント"; break;
                case 25: strWork = "特記項目名１"; break;
                case 26: strWork = "特記内容１"; break;
                case 27: strWork = "特記項目名２"; break;
                case 28: strWork = "特記内容２"; break;
                case 29: strWork = "特記項目名３"; break;
                case 30: strWork = "特記内容３"; break;
                case 31: strWork = "特記項目名４"; break;
                case 32: strWork = "特記内容４"; break;
                case 33: strWork = "特記項目名５"; break;
                case 34: strWork = "特記内容５"; break;
                case 35: strWork = "特記項目名６"; break;
                case 36: strWork = "特記内容６"; break;
                case 37: strWork = "出力日"; break;
                default  : break;
            }
            return strWork;
        }

        /// <summary>
        /// 旧レイアウト設定文字項目の取込
        /// </summary>
        private clsArryChar LayoutConvert_VB_Text(List<string> lstLine)
        {
            // A text row must have exactly 15 fields; field 14 holds the literal text.
            if (lstLine.Count != 15) return null;

            // The text row uses the same field layout as the linked row for fields 1–13, with the
            // same tenths scaling, direction, alignment, spacing, colour and style rules. Field 14
            // holds the literal text instead of an item number.
            clsArryChar clsArryCharWork = new clsArryChar();
            clsArryCharWork.m_ZukeiType = "任意文字";

            clsArryCharWork.m_ptStart.X = float.Parse(lstLine[1]) / (float)10.0;
            clsArryCharWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsArryCharWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsArryCharWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;

            int work = 0;
            // Same direction codes as the linked row: 1 is vertical, 2 is rotation at 90, and
            // anything else is horizontal.
            int.TryParse( lstLine[5] , out work);

            if (work == 1)
            {
                clsArryCharWork.m_Fontdirection = FONTDIRECTIONMODE.Vwrite;
            }
            else if (work == 2)
            {
                clsArryCharWork.m_Fontdirection = FONTDIRECTIONMODE.rotation;
                clsArryCharWork.m_Fontangle = 90;
            }
            else
            {
                clsArryCharWork.m_Fontdirection = FONTDIRECTIONMODE.Hwrite;
            }

            work = 0;
            int.TryParse(lstLine[6], out work);

            if (work == 1)
            {
                clsArryCharWork.m_Haitikijun = HAITIKIJUN.rightcenter;
            }
            else if (work == 2)
            {
                clsArryCharWork.m_Haitikijun = HAITIKIJUN.leftcenter;
            }
            else
            {
                clsArryCharWork.m_Haitikijun = HAITIKIJUN.center;
            }

            // Spacing follows the linked-row rule: divide by ten, floor when the result is within
            // 0–999, and otherwise use 0. For example, 37 becomes 3.7 and then 3.
            clsArryCharWork.m_FontSpace = float.Parse(lstLine[8]) / (float)10.0;
            //文字間隔は、０～９９９が有効範囲だったものを、
            //０～９９になるように、小数点以下切り捨てをする
            if ((float)0.0 <= clsArryCharWork.m_FontSpace && clsArryCharWork.m_FontSpace <= (float)999.0)
            {
                clsArryCharWork.m_FontSpace = (float)(System.Math.Floor(clsArryCharWork.m_FontSpace));
            }
            else
            {
                clsArryCharWork.m_FontSpace = 0;
            }

            Color TempColor;
            // Colour fields hold a number whose low byte is red, so the bytes are swapped into
            // FromArgb(R, G, B). For example, 65280 (0x00FF00) stays pure green, because only red
            // and blue swap.
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[9]));
            clsArryCharWork.m_FillColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
            // Font size in tenths, with no range check or rounding.
            clsArryCharWork.m_FontSize = float.Parse(lstLine[10]) / (float)10.0;
            int workBold = 0;
            int workItalic = 0;
            int.TryParse(lstLine[11], out workBold);
            int.TryParse(lstLine[12], out workItalic);

            if (workBold == 1 && workItalic == 0)
            {
                clsArryCharWork.m_FontStyle = FONTSTYLEMODE.bold;
            }
            else if (workBold == 0 && workItalic == 1)
            {
                clsArryCharWork.m_FontStyle = FONTSTYLEMODE.italic;
            }
            else if (workBold == 1 && workItalic == 1)
            {
                clsArryCharWork.m_FontStyle = FONTSTYLEMODE.italic_bold;
            }
            else
            {
                clsArryCharWork.m_FontStyle = FONTSTYLEMODE.regular;
            }
			
            string FontKind = lstLine[13];
            // The "@" prefix marks a vertical-writing font face and is removed before the
            // installed-font check.
            FontKind = FontKind.Replace("@", "");
            //フォントがインストールされているかどうかを確認
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            System.Drawing.FontFamily[] fontFamilies = installedFontCollection.Families;
            bool bolcheck = false;
            foreach (FontFamily family in fontFamilies)
            {
                if (family.IsStyleAvailable(FontStyle.Regular))
                {
                    if (family.Name == FontKind)
                    {
                        bolcheck = true;
                    }
                }
            }

            if (bolcheck)
            {
                clsArryCharWork.m_FontKind = FontKind;
            }
            else
            {
                clsArryCharWork.m_FontKind = "ＭＳ ゴシック";
            }
			
			// The text is stored exactly as the CSV reader returned it, with no trimming or length
			// check.
			clsArryCharWork.m_SelectChar = lstLine[14];

            return clsArryCharWork;
        }

        /// <summary>
        /// 旧レイアウト設定四角形の取込
        /// </summary>
        private clsRectangle LayoutConvert_VB_Rect(List<string> lstLine)
        {
            // A box row must have exactly 9 fields; field 8 is the fill colour and field 5 the
            // border colour.
            if (lstLine.Count != 9) return null;

            // Box row fields: 1–4 are the corners in tenths, 5 the border colour, 6 the dash code,
            // 7 the pen width and 8 the fill colour.
            clsRectangle clsRectWork = new  clsRectangle ();
            clsRectWork.m_ZukeiType = "四角形";
            // Pen width is taken as stored, not divided by ten like the coordinates.
            clsRectWork.m_PenWidth = float.Parse(lstLine[7]);
            Color TempColor;
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[5]));
            clsRectWork.m_PenColor =Color.FromArgb( TempColor.B, TempColor.G, TempColor.R);
            //Solid  = 0,       //(実装な直線),
            //Dash   = 1,       //(１点鎖線),
            //DashDot    = 3,    //(２点鎖線),
            //DashDotDot = 4,    //(一点鎖線),
            if (lstLine[6].Equals("0"))
            {
                clsRectWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            else if (lstLine[6].Equals("1"))
            {
                clsRectWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            else if (lstLine[6].Equals("2"))
            {
                clsRectWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            }
            else if (lstLine[6].Equals("3"))
            {
                clsRectWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            }

            clsRectWork.m_ptStart.X = float.Parse(lstLine[1]) / (float)10.0;
            clsRectWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsRectWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsRectWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;
            // Every converted box is filled.
            clsRectWork.m_FillFlag = true;
            
            // The fill colour uses the same red-blue swap as the border colour. A stored 16777215
            // therefore stays white, because its red and blue bytes are equal.
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[8]));
            clsRectWork.m_FillColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
            return clsRectWork;
        }

        /// <summary>
        /// 旧レイアウト設定直線の取込
        /// </summary>
        private clsLine LayoutConvert_VB_Line(List<string> lstLine)
        {
            // A line row must have exactly 8 fields.
            if (lstLine.Count != 8) return null;

            // The line row has the box layout without a fill field: corners in 1–4, colour in 5,
            // dash code in 6 and pen width in 7, taken as stored.
            clsLine clsLineWork = new clsLine();
            clsLineWork.m_ZukeiType = "直線";
            clsLineWork.m_PenWidth = float.Parse(lstLine[7]);
            Color TempColor;
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[5]));
            clsLineWork.m_PenColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
            //Solid  = 0,       //(実装な直線),
            //Dash   = 1,       //(１点鎖線),
            //DashDot    = 3,    //(２点鎖線),
            //DashDotDot = 4,    //(一点鎖線),
            if (lstLine[6].Equals("0"))
            {
                clsLineWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            else if (lstLine[6].Equals("1"))
            {
                clsLineWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            else if (lstLine[6].Equals("2"))
            {
                clsLineWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            }
            else if (lstLine[6].Equals("3"))
            {
                clsLineWork.m_PenDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            }

            // Start and end are the two endpoints in tenths. They are not reordered, so a line may
            // run right-to-left or bottom-to-top.
            clsLineWork.m_ptStart.X = float.Parse(lstLine[1]) / (float)10.0;
            clsLineWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsLineWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsLineWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;
            return clsLineWork;
        }

        /// <summary>
        /// 旧レイアウト設定画像の取込
        /// </summary>
        private clsPicture LayoutConvert_VB_Picture(List<string> lstLine, string strPath)
        {
            // An image row must have exactly 8 fields; field 5 is the file name relative to the
            // layout folder.
            if (lstLine.Count != 8) return null;

            
            clsLead16Net oLead = new clsLead16Net();
            clsPicture clsPictureWork = new clsPicture ();
           
            clsPictureWork.m_ZukeiType = "画像";
            // Field 5 is joined to the layout folder with a backslash, so it must be a name or a
            // relative path, not a full path.
            string strVBFullPath = lstLine[5];
            string strBmpFilename = "";
            //最後の文字列  .img を  .bmpに置換する
            strBmpFilename= strVBFullPath.Replace(".img", ".bmp");
            strBmpFilename= strBmpFilename.Replace(".IMG", ".bmp");
            // File.Move throws when the .bmp name already exists. That exception is caught by
            // LayoutConvert_VB and makes the whole conversion return false.
            if (System.IO.File.Exists(strPath + "\\" + strVBFullPath))
            {
                // The image file is renamed on disk during conversion, so running the conversion
                // twice finds no .img file and leaves the disk unchanged.
                System.IO.File.Move(strPath + "\\" + strVBFullPath, strPath + "\\" + strBmpFilename);
            }
            // The .bmp name is stored even when no .img file was found to rename, so the figure
            // may point at a file that was never created.
            clsPictureWork.m_FileName = strBmpFilename;
            clsPictureWork.m_ptStart.X = float.Parse(lstLine[1]) / (float)10.0;
            clsPictureWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsPictureWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsPictureWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;

            int work = 0;
            int work2 = 0;
            // Field 7 chooses whole or clipped drawing, and field 6 chooses the mode (1 linked, 2
            // inserted).
            int.TryParse(lstLine[7], out work);
            int.TryParse(lstLine[6], out work2);

            // Mode 1 is a linked image that is stretched into its frame, with field 7 choosing
            // regular or grid painting. Mode 2 is an inserted file drawn at normal size. Every
            // other mode, including 0 and unparsable text, is treated as a linked image drawn
            // normally.
            if (work2 == 1)
            {
                clsPictureWork.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
                clsPictureWork.m_ImageDispmode = IMGDISPMODE.stretch;
                // With a clip value other than 0 or 1, the paint mode stays at its default.
                if (work == 0)
                {
                    clsPictureWork.m_ImagePaintmode = IMGPAINTMODE.regular;
                }
                else if (work == 1)
                {
                    clsPictureWork.m_ImagePaintmode = IMGPAINTMODE.gridpaint;
                }
            }
            else if (work2 == 2)
            {
                clsPictureWork.m_ImageSelectmode = IMGSELECTMODE.OptionalFileName;
                clsPictureWork.m_ImagePaintmode = IMGPAINTMODE.formpaint;
                clsPictureWork.m_ImageDispmode = IMGDISPMODE.normal;
            }
            else
            {
                clsPictureWork.m_ImageSelectmode = IMGSELECTMODE.hyousigazou;
                clsPictureWork.m_ImagePaintmode = IMGPAINTMODE.formpaint;
                clsPictureWork.m_ImageDispmode = IMGDISPMODE.normal;
            }

            // Every mode except 2, including the fallback branch, needs an index in the name. For
            // example, "IMAGE000123.bmp" gives Substring(5, 6) = "000123", which is stored as 123.
            if (work2 != 2)
            {
                // For linked images, the file index is read from characters 5 to 10 of the name; a
                // shorter or non-numeric name throws and fails the file.
                clsPictureWork.m_FileIndex = Convert.ToInt32(strBmpFilename.Substring(5, 6));
            }
            // The image, frame and display sizes all start equal to the box size taken from the
            // stored corners.
            clsPictureWork.m_ImageWidth  = clsPictureWork.m_ptEnd.X - clsPictureWork.m_ptStart.X;
            clsPictureWork.m_ImageHeight = clsPictureWork.m_ptEnd.Y - clsPictureWork.m_ptStart.Y;
            clsPictureWork.m_ImgFlameWidth = clsPictureWork.m_ptEnd.X - clsPictureWork.m_ptStart.X;  //枠の幅
            clsPictureWork.m_ImgFlameHeight = clsPictureWork.m_ptEnd.Y - clsPictureWork.m_ptStart.Y;  //枠の高さ
            clsPictureWork.m_DImageWidth = clsPictureWork.m_ptEnd.X - clsPictureWork.m_ptStart.X;  //画像の幅(枠より大きくなる場合がある)
            clsPictureWork.m_DImageHeight = clsPictureWork.m_ptEnd.Y - clsPictureWork.m_ptStart.Y;  //画像の高さ(枠より大きくなる場合がある)
            clsPictureWork.m_DFlameWidth = clsPictureWork.m_ptEnd.X - clsPictureWork.m_ptStart.X;  //枠の幅(画像より枠が小さい時であても描画はされていた)
            clsPictureWork.m_DFlameHeight = clsPictureWork.m_ptEnd.Y - clsPictureWork.m_ptStart.Y;  //枠の高さ(画像より枠が小さい時であても描画はされていた)
            return clsPictureWork;
        }

        /// <summary>
        /// テーブルデータの取りこみ
        /// </summary>
        private void ReadTableData(string path, CallaRen.clsTable clsTableWork)
        {
            // Load sits outside the try, so a missing or malformed template throws to the caller;
            // turning off the resolver stops external entity fetching.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            try
            {
                //ルート要素を取得します。
                XmlElement root = doc.DocumentElement;

                //ファイルを取得します。
                XmlNodeList xnServer = root.GetElementsByTagName("TableType");



                //m_FigureTableにカラめんば情報を追加します。
                if (clsTableWork.m_TableDic != null)
                {
                    // If m_TableDic is null here, the Add below throws.
                    clsTableWork.m_TableDic.Clear();
                }
                for (int i = 0; i < xnServer.Count; i++)
                {
                    XmlNode xnOpe = xnServer[i];
                    //modeとタイプを取得
                    XmlAttribute work = xnOpe.Attributes["mode"];
                    // The "mode" attribute read just above is replaced here without being used. A
                    // TableType without a Type attribute gives null here, and reading Value then
                    // throws NullReferenceException, which the XmlException catch below does not
                    // handle.
                    work = xnOpe.Attributes["Type"];
                    // Only the first TableType whose Type matches is used; the break stops the
                    // scan.
                    if (work.Value == clsTableWork.m_TableType)
                    {
                        // SelectNodes with a bare name matches only direct TableMode children of
                        // this TableType. Their order becomes the dictionary keys added below.
                        XmlNodeList xmlNodemode = xnOpe.SelectNodes("TableMode");

                        for (int i2 = 0; i2 < xmlNodemode.Count; i2++)
                        {
                            XmlNode xnwork2 = xmlNodemode[i2];
                            CallaRen.clsTableSet clsTableSetWork = new CallaRen.clsTableSet();
                            //子のノードを取得します。
                            for (int i3 = 0; i3 < xnwork2.ChildNodes.Count; i3++)
                            {
                                XmlNode xnwork3 = xnwork2.ChildNodes[i3];
                                // ChildNodes also includes text, whitespace and comment nodes,
                                // whose names such as "#text" fall into the default branch, as do
                                // any unknown element names.
                                switch (xnwork3.Name)
                                {
                                    case "TitleRowHeight":
                                        clsTableSetWork.m_TitleRowheight = float.Parse(xnwork3.InnerText);
                                        break;
                                    case "RowHeight":
                                        clsTableSetWork.m_Rowheight = float.Parse(xnwork3.InnerText);
                                        break;
                                    case "Column":
                                        clsTableSetWork.m_ColumnCount = int.Parse(xnwork3.InnerText);
                                        break;
                                    case "Row":
                                        clsTableSetWork.m_RowCount = int.Parse(xnwork3.InnerText);
                                        break;
                                    case "ColumnWidth":
                                        XmlNodeList xcolwidth = xnwork3.SelectNodes("Col");
                                        // The Column element must come before ColumnWidth,
                                        // otherwise the array is sized 0 and the first Col throws.
                                        clsTableSetWork.m_ColumnWidth = new float[clsTableSetWork.m_ColumnCount];
                                        // Each Col fills the next slot in order. More Col elements
                                        // than the Column count throw IndexOutOfRangeException;
                                        // fewer leave the remaining widths at 0.
                                        for (int iColwidth = 0; iColwidth < xcolwidth.Count; iColwidth++)
                                        {
                                            clsTableSetWork.m_ColumnWidth[iColwidth] = float.Parse(xcolwidth[iColwidth].InnerText);
                                        }
                                        break;
                                    case "HeimenWidth":
                                        clsTableSetWork.m_HeimenWidth = float.Parse(xnwork3.InnerText);
                                        break;
                                    case "TitleBackColor":
                                        // Template colours are plain decimal R, G and B attributes
                                        // with no byte swap. A missing attribute throws
                                        // NullReferenceException, and a value outside 0–255 makes
                                        // Color.FromArgb throw ArgumentException.
                                        XmlAttribute xnatR = xnwork3.Attributes["R"];
                                        XmlAttribute xnatG = xnwork3.Attributes["G"];
                                        XmlAttribute xnatB = xnwork3.Attributes["B"];
                                        int intR = int.Parse(xnatR.Value);
                                        int intG = int.Parse(xnatG.Value);
                                        int intB = int.Parse(xnatB.Value);
                                        clsTableSetWork.m_TitleBackColor = Color.FromArgb(intR, intG, intB);
                                        break;
                                    case "MeisyoBackColor":
                                        XmlAttribute xn_R = xnwork3.Attributes["R"];
                                        XmlAttribute xn_G = xnwork3.Attributes["G"];
                                        XmlAttribute xn_B = xnwork3.Attributes["B"];
                                        int int_R = int.Parse(xn_R.Value);
                                        int int_G = int.Parse(xn_G.Value);
                                        int int_B = int.Parse(xn_B.Value);
                                        clsTableSetWork.m_MeisyoBackColor = Color.FromArgb(int_R, int_G, int_B);
                                        break;
                                    case "OtherBackColor":
                                        XmlAttribute Otherxn_R = xnwork3.Attributes["R"];
                                        XmlAttribute Otherxn_G = xnwork3.Attributes["G"];
                                        XmlAttribute Otherxn_B = xnwork3.Attributes["B"];
                                        int Otherint_R = int.Parse(Otherxn_R.Value);
                                        int Otherint_G = int.Parse(Otherxn_G.Value);
                                        int Otherint_B = int.Parse(Otherxn_B.Value);
                                        clsTableSetWork.m_OtherBackColor = Color.FromArgb(Otherint_R, Otherint_G, Otherint_B);
                                        break;
                                    case "PenColor":
                                        XmlAttribute Penxn_R = xnwork3.Attributes["R"];
                                        XmlAttribute Penxn_G = xnwork3.Attributes["G"];
                                        XmlAttribute Penxn_B = xnwork3.Attributes["B"];
                                        int Penint_R = int.Parse(Penxn_R.Value);
                                        int Penint_G = int.Parse(Penxn_G.Value);
                                        int Penint_B = int.Parse(Penxn_B.Value);
                                        clsTableSetWork.m_PenColor = Color.FromArgb(Penint_R, Penint_G, Penint_B);
                                        break;
                                    case "FontColor":
                                        XmlAttribute Fontxn_R = xnwork3.Attributes["R"];
                                        XmlAttribute Fontxn_G = xnwork3.Attributes["G"];
                                        XmlAttribute Fontxn_B = xnwork3.Attributes["B"];
                                        int Fontint_R = int.Parse(Fontxn_R.Value);
                                        int Fontint_G = int.Parse(Fontxn_G.Value);
                                        int Fontint_B = int.Parse(Fontxn_B.Value);
                                        clsTableSetWork.m_FontColor = Color.FromArgb(Fontint_R, Fontint_G, Fontint_B);
                                        break;
                                    case "FontKind":
                                        clsTableSetWork.m_FontKind = xnwork3.InnerText;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Keys are the TableMode positions 0..n-1, which the later index loops
                            // rely on.
                            clsTableWork.m_TableDic.Add(i2, clsTableSetWork);
                        }
                        break;
                    }
                }
            }
            catch (XmlException)
            {

            }


        }


        /// <summary>
        /// 旧レイアウト設定表の取込
        /// </summary>
        private CallaRen.clsTable LayoutConvert_VB_Table(List<string> lstLine, string strAppDataDir, string strAppDir , int intFormSize)
        {
            // Field 5 is the table type code. An unparsable value becomes 0 and is treated as the
            // construction breakdown table.
            int work = 0;
            int.TryParse(lstLine[5], out work);
            // Rows with 14 fields are padded to 20. Field 15 becomes the row count (30 or 24
            // depending on field 13, or 6), and the last field is the construction-total flag.
            if (lstLine.Count == 14)
            {
                //明細表のない旧工事内訳、特記事項表、提案資料はCSVのデータ量がたりない為、不足部分を追加する
                if (work == 0)
                {
                    if (lstLine[13] == "0")
                    {
                        lstLine.Add("0");
                        lstLine.Add("30");
                        lstLine.Add("0");
                        lstLine.Add("0");
                        lstLine.Add("0");
                        lstLine.Add("0");
                    }
                    else 
                    {
                        lstLine.Add("0");
                        lstLine.Add("24");
                        lstLine.Add("0");
                        lstLine.Add("0");
                        lstLine.Add("0");
                        lstLine.Add("0");                    
                    }
                }
                else if (work == 1)
                {
                    // Area and special-notes tables (types 1 and 2) get the same padding, with a
                    // row count of 6.
                    lstLine.Add("0");
                    lstLine.Add("6");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                }
                else if (work == 2)
                {
                    lstLine.Add("0");
                    lstLine.Add("6");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                }
                else if (work == 3)
                {
                    // Proposal tables (type 3) get a row count of 0, which the loop below treats
                    // as "keep the template row count".
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                }
                else if (work == 6)
                {
                    //内訳明細(横用)から変わって縦とともに統合でつくられたデータ
                    lstLine.Add("0");
                    if (lstLine[13] == "0")
                    {
                        lstLine.Add("30");
                    }
                    else
                    {
                        lstLine.Add("24");
                    }
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    // Type 6 defaults the construction-total display to on.
                    lstLine.Add("1");
                }
                else if (work == 26)
                {
                    lstLine.Add("0");
                    lstLine.Add("30");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                    lstLine.Add("0");
                }
            }

            // Rows still not 20 fields long, or with an unknown table type, are skipped.
            if (lstLine.Count != 20) return null;

            // Unknown types are rejected only after the length check. A 14-field row of an unknown
            // type is therefore never padded and is already dropped by the check above.
            if (work != 0 && work != 1 && work != 2 && work != 3 && work != 6 && work != 26) return null;

            clsTable clsTableWork = new clsTable();
            clsTableWork.m_ZukeiType = "表";

            //位置
            clsTableWork.m_ptStart.X = float.Parse(lstLine[1]) / (float)10.0;
            clsTableWork.m_ptStart.Y = float.Parse(lstLine[2]) / (float)10.0;
            clsTableWork.m_ptEnd.X = float.Parse(lstLine[3]) / (float)10.0;
            clsTableWork.m_ptEnd.Y = float.Parse(lstLine[4]) / (float)10.0;

            //テーブルの種類0：工事内訳、1：面積、2：特記事項 3：提案資料 6：内訳明細 26:発注明細
            if (work == 0)
            {
                clsTableWork.m_TableType = "工事内訳";
            }
            else if (work == 1)
            {
                clsTableWork.m_TableType = "面積表";
            }
            else if (work == 2)
            {
                clsTableWork.m_TableType = "特記事項";
            }
            else if (work == 3)
            {
                clsTableWork.m_TableType = "提案資料";
            }
            else if (work == 6)
            {
                clsTableWork.m_TableType = "内訳明細";
            }
            else if (work == 26)
            {
                clsTableWork.m_TableType = "発注明細";
            }


            //テンプレートファイルからテーブル内情報を読み取る
            string strAppDataFilePath = strAppDir + "\\Runtime\\TableData.dat";
            // Portrait forms (1) read the vertical template; any other value reads the landscape
            // one.
            if (intFormSize == 1)
            {
                strAppDataFilePath = strAppDir + "\\Runtime\\TableDataV.dat";
            }
            // ReadTableData must fill m_TableDic before the loop below and before TableCellWidth,
            // because both iterate over its entries. The dictionary is cleared first, so template
            // modes never pile up.
            ReadTableData(strAppDataFilePath, clsTableWork);

            //ワーク情報から各情報をTableworkに書き込む
            for (int i = 0; i < clsTableWork.m_TableDic.Count; i++)
            {
                //行の数
                int work2 = 0;
                int.TryParse(lstLine[15], out work2 );
                // A row count of 0 or an unparsable value keeps the template count; counts under 5
                // are raised to 5 and the bottom edge is recomputed. Example: a title of 8 plus a
                // row height of 6 gives start.Y + 38.
                if (work2 >0 )
                {
                    if (work2 < 5)
                    {
                        clsTableWork.m_TableDic[i].m_RowCount  = 5;
                        // With several modes, each one recomputes the bottom edge from its own
                        // heights, so the last mode in the dictionary decides the final height.
                        clsTableWork.m_ptEnd.Y  = clsTableWork.m_ptStart.Y + clsTableWork.m_TableDic[i].m_TitleRowheight + clsTableWork.m_TableDic[i].m_Rowheight * 5;
                    }
                    else
                    {
                        clsTableWork.m_TableDic[i].m_RowCount = work2;
                    }
                }
                //タイトル行背景色
                Color TempColor;
                // The table colours and font from the row override the template values for every
                // mode.
                TempColor = Color.FromArgb(Convert.ToInt32(lstLine[6]));
                clsTableWork.m_TableDic[i].m_TitleBackColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
                //名称列背景色
                TempColor = Color.FromArgb(Convert.ToInt32(lstLine[7]));
                clsTableWork.m_TableDic[i].m_MeisyoBackColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
                //数値及びその他の列背景色
                TempColor = Color.FromArgb(Convert.ToInt32(lstLine[8]));
                clsTableWork.m_TableDic[i].m_OtherBackColor  = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
                //罫線色
                TempColor = Color.FromArgb(Convert.ToInt32(lstLine[9]));
                clsTableWork.m_TableDic[i].m_PenColor  = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
                //フォント
                clsTableWork.m_TableDic[i].m_FontKind  = lstLine[10];
                //表の文字色
                TempColor = Color.FromArgb(Convert.ToInt32(lstLine[11]));
                clsTableWork.m_TableDic[i].m_FontColor  = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
            }

            // 「合計項目を表示する」
            if ( lstLine[18] .Equals("1"))
            {
                clsTableWork.m_GoukeiDisp = true;
            }
            else
            {
                clsTableWork.m_GoukeiDisp = false;
            }
            if (lstLine[19].Equals("1"))
            {
                clsTableWork.m_KoujiGoukeiDisp = true;
            }
            else
            {
                clsTableWork.m_KoujiGoukeiDisp = false;
            }

            //列幅をテーブルの幅にあうように修正する
            TableCellWidth(clsTableWork, intFormSize);

            return clsTableWork;

        }
        /// <summary>
        /// 列幅を表の幅にあったものになるように変換
        /// </summary>
        /// <param name="cT"></param>
        /// <param name="FormSize">フォームのサイズ（横０）</param>
        private void TableCellWidth(CallaRen.clsTable cT,int FormSize)
        {

            // The three values are reset at the end of each pass, so each mode is scaled on its
            // own.
            float intWidth =0;
            float intDefaultWidth = 0;
            float dblFitWidth = 0;
            for (int ie = 0; ie < cT.m_TableDic.Count; ie++)
            {
                // Sums the first m_ColumnCount widths. A mode whose template had no ColumnWidth
                // element has no array here, and indexing it throws.
                for (int i = 0; i < cT.m_TableDic[ie].m_ColumnCount; i++)
                {
                    intWidth += cT.m_TableDic[ie].m_ColumnWidth[i];
                }

                if (FormSize == 0)
                {
                    // Only the landscape form adds the plan column to the total before scaling.
                    intWidth += cT.m_TableDic[ie].m_HeimenWidth;
                }

                // The target width is the table box width in the new units, after the corners were
                // divided by ten.
                intDefaultWidth = cT.m_ptEnd.X - cT.m_ptStart.X;
                // Scale factor = box width divided by template total. For example, a box 200 wide
                // over columns totalling 100 doubles every width; a zero total divides by zero and
                // gives infinity.
                dblFitWidth = intDefaultWidth / intWidth;

                for (int i = 0; i < cT.m_TableDic[ie].m_ColumnCount; i++)
                {
                    cT.m_TableDic[ie].m_ColumnWidth[i] = cT.m_TableDic[ie].m_ColumnWidth[i] * dblFitWidth;
                }
                // The plan column is scaled by the same factor even when it was left out of the
                // total. For example, in portrait, columns 50 + 50 in a 150-wide box scale by 1.5
                // to 75 each, and a plan width of 20 becomes 30. In landscape, 50 + 50 + 50 in a
                // 150-wide box stay unchanged.
                cT.m_TableDic[ie].m_HeimenWidth = cT.m_TableDic[ie].m_HeimenWidth * dblFitWidth;

                intWidth = 0;
                intDefaultWidth = 0;
                dblFitWidth = 0;
            }
        }

        /// <summary>
        /// 旧レイアウト設定グリッドの取込
        /// </summary>
        private void LayoutConvert_VB_Settei(List<string> lstLine, int intFormSize, string strFormKind, string strpath)
        {
            //工種が違うときのエラー対策
            if (lstLine.Count == 8)
            {
                lstLine.Add("0");
            }

            if (lstLine.Count != 9 ) return;

            // The sheet kind comes from the requested form size, not from the row. Form size 0 is
            // landscape A4 and any other value is portrait.
            if (intFormSize == 0)
            {
                m_SheetKind = "A4-横";
            }
            else
            {
                m_SheetKind = "A4-縦";
            }

            Color TempColor;
            // Field 7 is the single colour used for both grid and partition lines.
            TempColor = Color.FromArgb(Convert.ToInt32(lstLine[7]));
            // The grid and the partition lines share one colour, which is stored with its bytes
            // swapped like the other colours.
            clsGridWork.m_GridColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);
            clsGridWork.m_PartitionLineColor = Color.FromArgb(TempColor.B, TempColor.G, TempColor.R);

            // Field 2 is the line width in tenths. Values from 1 to 999 after division are
            // floored; anything else becomes 10. For example, 25 gives 2.5 and then 2, while 5
            // gives 0.5, which is below 1, so 10 is used.
            clsGridWork.m_GridWidth = float.Parse( lstLine[2])/ (float)10.0;

            //線の太さ
            //strArr(2)を小数点以下切り捨てにして１～９９９以内にしている
            if ((float)1.0 <= clsGridWork.m_GridWidth && clsGridWork.m_GridWidth <= (float)999.0)
            {
                clsGridWork.m_GridWidth = (float)System.Math.Floor(clsGridWork.m_GridWidth);
            }
            else
            {
                clsGridWork.m_GridWidth = (float)10.0;
            }
            //グリッド表示
            if (lstLine[1] == "1")
            {
                mblnGridDisp = false;
            }
            else
            {
                mblnGridDisp = true;
            }
            //グリッド線の種類
            clsGridWork.m_Griddashstyle = System.Drawing.Drawing2D.DashStyle.Dash;
            //区読み線の種類
            clsGridWork.m_Partitiondashstyle = System.Drawing.Drawing2D.DashStyle.Dash;

            //印刷上余白～下余白 
            clsGridWork.m_Tspace = float.Parse(lstLine[3]);
            // Margins are used as stored, floored; values outside 1–999 fall back to 15.
            if ((float)1.0 <= clsGridWork.m_Tspace && clsGridWork.m_Tspace <= (float)999.0)
            {
                clsGridWork.m_Tspace =  (float)System.Math.Floor(clsGridWork.m_Tspace);
            }
            else
            {
                clsGridWork.m_Tspace = (float)15.0;
            }

            // Fields 3–6 hold the top, bottom, left and right margins in that order, each checked
            // against 1–999 separately.
            clsGridWork.m_Bspace = float.Parse(lstLine[4]);
            if ((float)1.0 <= clsGridWork.m_Bspace && clsGridWork.m_Bspace <= (float)999.0)
            {
                clsGridWork.m_Bspace = (float)System.Math.Floor(clsGridWork.m_Bspace);
            }
            else
            {
                clsGridWork.m_Bspace = (float)15.0;
            }

            clsGridWork.m_Lspace = float.Parse(lstLine[5]);
            if ((float)1.0 <= clsGridWork.m_Lspace && clsGridWork.m_Lspace <= (float)999.0)
            {
                clsGridWork.m_Lspace = (float)System.Math.Floor(clsGridWork.m_Lspace);
            }
            else
            {
                clsGridWork.m_Lspace = (float)15.0;
            }

            clsGridWork.m_Rspace = float.Parse(lstLine[6]);
            if ((float)1.0 <= clsGridWork.m_Rspace && clsGridWork.m_Rspace <= (float)999.0)
            {
                clsGridWork.m_Rspace = (float)System.Math.Floor(clsGridWork.m_Rspace);
            }
            else
            {
                clsGridWork.m_Rspace = (float)15.0;
            }



            //表示頁
            if (System.IO.File.Exists(strpath + "\\LAYOUTSETTING.INI"))
            {
                // A value longer than the buffer is cut short by Windows, and int.Parse then reads
                // only the shortened text.
                StringBuilder strDispPage = new StringBuilder(1024);
		        GetPrivateProfileString("SETTINGS", strFormKind, "0", strDispPage, (uint)strDispPage.Capacity , strpath + "\\LAYOUTSETTING.INI");
                // int.Parse throws on a non-numeric entry, failing the whole import; a missing key
                // gives the default "0".
                mintDispPage = int.Parse(strDispPage.ToString());
            }
            else
            {
                mintDispPage = 0;
            }

            
        }

        /// <summary>
        /// 旧レイアウトデータを新データとして取込
        /// </summary>
        /// <param name="strLayoutFile">取り込みファイルパス　フル</param>
        /// <param name="intFormSize">フォームのサイズ（横０、縦１）</param>
        /// <returns>取込結果(True:成功,False:失敗)</returns>
        public bool LayoutConvert_VB(string strLayoutFile, string strAppDataDir, string strAppDir, int intFormSize)
        {
            // The result is false only when an exception escapes. Rows with a wrong field count or
            // an unknown tag are skipped silently, and the import still reports success.
            bool bolResult = true;

            //入力元ディレクトリの取得
            string strInputDir = Path.GetDirectoryName(strLayoutFile);
            // The figure list is cleared on each call, so figures from an earlier conversion never
            // mix in.
            mclsReport.lstFigure.Clear();
            // Only the figure list is reset. The sheet kind, grid settings, grid visibility and
            // display page keep their values from an earlier call when this file has no settings
            // row.
            try
            {
                List<string> lstLine = null;
                string strFormKind = "";
                string[] strArr1 = {"TEM1","TEM2","TEM3","TEM4","TEM5"
                                      ,"TEM6","TEM7","TEM8","TEM9","HCS1"};
                // Contains is checked against the full path, so folder names can match too. For
                // example, ".../TEM1/TEM8_REPORT.EMP" yields TEM8, because TEM8 comes later in the
                // array.
                for (int i = 0; i < strArr1.Length; i++)
                {
                    // The last matching tag in the array wins when the file name contains several.
                    if (strLayoutFile.Contains(strArr1[i]))
                    {
                        strFormKind = strArr1[i];
                    }
     
                }
                //CSVを読み込み
                using (clsCsvReader oReader = new clsCsvReader(strLayoutFile))
                {
                    while ((lstLine = oReader.ReadRow()) != null)
                    {
                        // Tags are matched exactly, including their half-width katakana form. A
                        // row with any other first field is ignored.
                        if (lstLine[0].Equals("設定"))
                        {
                            // Settings rows can appear anywhere and are applied in file order, so
                            // a later settings row overwrites the state from an earlier one.
                            LayoutConvert_VB_Settei(lstLine, intFormSize, strFormKind, strInputDir);
                        }
                        else if (lstLine[0].Equals("ﾗｲﾝ"))//直線
                        {
                            clsLine clsLineWork = LayoutConvert_VB_Line(lstLine);
                            if (clsLineWork != null)
                            {
                                mclsReport.lstFigure.Add(clsLineWork);
                            }
                        }
                        else if (lstLine[0].Equals("ﾎﾞｯｸｽ"))//四角形
                        {
                            clsRectangle clsReceWork = LayoutConvert_VB_Rect(lstLine);
                            if (clsReceWork != null)
                            {
                                mclsReport.lstFigure.Add(clsReceWork);
                            }
                        }
                        else if (lstLine[0].Equals("ﾃｷｽﾄ"))//任意文字
                        {
                            clsArryChar clsArycWork = LayoutConvert_VB_Text(lstLine);
                            if (clsArycWork != null)
                            {
                                mclsReport.lstFigure.Add(clsArycWork);
                            }
                        }
                        else if (lstLine[0].Equals("ｱｲﾃﾑ"))//連動
                        {
                            // The file name comparison is exact and case-sensitive, so a
                            // lower-case "tem7_report.emp" is converted in the general mode.
                            string strFile = Path.GetFileName(strLayoutFile);
                            clsRendoKomoku clsRendWork = new clsRendoKomoku();
                            //内訳
                            if (strFile == "TEM7_REPORT.EMP"
                            || strFile == "TEM8_REPORT.EMP"
                            || strFile == "HCS1_REPORT.EMP")
                            {
                                clsRendWork = LayoutConvert_VB_Rendo(lstLine, 1);
                            }
                            else
                            {
                                clsRendWork = LayoutConvert_VB_Rendo(lstLine, 0);
                            }
                            
                            if (clsRendWork != null)
                            {
                                mclsReport.lstFigure.Add(clsRendWork);
                            }
                        }
                        else if (lstLine[0].Equals("ｲﾒｰｼﾞ"))//イメージ
                        {
                            clsPicture clsPictWork = LayoutConvert_VB_Picture(lstLine, strInputDir);
                            if (clsPictWork != null)
                            {
                                mclsReport.lstFigure.Add(clsPictWork);
                            }
                        }
                        else if (lstLine[0].Equals("ﾃｰﾌﾞﾙ"))//表
                        {
                            //CSVから表を作成
                            clsTable clsTableWork = LayoutConvert_VB_Table(lstLine, strAppDataDir, strAppDir, intFormSize);
                            if (clsTableWork != null)
                            {
                                mclsReport.lstFigure.Add(clsTableWork);
                            }
                        }
                    }
                }
            }
            catch 
            {
                // The bare catch turns any failure into false. Figures added before the failing
                // row stay in lstFigure, so a later SaveData would write a partial layout.
                bolResult = false;
            }

            return bolResult;
        }

        /// <summary>
        /// 旧レイアウト設定ユーザカスタムカラーを取込
        /// </summary>
        public void LayoutConvert_VB_CustomColor(string strOldCustomClrFile, string strCustomClrFile, string strAppDataDir, int intFormSize)
        {
            // Reads every key of the CUSTOMCOLOR section from the old INI file, deletes that file,
            // and writes the values as an XML integer list. intFormSize is not used.
            string strOldCustomClr = strOldCustomClrFile;
            //旧カスタムカラーファイルの存在チェック
            if (System.IO.File.Exists(strOldCustomClr))
            {
                // A key list longer than 1024 bytes is cut short by Windows, so later colour keys
                // are dropped.
                byte[] Buffer = new byte[1024];
                //旧ユーザカスタムカラーを作成する
                //カスタムカラーセクションを指定して、SECTIONからキーを取得
                uint uintResult = GetPrivateProfileStringByByteArray("CUSTOMCOLOR", null, "16777215", Buffer, (uint)Buffer.Length, strOldCustomClr);
                // A section without keys has no colours to convert, so the file is left as it is.
                if (uintResult == 0)
                {
                    return;
                }
                //TempArrayに取り出したカラーを格納
                string str = System.Text.Encoding.Default.GetString(Buffer, 0, (int)uintResult - 1);

                string[] strArr = str.Split('\0');
                List<string> lstColor = new System.Collections.Generic.List<string>();
                //キーの配列をストリングとして取り出す
                foreach (string strColor in strArr)
                {
                    StringBuilder strTemp = new StringBuilder(1024);

                    // Each key is read again by name into a fresh buffer. A key with no value gets
                    // the white default.
                    GetPrivateProfileString("CUSTOMCOLOR", strColor.ToString(), "16777215", strTemp, (uint)strTemp.Capacity, strOldCustomClr);
                    //LinkInfo_V3.iniの読み取り内容にｶﾗｰ情報がない場合、白を設定
                    string wkColor = strTemp.ToString();
                    if (wkColor == "")
                    {
                        // A missing or empty value becomes white.
                        wkColor = "16777215";
                    }

                    lstColor.Add(wkColor);
                }
                //ファイルを削除
                System.IO.File.Delete(strOldCustomClrFile);

                //新旧ユーザカスタムカラーを作成する
                XmlDocument doc = new XmlDocument();

                XmlDeclaration xmldecl;
                XmlElement rootelem = null;
                xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(xmldecl);
                // The root element is ArrayOfInt with a Ver attribute of 1.0. Each colour string
                // is written as read, in key order, with no byte swap or number check.
                rootelem = doc.CreateElement("ArrayOfInt");
                rootelem.SetAttribute("Ver", "1.0");
                doc.AppendChild(rootelem);

                {
                    for (int i = 0; i < lstColor.Count; i++)
                    {
                        //要素の作成
                        XmlElement elem = doc.CreateElement("int");
                        rootelem.AppendChild(elem);
                        XmlNode elem_child1 = doc.CreateNode(XmlNodeType.Text, "", "");
                        elem_child1.Value = lstColor[i];
                        elem.AppendChild(elem_child1);
                    }
                    // The output always goes to CustomColor.dat in the app-data folder,
                    // overwriting any existing file.
                    doc.Save(strAppDataDir + "\\CustomColor.dat");
                }
            }
        }

        public string IsLayoutVersion(string strLayoutFile)
        {
            // Returns mstrVersion for a current XML layout or a missing file, "VB" for an old text
            // layout, and an empty string otherwise.
            string strResult = "";
            try
            {
                //ファイルが存在するかの判定
                if (System.IO.File.Exists(strLayoutFile) == false)
                {
                    // A missing file is reported as the current version, so callers will not try
                    // to convert a layout that does not exist yet.
                    strResult = mstrVersion;
                    return strResult; ;
                }

                //Xmlを読み込み、バージョン番号を確認
                System.Xml.XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.XmlResolver = null;
                // An old text layout is not valid XML, so Load throws and control moves to the
                // catch, which checks the first text line.
                oXmlDoc.Load(strLayoutFile);
                // The path is evaluated from the document, so it matches only when the root
                // element itself is named Report.
                XmlNode oNode = oXmlDoc.SelectSingleNode("Report");
                if (oNode != null)
                {
                    XmlAttribute oAttr = oNode.Attributes["Ver"];
                    if (oAttr != null)
                    {
                        // A Report root whose Ver differs from mstrVersion falls through and
                        // returns an empty string rather than "VB".
                        if (oAttr.Value.Equals(mstrVersion) == true)
                        {
                            strResult = mstrVersion;
                            return strResult;
                        }
                    }
                }
            }
            catch
            {
                // Only reached when loading or inspecting the file as XML threw; if the file is
                // absent too, this reader throws out of the method because the catch has no guard.
                System.IO.StreamReader sr = new System.IO.StreamReader(strLayoutFile, System.Text.Encoding.Default);
                // ReadLine returns null for an empty file, and calling Equals on it then throws
                // out of the catch.
                string val = sr.ReadLine();
                sr.Close();

                //VB版以下は、バージョンが「Layout Version 3.0」という文字が書かれている
                if (val.Equals("Layout Version 3.0") == true)
                {
                    strResult = "VB";
                    return strResult;
                }
            }

            return strResult;
        }

        /// <summary>
        /// データ保存処理
        /// </summary>
        public void SaveData(string path)
        {
            // The page header must be written before the figures, since they are appended under
            // the node it creates.
            clsFigure clsFigureWork = new clsFigure();
            XmlDocument oXmldoc = new XmlDocument();
            System.Xml.XmlElement oNode = null;
            //保存処理
            clsFigureWork.Write_XMLDocument(ref oXmldoc, ref oNode);
            //Xml汎用情報の保存
            clsFigureWork.Write_XMLPageSize(oXmldoc, oNode, m_SheetKind
                                                        , clsGridWork.m_Tspace
                                                        , clsGridWork.m_Bspace
                                                        , clsGridWork.m_Lspace
                                                        , clsGridWork.m_Rspace
                                                        , clsGridWork.m_GridColor
                                                        , clsGridWork.m_GridWidth
                                                        , clsGridWork.m_Griddashstyle
                                                        , clsGridWork.m_Gridpartition
                                                        , clsGridWork.m_Partitiondashstyle
                                                        , clsGridWork.m_PartitionLineColor
                                                        , mintDispPage
                                                        , mblnGridDisp
                                                        , path
                                                        );
            // Figures are written in file order, which keeps the original drawing order.
            for (int i = 0; i < mclsReport.lstFigure.Count; i++)
            {
                // Each figure writes itself under the same parent node, being passed as the first
                // argument together with the document and target path.
                mclsReport.lstFigure[i].Write_XML(mclsReport.lstFigure[i], oXmldoc, oNode, path); 
            }
        }

        #endregion

        /// <summary>
        /// Holds the converted figures between LayoutConvert_VB and SaveData. It is public, so
        /// callers can inspect or change the list before saving.
        /// </summary>
        public clsReportData mclsReport = new clsReportData();
        /// <summary>
        /// Starts as landscape A4 and changes only when a settings row is read.
        /// </summary>
        private string m_SheetKind = "A4-横";

        /// <summary>
        /// Grid colour, width, dash styles and margins gathered from the settings row and passed to
        /// SaveData.
        /// </summary>
        private clsGrid clsGridWork = new clsGrid();
        /// <summary>
        /// True by default, so the grid is shown unless a settings row with "1" in field 1 hides
        /// it.
        /// </summary>
        private bool mblnGridDisp = true;

        /// <summary>
        /// Version string that IsLayoutVersion compares with the Ver attribute of a Report root. It
        /// is also returned when the file does not exist.
        /// </summary>
        public string mstrVersion = "1.0";
    }
}
