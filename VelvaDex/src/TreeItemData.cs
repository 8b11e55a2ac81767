/*
 * LinkFileData holds the display values for one linked file or folder: an icon, the file name, the
 * creation time as text, the owning tab and the full path. For files the icon comes from the shell
 * association as a WinForms bitmap, and WinFormBitmapConverter turns it into a WPF BitmapSource.
 * TreeItemData is a TreeViewItem that records its parent and depth. Its icon constructors build
 * the header as a horizontal StackPanel whose children are an Image at index 0 and a TextBlock at
 * index 1. InputItemName and ItemName depend on that layout.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace VelvaDex
{
    public class LinkFileData
    {
        public BitmapSource Img { get; set; } = null;
        public string Name { get; set; } = null;
        public string Date { get; set; } = null;
        public int Tab { get; set; } = 0;
        public string Link { get; set; } = null;
        public int Type { get; set; } = 0;
        public string TabName { get; set; } = null;

        public LinkFileData()
        {
        }

        /// <summary>
        /// A Type of 0 means a file. Any other value takes the folder branch, which uses a fixed
        /// image and never reads the path for its icon.
        /// </summary>
        public LinkFileData(string strFilePath, int intTab,string strTabName, int intType)
        {
            Type = intType;
            string strfullpath;

            //ファイル
            if (intType == 0)
            {
                strfullpath = strFilePath;
                // The icon is the one associated with the file's type or content. It is converted
                // through a GDI bitmap so WPF can display it.
                System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(strfullpath);
                Img = icon.ToBitmap().ToWPFBitmap();
            }
            //フォルダ
            else
            {
                Img = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/Folda.png", UriKind.RelativeOrAbsolute));
            }

            // GetFileName returns the last path segment, so a path ending in a separator yields an
            // empty name.
            Name = System.IO.Path.GetFileName(strFilePath);
            System.DateTime dateTime = System.IO.File.GetCreationTime(strFilePath);
            // In a .NET custom format '/' is replaced by the current culture's date separator, so
            // the text can differ between machines.
            Date = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
            Tab = intTab;
            TabName = strTabName;
            Link = strFilePath;
        }
    }

    internal static class WinFormBitmapConverter
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public static System.Windows.Media.Imaging.BitmapSource ToWPFBitmap(this System.Drawing.Bitmap bitmap)
        {
            // imageのままだとview上で正しい色が出ないため、一度bitmapに変換している
            var handle = bitmap.GetHbitmap();
            try
            {
                // CreateBitmapSourceFromHBitmap copies the pixels into the new BitmapSource. This
                // is why the GDI handle from GetHbitmap can be released in finally. Without
                // DeleteObject, every conversion would leak a GDI object.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(handle);
            }
        }
    }

    public class TreeItemData : TreeViewItem
    {
        public TreeItemData Parent { get; set; }
        public int Level { get; set; }

        public int DType { get; set; }

        public TreeItemData(string header)
        {
            Header = header;
        }
        public TreeItemData(string header, int level, TreeItemData parent)
        {
            Header = header;
            Level = level;
            Parent = parent;
        }
        public TreeItemData(string header, int level, TreeItemData parent, object tag)
        {
            Header = header;
            Level = level;
            Parent = parent;
            Tag = tag;
        }

        /// <summary>
        /// Builds the header as [Image 15x15, TextBlock] instead of a plain string. Only items made
        /// by this constructor or the next one can be used with InputItemName and ItemName, because
        /// the string-header constructors would fail the StackPanel cast.
        /// </summary>
        public TreeItemData(string header, int level, TreeItemData parent,int dtype,string strIcon)
        {
            Level = level;
            Parent = parent;
            DType = dtype;

            var grid = new StackPanel();
            grid.Orientation = Orientation.Horizontal;

            var imgsource = new System.Windows.Media.Imaging.BitmapImage();
            // The empty BitmapImage from the line above is discarded. This one loads strIcon as a
            // relative or absolute URI.
            imgsource = new System.Windows.Media.Imaging.BitmapImage(new Uri(strIcon, UriKind.RelativeOrAbsolute));

            var icon = new Image();
            icon.Source = imgsource;
            icon.Height = 15;
            icon.Width = 15;

            grid.Children.Add(icon);

            var txt = new System.Windows.Controls.TextBlock();
            txt.Text = header;

            grid.Children.Add(txt);

            Header = grid;
        }

        /// <summary>
        /// Same header layout as the previous constructor but with a 16x16 icon, and the given
        /// context menu is attached to the item.
        /// </summary>
        public TreeItemData(string header, int level, TreeItemData parent, int dtype, string strIcon,ContextMenu ctm)
        {
            Level = level;
            Parent = parent;
            DType = dtype;

            var grid = new StackPanel();
            grid.Orientation = Orientation.Horizontal;

            var imgsource = new System.Windows.Media.Imaging.BitmapImage();
            imgsource = new System.Windows.Media.Imaging.BitmapImage(new Uri(strIcon, UriKind.RelativeOrAbsolute));

            var icon = new Image();
            icon.Source = imgsource;
            icon.Height = 16;
            icon.Width = 16;

            grid.Children.Add(icon);

            var txt = new System.Windows.Controls.TextBlock();
            txt.Text = header;

            grid.Children.Add(txt);

            Header = grid;

            ContextMenu = ctm;
        }

        /// <summary>
        /// Switches the header into edit mode by swapping the TextBlock at index 1 for a TextBox
        /// prefilled with the name minus its extension, for example "report.txt" becomes "report".
        /// </summary>
        public void InputItemName()
        {
            var headerStackPanel = (StackPanel)this.Header;
            var txtblock = (TextBlock)headerStackPanel.Children[1];
            string pathWithoutExt = System.IO.Path.GetFileNameWithoutExtension(txtblock.Text);

            //テキストを削除する
            headerStackPanel.Children.RemoveAt(1);

            //テキストボックスを追加する
            var txt = new System.Windows.Controls.TextBox();
            txt.Width = 300;
            txt.Text = pathWithoutExt;

            // After the removal only the Image is left, so Add puts the TextBox back at index 1.
            headerStackPanel.Children.Add(txt);
        }

        /// <summary>
        /// Needs index 1 to still hold a TextBlock, so it reads the name only while the header is
        /// not in edit mode. It returns the text without its extension.
        /// </summary>
        public string ItemName()
        {
            var headerStackPanel = (StackPanel)this.Header;
            var txtblock = (TextBlock)headerStackPanel.Children[1];
            string pathWithoutExt = System.IO.Path.GetFileNameWithoutExtension(txtblock.Text);
            return pathWithoutExt;
        }

        public TreeItemData Clone()
        {
            // MemberwiseClone makes a shallow copy: referenced objects such as Parent and the
            // header content are shared with the original, not duplicated.
            return (TreeItemData)MemberwiseClone();
        }
    }
}
