/*
 * Shows the plans in the planner's data folder and opens the plan-manager dialogs. The constructor
 * resolves the data and program folders, registers the Link-FileBox tab, shares mclsMPL with the
 * link box and builds the view with ShowPlans. ShowPlans rebuilds the plan tiles and the data
 * tab's folder list from the *.PLA files, but shows images and DXF drawings only for the first
 * plan it finds. The button handlers open dialogs and, when the user accepts, record groups, links
 * or ribbon flags in shared state. Importing and deleting folders both end by calling ShowPlans
 * again.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace VelvaDex
{
    /// <summary>
    /// The plan manager's window: a tile for each plan in the data folder and for its images, the DXF views of its
    /// drawings, the Link-FileBox, the plan data folders, and a button for each dialog. Every control and dialog shares
    /// one clsMyplanList.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The one list passed to the tiles, views, link box and dialogs, so all of them see the
        /// same groups and tabs.
        /// </summary>
        private clsMyplanList mclsMPL = new clsMyplanList();
        private string mstrDataDir;
        private string mstrProgramDir;
        /// <summary>
        /// Both ribbon flags start true and are replaced only when wndRibbonUser is accepted.
        /// </summary>
        private bool mblnRibbonUser1 = true;
        private bool mblnRibbonUser2 = true;

        public MainWindow()
        {
            InitializeComponent();
            BribeRio.clsDirectory objDir = new BribeRio.clsDirectory();
            mstrDataDir = objDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_PLANNER);
            mstrProgramDir = objDir.GetAppInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_PLANNER);
            // Added before any link is registered, so index 0 exists when link tab names are read
            // in the link handlers.
            mclsMPL.mlstRelateTab.Add("Link-FileBox");
            linkFileBox.mclsMPL = mclsMPL;
            dataTabControl.TabViewParent(this);
            ShowPlans();
        }

        /// <summary>The plan's folder of that kind, or "" when it does not exist.</summary>
        private string ExistingFolderOf(string strKind, string strPlan)
        {
            // The path is data folder, then kind, then plan name, for example data\DXF\House1.
            string strFolder = Path.Combine(Path.Combine(mstrDataDir, strKind), strPlan);
            // An empty string means the folder is missing, and callers test Length > 0.
            return Directory.Exists(strFolder) ? strFolder : "";
        }

        /// <summary>A tile for each plan, then the first plan's images and drawings, and every plan's data folders.</summary>
        private void ShowPlans()
        {
            // Both lists are cleared before the data-folder check, so a missing folder leaves an
            // empty view.
            tilePanel.Children.Clear();
            dataTabControl.mlstDirs.Clear();
            if (!Directory.Exists(mstrDataDir))
            {
                return;
            }
            // "First plan" below means whichever file GetFiles returns first.
            string[] strPlans = Directory.GetFiles(mstrDataDir, "*.PLA");
            foreach (string strPlanFile in strPlans)
            {
                string strPlan = Path.GetFileNameWithoutExtension(strPlanFile);
                customImgView tile = new customImgView();
                tile.mclsMPL = mclsMPL;
                tile.DispMode = 1;
                tile.PlanFile = strPlanFile;
                tile.ProgramDir = mstrProgramDir;
                tile.label2.Content = strPlan;
                tilePanel.Children.Add(tile);

                clsSearchItem item = new clsSearchItem();
                // A missing folder is stored as "".
                item.mstrDxf = ExistingFolderOf("DXF", strPlan);
                item.mstrImages = ExistingFolderOf("Images", strPlan);
                item.mstrTeian = ExistingFolderOf("TeianData", strPlan);
                dataTabControl.mlstDirs.Add(item);
            }
            // Runs even when there are no plans, so the tab view follows the emptied list.
            dataTabControl.TabViewAdd();
            if (strPlans.Length == 0)
            {
                return;
            }
            // Image and drawing tiles are built only for this plan.
            string strFirst = Path.GetFileNameWithoutExtension(strPlans[0]);
            string strImages = ExistingFolderOf("Images", strFirst);
            if (strImages.Length > 0)
            {
                foreach (string strImage in Directory.GetFiles(strImages))
                {
                    customImgView tile = new customImgView();
                    tile.mclsMPL = mclsMPL;
                    tile.ImagePath(strImage, "");
                    tilePanel.Children.Add(tile);
                }
            }
            // A new WinForms panel replaces the old one in dxfHost even when it stays empty, so
            // drawings from a previous call are dropped.
            System.Windows.Forms.FlowLayoutPanel dxfPanel = new System.Windows.Forms.FlowLayoutPanel();
            string strDxfFolder = ExistingFolderOf("DXF", strFirst);
            if (strDxfFolder.Length > 0)
            {
                // Each drawing gets two views, a customDxfView and a customDxfViewT.
                foreach (string strDxf in Directory.GetFiles(strDxfFolder, "*.DXF"))
                {
                    customDxfView view = new customDxfView();
                    view.mclsMPL = mclsMPL;
                    view.SetImagePath(strDxf, "");
                    dxfPanel.Controls.Add(view);
                    customDxfViewT viewT = new customDxfViewT();
                    viewT.mclsMPL = mclsMPL;
                    viewT.SetImagePath(strDxf, "");
                    dxfPanel.Controls.Add(viewT);
                }
            }
            dxfHost.Child = dxfPanel;
        }

        private void btnPlanMake_Click(object sender, RoutedEventArgs e)
        {
            wndPlanMake dlg = new wndPlanMake();
            dlg.Owner = this;
            dlg.WindowTitle = "新規プラン";
            dlg.DataDir = mstrDataDir;
            dlg.mclsMPL = mclsMPL;
            // A group is recorded only when the dialog is accepted with GroupMode 0.
            if (dlg.ShowDialog() == true && dlg.GroupMode == 0)
            {
                clsMyplanListGroup group = new clsMyplanListGroup();
                group.mstrGroupName = dlg.GroupName;
                mclsMPL.mlstMplGroup.Add(group);
            }
        }

        private void btnGroupMake_Click(object sender, RoutedEventArgs e)
        {
            wndGroupMake dlg = new wndGroupMake();
            dlg.Owner = this;
            dlg.WindowTitle = "新規グループ";
            dlg.mclsMPL = mclsMPL;
            if (dlg.ShowDialog() == true)
            {
                clsMyplanListGroup group = new clsMyplanListGroup();
                group.mstrGroupName = dlg.GroupTitle;
                mclsMPL.mlstMplGroup.Add(group);
            }
        }

        private void btnGroupProperty_Click(object sender, RoutedEventArgs e)
        {
            // With no groups the dialog is not shown; otherwise it shows the first group's name.
            if (mclsMPL.mlstMplGroup.Count == 0)
            {
                return;
            }
            wndGroupProperty dlg = new wndGroupProperty();
            dlg.Owner = this;
            dlg.WindowTitle = "グループのプロパティ";
            dlg.GroupName = mclsMPL.mlstMplGroup[0].mstrGroupName;
            // The dialog result is not used.
            dlg.ShowDialog();
        }

        private void btnRelateSelect_Click(object sender, RoutedEventArgs e)
        {
            wndRelateSelect dlg = new wndRelateSelect();
            dlg.Owner = this;
            dlg.WindowTitle = "リンク登録";
            dlg.mclsMPL = mclsMPL;
            // A negative RelateTabIndex means no tab was chosen, and nothing is added.
            if (dlg.ShowDialog() == true && dlg.RelateTabIndex >= 0)
            {
                foreach (string strPath in dlg.mlstSelect)
                {
                    // The last argument is 1 for an existing folder and 0 for anything else,
                    // including a path that does not exist.
                    linkFileBox.listView1.Items.Add(new LinkFileData(strPath, dlg.RelateTabIndex, mclsMPL.mlstRelateTab[dlg.RelateTabIndex],
                                                                     Directory.Exists(strPath) ? 1 : 0));
                }
            }
        }

        private void btnRelateMove_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected link nothing happens.
            LinkFileData link = linkFileBox.listView1.SelectedItem as LinkFileData;
            if (link == null)
            {
                return;
            }
            wndRelateMove dlg = new wndRelateMove();
            dlg.Owner = this;
            dlg.WindowTitle = "リンク移動";
            dlg.mclsMPL = mclsMPL;
            // The dialog starts on the link's current tab, and on OK both the tab index and its
            // name are updated.
            dlg.RelateTabIndex = link.Tab;
            if (dlg.ShowDialog() == true)
            {
                link.Tab = dlg.RelateTabIndex;
                link.TabName = mclsMPL.mlstRelateTab[dlg.RelateTabIndex];
                // Makes the list view redraw the edited entry.
                linkFileBox.listView1.Items.Refresh();
            }
        }

        private void btnRibbonUser_Click(object sender, RoutedEventArgs e)
        {
            wndRibbonUser dlg = new wndRibbonUser();
            dlg.Owner = this;
            dlg.WindowTitle = "リボン表示";
            // Passes the window's top-left corner to the dialog.
            dlg.WindowPos = new Point(Left, Top);
            dlg.mblnRibbonUser1 = mblnRibbonUser1;
            dlg.mblnRibbonUser2 = mblnRibbonUser2;
            if (dlg.ShowDialog() == true)
            {
                mblnRibbonUser1 = dlg.mblnRibbonUser1;
                mblnRibbonUser2 = dlg.mblnRibbonUser2;
            }
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            clsImportList import = new clsImportList();
            import.ReadBackup(dlg.SelectedPath);
            // The backup is copied into the data folder and its DXF, Images and TeianData
            // subfolders, and the view is rebuilt only when FileCopy returns true.
            if (import.FileCopy(mstrDataDir, Path.Combine(mstrDataDir, "DXF"), Path.Combine(mstrDataDir, "Images"), Path.Combine(mstrDataDir, "TeianData")))
            {
                ShowPlans();
            }
        }

        private void btnBasicFlat_Click(object sender, RoutedEventArgs e)
        {
            wndBasicFlat dlg = new wndBasicFlat();
            dlg.Owner = this;
            dlg.WindowTitle = "MyPlanManager";
            dlg.ShowDialog();
        }

        private void btnSelectDel_Click(object sender, RoutedEventArgs e)
        {
            wndMessageDlg dlg = new wndMessageDlg();
            dlg.Owner = this;
            dlg.WindowTitle = "フォルダ削除";
            dlg.Comment = "選択したフォルダを削除します。";
            if (dlg.ShowDialog() == true)
            {
                // The deletion is followed by a full rebuild so that the tiles and the folder list
                // match the disk.
                dataTabControl.TabViewSelectDel();
                ShowPlans();
            }
        }
    }
}
