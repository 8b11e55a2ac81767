/*
 * Shows LinkFileData entries in a list and lets the user open them or drag them out. A
 * double-click only works for premium users. It may first show a consent dialog, whose "don't show
 * again" state lives on the shared mclsMPL. It then opens a Type 1 entry as a folder in Explorer,
 * or any other entry as a file. Dragging with the left button, only in TeianMode 1, hands the
 * selected file entry to other applications as a file drop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace VelvaDex
{
    /// <summary>
    /// customLstView.xaml の相互作用ロジック
    /// </summary>
    public partial class customLstView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Assigned by the owner; must be set before a premium user double-clicks, because the
        /// consent flag is read and cleared through it.
        /// </summary>
        public clsMyplanList mclsMPL;

        public customLstView()
        {
            InitializeComponent();
        }

        //****************************************************************************
        //* About listView1 MouseDoubleClick
        //* listView1_MouseDoubleClick
        //*
        //* Function Detail
        //* listView1 MouseDoubleClick EventProcess
        //****************************************************************************
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on empty space, with nothing selected, is ignored.
            if (this.listView1.SelectedItem == null)
            {
                return;
            }
            // Non-premium users get no feedback at all; the click is simply dropped.
            if(App.IsPremiumMember == false)
            {
                return;
            }
            // The consent dialog appears only while this flag is true. Cancelling it aborts the
            // open, while accepting it lets the open go ahead.
            if (mclsMPL.mblnLinkOpenMessage == true)
            {
                wndConsentMsg wndMsg = new wndConsentMsg()
                {
                    Comment = "リンクを開く\r\n\r\n" +
                        "リンク先ファイルの起動・保存及びデータ不具合につきましては、\r\n" +
                        "当社サポート対象外となります。\r\n" +
                        "ファイルを開く場合は承諾を押して下さい。"
                };
                if (wndMsg.ShowDialog() == true)
                {
                    // When the dialog reports NextDisp, the flag is cleared, so later
                    // double-clicks on this clsMyplanList skip the dialog.
                    if (wndMsg.NextDisp == true)
                    {
                        mclsMPL.mblnLinkOpenMessage = false;
                    }
                }
                else
                {
                    return;
                }
            }
            LinkFileData lfdPos;
            lfdPos = (LinkFileData)this.listView1.SelectedItem;

            // Type 1 entries are folders: a missing directory is ignored silently. The path is
            // quoted so that Explorer receives a path containing spaces as a single argument.
            if (lfdPos.Type == 1)
            {
                if(System.IO.Directory.Exists(lfdPos.Link) == false)
                {
                    return;
                }
                try
                {
                    System.Diagnostics.Process.Start("EXPLORER.EXE", "\"" + lfdPos.Link + "\"");
                }
                catch
                {
                    System.Windows.MessageBox.Show("エクスプローラを開けませんでした。", "ファイルを開く",
                      MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                return;
            }
            // Every other type is treated as a file path; a missing file returns without a
            // message.
            if(System.IO.File.Exists(lfdPos.Link) == false)
            {
                return;
            }
            try
            {
                System.Diagnostics.Process.Start(lfdPos.Link);
            }
            catch
            {
                System.Windows.MessageBox.Show("指定したファイルを開けませんでした。", "ファイルを開く",
                  MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Gives the list keyboard focus on any press, even on an already selected row.
        /// </summary>
        public void listView1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.listView1.Focus();
        }

        private void listView1_MouseMove(object sender, MouseEventArgs e)
        {
            // Drag-out is enabled only in TeianMode 1.
            if (App.TeianMode != 1)
            {
                return;
            }
            // The drag starts on the first move while the button is held, with no minimum
            // distance, and only for the current selection.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ListView lstListView;
                lstListView = (ListView)sender;

                if (listView1.SelectedItem == null)
                {
                    return;
                }
                LinkFileData dsdPos;
                dsdPos = (LinkFileData)listView1.SelectedItem;
                // Folder entries cannot be dragged; only file entries produce a drop.
                if (dsdPos.Type == 1)
                {
                    return;
                }
                List<string> aryLists = new List<string>();
                aryLists.Add(dsdPos.Link);

                // FileDrop expects a string array of paths, so the single link is wrapped in a
                // one-element array.
                var dataObj = new DataObject(DataFormats.FileDrop, aryLists.ToArray());

                // Blocks until the drop finishes or is cancelled. Offering every effect lets the
                // target choose copy, move or link.
                DragDrop.DoDragDrop(lstListView, dataObj, DragDropEffects.All);
            }
        }

    }
}
