/*
 * Hosts a tab control whose tabs each hold a customDataTabView list of folder links built from
 * mlstDirs, a list of search results where each entry carries up to three folder paths (Dxf,
 * Images, Teian). TabViewAdd rebuilds every tab from mlstDirs: the first tab lists all three
 * kinds, and the next three tabs list one kind each. The context menu and TabViewSelectDel act on
 * the selection in the current tab. They delete folders from disk, blank the matching path in
 * mlstDirs and then call TabViewAdd, so mlstDirs, not the list views, is what survives a refresh.
 * Callers fill mlstDirs and then call TabViewAdd; TabViewClear empties only the views.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;

namespace VelvaDex
{
    /// <summary>
    /// One search result in which each field is a folder path. An empty string means that kind of
    /// folder is absent: TabViewAdd skips it, and the delete handlers write it to mark a folder as
    /// removed.
    /// </summary>
    public class clsSearchItem
    {
        public string mstrDxf;
        public string mstrImages;
        public string mstrTeian;

        /// <summary>
        /// Starts every path empty, so the Length and Equals checks in customDataTabControl never
        /// meet null.
        /// </summary>
        public clsSearchItem()
        {
            mstrDxf = "";
            mstrImages = "";
            mstrTeian = "";
        }
    }

    /// <summary>
    /// ユーザー コントロール customDataTabControl.xaml の相互作用ロジック
    /// </summary>
    public partial class customDataTabControl : UserControl
    {
        public object mobjMain;
        /// <summary>
        /// Source list for every tab; entries are never removed here, only their paths are blanked
        /// after deletion.
        /// </summary>
        public List<clsSearchItem> mlstDirs = new List<clsSearchItem>();

        public customDataTabControl()
        {
            InitializeComponent();

            // タブ追加		
            for (int i = 0; i < tabControl1.Items.Count; i++)
            {
                TabItem tab = (TabItem)tabControl1.Items[i];
                // Each tab gets its own view and its own menu, because dataListViewMenu builds a
                // new ContextMenu on each call.
                tab.Content = DataTabViewCreate(dataListViewMenu());
            }

        }
        /// <summary>
        /// Both menu items find their target from whichever tab is selected when clicked, not from
        /// the list that opened the menu.
        /// </summary>
        private ContextMenu dataListViewMenu()
        {
            ContextMenu cm = new ContextMenu();
            cm.Name = "mnuDataView";

            MenuItem mi1 = new MenuItem();
            mi1.Header = "リンクを開く";
            mi1.Click += new System.Windows.RoutedEventHandler(this.miFileOpen_Click);
            cm.Items.Add(mi1);

            MenuItem mi2 = new MenuItem();
            mi2.Header = "フォルダ削除";
            mi2.Click += new System.Windows.RoutedEventHandler(this.miFileDel_Click);
            cm.Items.Add(mi2);

            return cm;
        }
        /// <summary>
        /// Deletes one folder after a confirmation whose default button is No (Button2). Nothing
        /// happens when no row is selected or the path is not an existing directory. If
        /// Directory.Delete throws, a warning is shown and mlstDirs is left untouched, so the row
        /// stays.
        /// </summary>
        private void miFileDel_Click(object sender, RoutedEventArgs e) 
        {
            TabItem tab = (TabItem)tabControl1.SelectedItem;
            customDataTabView vw = (customDataTabView)tab.Content;
            if (vw.listView1.SelectedItem == null) { return; }

            LinkFileData lnk = (LinkFileData)vw.listView1.SelectedItem;
            if (Directory.Exists(lnk.Link))
            {
                string strMsg = "「" + lnk.Name + "」のフォルダとフォルダ内のファイルを削除します。\r\nよろしいですか？";
                System.Windows.Forms.DialogResult reso = System.Windows.Forms.MessageBox.Show(strMsg, "フォルダ削除",
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (reso == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(lnk.Link, true);
                    }
                    catch
                    {
                        MessageBox.Show("フォルダを削除できませんでした。", "フォルダ削除", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Only the first entry with the same path in the slot that matches lnk.Tab is
                    // blanked. Tab 1, 2 and 3 pair with mstrDxf, mstrImages and mstrTeian, the
                    // same numbers TabViewAdd passes when it builds the rows.
                    for (int j = 0; j < mlstDirs.Count; j++)
                    {
                        clsSearchItem item = mlstDirs[j];
                        if(lnk.Tab == 1)
                        {
                            if(item.mstrDxf.Equals(lnk.Link))
                            {
                                item.mstrDxf = "";
                                break;
                            }
                        }
                        else if (lnk.Tab == 2)
                        {
                            if (item.mstrImages.Equals(lnk.Link))
                            {
                                item.mstrImages = "";
                                break;
                            }
                        }
                        else if (lnk.Tab == 3)
                        {
                            if (item.mstrTeian.Equals(lnk.Link))
                            {
                                item.mstrTeian = "";
                                break;
                            }
                        }
                    }
                    // Blanking the path keeps the rebuilt list from showing the deleted
                    // folder again.
                    // リスト更新
                    TabViewAdd();
                }
            }
        }
        /// <summary>
        /// Opens the selected folder in Explorer. An empty selection or a missing folder does
        /// nothing, and a failed launch shows a warning.
        /// </summary>
        private void miFileOpen_Click(object sender, RoutedEventArgs e)
        {
            TabItem tab = (TabItem)tabControl1.SelectedItem;
            customDataTabView vw = (customDataTabView)tab.Content;
            if (vw.listView1.SelectedItem == null) { return; }

            LinkFileData lnk = (LinkFileData)vw.listView1.SelectedItem;
            if (Directory.Exists(lnk.Link))
            {
                try
                {
                    // 指定のファイルをアプリケーションで実行(プロセスの開始)
                    System.Diagnostics.Process.Start("EXPLORER.EXE", lnk.Link);
                }
                catch
                {
                    MessageBox.Show("エクスプローラを開けませんでした。", "ファイルを開く", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        /// <summary>
        /// listView1 = { ... } is a nested initializer: it sets ContextMenu on the view's existing
        /// list instead of replacing the list.
        /// </summary>
        private customDataTabView DataTabViewCreate(ContextMenu ctm)
        {
            customDataTabView dataview = new customDataTabView()
            {
                Name = "tabView",
                listView1 = { ContextMenu = ctm },
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Visibility = Visibility.Visible
            };
            return dataview;
        }
        /// <summary>
        /// Hands obj to every tab's view; the views must already exist, which the constructor
        /// ensures.
        /// </summary>
        public void TabViewParent(object obj)
        {
            for (int i = 0; i < tabControl1.Items.Count; i++)
            {
                TabItem tab = (TabItem)tabControl1.Items[i];
                customDataTabView dataview = (customDataTabView)tab.Content;
                dataview.mobjMain = obj;
            }
        }
        /// <summary>
        /// Empties the list views and returns to the first tab but keeps mlstDirs, so a later
        /// TabViewAdd shows the same rows again.
        /// </summary>
        public void TabViewClear()
        {
            for (int i = 0; i < tabControl1.Items.Count; i++)
            {
                TabItem tab = (TabItem)tabControl1.Items[i];
                customDataTabView dataview = (customDataTabView)tab.Content;
                dataview.listView1.Items.Clear();
            }
            tabControl1.SelectedIndex = 0;
        }
        /// <summary>
        /// Selects every row of the current tab only and moves focus to its list.
        /// </summary>
        public void TabViewSelectAll()
        {
            // タブ
            TabItem tab = (TabItem)tabControl1.SelectedItem;
            customDataTabView vw = (customDataTabView)tab.Content;
            vw.listView1.SelectAll();
            vw.listView1.Focus();
        }
        /// <summary>
        /// Setting SelectedIndex to -1 clears the whole selection, including rows selected by
        /// SelectAll.
        /// </summary>
        public void TabViewSelectCancel()
        {
            // タブ
            TabItem tab = (TabItem)tabControl1.SelectedItem;
            customDataTabView vw = (customDataTabView)tab.Content;
            vw.listView1.SelectedIndex = -1;
        }
        /// <summary>
        /// Deletes every selected folder without asking. A row whose folder no longer exists still
        /// has its path blanked, while a row whose delete throws is skipped and keeps its path. The
        /// list is rebuilt only after the loop, so SelectedItems does not change while it is being
        /// read.
        /// </summary>
        public void TabViewSelectDel()
        {
            // タブ
            TabItem tab = (TabItem)tabControl1.SelectedItem;
            customDataTabView vw = (customDataTabView)tab.Content;

            for (int i = 0; i < vw.listView1.SelectedItems.Count; i++)
            {
                LinkFileData lnk = (LinkFileData)vw.listView1.SelectedItems[i];
                if (Directory.Exists(lnk.Link))
                {
                    try
                    {
                        Directory.Delete(lnk.Link, true);
                    }
                    catch
                    {
                        continue;
                    }
                }
                for (int j = 0; j < mlstDirs.Count; j++)
                {
                    clsSearchItem item = mlstDirs[j];
                    if (lnk.Tab == 1)
                    {
                        if (item.mstrDxf.Equals(lnk.Link))
                        {
                            item.mstrDxf = "";
                            break;
                        }
                    }
                    else if (lnk.Tab == 2)
                    {
                        if (item.mstrImages.Equals(lnk.Link))
                        {
                            item.mstrImages = "";
                            break;
                        }
                    }
                    else if (lnk.Tab == 3)
                    {
                        if (item.mstrTeian.Equals(lnk.Link))
                        {
                            item.mstrTeian = "";
                            break;
                        }
                    }
                }

            }
            // リスト更新
            TabViewAdd();
        }
        /// <summary>
        /// Rebuilds every tab from mlstDirs. For example, with two entries, one holding Dxf and
        /// Teian paths and one holding only an Images path, tab 0 gets three rows in the order Dxf,
        /// Teian, Images, while tabs 1, 2 and 3 get one row each. Tabs past index 3 are only
        /// cleared.
        /// </summary>
        public void TabViewAdd()
        {
            // Labels are indexed by the same number as the kind of link; index 0 is not used when
            // building rows.
            string[] strTab = new string[4] {"ＡＬＬ","ＤＸＦ", "Images","TeianData" };
            for (int i = 0; i < tabControl1.Items.Count; i++)
            {
                TabItem tab = (TabItem)tabControl1.Items[i];
                customDataTabView view = (customDataTabView)tab.Content;
                view.listView1.Items.Clear();
                if(i == 0)
                {
                    for (int j = 0; j < mlstDirs.Count; j++)
                    {
                        clsSearchItem item = mlstDirs[j];
                        if (item.mstrDxf.Length > 0)
                        {
                            LinkFileData lnk = new LinkFileData(item.mstrDxf, 1, strTab[1], 1);
                            view.listView1.Items.Add(lnk);
                        }
                        if (item.mstrImages.Length > 0)
                        {
                            LinkFileData lnk = new LinkFileData(item.mstrImages, 2, strTab[2], 1);
                            view.listView1.Items.Add(lnk);
                        }
                        if (item.mstrTeian.Length > 0)
                        {
                            LinkFileData lnk = new LinkFileData(item.mstrTeian, 3, strTab[3], 1);
                            view.listView1.Items.Add(lnk);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < mlstDirs.Count; j++)
                    {
                        clsSearchItem item = mlstDirs[j];
                        if (i == 1)
                        {
                            if (item.mstrDxf.Length > 0)
                            {
                                LinkFileData lnk = new LinkFileData(item.mstrDxf, 1, strTab[1], 1);
                                view.listView1.Items.Add(lnk);
                            }
                        }
                        else if (i == 2)
                        {
                            if (item.mstrImages.Length > 0)
                            {
                                LinkFileData lnk = new LinkFileData(item.mstrImages, 2, strTab[2], 1);
                                view.listView1.Items.Add(lnk);
                            }
                        }
                        else if (i == 3)
                        {
                            if (item.mstrTeian.Length > 0)
                            {
                                LinkFileData lnk = new LinkFileData(item.mstrTeian, 3, strTab[3], 1);
                                view.listView1.Items.Add(lnk);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the selection in every tab except the newly selected one, so rows picked earlier
        /// on another tab are no longer selected when that tab is shown again.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < tabControl1.Items.Count; i++)
            {
                if (tabControl1.SelectedIndex != i)
                {
                    TabItem tab = (TabItem)tabControl1.Items[i];
                    customDataTabView view = (customDataTabView)tab.Content;
                    view.listView1.SelectedIndex = -1;
                }
            }
        }
    }
}
