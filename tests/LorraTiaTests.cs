/*
 * End-to-end tests of the LorraTia report program. Each test copies a sample job into a fresh
 * temporary folder and points the job's report and template folders at the test data. It then
 * calls the program's ReadExcelPrint by reflection and runs the main form under ModalBoxes, which
 * closes any message boxes and records their texts. Saved loads the written .xls with XmlDocument,
 * so the tests expect an XML file of Workbook, Sheet and Cell elements. Cell and SheetNames read
 * values, formulas and sheet order from that file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LorraTia;
using Xunit;

namespace Tests
{
    public class LorraTiaTests
    {
        /// <summary>
        /// The sample jobs, report folder and template folder sit under data/LorraTia next to the
        /// test binaries.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "LorraTia");
        /// <summary>
        /// The type is found by name in the assembly that holds frmMainViewMT. If that name is
        /// missing, GetType returns null and ReadExcelPrint fails with a NullReferenceException.
        /// </summary>
        static readonly Type Program = typeof(frmMainViewMT).Assembly.GetType("LorraTia.Program");

        /// <summary>The job XML of the sample set, with absolute folders and a new output folder.</summary>
        static string Job(string name, string outFolder, string mitumoriType = null)
        {
            XmlDocument job = new XmlDocument();
            job.Load(Path.Combine(Data, name));
            // The output folder is written with a trailing "/". Each node must exist in the
            // sample, because SelectSingleNode returns null otherwise and the assignment throws.
            job.SelectSingleNode("/PrintData/Setting/DataPath").InnerText = outFolder + "/";
            job.SelectSingleNode("/PrintData/Setting/ReportPath").InnerText = Path.Combine(Data, "report");
            job.SelectSingleNode("/PrintData/Setting/TemplatePath").InnerText = Path.Combine(Data, "template");
            // A null type leaves the sample's own MitumoriType attribute as it is.
            if (mitumoriType != null)
            {
                ((XmlElement)job.SelectSingleNode("/PrintData/Setting/MitumoriType")).SetAttribute("type", mitumoriType);
            }
            // The edited job is saved inside the output folder, next to the workbook the program
            // will write there.
            string path = Path.Combine(outFolder, "job.xml");
            job.Save(path);
            return path;
        }

        static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no dashes, so every test writes to a folder
            // of its own.
            string dir = Path.Combine(Path.GetTempPath(), "lorratia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static bool ReadExcelPrint(string job)
        {
            // Invoked as a static method with the job path. An exception inside it reaches the
            // test wrapped in a TargetInvocationException.
            return (bool)Program.GetMethod("ReadExcelPrint").Invoke(null, new object[] { job });
        }

        /// <summary>Reads the job and runs the form, as Program.Main does once its checks pass.</summary>
        static ModalBoxes RunForm(string job, Action<frmMainViewMT> whileRunning = null)
        {
            // A job that fails to read stops the test here, before any form is shown.
            Assert.True(ReadExcelPrint(job));
            // The box watcher starts before the form is built, so boxes shown while the form is
            // created or running are closed too. Its Texts can still be read after the using block
            // disposes its timer.
            ModalBoxes boxes = new ModalBoxes();
            using (boxes)
            {
                frmMainViewMT form = new frmMainViewMT();
                if (whileRunning != null)
                {
                    // The hook runs after the form exists but before the message loop starts, so
                    // timers it starts tick only once Application.Run is going.
                    whileRunning(form);
                }
                // This blocks until the form closes itself.
                Application.Run(form);
            }
            return boxes;
        }

        static XmlDocument Saved(string outFolder, string fileName)
        {
            XmlDocument xls = new XmlDocument();
            xls.Load(Path.Combine(outFolder, fileName + ".xls"));
            return xls;
        }

        static string Cell(XmlDocument xls, string sheet, string cell, string attribute = "value")
        {
            // The sheet and cell names go into the XPath inside single quotes. The method returns
            // null for a missing cell, so an Assert.Equal against it fails instead of throwing.
            XmlElement e = (XmlElement)xls.SelectSingleNode("/Workbook/Sheet[@name='" + sheet + "']/Cell[@ref='" + cell + "']");
            return e == null ? null : e.GetAttribute(attribute);
        }

        static string[] SheetNames(XmlDocument xls)
        {
            // The name attributes come back in document order, which lets the tests compare the
            // exact order of the sheets.
            XmlNodeList sheets = xls.SelectNodes("/Workbook/Sheet/@name");
            string[] names = new string[sheets.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = sheets[i].Value;
            }
            return names;
        }

        [Fact]
        public void QuotationWorkbookHoldsCoverBreakdownDetailAndProposal()
        {
            string outFolder = NewFolder();
            // Type "0" is expected to produce the 見積 form of the detail sheet, as the sheet list
            // below shows.
            ModalBoxes boxes = RunForm(Job("quotation.xml", outFolder, "0"));

            XmlDocument xls = Saved(outFolder, "見積書");
            Assert.Equal(new[] { "データシート", "表紙１", "工事内訳書", "内訳明細書(見積)", "外装提案", "ｻﾝﾌﾟﾙA4横", "サンプルA3横" }, SheetNames(xls));
            Assert.Equal("山田太郎", Cell(xls, "データシート", "D5"));
            Assert.Equal("見本工務店", Cell(xls, "データシート", "D14"));
            Assert.Equal("基礎工事", Cell(xls, "工事内訳書", "B5"));
            // Formulas are read from the "formula" attribute instead of "value".
            Assert.Equal("=SUM(F4:F5)", Cell(xls, "工事内訳書", "F6", "formula"));
            Assert.Equal("=ROUNDDOWN(D9*F9, 0)", Cell(xls, "内訳明細書(見積)", "G9", "formula"));
            // Each section, the last one too, gets its total.
            Assert.Equal("=SUM(G5:G6)", Cell(xls, "内訳明細書(見積)", "G7", "formula"));
            // The sections of the detail sheet hold two lines each, so row 7 totals rows 5–6 and
            // row 10 totals rows 8–9.
            Assert.Equal("=SUM(G8:G9)", Cell(xls, "内訳明細書(見積)", "G10", "formula"));
            // The proposal: its title on each of its two pages, its materials and pictures.
            Assert.Equal("外装のご提案", Cell(xls, "外装提案", "F1"));
            // The proposal's second page starts at row 46, so the title appears at both F1 and
            // F46.
            Assert.Equal("外装のご提案", Cell(xls, "外装提案", "F46"));
            Assert.Equal("窯業系サイディング", Cell(xls, "外装提案", "G20"));
            Assert.Equal("雨樋", Cell(xls, "外装提案", "G64"));
            Assert.Equal(4, xls.SelectNodes("/Workbook/Sheet[@name='外装提案']/Picture").Count);
            Assert.Contains("南側から見た外観", xls.SelectSingleNode("/Workbook/Sheet[@name='外装提案']/TextBox").InnerText);
            // The template copy is gone, and opening the workbook needs the desktop's Excel.
            Assert.False(File.Exists(Path.Combine(Data, "report", "営業見積Excel.xlt")));
            // The only box shown is the one saying Excel can't open the file; any other box would
            // add a second text.
            Assert.Equal(new[] { "エクセルファイルを開けません。" }, boxes.Texts.ToArray());
        }

        [Theory]
        [InlineData("1", "内訳明細書(原価)")]
        [InlineData("2", "内訳明細書(粗利)")]
        [InlineData("x", "内訳明細書(見積)")]
        public void MitumoriTypeChoosesTheDetailSheet(string type, string sheet)
        {
            // "1" gives the 原価 sheet, "2" the 粗利 sheet, and any other value, such as "x", the 見積
            // sheet.
            string outFolder = NewFolder();
            RunForm(Job("quotation.xml", outFolder, type));

            XmlDocument xls = Saved(outFolder, "見積書");
            // Exactly one detail sheet is kept in the workbook, whatever the type.
            Assert.Single(Array.FindAll(SheetNames(xls), name => name.StartsWith("内訳明細書")));
            Assert.Contains(sheet, SheetNames(xls));
            Assert.Equal("足場", Cell(xls, sheet, "B6"));
        }

        [Fact]
        public void ExecutionBudgetWorkbookHoldsTheOrderLines()
        {
            string outFolder = NewFolder();
            // No type is passed, so the budget sample's own MitumoriType setting is used.
            RunForm(Job("budget.xml", outFolder));

            XmlDocument xls = Saved(outFolder, "実行予算書");
            Assert.Equal(new[] { "データシート", "実行予算書" }, SheetNames(xls));
            Assert.Equal("山田邸新築工事", Cell(xls, "データシート", "D5"));
            Assert.Equal("仮設工事", Cell(xls, "実行予算書", "B6"));
            // The amount is stored as the plain string "1250000".
            Assert.Equal("1250000", Cell(xls, "実行予算書", "E7"));
        }

        [Fact]
        public void PurchaseOrderWorkbookHoldsCoverAndDetailWithTotals()
        {
            string outFolder = NewFolder();
            RunForm(Job("order.xml", outFolder));

            XmlDocument xls = Saved(outFolder, "発注書");
            Assert.Equal(new[] { "データシート", "表紙１", "発注明細書" }, SheetNames(xls));
            Assert.Equal("見本建材店", Cell(xls, "データシート", "D5"));
            Assert.Equal("=ROUNDDOWN(D6*F6, 0)", Cell(xls, "発注明細書", "G6", "formula"));
            Assert.Equal("=SUM(G5:G6)", Cell(xls, "発注明細書", "G7", "formula"));
            // G11 holds 5/100 of G10, rounded down to whole units.
            Assert.Equal("=ROUNDDOWN(G10*5/100, 0)", Cell(xls, "発注明細書", "G11", "formula"));
        }

        [Fact]
        public void CancelWhileProposalsAreMadeStopsWithoutAWorkbook()
        {
            string outFolder = NewFolder();
            // The form's private mobj_app field is read by reflection. It is non-null once the
            // program has an Excel object, which is the moment this test waits for before it
            // cancels.
            FieldInfo excel = typeof(frmMainViewMT).GetField("mobj_app", BindingFlags.Instance | BindingFlags.NonPublic);
            ModalBoxes boxes = RunForm(Job("quotation.xml", outFolder, "0"), form =>
            {
                // A Windows Forms timer ticks on the form's own thread, so the click runs there.
                // It stops before clicking, so Cancel is pressed only once.
                Timer timer = new Timer { Interval = 1 };
                timer.Tick += (s, e) =>
                {
                    if (excel.GetValue(form) != null)
                    {
                        timer.Stop();
                        ((Button)form.Controls.Find("btnCancel", true)[0]).PerformClick();
                    }
                };
                timer.Start();
            });

            // Cancelling shows only the cancel notice, and no "can't open" box follows.
            Assert.Equal(new[] { "キャンセルされました。現在の作業を中止します。" }, boxes.Texts.ToArray());
            Assert.False(File.Exists(Path.Combine(outFolder, "見積書.xls")));
            // Even after a cancel, the workbook is not written and the template copy in the report
            // folder is removed.
            Assert.False(File.Exists(Path.Combine(Data, "report", "営業見積Excel.xlt")));
        }

        [Fact]
        public void JobWithAMissingFolderOrTemplateIsRefused()
        {
            string outFolder = NewFolder();
            string job = Job("quotation.xml", outFolder);
            // The untouched job reads, so the refusals below come only from the single setting
            // changed each time.
            Assert.True(ReadExcelPrint(job));

            XmlDocument doc = new XmlDocument();
            doc.Load(job);
            doc.SelectSingleNode("/PrintData/Setting/ReportPath").InnerText = Path.Combine(outFolder, "none");
            doc.Save(job);
            Assert.False(ReadExcelPrint(job));

            // The report folder is put back, so the second refusal comes from the missing template
            // file alone.
            doc.SelectSingleNode("/PrintData/Setting/ReportPath").InnerText = Path.Combine(Data, "report");
            doc.SelectSingleNode("/PrintData/Setting/TemplateName").InnerText = "none.xlt";
            doc.Save(job);
            Assert.False(ReadExcelPrint(job));
        }
    }
}
