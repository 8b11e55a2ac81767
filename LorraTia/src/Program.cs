/*
 * Validates the launch of an Excel report tool and then opens its main form. Main takes the XML
 * print-data file named on the command line and calls ReadExcelPrint to copy its Setting values
 * into the static fields. It then checks that the template file exists and that Excel can be found
 * by its COM ProgID. Each failed check shows a warning and returns before the form starts. The
 * loaded XmlDocument and the static fields remain available to later code for the life of the
 * process.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace LorraTia
{
    static class Program
    {
        //引数で与えられたExcel帳票変換用のXMLファイルの内容
        //設定情報
        //テンプレートのある場所
        public static string mstrTemplatePath = "";
        //使用するテンプレート名
        public static string mstrTemplateName = "";
        //データフォルダのある場所
        public static string mstrDataPath = "";
        //Excel出力場所
        public static string mstrReportPath = "";
        //見積書タイプ
        public static int mintMtType = 0;
        //Excel出力先モード　0：一時、1:保存、2:ダイアログ
        public static int mintMtMode = 0;

        //XMLファイルのオブジェクト
        public static XmlDocument mxmlDoc = new XmlDocument();


        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //本ソフトの引数を調べる
            string[] strArgs = System.Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so the user's first argument
            // is index 1, and a length under 2 means no file was given.
            if (strArgs.Length < 2)
            {
                //引数が足りません。
                MessageBox.Show("起動時の引数が足りません。起動を中止します。",
                    "Excel出力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // No message loop is running yet, so it is the return that ends Main before any
                // form starts.
                Application.Exit();
                return;
            }
            //指定されたExcel出力用のデータファイルを読み込む
            string strExcelPrintFile = strArgs[1];
            if (!File.Exists(strExcelPrintFile))
            {
                //ファイルがありません。
                MessageBox.Show("Excel出力ファイルがありません。",
                    "Excel出力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
                return;
            }
            //XML設定ファイルを読む
            if (!ReadExcelPrint(strExcelPrintFile))
            {
                //設定が無い
                MessageBox.Show("データフォルダがありません。",
                    "Excel出力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //終了
                Application.Exit();
                return;
            }
            //読み込んだテンプレートがあるかどチェックする必要あり。
            if (!File.Exists(mstrTemplatePath + @"\" + mstrTemplateName))
            {
                //テンプレートがない
                MessageBox.Show("Excel出力用テンプレートファイルがありません。",
                    "Excel出力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //終了
                Application.Exit();
                return;
            }
            //Excelが有る事を確認する
            if(GetTypeFromProgID("Excel.Application") == null)
            {
                // Type.GetTypeFromProgID returns null when the ProgID is not registered, and this
                // branch treats that as Excel not being installed.
                MessageBox.Show("Excelはインストールされていません。",
                    "Excel出力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //終了
                Application.Exit();
                return;
            }
            
           
            //ここから起動
            Application.EnableVisualStyles();
            // This must be called before any window is created, which is why it comes after the
            // checks and just before Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMainViewMT());
        }

        // Mono has no COM registry and throws here; there the class that carries the ProgID is the one found.
        static Type GetTypeFromProgID(string strProgID)
        {
            try
            {
                return Type.GetTypeFromProgID(strProgID);
            }
            catch (NotImplementedException)
            {
                // The fallback returns the interop class only if its ProgIdAttribute equals the
                // requested string; otherwise it returns null, and Main then reports Excel as
                // missing.
                Type type = typeof(Microsoft.Office.Interop.Excel.ApplicationClass);
                System.Runtime.InteropServices.ProgIdAttribute progId = (System.Runtime.InteropServices.ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(System.Runtime.InteropServices.ProgIdAttribute));
                return (progId != null && progId.Value == strProgID) ? type : null;
            }
        }

        //設定を読み込む
        public static bool ReadExcelPrint(string strExcelPrintFile)
        {
            //戻り値：読み込み成否
            bool ReadExcelPrint = false;

            //XMLデータを読む
            mxmlDoc.XmlResolver = null;
            // The XmlResolver is cleared before loading so external resources are not fetched, and
            // an exception from Load is caught neither here nor in Main.
            mxmlDoc.Load(strExcelPrintFile);

            //必須で入力する値が全部あれば true
            int intInput = 0;

            //設定フォルダ読み込み
            System.Xml.XmlNode xpDataPath = mxmlDoc.SelectSingleNode("/PrintData/Setting/DataPath");
            // Each of the four required settings adds one to intInput only when its node exists
            // and its path is found on disk, but the field is assigned even when the path does not
            // exist.
            if (xpDataPath != null)
            {
                mstrDataPath = xpDataPath.InnerText;
                if (System.IO.Directory.Exists(mstrDataPath))
                {
                    intInput++;
                }
            }

            //レポート有効フルパス
            System.Xml.XmlNode xpReportPath = mxmlDoc.SelectSingleNode("/PrintData/Setting/ReportPath");
            if (xpReportPath != null)
            {
                mstrReportPath = xpReportPath.InnerText;
                if (System.IO.Directory.Exists(mstrReportPath))
                {
                    intInput++;
                }
            }

            //テンプレートファイルの場所の読み込み
            System.Xml.XmlNode xpTemplatePath = mxmlDoc.SelectSingleNode("/PrintData/Setting/TemplatePath");
            if (xpTemplatePath != null)
            {
                mstrTemplatePath = xpTemplatePath.InnerText;
                if (System.IO.Directory.Exists(mstrTemplatePath))
                {
                    intInput++;
                }
            }

            //テンプレートファイルの登録
            System.Xml.XmlNode xpTemplateName = mxmlDoc.SelectSingleNode("/PrintData/Setting/TemplateName");
            // The name is joined to mstrTemplatePath, which was read just above, so that block
            // must run first; for example, C:\T and a.xlsx give C:\T\a.xlsx.
            if (xpTemplateName != null)
            {
                mstrTemplateName = xpTemplateName.InnerText;
                //もし存在するテンプレートのファイルをセットしえいれば
                if (File.Exists(mstrTemplatePath + @"\" + mstrTemplateName))
                {
                    intInput++;
                }
            }

            // MitumoriType is optional and does not count toward the four required settings.
            System.Xml.XmlNode xpTemplateType = mxmlDoc.SelectSingleNode("/PrintData/Setting/MitumoriType");
            if (xpTemplateType != null)
            {
                System.Xml.XmlAttribute attrTemplateType = xpTemplateType.Attributes["type"];
                if (attrTemplateType != null)
                {
                    // TryParse writes 0 to mintMtType when the text is not a number, so type="2"
                    // gives 2 and type="x" gives 0.
                    int.TryParse(attrTemplateType.Value, out mintMtType);
                }
            }

            // The method returns true only when all four checks pass; for example, three existing
            // folders with a missing template file give 3, which returns false.
            if (intInput == 4)
            {
                ReadExcelPrint = true;
            }

            //戻り値を返して終了
            return ReadExcelPrint;
        }
    }

}
