/*
 * Message dialog that shows a title and a comment. On OK it records the checkbox state in NextDisp
 * and closes with true; Cancel and close give false.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaDex
{
    public partial class wndConsentMsg : Window
    {
        private string mstrTitle = "";
        public string WindowTitle
        {
            get { return mstrTitle; }
            set { mstrTitle = value; }
        }

        private string mstrComment = "";
        public string Comment
        {
            get { return mstrComment; }
            set { mstrComment = value; }
        }

        /// <summary>
        /// Updated only by OK; after Cancel or close it keeps whatever the caller set, so read it
        /// only when ShowDialog returned true.
        /// </summary>
        private bool mblnNextDisp;
        public bool NextDisp
        {
            get { return mblnNextDisp; }
            set { mblnNextDisp = value; }
        }

        public wndConsentMsg()
        {
            InitializeComponent();
        }

        #region ウィンドウイベント等

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Title and comment are copied once on load; changing them after the window is shown
            // does not update the labels.
            lblTitle.Content = mstrTitle;
            lblComment.Content = mstrComment;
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
            mblnNextDisp = (bool)checkBox1.IsChecked;
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }
}
