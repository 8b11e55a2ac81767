/*
 * A WPF control that shows an image with a caption and acts on mouse input in one of two modes.
 * With DispMode 1 it stands for a plan file: a double-click offers to launch the planner on
 * PlanFile and then shuts this application down. In any other mode a double-click opens the
 * displayed image in its associated program, after an optional consent dialog. In TeianMode 1 a
 * left-button press instead drags the plan file or the image out as a file drop. Callers set
 * PlanFile, ProgramDir, DispMode and mclsMPL before these handlers run, and call ImagePath to load
 * the picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VelvaDex
{
    /// <summary>
    /// customImgView.xaml の相互作用ロジック
    /// </summary>
    public partial class customImgView : UserControl
    {
        public clsMyplanList mclsMPL;
        private String mstrPlanFile = "";
        private String mstrProgramDir = "";
        private String mstrImagePath = "";
        /// <summary>
        /// A value of 1 selects plan mode. Any other value makes the handlers work on the image
        /// path.
        /// </summary>
        private int mintDispMode;

        public int DispMode
        {
            get
            {
                return mintDispMode;
            }
            set
            {
                mintDispMode = value;
            }
        }
        public String PlanFile
        {
            get
            {
                return mstrPlanFile;
            }
            set
            {
                mstrPlanFile = value;
            }
        }
        public String ProgramDir
        {
            get
            {
                return mstrProgramDir;
            }
            set
            {
                mstrProgramDir = value;
            }
        }

        public customImgView()
        {
            InitializeComponent();
        }

        public void ImagePath(String strPath, String strDisp)
        {
            mstrImagePath = strPath;
            if (File.Exists(mstrImagePath))
            {
                String str = mstrImagePath;
                // The file is read into memory in one call, so no handle on it stays open. The
                // WriteableBitmap copies the decoded pixels, which is why the stream can be closed
                // right after.
                MemoryStream stream = new MemoryStream(File.ReadAllBytes(str));
                WriteableBitmap bitmap = new WriteableBitmap(BitmapFrame.Create(stream));
                stream.Close();

                image1.Source = (ImageSource)bitmap;
                stream.Dispose();
                // An empty caption falls back to the image's file name.
                if (strDisp.Length == 0)
                {
                    label2.Content = System.IO.Path.GetFileName(mstrImagePath);
                }
                else
                {
                    label2.Content = strDisp;
                }
            }
            else
            {
                // A missing file clears both picture and caption, so an earlier image is not left
                // on screen.
                image1.Source = null;
                label2.Content = "";
            }
        }

        public void customImgView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The double-click event fires for any button, so this limits the action to the left
            // one.
            if (e.LeftButton != MouseButtonState.Pressed) return;
            if (App.IsPremiumMember == false) return;

            if (mintDispMode == 1)
            {
                // In TeianMode 1 the plan is dragged on button-down instead, so launching is
                // blocked here.
                if (App.TeianMode == 1) return;

                if (File.Exists(mstrPlanFile))
                {
                    wndAppExecMsg msgWindow = new wndAppExecMsg();
                    msgWindow.WindowTitle = "MyPlanManager";
                    msgWindow.WindowMessage = "プランナーを起動します。";
                    msgWindow.AppType = 0;
                    if ((bool)msgWindow.ShowDialog())
                    {
                        String StartArg = "";
                        // Each entry in App.mlstParameter is added with a leading space. For
                        // example, ["/A", "/B"] gives " /A /B", which follows the quoted plan file
                        // and /MYPLAN_MODE.
                        for (int i = 0; i < App.mlstParameter.Count; i++)
                        {
                            StartArg = StartArg + " " + App.mlstParameter[i];
                        }

                        try
                        {
                            // Both the executable path, built from ProgramDir and
                            // App.mstrPlannerExe, and the plan path are quoted, so paths
                            // containing spaces stay single arguments.
                            System.Diagnostics.Process.Start("\"" + mstrProgramDir + "\\" + App.mstrPlannerExe + "\"", "\"" + mstrPlanFile + "\" /MYPLAN_MODE" + StartArg);
                        }
                        catch
                        {
                            //ファイルが開けなかった場合のエラー処理
                            MessageBox.Show("指定したファイルを開けませんでした。", "ファイルを開く", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        //プランナーを起動するので、自身は終了する
                        App.PackMode = 0;
                        // Shutdown follows whether or not the launch succeeded, with PackMode
                        // reset to 0 beforehand.
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }
            else
            {
                if (File.Exists(mstrImagePath))
                {
                    // The same consent flow as the DXF view: accepting with NextDisp ticked clears
                    // the shared flag, and declining returns.
                    if (mclsMPL.mblnImageOpenMessage == true)
                    {
                        wndConsentMsg msgWindow = new wndConsentMsg();
                        msgWindow.Comment = "当社製品以外のアプリケーションソフトの起動について\r\n\r\n当社製品以外のアプリケーションソフトの起動・保存及びデータの\r\n不具合につきましては、当社サポート対象外となります。\r\n\r\nファイルを開く場合は承諾を押して下さい。";
                        if ((bool)msgWindow.ShowDialog())
                        {
                            if (msgWindow.NextDisp == true) mclsMPL.mblnImageOpenMessage = false;
                        }
                        else
                        {
                            return;
                        }
                    }

                    try
                    {
                        System.Diagnostics.Process.Start(mstrImagePath);
                    }
                    catch
                    {
                        //ファイルが開けなかった場合のエラー処理
                        MessageBox.Show("指定したファイルを開けませんでした。", "ファイルを開く", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        private void customImgView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is active only in TeianMode 1. In every other mode a press does nothing
            // here.
            if (App.TeianMode != 1) return;
            if (mintDispMode == 1)
            {
                if (File.Exists(mstrPlanFile))
                {
                    List<String> pathList = new List<String>();
                    pathList.Add(mstrPlanFile);
                    DataObject data = new DataObject(DataFormats.FileDrop, pathList.ToArray());
                    // DoDragDrop blocks until the drop finishes or is cancelled, with label1 as
                    // the drag source.
                    var dragDropEffect = DragDrop.DoDragDrop(label1, data, DragDropEffects.All);
                }
            }
            else
            {
                if (File.Exists(mstrImagePath))
                {
                    List<String> pathList = new List<String>();
                    pathList.Add(mstrImagePath);
                    DataObject data = new DataObject(DataFormats.FileDrop, pathList.ToArray());
                    var dragDropEffect = DragDrop.DoDragDrop(label1, data, DragDropEffects.All);
                }
            }
        }
    }
}
