/*
 * Modal dialog that asks how a named file should be copied and whether the copy should be
 * verified. The caller sets WindowTitle and FileName before showing it, and reads CopyMode and
 * IsVerify after ShowDialog returns true; closing or cancelling returns false and leaves both
 * outputs as they were.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaDex
{
    /// <summary>
    /// wndFileCopyVerify.xaml の相互作用ロジック
    /// </summary>
    public partial class wndFileCopyVerify : System.Windows.Window
    {
        private string mstrTitle = "";
        private string mstrFileName = "";
        /// <summary>
        /// 0 when radioButton1 is chosen, 1 otherwise.
        /// </summary>
        private int mintCopyMode = 0;
        /// <summary>
        /// btnOK_Click only ever sets this to true, so a true value set by the caller before
        /// showing stays true even if the box is unchecked.
        /// </summary>
        private bool mblnIsVerify = false;

        public string WindowTitle
        {
            set { this.mstrTitle = value; }
            get { return this.mstrTitle; }
        }

        public string FileName
        {
            set { this.mstrFileName = value; }
            get { return this.mstrFileName; }
        }

        public int CopyMode
        {
            set { this.mintCopyMode = value; }
            get { return this.mintCopyMode; }
        }

        public bool IsVerify
        {
            set { this.mblnIsVerify = value; }
            get { return this.mblnIsVerify; }
        }

        public wndFileCopyVerify()
        {
            InitializeComponent();
        }

        //****************************************************************************
        //* About Window Load
        //* Window_Loaded
        //*
        //* Function Detail
        //* Window Load EventProcess
        //****************************************************************************
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The labels are filled once at load, so both properties must be set before
            // ShowDialog.
            this.lblTitle.Content = mstrTitle;
            this.lblFileName.Content = mstrFileName;
        }

        //****************************************************************************
        //* About Click Close button
        //* Button_Close
        //*
        //* Function Detail
        //* Click Close Event Process
        //****************************************************************************
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        //****************************************************************************
        //* OK
        //* btnOK_Click
        //*
        //* Function Detail
        //* コピーモードとベリファイ指定を確定する
        //****************************************************************************
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than radioButton1 being checked, including no choice at all, gives
            // mode 1.
            if (this.radioButton1.IsChecked == true)
            {
                this.mintCopyMode = 0;
            }
            else
            {
                this.mintCopyMode = 1;
            }
            if (this.checkBox1.IsChecked == true)
            {
                this.mblnIsVerify = true;
            }
            // Closes the dialog; CopyMode and IsVerify are now ready to read.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

    }
}
