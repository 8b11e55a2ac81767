/*
 * Lets the user toggle two settings held in mblnRibbonUser1 and mblnRibbonUser2, shown as check
 * boxes in a window placed at WindowPos. Window_Loaded copies the values into the controls, and
 * only OK writes them back, so Cancel or the close button leave both fields as they were.
 */
using System.Windows;
using System.Windows.Controls;


namespace VelvaDex
{
    /// <summary>
    /// wndRibbonUser.xaml の相互作用ロジック
    /// </summary>
	public partial class wndRibbonUser : System.Windows.Window
	{
        private string mstrTitle = "";
        public bool mblnRibbonUser1 = true;
        public bool mblnRibbonUser2 = true;
        private System.Windows.Point mptPosition = new System.Windows.Point(0, 0);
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
        public System.Windows.Point WindowPos
        {
            get
            {
                return mptPosition;
            }
            set
            {
                mptPosition = value;
            }
        }
        public wndRibbonUser()
		{
			this.InitializeComponent();
			
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;

            checkBox1.IsChecked = mblnRibbonUser1;
            checkBox2.IsChecked = mblnRibbonUser2;
            // Left and Top are set on load, so WindowPos overrides any earlier position.
            this.Left = mptPosition.X;
            this.Top = mptPosition.Y;
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The cast to bool assumes each check box holds true or false rather than null.
            mblnRibbonUser1 = (bool)checkBox1.IsChecked;
            mblnRibbonUser2 = (bool)checkBox2.IsChecked;
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

    }
}
