/*
 * Shows a modal prompt whose title, message and picture come from WindowTitle, WindowMessage and
 * AppType. OK sets DialogResult to true, while Cancel and the close button set it to false. The
 * properties are copied to the controls only in Window_Loaded, so they must be set before the
 * window is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace VelvaDex
{
    /// <summary>
    /// wndAppExecMsg.xaml の相互作用ロジック
    /// </summary>
	public partial class wndAppExecMsg : System.Windows.Window
	{
        private int mintAppType;

        private string mstrTitle = "";
        private string mstrMessage = "";
        public string WindowTitle
        {
            get
            {
                return mstrTitle;
            }
            set
            {
                mstrTitle = value;
            }
        }
        public string WindowMessage
        {
            get
            {
                return mstrMessage;
            }
            set
            {
                mstrMessage = value;
            }
        }
        public int AppType
        {
            get
            {
                return mintAppType;
            }
            set
            {
                mintAppType = value;
            }
        }
        public wndAppExecMsg()
		{
			this.InitializeComponent();
			
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;
            lblMessage.Content = mstrMessage;

            // AppType 1 picks one packed image; every other value, including the default 0, picks
            // the other.
            if (mintAppType == 1)
            {
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/VelvaDex;component/Images/提案ボード.png", System.UriKind.RelativeOrAbsolute));
            }
            else
            {
                image1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/VelvaDex;component/Images/プランナー.png", System.UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Setting DialogResult also closes a window opened with ShowDialog, so no explicit Close
        /// is needed.
        /// </summary>
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
