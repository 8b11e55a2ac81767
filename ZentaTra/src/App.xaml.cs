/*
 * Runs one job chosen by the command-line arguments at WPF startup: bulk conversion of older
 * layout files, printing a form through a print dialog, writing a PDF, or showing a splash screen.
 * The conversion, print and PDF modes look up the product-data and program folders through
 * BribeRio.clsDirectory. They build a layout folder path from a numeric or coded form kind and
 * pass the work to SelvoTro.clsLayoutConvert or MainWindow. The conversion and print modes end by
 * calling both the WinForms and WPF shutdown paths; the PDF mode does so after closing its splash.
 * The KERNEL32 imports read and stamp each layout folder's LAYOUTSETTING.INI.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace ZentaTra
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The TEMPDF and TEM modes replace this with a fresh instance before use; the PDF mode
        /// later reaches it through Application.Current to close it.
        /// </summary>
        public TSSplashWindow.clsSplash cSplash = new TSSplashWindow.clsSplash();
        /// <summary>
        /// Built when the App is constructed, so a MainWindow exists in every mode; the print and
        /// PDF modes call into it without showing it.
        /// </summary>
        public MainWindow mMain = new MainWindow();

        /// <summary>
        /// Set only by the TEMPRINT and TEMPDF modes; TEMCONV uses locals, so these stay empty
        /// after a conversion run.
        /// </summary>
        public string m_ProductFolder = "";
        public string m_ProgramFolder = "";

        // iniファイル書き込み
        [DllImport("KERNEL32.DLL")]
        public static extern uint
        WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        // iniファイル読み込み（戻り値がバイト配列）
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint
        GetPrivateProfileStringByByteArray(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, uint nSize, string lpFileName);

        // iniファイル読み込み（戻り値が文字列型）
        [DllImport("KERNEL32.DLL")]
        public static extern uint
        GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);




        /// <summary>
        /// The first argument selects the mode: TEMCONV, TEMPRINT, TEMPDF or TEM. Starting with no
        /// arguments selects no mode, as an unknown first argument does.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length == 0)
            {
                // Unlike the invalid-argument paths below, no shutdown is requested here.
                return;
            }

            if (e.Args[0] == "TEMCONV")
            {
                // TEMCONV needs exactly one more argument, the form code; any other count exits at
                // once.
                if (e.Args.Length != 2)
                {
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // Maps the form code to an index into FolderName: MT gives 0 (Mitumorisyo), KY
                // gives 1 (keiyakusyo), HC gives 2 (hacyusyo); any other code leaves -1 and exits.
                int n = -1;
                switch (e.Args[1])
                {
                    case "MT":
                        n = 0;
                        break;
                    case "KY":
                        n = 1;
                        break;
                    case "HC":
                        n = 2;
                        break;
                    default:
                        break;
                }
                if (n == -1)
                {
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                BribeRio.clsDirectory m_cDir = new BribeRio.clsDirectory();
                string ProductFolder = m_cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                string ProgramFolder = m_cDir.GetAppInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                // フォルダチェック
                string[] FolderName = new string[] { "Mitumorisyo", "keiyakusyo", "hacyusyo" };
                // The entries at indexes 8 and 9 (TEM9, HCS1) are flagged present unconditionally
                // below; the others depend on a matching _REPORT.EMP file.
                string[] ObjName = new string[] { "TEM1", "TEM2", "TEM3", "TEM4", "TEM5", "TEM6", "TEM7", "TEM8", "TEM9", "HCS1" };

                ZentaTra.frmMessageDlg frmMesssage = new frmMessageDlg();
                SelvoTro.clsLayoutConvert mClsLayoutConvert = new SelvoTro.clsLayoutConvert();
                // Only top-level subfolders whose names start with FORM_ are processed;
                // GetDirectories throws if the layout folder itself does not exist.
                string[] Folders = System.IO.Directory.GetDirectories(ProductFolder + "\\Layout\\" + FolderName[n], "FORM_*", System.IO.SearchOption.TopDirectoryOnly);

                for (int i = 0; i < Folders.Length; i++)
                {
                    bool MakeObj = true;
                    int FormSize = 0;
                    // A folder without LAYOUTSETTING.INI is always converted, with FormSize left
                    // at 0.
                    if (System.IO.File.Exists(Folders[i] + "\\LAYOUTSETTING.INI"))
                    {
                        StringBuilder sbRet = new StringBuilder(1024);
                        // Only a VERSION of exactly "1.0" marks the folder as already converted; a
                        // missing key returns the default "0.0", so the folder is converted.
                        GetPrivateProfileString("SETTINGS", "VERSION", "0.0", sbRet, (uint)sbRet.Capacity, Folders[i] + "\\LAYOUTSETTING.INI");
                        if (sbRet.ToString().Equals("1.0"))
                        {
                            MakeObj = false;
                        }
                        // The same StringBuilder is reused, and this call overwrites the VERSION
                        // text read above.
                        GetPrivateProfileString("SETTINGS", "SIZE", "0", sbRet, (uint)sbRet.Capacity, Folders[i] + "\\LAYOUTSETTING.INI");

                        // A missing SIZE key yields "0"; a non-numeric value makes Convert.ToInt32
                        // throw.
                        FormSize = Convert.ToInt32(sbRet.ToString());
                    }

                    if (MakeObj)
                    {
                        // The progress dialog appears only once some folder needs conversion;
                        // Refresh paints it because the loop below keeps the UI thread busy until
                        // it ends.
                        frmMesssage.Visible = true;
                        frmMesssage.Show();
                        frmMesssage.Refresh();

                        string[] Layouts = System.IO.Directory.GetFiles(Folders[i], "*.EMP", System.IO.SearchOption.TopDirectoryOnly);
                        for (int j = 0; j < Layouts.Length; j++)
                        {
                            // Only files reported as "VB" are converted and saved; every other
                            // .EMP file is left as it is.
                            string ObjType = mClsLayoutConvert.IsLayoutVersion(Layouts[j]);

                            if (ObjType.Equals("VB"))
                            {
                                mClsLayoutConvert.LayoutConvert_VB(Layouts[j], ProductFolder, ProgramFolder, FormSize);

                                mClsLayoutConvert.SaveData(Layouts[j]);
                            }
                        }

                        // 旧バージョンのデータから変換した場合、ini変換可否フラグ書込み
                        if (System.IO.File.Exists(Folders[i] + "\\LAYOUTSETTING.INI"))
                        {
                            // Writing VERSION=1.0 makes the next TEMCONV run skip this folder; it
                            // happens only when the INI already exists, so a folder without one is
                            // converted again on every run.
                            WritePrivateProfileString("SETTINGS", "VERSION", "1.0", Folders[i] + "\\LAYOUTSETTING.INI");

                            for (int k = 0; k < ObjName.Length; k++)
                            {
                                // Example: with TEM3_REPORT.EMP present and TEM4_REPORT.EMP
                                // absent, the INI gets TEM3OBJ=1 and TEM4OBJ=0, while TEM9OBJ and
                                // HCS1OBJ are set to 1 whatever files exist.
                                if (k == 8 || k == 9)
                                {
                                    WritePrivateProfileString("SETTINGS", ObjName[k] + "OBJ", "1", Folders[i] + "\\LAYOUTSETTING.INI");
                                }
                                else
                                {
                                    if (System.IO.File.Exists(Folders[i] + "\\" + ObjName[k] + "_REPORT.EMP"))
                                    {
                                        WritePrivateProfileString("SETTINGS", ObjName[k] + "OBJ", "1", Folders[i] + "\\LAYOUTSETTING.INI");
                                    }
                                    else
                                    {
                                        WritePrivateProfileString("SETTINGS", ObjName[k] + "OBJ", "0", Folders[i] + "\\LAYOUTSETTING.INI");
                                    }
                                }
                            }
                        }

                        if (System.IO.File.Exists(Folders[i] + "\\CustomColor.dat"))
                        {
                            // The source and destination paths are the same, so the colour file is
                            // converted in place.
                            mClsLayoutConvert.LayoutConvert_VB_CustomColor(Folders[i] + "\\CustomColor.dat", Folders[i] + "\\CustomColor.dat", Folders[i], FormSize);
                        }

                    }

                }

                // Also runs when no folder needed conversion and the dialog was never shown.
                frmMesssage.Close();

                // Both the WinForms and WPF shutdowns are requested so neither message loop keeps
                // the process alive.
                System.Windows.Forms.Application.Exit();
                System.Windows.Application.Current.Shutdown();

            }
            else if (e.Args[0] == "TEMPRINT")
            {
                BribeRio.clsDirectory m_cDir = new BribeRio.clsDirectory();
                m_ProductFolder = m_cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                m_ProgramFolder = m_cDir.GetAppInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                mMain.m_ProductFolder = m_ProductFolder;
                mMain.m_ProgramFolder = m_ProgramFolder;

                string sPath = m_ProductFolder + @"Master\PrintPosSetup.dat";
                // Print position offsets are loaded before the print data is built from them.
                mMain.ReadPrintPosGapData(sPath);

                // Expected arguments: [1] form kind 0 to 2, [2] blank-form flag, [3] layout
                // subfolder, [4] only for kind 2. int.Parse throws on non-numeric input, and a
                // kind outside 0 to 2 leaves FormType empty.
                int FormKind = int.Parse(e.Args[1]);
                string FormType = "";
                string Form8Type = "";
                if (FormKind == 0)
                {
                    FormType = m_ProductFolder + "\\Layout\\Mitumorisyo\\" + e.Args[3];
                }
                else if (FormKind == 1)
                {
                    FormType = m_ProductFolder + "\\Layout\\Keiyakusyo\\" + e.Args[3];
                }
                else if (FormKind == 2)
                {
                    FormType = m_ProductFolder + "\\Layout\\Hacyusyo\\" + e.Args[3];
                    Form8Type = e.Args[4];
                }
                mMain.m_FormKind = FormKind;
                mMain.m_LayoutDataFolder = FormType;

                // The flag goes to CreatePrintData first and then sets orientation: 0 selects
                // landscape, any other value portrait.
                int BlankForm = int.Parse(e.Args[2]);

                mMain.CreatePrintData(m_ProductFolder, FormType, Form8Type, BlankForm);

                if (BlankForm == 0)
                {
                    mMain.m_uc.SetLanscape(true);
                }
                else
                {
                    mMain.m_uc.SetLanscape(false);
                }

                System.Windows.Forms.PrintDialog frmPrintDlg = new System.Windows.Forms.PrintDialog();
                frmPrintDlg.Document = mMain.m_uc.printDocument1;

                // Takes the first paper size whose name contains "A4"; if none does, the printer's
                // default paper is kept.
                for(int i=0; i< mMain.m_uc.printDocument1.PrinterSettings.PaperSizes.Count; i++)
                {
                    if(mMain.m_uc.printDocument1.PrinterSettings.PaperSizes[i].PaperName.Contains("A4"))
                    {
                        mMain.m_uc.printDocument1.DefaultPageSettings.PaperSize = mMain.m_uc.printDocument1.PrinterSettings.PaperSizes[i];
                        break;
                    }
                }

                // Prints only on OK; the application exits whichever button closes the dialog.
                System.Windows.Forms.DialogResult result = frmPrintDlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    //印刷の実行
                    mMain.m_uc.printDocument1.Print();
                }
                System.Windows.Forms.Application.Exit();
                System.Windows.Application.Current.Shutdown();

            }
            else if (e.Args[0] == "TEMPDF")
            {
                //Splash表示
                cSplash = new TSSplashWindow.clsSplash();
                cSplash.ShowSplash(2);
                cSplash.RefreshForm();

                // PDF arguments sit one place later than in TEMPRINT: [1] output path, [2] form
                // kind, [3] open-PDF flag, [4] layout subfolder, [5] only for kind 2.
                string OutPath = e.Args[1];

                BribeRio.clsDirectory m_cDir = new BribeRio.clsDirectory();
                m_ProductFolder = m_cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                m_ProgramFolder = m_cDir.GetAppInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);

                int FormKind = int.Parse(e.Args[2]);
                int OpenPDF = int.Parse(e.Args[3]);
                string FormType = "";
                string Form8Type = "";
                if (FormKind == 0)
                {
                    FormType = m_ProductFolder + "\\Layout\\Mitumorisyo\\" + e.Args[4];
                }
                else if (FormKind == 1)
                {
                    FormType = m_ProductFolder + "\\Layout\\Keiyakusyo\\" + e.Args[4];
                }
                else if (FormKind == 2)
                {
                    FormType = m_ProductFolder + "\\Layout\\Hacyusyo\\" + e.Args[4];
                    Form8Type = e.Args[5];
                }


                mMain.CreatePDFData(m_ProductFolder, OutPath, FormType, Form8Type, OpenPDF, m_ProgramFolder, FormKind);

                // Shutdown happens only inside these checks, so if the cast gives null or no
                // splash exists, this mode does not exit here.
                App hApp = System.Windows.Application.Current as App;
                if (hApp != null)
                {
                    if (hApp.cSplash != null)
                    {
                        hApp.cSplash.CloseSplash();
                        System.Windows.Forms.Application.Exit();
                        System.Windows.Application.Current.Shutdown();
                    }
                }

            }
            else if (e.Args[0] == "TEM")
            {
                //Splash表示
                cSplash = new TSSplashWindow.clsSplash();
                // This mode only shows the splash; nothing in this method closes it or shuts the
                // application down.
                cSplash.ShowSplash(1);
                cSplash.RefreshForm();
            }
        }
    }
}
