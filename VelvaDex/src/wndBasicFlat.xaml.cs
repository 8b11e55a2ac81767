/*
 * Plain titled dialog. OK sets DialogResult to true, and Cancel or the close button set it to
 * false, which closes the window and ends ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaDex
{
    public partial class wndBasicFlat : Window
    {
        /// <summary>
        /// Copied to the title label only in Window_Loaded, so WindowTitle must be set before the
        /// window is shown.
        /// </summary>
        private string mstrTitle = "";
        public string WindowTitle
        {
            get { return mstrTitle; }
            set { mstrTitle = value; }
        }

        public wndBasicFlat()
        {
            InitializeComponent();
        }

        #region ウィンドウイベント等

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;
        }

        // ダイアログ閉じるボタンをクリックしたとき
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
                
        #region クリックイベント

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }
}
