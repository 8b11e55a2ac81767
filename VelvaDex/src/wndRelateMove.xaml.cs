/*
 * Dialog for moving to another related tab. It lists the tabs from mclsMPL and preselects
 * RelateTabIndex. On OK it stores the newly chosen index back into RelateTabIndex and closes with
 * true.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaDex
{
    public partial class wndRelateMove : Window
    {
        private string mstrTitle = "";
        public string WindowTitle
        {
            get { return mstrTitle; }
            set { mstrTitle = value; }
        }

        /// <summary>
        /// Must be set before the window loads, since Window_Loaded reads its mlstRelateTab list.
        /// </summary>
        public clsMyplanList mclsMPL;

        private int mintRelateTabIndex;
        public int RelateTabIndex
        {
            get { return mintRelateTabIndex; }
            set { mintRelateTabIndex = value; }
        }

        public wndRelateMove()
        {
            InitializeComponent();
        }

        #region ウィンドウイベント等

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;

            // Items are added in list order, so a combo index is also an index into mlstRelateTab.
            for (int i = 0; i < mclsMPL.mlstRelateTab.Count; i++)
            {
                cmbSelectLink.Items.Add(mclsMPL.mlstRelateTab[i]);
            }
            cmbSelectLink.SelectedIndex = mintRelateTabIndex;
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
            // Choosing the current tab again is refused with a message, and the dialog stays open.
            if (cmbSelectLink.SelectedIndex == mintRelateTabIndex)
            {
                MessageBox.Show("移動先のタブが変更されていません。", "移動（タブ）", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            mintRelateTabIndex = cmbSelectLink.SelectedIndex;
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion
    }
}
