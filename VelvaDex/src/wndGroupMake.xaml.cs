/*
 * Asks for a new group name and accepts it only after three checks in order: it must not be empty,
 * must contain no character that Path.GetInvalidFileNameChars rejects, and must not already be
 * taken. The taken check reads mclsMPL.mlstMplGroup, so mclsMPL must be assigned before OK is
 * pressed. On success GroupTitle holds the name and DialogResult becomes true. Each failed check
 * shows a warning and returns focus to the text box, with the dialog still open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace VelvaDex
{
    /// <summary>
    /// wndGroupMake.xaml の相互作用ロジック
    /// </summary>
	public partial class wndGroupMake : System.Windows.Window
	{
        public clsMyplanList mclsMPL;
        private string mstrTitle = "";
        private string mstrGroup = "";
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
        /// <summary>
        /// Serves only as an output: Window_Loaded does not copy it into the text box, so a value
        /// set beforehand is not shown.
        /// </summary>
        public string GroupTitle
        {
            get
            {
                return mstrGroup;
            }
            set
            {
                mstrGroup = value;
            }
        }
        public wndGroupMake()
		{
			this.InitializeComponent();
			
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;
            textBox1.Focus();
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            string strGroup = textBox1.Text;
            char[] contains = Path.GetInvalidFileNameChars();
            if (strGroup.Length == 0)
            {
                System.Windows.MessageBox.Show("グループ名を入力して下さい。", "グループ名作成", MessageBoxButton.OK, MessageBoxImage.Warning);

                textBox1.Focus();
                return;
            }
            bool sw = false;
            // For example, "a/b" is rejected because '/' is in the invalid set.
            foreach (char c in contains)
            {
                if (strGroup.IndexOf(c) >= 0)
                {
                    sw = true;
                    break;
                }
            }
            if (sw)
            {
                System.Windows.MessageBox.Show("不正な文字が使用されています。", "グループ名作成", MessageBoxButton.OK, MessageBoxImage.Warning);

                textBox1.Focus();
                return;
            }

            if (IsGroupExist(strGroup))
            {
                System.Windows.MessageBox.Show("同一名のグループが存在します。", "グループ名作成", MessageBoxButton.OK, MessageBoxImage.Warning);

                textBox1.Focus();
                return;
            }

            mstrGroup = textBox1.Text;
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Equals is case-sensitive, so "Plan" and "plan" count as different groups. The fixed name
        /// checked last is treated as taken even when no group uses it.
        /// </summary>
        private bool IsGroupExist(string strGroupName)
        {
            bool sw = false;

            for (int i = 0; i < mclsMPL.mlstMplGroup.Count; i++)
            {
                clsMyplanListGroup clsG = mclsMPL.mlstMplGroup[i];
                if(clsG.mstrGroupName.Equals(strGroupName))
                {
                    sw = true;
                    break;
                }
            }
            if (sw == false && strGroupName.Equals("グループ指定外プラン"))
            {
                sw = true;
            }
            return sw;
        }
    }
}
