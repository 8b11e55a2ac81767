/*
 * Wraps an ActiveX DXF viewer and a caption label in a Windows Forms control. SetImagePath points
 * the viewer at a file and sets the caption. WndProc lets the base control handle each message
 * first and then reacts to two mouse messages: one opens the file in its associated application,
 * the other starts a file drag. mclsMPL must be set before the open path runs, and its
 * mblnImageOpenMessage flag is shared state that the consent dialog can turn off.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace VelvaDex
{
    public partial class customDxfViewT : UserControl
    {
        public clsMyplanList mclsMPL;

        public customDxfViewT()
        {
            InitializeComponent();
            axPlannerDXFViewerT1.Parent = this;
        }
        /// <summary>
        /// An empty strDisp falls back to the file name, so a path ending in \plan.dxf shows
        /// "plan.dxf".
        /// </summary>
        public void SetImagePath(string strPath, string strDisp)
        {
            axPlannerDXFViewerT1.ImagePath = strPath;
            axPlannerDXFViewerT1.Refresh();

            if (strDisp.Length == 0)
            {
                label1.Text = Path.GetFileName(strPath);
            }
            else
            {
                label1.Text = strDisp;
            }

        }
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Opening is allowed only for premium members and only for files that exist. The
            // consent dialog runs only while mblnImageOpenMessage is true, and any result other
            // than true returns without opening.
            if (m.Msg == 0x0203)
            {
                if (App.IsPremiumMember == false)
                {
                    return;
                }
                if (File.Exists(axPlannerDXFViewerT1.ImagePath))
                {
                    if (mclsMPL.mblnImageOpenMessage)
                    {
                        wndConsentMsg wConsent = new wndConsentMsg();
                        wConsent.Comment = "当社製品以外のアプリケーションソフトの起動について\r\n\r\n当社製品以外のアプリケーションソフトの起動・保存及びデータの\r\n不具合につきましては、当社サポート対象外となります。\r\n\r\nファイルを開く場合は承諾を押して下さい。";
                        bool? isWindowOpen = wConsent.ShowDialog();
                        if (isWindowOpen == true && isWindowOpen != null)
                        {
                            // Ticking NextDisp turns the flag off, so later opens skip the dialog.
                            if (wConsent.NextDisp)
                            {
                                mclsMPL.mblnImageOpenMessage = false;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    try
                    {
                        System.Diagnostics.Process.Start(axPlannerDXFViewerT1.ImagePath);
                    }
                    catch
                    {
                        MessageBox.Show("指定したファイルを開けませんでした。", "ファイルを開く", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else if (m.Msg == 0x0201)// L button
            {
                if (App.TeianMode != 1)
                {
                    return;
                }

                if (File.Exists(axPlannerDXFViewerT1.ImagePath))
                {
                    List<string> files = new List<string>();
                    files.Add(axPlannerDXFViewerT1.ImagePath);

                    // Runs only when App.TeianMode is 1. The drag carries a FileDrop array with
                    // one element, so a drop target receives the path as a dropped file.
                    DataObject data = new DataObject(DataFormats.FileDrop, files.ToArray());

                    this.DoDragDrop(data, DragDropEffects.All);
                }
            }
        }
    }
}
