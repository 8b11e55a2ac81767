/*
 * A modal yes/no message window. The caller sets WindowTitle and Comment before showing it, Loaded
 * copies them into the labels, and the buttons set DialogResult, which closes a window opened with
 * ShowDialog. OK returns true, while Cancel and the close button both return false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace VelvaDex
{
    public partial class wndMessageDlg : Window
    {

        private string mstrTitle = "";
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

        private string mstrComment = "";
        public string Comment
        {
            get
            {
                return mstrComment;
            }
            set
            {
                mstrComment = value;
            }
        }

        public wndMessageDlg()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The labels are filled only once, at load, so changes to the properties after that
            // point do not show.
            this.lblTitle.Content = mstrTitle;
            this.lblComment.Content = mstrComment;
        }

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
