/*
 * A WinForms user control that shows a DXF file through an ActiveX viewer, with a caption label
 * docked below it. SetImagePath points the viewer at a file and sets the caption. WndProc watches
 * raw left-button messages on the control. A double-click opens the file in its associated
 * program, for premium members only, after an optional consent dialog. A button-down in TeianMode
 * 1 starts a drag of the file path. The caller must assign mclsMPL before a double-click can reach
 * the consent check, because that check reads its flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelvaDex {
    public partial class customDxfView : UserControl {
        public clsMyplanList mclsMPL;

        public customDxfView() {
            InitializeComponent();
            axPlannerDXFViewer1.Parent = this;
        }

        public void SetImagePath(String strPath, String strDisp) {
            axPlannerDXFViewer1.ImagePath = strPath;
            axPlannerDXFViewer1.Refresh();
            // An empty caption falls back to the file-name part of the path. For example,
            // "C:\plans\a.dxf" with "" shows "a.dxf".
            if (strDisp.Length == 0) {
                label1.Text = System.IO.Path.GetFileName(strPath);
            } else {
                label1.Text = strDisp;
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m) {
            // The base handler runs first, so the viewer still gets normal message handling and
            // the checks below only add behaviour on top.
            base.WndProc(ref m);

            if (m.Msg == (int)WM.WM_LBUTTONDBLCLK) {          //WM_LBUTTONDBLCLK
                                                    //ダブルクリック
                if (App.IsPremiumMember == false) return;
                if (System.IO.File.Exists(axPlannerDXFViewer1.ImagePath) == true) {
                    // Once the user accepts with NextDisp ticked, the shared flag is cleared, so
                    // later double-clicks on any view using the same mclsMPL skip the dialog.
                    // Declining returns without opening anything.
                    if (mclsMPL.mblnImageOpenMessage == true) {
                        wndConsentMsg msgWindow = new wndConsentMsg();
                        msgWindow.Comment = "当社製品以外のアプリケーションソフトの起動について\r\n\r\n当社製品以外のアプリケーションソフトの起動・保存及びデータの\r\n不具合につきましては、当社サポート対象外となります。\r\n\r\nファイルを開く場合は承諾を押して下さい。";
                        if ((bool)msgWindow.ShowDialog()) {
                            if (msgWindow.NextDisp == true) mclsMPL.mblnImageOpenMessage = false;
                        } else {
                            return;
                        }
                    }
                    try {
                        // Starting a process from a document path opens it with the program the
                        // shell associates with its extension. Any failure is caught and reported
                        // as a warning.
                        System.Diagnostics.Process.Start(axPlannerDXFViewer1.ImagePath);
                    } catch {
                    //ファイルが開けなかった場合のエラー処理
                    MessageBox.Show("指定したファイルを開けませんでした。", "ファイルを開く", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            if (m.Msg == (int)WM.WM_LBUTTONDOWN) {          //WM_LBUTTONDOWN
                if (App.TeianMode != 1) return;
                if (System.IO.File.Exists(axPlannerDXFViewer1.ImagePath) == true) {
                    List<String> pathList = new List<String>();
                    pathList.Add(axPlannerDXFViewer1.ImagePath);
                    // The FileDrop format with a one-element path array lets drop targets such as
                    // Explorer treat the drag as a real file.
                    DataObject data = new DataObject(System.Windows.Forms.DataFormats.FileDrop, pathList.ToArray());
                    DragDropEffects dragDropEffect = this.DoDragDrop(data, DragDropEffects.All);
                }
            }
        }
    }
}

namespace VelvaDex {
    /// <summary>
    /// Window messages that the DXF views handle.
    /// </summary>
    public enum WM {
        /// <summary>
        /// These are the standard Win32 message numbers for left-button down and left-button
        /// double-click.
        /// </summary>
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONDBLCLK = 0x0203
    }
}
