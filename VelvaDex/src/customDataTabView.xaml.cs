/*
 * Code-behind for a list of links. Selecting items enables the delete button on the owning
 * MainWindow. Double-clicking an item whose link is an existing folder opens that folder in
 * Explorer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace VelvaDex
{
    /// <summary>
    /// customDataTabView.xaml の相互作用ロジック
    /// </summary>
    public partial class customDataTabView : UserControl
    {
        /// <summary>
        /// Must be set to the MainWindow before the list's selection changes, since the handler
        /// casts it to MainWindow.
        /// </summary>
        public object mobjMain;

        public customDataTabView()
        {
            InitializeComponent();
        }

        #region クリックイベント

        // リストビューの選択変更
        private void listView1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (listView1.SelectedItems.Count != 0)
            {
                MainWindow objMain = (MainWindow)mobjMain;
                objMain.btnSelectDel.IsEnabled = true;
            }
            else
            {
                MainWindow objMain = (MainWindow)mobjMain;
                objMain.btnSelectDel.IsEnabled = false;
            }
        }

        // ダブルクリック
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (listView1.SelectedItem == null)
            {
                return;
            }

            LinkFileData objLink = (LinkFileData)listView1.SelectedItem;
            // Only existing folders are opened; a file path or a missing path does nothing on
            // double-click.
            if (Directory.Exists(objLink.Link))
            {
                try
                {
                    Process.Start("EXPLORER.EXE", objLink.Link);
                }
                catch (Exception)
                {
                    // If Explorer cannot be started, a warning is shown instead of letting the
                    // exception escape.
                    MessageBox.Show("エクスプローラを開けませんでした。", "ファイルを開く", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
        }

        #endregion
    }
}
