/*
 * Turns the selections in Program.mxmlDoc into a saved .xls workbook and shows progress on this
 * form while doing so. On load the form titles its items from OutputTitle and turns the selected
 * ones black, most of them only when their source XML exists. On Shown it picks one of three
 * builders by template name. Each builder copies the template into the report folder, opens it
 * through SollaVex, fills sheets from XML files in that folder through the ExcelOut methods,
 * saves, quits and deletes the copy. mobj_app is set only during a run; mblnCancelFlag, set by
 * Cancel or by closing the window, is checked between steps, and mblnSuccessFlag lets the final
 * Close through.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using System.IO;
using System.Xml;

using SollaVex;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace LorraTia
{
    public partial class frmMainViewMT : Form
    {
        /// <summary>
        /// Builds the six arrays that every other method indexes with a 1-based item number minus
        /// one. Because of that, an item number has to stay within its group's length: 4 for group
        /// 1, 8 for group 2 and 10 for group 3.
        /// </summary>
        public frmMainViewMT()
        {
            // InitializeComponent has to come first because it creates the labels and picture
            // boxes. Building the arrays before it would fill them with null references.
            InitializeComponent();

            // The arrays map a 1-based item number to a label. Group 2 is not in designer order:
            // number 2 is lblItem8 and number 6 is lblItem6, so the screen position of an item
            // differs from its number.
            mlblItem1 = new Label[]{ lblItem1, lblItem2, lblItem3, lblItem4 };
            mlblItem2 = new Label[]{ lblItem5, lblItem8, lblItem9, lblItem10, lblItem11, lblItem6, lblItem7, lblItem12 };
            // Group 3 follows designer order, so item n is lblItem(12 + n); for example item 10 is
            // lblItem22. These ten entries are indexed by the Ta2 and OtItem group 3 numbers.
            mlblItem3 = new Label[]{ lblItem13, lblItem14, lblItem15, lblItem16, lblItem17, lblItem18, lblItem19, lblItem20, lblItem21, lblItem22 };
            // Each picture array runs parallel to the label array of the same group, so index k
            // pairs a label with the icon beside it. SetStartIcon, SetEndIcon and SetNoneIcon rely
            // on that pairing.
            mpicItem1 = new PictureBox[]{ picItem1, picItem2, picItem3, picItem4 };
            // Group 2 pictures repeat the reordered label sequence, with picItem8 at index 1 and
            // picItem6 at index 5, so an item's icon stays next to its label.
            mpicItem2 = new PictureBox[]{ picItem5, picItem8, picItem9, picItem10, picItem11, picItem6, picItem7, picItem12 };
            mpicItem3 = new PictureBox[]{ picItem13, picItem14, picItem15, picItem16, picItem17, picItem18, picItem19, picItem20, picItem21, picItem22 };

        }

//---------------------------------------------------------------------
// フォームロード

        private void frmMainView_Load(object sender, EventArgs e)
        {
            // Titles are read from /PrintData/OutputTitle before the colours are set. The two
            // steps touch different properties, Text and ForeColor, but both need the arrays built
            // in the constructor.
            SetOutputTitle();

            // The template name chooses which set of checks runs. frmMainViewMT_Shown later uses
            // the same name to choose the builder, so the colours on screen match the builder that
            // will run.
            SetOutputCheck(Program.mstrTemplateName);

            // The form is shown and painted here. The long run in Shown then starts with the
            // titles and colours already visible.
            Show();
            Refresh();

        }

//--------------------------------------------
//    メッセージアイコンの表示と初期化

        private void SetStartIcon(Label lbl, PictureBox pic)
        {
            // Red text and the arrow image mark the item being built now. The builders call this
            // just before the work for an item, and one of the two other icon methods right after
            // it.
            lbl.ForeColor = Color.Red;
            pic.Image = Properties.Resources.矢印;
        }

        /// <summary>
        /// Blue text with the check image marks an item that finished. For proposals this is chosen
        /// only when ExcelOutTeianSiryou returned true.
        /// </summary>
        private void SetEndIcon(Label lbl, PictureBox pic)
        {
            lbl.ForeColor = Color.Blue;
            pic.Image = Properties.Resources.check;
        }

        /// <summary>
        /// Silver text with no image marks a proposal that was requested but not produced, for
        /// example because its XML file is missing or because the work was cancelled partway.
        /// </summary>
        private void SetNoneIcon(Label lbl, PictureBox pic)
        {
            lbl.ForeColor = Color.Silver;
            pic.Image = null;
        }

//--------------------------------------------
//    エクセルファイル作成

        private bool ExcelFileMake()
        {
            //　出力ファイル名
            string strFileName = "新規作成";
            // The output name comes from /PrintData/Setting/FileName. When that node is absent,
            // the default set above is used.
            XmlNode xmlNode;
            xmlNode = Program.mxmlDoc.SelectSingleNode("/PrintData/Setting/FileName");
            if (xmlNode != null)
            {
                strFileName = xmlNode.InnerText;
            }

            // mstrDataPath is joined directly to the name with no separator, so it has to end with
            // one. The report and template paths below get "\\" added instead.
            string strXlsFile = Program.mstrDataPath + strFileName + ".xls";
            // blnRetB stays false until FileSave reports success. Only then is the saved file
            // opened once the SollaVex work has ended.
            bool blnRetB = false;
            // blnRetT is reused by every proposal call. After each call it decides whether that
            // item gets the check icon or the grey one.
            bool blnRetT = false;  //　提案資料は別途判定

            // エクセルオブジェクト宣言
            mobj_app = new SollaVex.Application();

            // The using alias and the field refer to the same object. btnCancel_Click and
            // frmMainViewMT_FormClosing test the field for null, so it stays set for the whole run
            // and is cleared only on the cancel exits or after this block.
            using (SollaVex.Application obj_app = mobj_app)
            {
                // Alerts are turned off and the application stays hidden for the whole run.
                mobj_app.DisplayAlerts = false;
                mobj_app.Visible = false;

                // The working copy keeps the template's file name and sits in the report folder.
                // The third Copy argument, true, lets a copy left over from an earlier run be
                // overwritten.
                string strTempFile = Program.mstrReportPath + "\\" + Program.mstrTemplateName;

                // The template is copied into the report folder and opened from there, so the
                // template itself is never changed. The copy is deleted on every exit that goes
                // through the cancel checks or the save.
                File.Copy(Program.mstrTemplatePath + "\\" + Program.mstrTemplateName, strTempFile, true); 

                // Every sheet operation from here on works on this workbook, which is opened from
                // the copy.
                SollaVex.Workbook obj_workbook = mobj_app.Workbooks.Open(strTempFile, false);

                // intViewCount only gives the starting progress value and is never advanced.
                int intViewCount = 0;

                // プログレスMax値設定
                progressBar1.Minimum = 0;
                // The four steps of the cover and breakdown group use progress values 1–4. Later,
                // ExcelOutTeianSiryou resets Maximum for each proposal.
                progressBar1.Maximum = 4;

                // The bar starts at 0 before the data sheet is written.
                progressBar1.Value = intViewCount;

                // The data sheet is always filled, whichever items are selected. Later sheets may
                // refer to its cells.
                ExcelOutHyoushi(obj_workbook);

                // blnWs holds one keep flag per sheet, matching strWsName further down by index.
                // All flags start false, and any flag still false when saving comes means that
                // sheet is deleted.
                bool[] blnWs;
                blnWs = new bool[7];
                for (int i = 0; i < blnWs.Length; i++)
                { blnWs[i] = false; }

                // Each Mt1 element selects one item of group 1 by its no attribute. The elements
                // are handled in document order, and a repeated number runs that step again.
                XmlNodeList lngRetBnum = Program.mxmlDoc.SelectNodes("/PrintData/Mt1");

                if (lngRetBnum != null)
                {
                    // Cancel is tested at the top of each pass, before the next item starts. A
                    // cancel raised during the last item is therefore seen only by the check after
                    // the loop.
                    for (int i = 0; i < lngRetBnum.Count; i++)
                    {
                        //キャンセルの判定
                        if (mblnCancelFlag == true)
                        {
                            // The cancel message is shown once, here, and the loop ends. The flag
                            // stays set, so the check after the loop quits the application and
                            // removes the copy.
                            System.Windows.Forms.MessageBox.Show("キャンセルされました。現在の作業を中止します。", "作業中止", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            mblnCancelFlag = true;
                            break;       
                        }

                        XmlNode xmlNodeB = lngRetBnum[i];
                        // no is compared as a string, so only the exact texts "1" to "4" select a
                        // step. Anything else falls to the default case and is skipped.
                        XmlAttribute attrB = xmlNodeB.Attributes["no"];
                        if (attrB != null)
                        {
                            switch (attrB.Value)
                            {
                                // Cases 1 and 2 write no cells themselves. They only mark the
                                // cover sheet to keep and update the display.
                                case "1":
                                    // 表紙１ 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[0], mpicItem1[0]);

                                    blnWs[0] = true;

                                    // The progress value is fixed by item number, not by how many
                                    // items have run. Selecting only item 4 moves the bar straight
                                    // from 0 to 4.
                                    progressBar1.Value = 1;

                                    // 表紙１ 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[0], mpicItem1[0]);
                                    // The loop runs on the UI thread without pumping messages.
                                    // Refresh is what makes the icon and progress change appear
                                    // before the next step starts.
                                    Refresh();
                                    break;

                                case "2":
                                    // 表紙２ 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[1], mpicItem1[1]);

                                    blnWs[1] = true;

                                    progressBar1.Value = 2;

                                    // 表紙２ 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[1], mpicItem1[1]);
                                    Refresh();
                                    break;

                                case "3":
                                    // 工事内訳書 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[2], mpicItem1[2]);

                                    // Fills the 工事内訳書 sheet from Excel_KoujiUw.xml and writes its
                                    // subtotal and total formulas.
                                    ExcelOutKoujiUw(obj_workbook);
                                    blnWs[2] = true;

                                    progressBar1.Value = 3;

                                    // 工事内訳書 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[2], mpicItem1[2]);
                                    Refresh();
                                    break;

                                case "4":
                                    // 内訳明細書 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[3], mpicItem1[3]);

                                    // Exactly one of the three breakdown sheets is filled, chosen
                                    // by mintMtType. The blnWs flag that gets set picks which
                                    // sheet survives the clean-up.
                                    switch (Program.mintMtType)
                                    {
                                        // Type 1 keeps index 3 (内訳明細書(原価)) and type 2 keeps index
                                        // 4 (内訳明細書(粗利)). Any other value, 0 included, keeps index
                                        // 5 (内訳明細書(見積)). The two sheets not chosen are deleted
                                        // later.
                                        case 1:
                                            ExcelOutUtiwakeGt( obj_workbook );
                                            blnWs[3] = true;
                                            break;
                                        case 2:
                                            ExcelOutUtiwakeAr( obj_workbook );
                                            blnWs[4] = true;
                                            break;
                                        default:
                                            ExcelOutUtiwakeMt(obj_workbook);
                                            blnWs[5] = true;
                                            break;
                                    }

                                    progressBar1.Value = 4;

                                    // 内訳明細書 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[3], mpicItem1[3]);
                                    Refresh();
                                    break;

                                // Numbers other than 1 to 4 select nothing and leave every flag
                                // and icon as they are.
                                default:
                                    break;
                            }

                        }
                    }
                }

                //キャンセルの判定
                // for文の外に出てきても終了させないと駄目
                if (mblnCancelFlag == true)
                {
                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // Clearing the field after Quit stops btnCancel_Click from setting the flag
                    // again. The return inside the using block still leaves through the block's
                    // end.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    // mblnSuccessFlag is not set on this exit. The Close() that follows in
                    // frmMainViewMT_Shown still passes FormClosing because mblnCancelFlag is true.
                    return false;
                }

                // 提案資料
                string[] strTAs = { "1", "6", "7", "2", "3", "4", "5", "8" };
                // strTAs fixes the processing order 1, 6, 7, 2, 3, 4, 5, 8 for the Ta1 and Te1
                // passes, whatever order the elements have in the XML.
                for (int l = 0; l < strTAs.Length; l++)
                {

                    // The XPath is built only from the fixed strTAs values. SelectSingleNode
                    // returns the first Ta1 with that number, so a second Ta1 with the same no is
                    // never processed.
                    XmlNode xmlNodeTa = Program.mxmlDoc.SelectSingleNode("/PrintData/Ta1[@no='" + strTAs[l] + "']");
                    if (xmlNodeTa != null)
                    {
                        XmlAttribute attrNo = xmlNodeTa.Attributes["no"];
                        // The name attribute becomes the new sheet's name inside
                        // ExcelOutTeianSiryou. It is read through .Value, so every Ta1 that is
                        // built has to carry it.
                        XmlAttribute attrName = xmlNodeTa.Attributes["name"];
                        if (attrNo != null)
                        {
                            int intNo = 0;
                            // The node was found by an XPath match on a strTAs value, so no is
                            // always one of 1 to 8 here. That keeps intNo − 1 inside the eight
                            // entries of mlblItem2. Example: no "6" gives index 5, which is
                            // lblItem6.
                            Int32.TryParse(attrNo.Value, out intNo);
                            if (intNo != 0)
                            {
                                // 提案資料 作成開始アイコン表示
                                SetStartIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);

                                // Each number names the proposal XML that ExcelOutTeianSiryou
                                // looks for in the report folder. The switch and strTAs use the
                                // same texts, so one case always matches.
                                switch (attrNo.Value)
                                {
                                    case "1":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Gaisou.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "2":
                                        blnRetT = ExcelOutTeianSiryou("Excel_GTategu.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "3":
                                        blnRetT = ExcelOutTeianSiryou("Excel_NTategu.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "4":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Kigukagu.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "5":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Syoumei.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "6":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Naisou.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "7":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Exterior.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "8":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Curtain.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                }

                                // A proposal whose XML file is missing shows up as grey, not as an
                                // error, because ExcelOutTeianSiryou returns false.
                                if (blnRetT == false)
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetNoneIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);
                                }
                                else
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetEndIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);
                                }

                                //キャンセルの判定
                                if (mblnCancelFlag == true)
                                {
                                    // Leaving here skips the remaining Ta1 numbers, and the check
                                    // after the loop then shuts the application down. On a cancel,
                                    // ExcelOutTeianSiryou has already returned false, so this item
                                    // shows grey.
                                    break;
                                }

                            }

                        }

                    }

                }

                //キャンセルの判定
                if (mblnCancelFlag == true)
                {
                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // This is the same exit as after group 1: quit, clear the field, delete the
                    // copy and return false without saving.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    return false;
                }

                // The Te1 pass uses the same order and the same group 2 labels as Ta1. When a
                // number appears in both lists, two sheets are built, so their name attributes
                // have to differ, and the label ends up showing the Te1 result.
                for (int l = 0; l < strTAs.Length; l++)
                {

                    // As with Ta1, only the first Te1 with a given number is found.
                    XmlNode xmlNodeTe = Program.mxmlDoc.SelectSingleNode("/PrintData/Te1[@no='" + strTAs[l] + "']");
                    if (xmlNodeTe != null)
                    {
                        XmlAttribute attrNo = xmlNodeTe.Attributes["no"];
                        XmlAttribute attrName = xmlNodeTe.Attributes["name"];
                        if (attrNo != null)
                        {
                            int intNo = 0;
                            Int32.TryParse(attrNo.Value, out intNo);
                            if (intNo != 0)
                            {
                                // 提案資料 作成開始アイコン表示
                                SetStartIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);

                                switch (attrNo.Value)
                                {
                                    case "1":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Gaisou.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "2":
                                        // Te1 numbers 2 to 5 read Excel_Eazy_0 to Excel_Eazy_3.
                                        // These are the same files that Ta2 numbers 1 to 4 read
                                        // when mintMtMode is 1.
                                        blnRetT = ExcelOutTeianSiryou("Excel_Eazy_0.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "3":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Eazy_1.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "4":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Eazy_2.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "5":
                                        blnRetT = ExcelOutTeianSiryou("Excel_Eazy_3.xml", attrName.Value, mobj_app, obj_workbook);
                                        break;
                                    case "6":
                                        // For Te1, numbers 6–8 have no sheet. They are shown as
                                        // not made.
                                        blnRetT = false;
                                        break;
                                    case "7":
                                        blnRetT = false;
                                        break;
                                    case "8":
                                        blnRetT = false;
                                        break;
                                }

                                // A false result leaves the item grey, including the fixed false
                                // of numbers 6 to 8.
                                if (blnRetT == false)
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetNoneIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);
                                }
                                else
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetEndIcon(mlblItem2[intNo - 1], mpicItem2[intNo - 1]);
                                }

                                //キャンセルの判定
                                if (mblnCancelFlag == true)
                                {
                                    // Stops the Te1 pass. The check after the loop does the
                                    // shutdown.
                                    break;
                                }

                            }

                        }

                    }

                }

                //キャンセルの判定
                if (mblnCancelFlag == true)
                {
                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // Third cancel exit, the same as the two before it.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    return false;
                }

                // 提案資料（Ta2）
                XmlNodeList lngRetTAnum = Program.mxmlDoc.SelectNodes("/PrintData/Ta2");
                // Ta2 is read with SelectNodes, not looked up by number. Its elements are handled
                // in document order, and a repeated no is built again as a further sheet.
                if (lngRetTAnum != null)
                {
                    for (int i = 0; i < lngRetTAnum.Count; i++)
                    {
                        XmlNode xmlNodeTa = lngRetTAnum[i];
                        XmlAttribute attrNo = xmlNodeTa.Attributes["no"];
                        XmlAttribute attrName = xmlNodeTa.Attributes["name"];
                        if (attrNo != null)
                        {
                            int intNo = 0;
                            Int32.TryParse(attrNo.Value, out intNo);
                            // intNo − 1 indexes the ten entries of mlblItem3 before any switch
                            // runs, so a no outside 1 to 10 throws at SetStartIcon.
                            if (intNo != 0)
                            {
                                // 提案資料 作成開始アイコン表示
                                SetStartIcon(mlblItem3[intNo - 1], mpicItem3[intNo - 1]);
                                // mintMtMode chooses between the Eazy and the Ninni file sets.
                                // Both use "no" 1–10, which indexes the ten labels of the third
                                // group.
                                if (Program.mintMtMode == 1)
                                {
                                    // In mode 1, no n reads Excel_Eazy_(n − 1). For example, "10"
                                    // reads Excel_Eazy_9.xml.
                                    switch (attrNo.Value)
                                    {
                                        case "1":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_0.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "2":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_1.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "3":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_2.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "4":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_3.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "5":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_4.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "6":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_5.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "7":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_6.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "8":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_7.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "9":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_8.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "10":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Eazy_9.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Any other mode reads the Ninni set: numbers 1 to 5 map to
                                    // TA21 to TA25, and 6 to 10 map to TA31 to TA35. Example: "7"
                                    // reads Excel_Ninni_TA32.xml.
                                    switch (attrNo.Value)
                                    {
                                        case "1":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA21.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "2":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA22.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "3":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA23.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "4":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA24.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "5":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA25.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "6":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA31.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "7":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA32.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "8":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA33.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "9":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA34.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                        case "10":
                                            blnRetT = ExcelOutTeianSiryou("Excel_Ninni_TA35.xml", attrName.Value, mobj_app, obj_workbook);
                                            break;
                                    }
                                }

                                // The icon reflects blnRetT as it was last assigned. For a no
                                // written exactly as "1" to "10", one case always assigns it.
                                if (blnRetT == false)
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetNoneIcon(mlblItem3[intNo - 1], mpicItem3[intNo - 1]);
                                }
                                else
                                {
                                    // 提案資料 作成終了アイコン表示
                                    SetEndIcon(mlblItem3[intNo - 1], mpicItem3[intNo - 1]);
                                }

                                //キャンセルの判定
                                if (mblnCancelFlag == true)
                                {
                                    // Ends the Ta2 pass on cancel. The check below finishes the
                                    // shutdown.
                                    break;
                                }
                            }
                        }
                    }
                }

                //キャンセルの判定
                if (mblnCancelFlag == true)
                {
                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // Last cancel exit. Past this point the run always goes on to delete sheets
                    // and save.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    return false;
                }

                // Removal happens only after every proposal has been copied from "提案資料". Deleting
                // it earlier would break ExcelOutTeianSiryou.
                string[] strWsName = { "表紙１", "表紙２", "工事内訳書", "内訳明細書(原価)", "内訳明細書(粗利)", "内訳明細書(見積)", "提案資料" };
                // Example: with mintMtType 2 and only Mt1 numbers 1 and 4, flags 0 and 4 are true,
                // so 表紙２, 工事内訳書, 内訳明細書(原価), 内訳明細書(見積) and 提案資料 are deleted.
                for (int i = 0; i < blnWs.Length; i++)
                {
                    if (blnWs[i] == false)
                    {
                        // Sheets that were not produced are deleted by fixed name. The index in
                        // strWsName has to match the same index in blnWs. The proposal sheet
                        // (index 6) is never set to true, so the source sheet it is copied from is
                        // always removed.
                        SollaVex.Worksheet wsCons = obj_workbook.Sheets[strWsName[i]];
                        // Sheets are looked up by name, so the template has to contain every name
                        // in strWsName for the deletion to reach the save.
                        wsCons.Delete();
                    }
                }

                // Only a successful save opens the file. A failed save has already shown its own
                // message.
                blnRetB = FileSave(obj_workbook, strXlsFile);

                // エクセルオブジェクト終了
                mobj_app.Quit();

                // テンプレートファイルを削除
                File.Delete(strTempFile);

            }

            // After the using block the field is cleared. From here on the Cancel button does
            // nothing, and FormClosing no longer treats a run as active.
            mobj_app = null;

            // The file is opened only after a successful SaveAs.
            if (blnRetB == true)
            {
                // Process.Start on a file path hands the path to the shell, which opens it with
                // the program registered for .xls. A failure there only shows the message below
                // and does not change the result.
                try
                {
                    // 指定したファイルを開く
                    System.Diagnostics.Process.Start(strXlsFile);
                }
                catch
                {
                    // The method still returns true when the file cannot be opened, because the
                    // workbook has already been saved.
                    System.Windows.Forms.MessageBox.Show("エクセルファイルを開けません。", "エクセル出力", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            // The success flag tells FormClosing to allow the Close() that follows. It is set even
            // when saving fails.
            mblnSuccessFlag = true;

            // Every path that reaches here returns true, whether or not the save succeeded. Only
            // the cancel exits return false.
            return true;
        }

        // 名前を付けて保存
        private bool FileSave(SollaVex.Workbook obj_workbook, string strXlsFile)
        {
            // blnRet becomes true only when SaveAs returns without throwing.
            bool blnRet = false;

            // SaveAs writes to strXlsFile with format 56, Type.Missing for each optional argument
            // and xlNoChange as the access mode.
            try
            {
                // ファイル形式は 56 (xlExcel8) で保存
                obj_workbook.SaveAs(strXlsFile,
                    56, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing,
                   Excel.XlSaveAsAccessMode.xlNoChange,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);

                blnRet = true;
            }
            catch
            {
                // Any exception from SaveAs is caught here. The user sees one message and the
                // caller gets false.
                System.Windows.Forms.MessageBox.Show("保存できません。", "エクセル出力", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                blnRet = false;
            }

            return blnRet;
        }

//===================================================================================================
//    出力項目チェック結果を色で表示する

        private void SetOutputCheck(string strTemplateName)
        {
            // strXlsFile is reused for each file check below. This method only ever sets ForeColor
            // to black; an item that is not selected, or whose file is missing, keeps the colour
            // it already has.
            string strXlsFile = "";
            // There are three branches. The budget template checks only Mt1 item 1, the order
            // template checks Mt1 items 1 to 3, and any other template checks Mt1 items 1 to 4 and
            // all three proposal lists.
            switch (strTemplateName)
            {
                // 実行予算書
                case "営業見積Excel実行予算.xlt":
                    // For the budget template, Mt1 no 1 turns the first label black without any
                    // file check.
                    XmlNodeList lngRetBnum = Program.mxmlDoc.SelectNodes("/PrintData/Mt1");
                    if (lngRetBnum != null)
                    {
                        for (int i = 0; i < lngRetBnum.Count; i++)
                        {
                            XmlNode xmlNodeB = lngRetBnum[i];
                            XmlAttribute attrB = xmlNodeB.Attributes["no"];
                            if (attrB != null)
                            {
                                switch (attrB.Value)
                                {
                                    case "1":

                                        mlblItem1[0].ForeColor = Color.Black;
                                        break;

                                }
                            }
                        }
                    }
                    break;

                // 発注書
                case "営業見積Excel発注書.xlt":

                    // The order template reads the same Mt1 list as the default branch but only
                    // knows numbers 1 to 3.
                    XmlNodeList lngSouB = Program.mxmlDoc.SelectNodes("/PrintData/Mt1");
                    if (lngSouB != null)
                    {
                        for (int i = 0; i < lngSouB.Count; i++)
                        {
                            XmlNode xmlNodeB = lngSouB[i];
                            XmlAttribute attrB = xmlNodeB.Attributes["no"];
                            if (attrB != null)
                            {
                                switch (attrB.Value)
                                {
                                    case "1":

                                        // Cover items 1 and 2 have no XML of their own, so
                                        // selection alone turns them black.
                                        mlblItem1[0].ForeColor = Color.Black;
                                        break;

                                    case "2":
                                        mlblItem1[1].ForeColor = Color.Black;
                                        break;

                                    case "3":
                                        // Item 3 is black only when Excel_Haccyu.xml is in the
                                        // report folder. That is the file ExcelOutHaccyuUt later
                                        // loads.
                                        strXlsFile = Program.mstrReportPath + "\\Excel_Haccyu.xml";
                                        if (File.Exists(strXlsFile) == true)
                                        {
                                            // 発注明細書
                                            mlblItem1[2].ForeColor = Color.Black;
                                        }
                                        break;

                                }
                            }
                        }
                    }
                    break;

                default:

                    // The default branch covers group 1 and all three proposal lists.
                    XmlNodeList lngRetB1 = Program.mxmlDoc.SelectNodes("/PrintData/Mt1");
                    if (lngRetB1 != null)
                    {
                        for (int i = 0; i < lngRetB1.Count; i++)
                        {
                            XmlNode xmlNodeB = lngRetB1[i];
                            XmlAttribute attrB = xmlNodeB.Attributes["no"];
                            if (attrB != null)
                            {
                                switch (attrB.Value)
                                {
                                    case "1":

                                        mlblItem1[0].ForeColor = Color.Black;
                                        break;

                                    case "2":
                                        mlblItem1[1].ForeColor = Color.Black;
                                        break;

                                    case "3":
                                        // 工事内訳書
                                        strXlsFile = Program.mstrReportPath + "\\Excel_KoujiUw.xml";
                                        if (File.Exists(strXlsFile) == true)
                                        {
                                            mlblItem1[2].ForeColor = Color.Black;
                                        }
                                        break;

                                    case "4":
                                        // 内訳明細書
                                        strXlsFile = Program.mstrReportPath + "\\Excel_Utiwake.xml";
                                        if (File.Exists(strXlsFile) == true)
                                        {
                                            mlblItem1[3].ForeColor = Color.Black;
                                        }
                                        break;

                                }
                            }
                        }
                    }

                    // This table is indexed directly by Ta1 "no". Slot 0 is padding so that
                    // 1-based numbers line up, and a value above 8 throws.
                    string[] attrTaRet = { "", "Excel_Gaisou.xml", "Excel_GTategu.xml", "Excel_NTategu.xml", "Excel_Kigukagu.xml", "Excel_Syoumei.xml", "Excel_Naisou.xml", "Excel_Exterior.xml", "Excel_Curtain.xml" };

                    // Each Ta1 turns its group 2 label black only when its proposal file exists.
                    // Example: no 3 checks Excel_NTategu.xml and colours mlblItem2[2], which is
                    // lblItem9.
                    XmlNodeList lngRetTa = Program.mxmlDoc.SelectNodes("/PrintData/Ta1");
                    if (lngRetTa != null)
                    {
                        for (int i = 0; i < lngRetTa.Count; i++)
                        {
                            XmlNode xmlNodeTa = lngRetTa[i];
                            XmlAttribute attrNo = xmlNodeTa.Attributes["no"];
                            if (attrNo != null)
                            {
                                int intNo = 0;
                                Int32.TryParse(attrNo.Value, out intNo);
                                if (intNo != 0)
                                {
                                    strXlsFile = Program.mstrReportPath + "\\" + attrTaRet[intNo];
                                    if (File.Exists(strXlsFile) == true)
                                    {
                                        mlblItem2[intNo - 1].ForeColor = Color.Black;
                                    }
                                }
                            }
                        }
                    }

                    // Te1 numbers 6–8 map to empty names, so they check only for the report folder
                    // path, which has no file name.
                    string[] attrTeRet = { "", "Excel_Gaisou.xml", "Excel_Eazy_0.xml", "Excel_Eazy_1.xml", "Excel_Eazy_2.xml", "Excel_Eazy_3.xml", "", "", "" };

                    // Te1 shares the group 2 labels with Ta1, so a label can turn black from
                    // either list.
                    XmlNodeList lngRetTe = Program.mxmlDoc.SelectNodes("/PrintData/Te1");
                    if (lngRetTe != null)
                    {
                        for (int i = 0; i < lngRetTe.Count; i++)
                        {
                            XmlNode xmlNodeTa = lngRetTe[i];
                            XmlAttribute attrNo = xmlNodeTa.Attributes["no"];
                            if (attrNo != null)
                            {
                                int intNo = 0;
                                Int32.TryParse(attrNo.Value, out intNo);
                                if (intNo != 0)
                                {
                                    // Example: Te1 no 2 checks Excel_Eazy_0.xml and colours
                                    // mlblItem2[1], which is lblItem8.
                                    strXlsFile = Program.mstrReportPath + "\\" + attrTeRet[intNo];
                                    if (File.Exists(strXlsFile) == true)
                                    {
                                        mlblItem2[intNo - 1].ForeColor = Color.Black;
                                    }
                                }
                            }
                        }
                    }

                    // This table is indexed by Ta2 no, with slot 0 as padding. Numbers 1 to 10 are
                    // valid and a larger number throws. Example: no 6 checks Excel_Ninni_TA31.xml.
                    string[] attrSkRet = { "", "Excel_Ninni_TA21.xml", "Excel_Ninni_TA22.xml", "Excel_Ninni_TA23.xml", "Excel_Ninni_TA24.xml", "Excel_Ninni_TA25.xml", "Excel_Ninni_TA31.xml", "Excel_Ninni_TA32.xml", "Excel_Ninni_TA33.xml", "Excel_Ninni_TA34.xml", "Excel_Ninni_TA35.xml" };

                    XmlNodeList lngRetTS = Program.mxmlDoc.SelectNodes("/PrintData/Ta2");
                    if (lngRetTS != null)
                    {
                        for (int i = 0; i < lngRetTS.Count; i++)
                        {
                            XmlNode xmlNodeTa = lngRetTS[i];
                            XmlAttribute attrNo = xmlNodeTa.Attributes["no"];
                            if (attrNo != null)
                            {
                                int intNo = 0;
                                Int32.TryParse(attrNo.Value, out intNo);
                                if (intNo != 0)
                                {
                                    // A Ta2 whose no does not parse gets intNo 0 and is skipped,
                                    // as in the other two lists.
                                    strXlsFile = Program.mstrReportPath + "\\" + attrSkRet[intNo];
                                    if (File.Exists(strXlsFile) == true)
                                    {
                                        mlblItem3[intNo - 1].ForeColor = Color.Black;
                                    }
                                }
                            }
                        }
                    }

                    break;
            }

        }

//=================================================================================================== 

        private void SetOutputTitle()
        {
            // Each OtItem in group 1 sets the text of the label at position no − 1. Example: no 3
            // sets lblItem3.
            XmlNodeList lngOtG1 = Program.mxmlDoc.SelectNodes("/PrintData/OutputTitle/OtItem[@group='1']");
            if (lngOtG1 != null)
            {
                for (int i = 0; i < lngOtG1.Count; i++)
                {
                    XmlNode xmlNodeOt = lngOtG1[i];
                    XmlAttribute attrNo = xmlNodeOt.Attributes["no"];
                    if (attrNo != null)
                    {
                        int intNo = 0;
                        Int32.TryParse(attrNo.Value, out intNo);
                        // A missing or non-numeric "no" parses to 0, and indexing at -1 then
                        // throws.
                        mlblItem1[intNo - 1].Text = xmlNodeOt.InnerText;
                    }
                }
            }

            // Group 2 titles follow the reordered array, so no 2 sets lblItem8 and no 6 sets
            // lblItem6.
            XmlNodeList lngOtG2 = Program.mxmlDoc.SelectNodes("/PrintData/OutputTitle/OtItem[@group='2']");
            if (lngOtG2 != null)
            {
                for (int i = 0; i < lngOtG2.Count; i++)
                {
                    XmlNode xmlNodeOt = lngOtG2[i];
                    XmlAttribute attrNo = xmlNodeOt.Attributes["no"];
                    if (attrNo != null)
                    {
                        int intNo = 0;
                        Int32.TryParse(attrNo.Value, out intNo);
                        // A group 2 number above 8 throws here, just as a group 1 number above 4
                        // does above.
                        mlblItem2[intNo - 1].Text = xmlNodeOt.InnerText;
                    }
                }
            }

            // Group 3 numbers run from 1 to 10 and map to lblItem13 through lblItem22 in order.
            XmlNodeList lngOtG3 = Program.mxmlDoc.SelectNodes("/PrintData/OutputTitle/OtItem[@group='3']");
            if (lngOtG3 != null)
            {
                for (int i = 0; i < lngOtG3.Count; i++)
                {
                    XmlNode xmlNodeOt = lngOtG3[i];
                    XmlAttribute attrNo = xmlNodeOt.Attributes["no"];
                    if (attrNo != null)
                    {
                        int intNo = 0;
                        Int32.TryParse(attrNo.Value, out intNo);
                        mlblItem3[intNo - 1].Text = xmlNodeOt.InnerText;
                    }
                }
            }
        }

	
//---------------------------------------------------------------------------------------------------

        //===================================================================================
        //   提案資料の提案データを反映させる
        //===================================================================================
        public bool ExcelOutTeianSiryou(string strExcelXml, string strTeianTitle, SollaVex.Application obj_app, SollaVex.Workbook obj_workbook)
        {
            // The XML is looked up in the report folder by the name the caller passes. If it is
            // absent, the method returns false before touching the workbook or the progress bar.
            string strTeianXlsFile = Program.mstrReportPath + "\\" + strExcelXml;
            if (File.Exists(strTeianXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            // With XmlResolver set to null, the loader does not fetch any external resource the
            // document refers to.
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strTeianXlsFile);

            int intPage = 0;
            // //BuzaiData counts BuzaiData elements anywhere in the document, across all pages.
            // That count matches the one progress step per element taken below.
            XmlNodeList lngRetB = xmlDocData.SelectNodes("//BuzaiData");

            // プログレスMax値設定
            progressBar1.Minimum = 0;
            // This replaces the Maximum of 4 set by ExcelFileMake, so the bar restarts at 0 for
            // each proposal.
            progressBar1.Maximum = lngRetB.Count;

            progressBar1.Value = intPage;

            // If Setting is missing, intPageCnt stays 0 and the paste loop below does nothing,
            // leaving only the template's first page.
            int intPageCnt = 0;
            string strTemplatePath = "";
            XmlNode xmlNodeSeting = xmlDocData.SelectSingleNode("/TeianSiryou/Setting");
            if (xmlNodeSeting != null)
            {
                // Setting has to carry the pagecnt, rowcnt and colcnt attributes. A missing one
                // throws. Only pagecnt is used.
                intPageCnt = System.Convert.ToInt32(xmlNodeSeting.Attributes["pagecnt"].Value);
                int intRowCnt = System.Convert.ToInt32(xmlNodeSeting.Attributes["rowcnt"].Value);
                int intColCnt = System.Convert.ToInt32(xmlNodeSeting.Attributes["colcnt"].Value);
                // Only a Title child is used. Its text goes into column F of the first row of
                // every page below.
                for (int i = 0; i < xmlNodeSeting.ChildNodes.Count; i++)
                {
                    XmlNode xmlNode = xmlNodeSeting.ChildNodes[i];
                    switch (xmlNode.Name)
                    {
                        case "Title":
                            strTemplatePath = xmlNode.InnerText;
                            break;
                    }
                }
            }

            //-----------------------------------------

            SollaVex.Worksheet ws;
            // CopyBefore makes the copy the active sheet, and that copy is the one that gets
            // renamed and filled. The name comes from the "name" attribute and has to be unique in
            // the workbook.
            ws = obj_workbook.Sheets["提案資料"];
            ws.CopyBefore(ws);

            ws = obj_workbook.ActiveSheet;
            ws.Name = strTeianTitle;
            SollaVex.Range cells = ws.Cells;
            SollaVex.Range range;
            // The template's page is A1:J44. It is copied once and pasted to repeat the layout for
            // every further page.
            range = cells[cells[1, 1], cells[44, 10]];
            // The copied range is the whole first page, columns A to J and rows 1 to 44. Row 45 of
            // each 45-row page is not part of it.
            range.Copy(Type.Missing);

            // Page i starts at row 45·i + 1. Example: page 2 (i = 2) starts at row 91. Page 0 is
            // the template itself, so pasting begins at i = 1.
            for (int i = 1; i < intPageCnt; i++)
            {
                SollaVex.Range rangeP;
                // Each copy is pasted at column A of the page's first row. Example: intPageCnt 3
                // pastes at rows 46 and 91.
                rangeP = cells[45 * i + 1, 1];
                rangeP.PasteSpecial(Excel.XlPasteType.xlPasteAll, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                // サンプル画像の高さのつじつまあわせ
                for (int j = 0; j < 3; j++)
                {
                    SollaVex.Range rangeS = cells[45 * i + 1 + j, 1];
                    rangeS.RowHeight = 12;
                }

                // Spacer rows sit at offsets 16 and 30 within each page, between the 14-row
                // blocks, and are set to a height of 6.
                SollaVex.Range rangeL = cells[45 * i + 1 + 1 * 14 + 2, 1];
                // Example: page 1 sets rows 62 and 76 to height 6.
                rangeL.RowHeight = 6;
                rangeL = cells[45 * i + 1 + 2 * 14 + 2, 1];
                rangeL.RowHeight = 6;

            }

            // Page elements are handled by position. The p-th Page writes to the rows starting at
            // 45·p + 1, whether or not a layout copy was pasted there.
            XmlNodeList lngRetT = xmlDocData.SelectNodes("/TeianSiryou/Page");
            //-----------------------------------------
            // Page番号の数
            for (int page = 0; page < lngRetT.Count; page++)
            {

                // ページ(工種)名
                SollaVex.Range rangeT = cells[45 * page + 1, 6];
                rangeT.NumberFormat("@");
                rangeT.Value = strTemplatePath;

                // The number of NinniData elements on this page picks the layout tier below.
                XmlNodeList lngRetN = lngRetT[page].SelectNodes("NinniData");
                int MaxNinni = lngRetN.Count;

                // These defaults apply when a page has 0, 1 or 2 items or more than 10. intLine is
                // the row step between items and intLineSpace is the last row offset of an item's
                // text. The two sizes cap the picture and give the text box its first height.
                int intLine = 20;//行数
                int intLineSpace = 23;//行数
                float intPanelSize = 200;//パネルサイズ
                float intFontSize = 200;//文字サイズ

                //-------------------------------------
                // 人訓画像位置対応
                switch (MaxNinni)
                {
                    case 3:
                        intLine = 13;
                        intPanelSize = 130f;
                        intFontSize = 130f;
                        intLineSpace = 16;
                        break;
                    case 4:
                        intLine = 10;
                        intPanelSize = 110f;
                        intFontSize = 110f;
                        intLineSpace = 13;
                        break;
                    case 5:
                        intLine = 8;
                        intPanelSize = 100f;
                        intFontSize = 100f;
                        intLineSpace = 11;
                        break;
                    case 6:
                        intLine = 6;
                        intPanelSize = 80f;
                        intFontSize = 80f;
                        intLineSpace = 9;
                        break;
                    case 7:
                    case 8:
                        intLine = 5;
                        intPanelSize = 70f;
                        intFontSize = 70f;
                        intLineSpace = 8;
                        break;
                    case 9:
                    case 10:
                        intLine = 4;
                        intPanelSize = 50f;
                        intFontSize = 50f;
                        intLineSpace = 7;
                        break;
                }

                //-------------------------------------
                //人訓の画像出力

                for (int Ninni = 0; Ninni < lngRetN.Count; Ninni++)
                {
                    XmlNode xmlNodeN = lngRetN[Ninni];
                    int intNo = 0;
                    XmlAttribute attrNo = lngRetN[Ninni].Attributes["no"];
                    if (attrNo != null)
                    {
                        Int32.TryParse(attrNo.Value, out intNo);
                    }
                    // An item with no valid no is skipped in both passes, because its row depends
                    // on the number.
                    if (intNo != 0)
                    {
                        for (int i = 0; i < xmlNodeN.ChildNodes.Count; i++)
                        {
                            switch (xmlNodeN.ChildNodes[i].Name)
                            {
                                case "NinniImage":
                                    string strPicture = xmlNodeN.ChildNodes[i].InnerText;
                                    // Item pictures are read from the report folder.
                                    string strPictFile = Program.mstrReportPath + "\\" + strPicture;
                                    if (File.Exists(strPictFile) == true)
                                    {
                                        // Item no. n goes to row 45·page + intLine·(n − 1) + 4.
                                        // Example: page 0, 4 items (intLine 10), n = 3 gives row
                                        // 24.
                                        SollaVex.Range rangeN = cells[45 * page + (intLine * (intNo - 1)) + 4, 1];
                                        SollaVex.Shapes shapes = ws.Shapes;
                                        // Left and Top go through ToString and float.Parse. Both
                                        // use the current culture, so the value reads back in the
                                        // same format.
                                        float l = float.Parse(rangeN.Left.ToString());
                                        float t = float.Parse(rangeN.Top.ToString());

                                        // The picture is inserted at size 0,0 and then reset to
                                        // its original size with scale 1 relative to the original.
                                        // That gives the real width and height needed for the
                                        // aspect ratio.
                                        SollaVex.Shape shape = shapes.AddPicture(strPictFile, l, t, 0, 0);
                                        shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue);
                                        shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue);

                                        float decW = shape.Width;
                                        float decH = shape.Height;
                                        float decZ = 0;
                                        int intZ = 0;

                                        // The longer side is set to the panel size and the shorter
                                        // side keeps the aspect ratio. Example: 400×300 at panel
                                        // 110 gives 110×82.5.
                                        if (decW < decH)
                                        {
                                            decZ = decW / decH;
                                            intZ = 0;
                                        }
                                        else
                                        {
                                            decZ = decH / decW;
                                            intZ = 1;
                                        }

                                        // The picture is moved 5 points right and down from the
                                        // cell's corner.
                                        shape.Left = shape.Left + 5;
                                        shape.Top = shape.Top + 5;
                                        if (intZ == 0)
                                        {
                                            // intZ 0 is the tall case: the height becomes
                                            // intFontSize and the width shrinks by the ratio.
                                            // Example: 300×400 at size 110 gives 82.5×110.
                                            shape.Width = intPanelSize * decZ;
                                            shape.Height = intFontSize;
                                        }
                                        else
                                        {
                                            // intZ 1 covers wide and square pictures. A square
                                            // picture ends at the full size on both sides.
                                            shape.Width = intPanelSize;
                                            shape.Height = intFontSize * decZ;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                //-------------------------------------
                //人訓の文章タイトル出力

                for (int Ninni = 0; Ninni < lngRetN.Count; Ninni++)
                {
                    XmlNode xmlNodeN = lngRetN[Ninni];
                    int intNo = 0;
                    XmlAttribute attrNo = lngRetN[Ninni].Attributes["no"];
                    if (attrNo != null)
                    {
                        Int32.TryParse(attrNo.Value, out intNo);
                    }
                    if (intNo != 0)
                    {
                        string strNinTitle = "";
                        string strNinText = "";
                        // If a NinniData has more than one NinniTitle or NinniText, the last one
                        // read wins.
                        for (int i = 0; i < xmlNodeN.ChildNodes.Count; i++)
                        {
                            switch (xmlNodeN.ChildNodes[i].Name)
                            {
                                case "NinniTitle":

                                    strNinTitle = xmlNodeN.ChildNodes[i].InnerText;
                                    break;

                                case "NinniText":
                                    strNinText = xmlNodeN.ChildNodes[i].InnerText;
                                    break;
                            }
                        }

                        if (strNinText.Length > 0)
                        {

                            // The text box spans columns A–D, from the block's first row to row
                            // intLineSpace. If the item has no body text, only the title is
                            // written into a single cell.
                            SollaVex.Range rangeN1 = cells[cells[45 * page + (intLine * (intNo - 1)) + 4, 1], cells[45 * page + (intLine * (intNo - 1)) + intLineSpace, 4]];

                            // The range's left, top and width are used when the box is created,
                            // and its height is applied at the end.
                            float l = System.Convert.ToSingle(rangeN1.Left);
                            float t = System.Convert.ToSingle(rangeN1.Top);
                            float w = System.Convert.ToSingle(rangeN1.Width);
                            float h = System.Convert.ToSingle(rangeN1.Height);

                            SollaVex.Shapes shapesN = ws.Shapes;
                            // The box starts at the range's left, top and width with height
                            // intFontSize. It is set to the range's full height after the text is
                            // in place.
                            SollaVex.Shape shapeN = shapesN.AddTextBox(Office.MsoTextOrientation.msoTextOrientationHorizontal, l, t, w, intFontSize);

                            Excel.Font fontN = shapeN.TextFrame.Characters(Type.Missing, Type.Missing).Font;
                            // The font is fixed at ＭＳ Ｐゴシック, size 11, with no strikethrough,
                            // superscript, subscript, outline, shadow or underline, and automatic
                            // colour.
                            fontN.Name = "ＭＳ Ｐゴシック";
                            fontN.FontStyle = "標準";
                            fontN.Size = 11;
                            fontN.Strikethrough = false;
                            fontN.Superscript = false;
                            fontN.Subscript = false;
                            fontN.OutlineFont = false;
                            fontN.Shadow = false;
                            fontN.Underline = Excel.XlUnderlineStyle.xlUnderlineStyleNone;
                            fontN.ColorIndex = Excel.XlColorIndex.xlColorIndexAutomatic;
                            // Title and text are joined with a line break and passed in with left
                            // and bottom alignment values.
                            shapeN.SetTextFrameData(strNinTitle + "\r\n" + strNinText, fontN, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, Office.MsoTextOrientation.msoTextOrientationHorizontal, false);
                            shapeN.SetFillData(Office.MsoTriState.msoFalse);
                            shapeN.SetLineData(Office.MsoTriState.msoFalse);
                            // Aspect ratio locking is turned off before the box is resized to the
                            // cell range. A locked ratio would let the width and height change
                            // each other.
                            shapeN.LoclAspectRatio = Office.MsoTriState.msoFalse;
                            shapeN.Width = w;
                            shapeN.Height = h;

                        }
                        else
                        {
                            // Example: page 0 with 4 items and no 2 puts the title in A23, the
                            // last row of that item's block.
                            SollaVex.Range rangeN2 = cells[45 * page + (intLine * (intNo - 1)) + intLineSpace, 1];
                            rangeN2.NumberFormat("@");
                            rangeN2.Value = strNinTitle;

                        }
                    }
                }

                // 行訓 文章の挿入
                XmlNodeList lngRetL = lngRetT[page].SelectNodes("LineData");
                for (int LineD = 0; LineD < lngRetL.Count; LineD++)
                {
                    XmlNode xmlNodeT = lngRetL[LineD];
                    // row and col come from the LineData element, not from its children, and the
                    // value is the element's whole InnerText. Every pass of this inner loop
                    // therefore writes the same cell with the same text.
                    for (int i = 0; i < xmlNodeT.ChildNodes.Count; i++)
                    {
                        int intRow = 0;
                        int intCol = 0;
                        XmlAttribute attrRow = xmlNodeT.Attributes["row"];
                        if (attrRow != null)
                        {
                            Int32.TryParse(attrRow.Value, out intRow);
                        }
                        XmlAttribute attrCol = xmlNodeT.Attributes["col"];
                        if (attrCol != null)
                        {
                            Int32.TryParse(attrCol.Value, out intCol);
                        }
                        // The text slots are placed in a grid: a row index advances 14 sheet rows,
                        // a column index advances one column from F. Example: row 1, col 2 on page
                        // 0 gives sheet row 18, column H.
                        SollaVex.Range rangeT1 = cells[45 * page + (intRow * 14) + 4, 6 + intCol];
                        rangeT1.NumberFormat("@");
                        rangeT1.Value = xmlNodeT.InnerText;
                    }
                }

                XmlNodeList lngRetBD = lngRetT[page].SelectNodes("BuzaiData");
                for (int detailsB = 0; detailsB < lngRetBD.Count; detailsB++)
                {
                    XmlNode xmlNodeT = lngRetBD[detailsB];
                    // Progress is counted in BuzaiData elements across all pages, which matches
                    // the Maximum set from //BuzaiData. DoEvents lets a Cancel click get through
                    // while the work is still running.
                    progressBar1.Value = intPage;
                    Refresh();
                    intPage++;
                    System.Windows.Forms.Application.DoEvents();

                    //キャンセルの判定
                    if (mblnCancelFlag == true)
                    {
                        // The cancel message appears from inside this method. The caller shows no
                        // second message and only stops its loop.
                        System.Windows.Forms.MessageBox.Show("キャンセルされました。現在の作業を中止します。", "作業中止", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        mblnCancelFlag = true;
                        // If the user cancels in the middle of a sheet, the method returns false.
                        // The caller then shows the item as not made and sees the flag right away.
                        return false;
                    }

                    // 部材共通 文章の挿入
                    for (int i = 0; i < xmlNodeT.ChildNodes.Count; i++)
                    {
                        int intRow = 0;
                        int intCol = 0;
                        XmlAttribute attrRow = xmlNodeT.Attributes["row"];
                        if (attrRow != null)
                        {
                            Int32.TryParse(attrRow.Value, out intRow);
                        }
                        XmlAttribute attrCol = xmlNodeT.Attributes["col"];
                        if (attrCol != null)
                        {
                            Int32.TryParse(attrCol.Value, out intCol);
                        }

                        switch (xmlNodeT.ChildNodes[i].Name)
                        {
                            case "SubTitle":
                                // Offsets inside a block are: SubTitle +5, SubString 1 to 3 at +6
                                // to +8, the picture at +9, and attached pictures at +16. Example:
                                // row 1, col 0 on page 0 puts the SubTitle in F19.
                                SollaVex.Range rangeST = cells[45 * page + (intRow * 14) + 5, 6 + intCol];
                                rangeST.NumberFormat("@");
                                rangeST.Value = xmlNodeT.ChildNodes[i].InnerText;

                                break;

                            case "SubString":

                                // 部材共通 文章の挿入
                                // 文章No
                                XmlAttribute attrSub = xmlNodeT.ChildNodes[i].Attributes["no"];

                                if (attrSub != null)
                                {
                                    // A SubString numbered other than 1 to 3, or one without no,
                                    // writes nothing.
                                    switch (attrSub.Value)
                                    {
                                        case "1":
                                            SollaVex.Range rangeT1 = cells[45 * page + (intRow * 14) + 6, 6 + intCol];
                                            rangeT1.NumberFormat("@");
                                            rangeT1.Value = xmlNodeT.ChildNodes[i].InnerText;
                                            break;

                                        case "2":
                                            SollaVex.Range rangeT2 = cells[45 * page + (intRow * 14) + 7, 6 + intCol];
                                            rangeT2.NumberFormat("@");
                                            rangeT2.Value = xmlNodeT.ChildNodes[i].InnerText;
                                            break;

                                        case "3":
                                            SollaVex.Range rangeT3 = cells[45 * page + (intRow * 14) + 8, 6 + intCol];
                                            rangeT3.NumberFormat("@");
                                            rangeT3.Value = xmlNodeT.ChildNodes[i].InnerText;
                                            break;
                                    }
                                }
                                break;

                            case "ImageData":

                                // 部材共通 画像の挿入
                                string strImagePath = xmlNodeT.ChildNodes[i].InnerText;
                                // Part pictures come from the report folder, like the item
                                // pictures.
                                string strPictFile = Program.mstrReportPath + "\\" + strImagePath;

                                if (File.Exists(strPictFile) == true)
                                {
                                    // リンク画像
                                    SollaVex.Range rangeI = cells[45 * page + (intRow * 14) + 9, 6 + intCol];
                                    SollaVex.Shapes shapes = ws.Shapes;
                                    float l = float.Parse(rangeI.Left.ToString());
                                    float t = float.Parse(rangeI.Top.ToString());

                                    SollaVex.Shape shape = shapes.AddPicture(strPictFile, l, t, 0, 0);
                                    shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue);
                                    shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue);

                                    float decW = shape.Width;
                                    float decH = shape.Height;
                                    float decZ = 0;
                                    int intZ = 0;

                                    // Same aspect rule as the item pictures, but the longer side
                                    // is fixed at 100 instead of the tier's panel size.
                                    if (decW < decH)
                                    {
                                        decZ = decW / decH;
                                        intZ = 0;
                                    }
                                    else
                                    {
                                        decZ = decH / decW;
                                        intZ = 1;
                                    }

                                    shape.Left = shape.Left + 5;
                                    shape.Top = shape.Top + 5;
                                    if (intZ == 0)
                                    {
                                        // Example: a 200×100 picture becomes 100×50.
                                        shape.Width = 100 * decZ;
                                        shape.Height = 100;
                                    }
                                    else
                                    {
                                        shape.Width = 100;
                                        shape.Height = 100 * decZ;
                                    }
                                }
                                break;
                        }

                    }

                }

                // 付属部材画像の挿入
                XmlNodeList lngRetF = lngRetT[page].SelectNodes("FuzokuData");
                for (int FuzokuD = 0; FuzokuD < lngRetF.Count; FuzokuD++)
                {
                    XmlNode xmlNodeF = lngRetF[FuzokuD];
                    // Unlike BuzaiData, each FuzokuData child is shifted by its own index i, so
                    // the pictures line up in the order of the children.
                    for (int i = 0; i < xmlNodeF.ChildNodes.Count; i++)
                    {
                        int intRow = 0;
                        int intCol = 0;
                        XmlAttribute attrRow = xmlNodeF.Attributes["row"];
                        if (attrRow != null)
                        {
                            Int32.TryParse(attrRow.Value, out intRow);
                        }
                        XmlAttribute attrCol = xmlNodeF.Attributes["col"];
                        if (attrCol != null)
                        {
                            Int32.TryParse(attrCol.Value, out intCol);
                        }

                        switch (xmlNodeF.ChildNodes[i].Name)
                        {
                            case "FuzokuImage":

                                // 付属部材 画像の挿入
                                string strImagePath = xmlNodeF.ChildNodes[i].InnerText;
                                // Attached-part pictures are read from the template folder. All
                                // other pictures are read from the report folder.
                                string strPictFile = Program.mstrTemplatePath + "\\" + strImagePath;

                                if (File.Exists(strPictFile) == true)
                                {
                                    // Example: row 1, col 2 on page 0 gives row 30, column H.
                                    SollaVex.Range rangeF = cells[45 * page + (intRow * 14) + 16, 6 + intCol];
                                    SollaVex.Shapes shapes = ws.Shapes;
                                    float l = float.Parse(rangeF.Left.ToString());
                                    float t = float.Parse(rangeF.Top.ToString());

                                    SollaVex.Shape shape = shapes.AddPicture(strPictFile, l, t, 0, 0);
                                    shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue);
                                    shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue);

                                    float decW = shape.Width;
                                    float decH = shape.Height;
                                    float decZ = 0;
                                    int intZ = 0;

                                    // Same aspect rule again, with the longer side at 15.
                                    if (decW < decH)
                                    {
                                        decZ = decW / decH;
                                        intZ = 0;
                                    }
                                    else
                                    {
                                        decZ = decH / decW;
                                        intZ = 1;
                                    }

                                    // The pictures for one FuzokuData are set in a row, each moved
                                    // 15 points further right by its child index, and scaled so
                                    // the longer side is 15.
                                    shape.Left = shape.Left + 5 + 15 * i;
                                    // Example: the third child (i = 2) starts 35 points right of
                                    // the cell, and a 30×60 picture becomes 7.5×15.
                                    if (intZ == 0)
                                    {
                                        shape.Width = 15 * decZ;
                                        shape.Height = 15;
                                    }
                                    else
                                    {
                                        shape.Width = 15;
                                        shape.Height = 15 * decZ;
                                    }
                                }
                                break;
                        }
                    }
                }

            }
            //-----------------------------------------

            return true;
        }

        //===================================================
        //     内訳明細書（見積）
        //===================================================

        public bool ExcelOutUtiwakeMt( SollaVex.Workbook obj_workbook )
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Utiwake.xml";
            // Returns false when Excel_Utiwake.xml is missing. The 内訳明細書(見積) sheet then keeps the
            // template's content.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // This sheet is the one kept when mintMtType is neither 1 nor 2.
            ws = obj_workbook.Sheets["内訳明細書(見積)"];
            SollaVex.Range range = ws.Cells;

            // Each UtData needs a numeric attr attribute; a missing or non-numeric one throws in
            // the loop below.
            XmlNodeList lngRet = xmlDocData.SelectNodes("/UtiwakeMeisai/UtData");
            // lstElms collects the attr 3 subtotal rows of the current section only. It is cleared
            // at the start of each section.
            var lstElms = new List<int>();

            int intRow = 1;
            // intGM is the attr 7 row, intGP the attr 8 row and intSP the attr 9 row of the
            // current section. A value of 0 means not seen yet.
            int intGP = 0;
            int intGM = 0;
            int intSP = 0;
            // Rows are written from sheet row 5 down: the sheet row for an XML row is intByouRow +
            // intRow, and intRow starts at 1, so with intByouRow = 4 the first UtData lands on row
            // 5.
            int intByouRow = 4;
            // intFirst and intEnd bound the section's item range. intGPs and intGPe bound the attr
            // 4 group being summed.
            int intFirst = 0;
            int intEnd = 0;
            int intGPs = 0;
            int intGPe = 0;
            // intRow and i advance together, so each UtData element takes exactly one sheet row,
            // including section headers and subtotal rows.
            for ( int i = 0; i <= lngRet.Count; intRow++, i++)
            {
                // One step past the last element closes the last section as an attr 6 row would.
                int intAttr = (i < lngRet.Count) ? System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value) : 6;
                // A row with attr 6 opens a new section. Before any of the section's state is
                // reset, the formulas for the section that just ended are written. The intRow > 1
                // guard skips this on the first row, when there is no earlier section.
                if ( intAttr == 6 ) {
                    if ( intRow > 1)
                    {
                        // 小計の合計式
                        string strSumFormula = "";
                        // Each attr 3 row holds its own subtotal inside the section range.
                        // Subtracting those cells keeps them from being counted twice. Example:
                        // lstElms {12, 18} gives "-G12-G18".
                        for (int l = 0; l < lstElms.Count; l++)
                        {
                            strSumFormula = strSumFormula + "-G" + lstElms[l].ToString();
                        }

                        // When the section has an attr 8 row, the attr 7 row gets the sum of the
                        // items less the subtotals, and the attr 9 row sums the range from the
                        // attr 7 row to the attr 8 row. Without an attr 8 row, the attr 9 row
                        // takes the item sum directly.
                        if (intGP > 0)
                        {
                            if (intGM > 0)
                            {
                                // Example: a header on row 5, the first total row on 21 and
                                // subtotals {12, 18} give =SUM(G5:G20)-G12-G18 in the attr 7 cell.
                                SollaVex.Range rangeY1 = range[intGM, 7];
                                rangeY1.Formula = "=SUM(G" + intFirst.ToString() + ":G" + intEnd.ToString() + ")" + strSumFormula;
                            }
                            if (intSP > 0)
                            {
                                SollaVex.Range rangeY2 = range[intSP, 7];
                                // The attr 9 row sums from the attr 7 row to the attr 8 row, so
                                // any rows between them are included. Example: attr 7 on 21 and
                                // attr 8 on 22 give =SUM(G21:G22).
                                rangeY2.Formula = "=SUM(G" + intGM.ToString() + ":G" + intGP.ToString() + ")";
                            }
                        }
                        else
                        {
                            if (intSP > 0)
                            {
                                SollaVex.Range rangeN1 = range[intSP, 7];
                                // Without an attr 8 row, an attr 7 row gets no formula from this
                                // step, even if it is present.
                                rangeN1.Formula = "=SUM(G" + intFirst.ToString() + ":G" + intEnd.ToString() + ")" + strSumFormula;
                            }
                        }
                    }
                    // Every piece of per-section state is cleared here. Anything left over would
                    // let one section's formulas point at rows from the section before it.
                    lstElms.Clear();
                    intGPs = 0;
                    intGPe = 0;
                    intGP = 0;
                    intGM = 0;
                    intSP = 0;
                    intFirst = 0;
                    intEnd = 0;

                }
                // The extra pass only closes the last section and reads no element.
                if (i == lngRet.Count)
                {
                    break;
                }

                // flgA records whether any child of this element carried text, which decides
                // whether the line formula is written.
                bool flgA = false;

                for ( int j = 0; j < lngRet[i].ChildNodes.Count; j++ )
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    // Empty elements are skipped, so their cells keep whatever the template
                    // already holds. Because of this, flgA can only become true from non-empty
                    // text, and the inner Length > 0 checks always hold.
                    if ( xmlNode.InnerText.Length != 0 )
                    {
                        switch (xmlNode.Name)
                        {
                            case "UtNum":
                                // The column is the child's position j + 1, not a fixed column.
                                // The order of the XML children therefore fixes the sheet layout,
                                // and the child holding the amount has to come seventh to line up
                                // with column G, where the formulas are written.
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtName":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtSiyou":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtVolume":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtUnit":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtTanka_B":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtMitumori_B":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }

                                break;

                            case "UtNote":

                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;

                                if (xmlNode.InnerText.Length > 0)
                                {
                                    flgA = true;
                                }
                                break;
                        }
                    }
                }

                // intV is the sheet row of the current element. Column 7 (G) holds the amount that
                // all the formulas below read and write.
                int intV = intByouRow + intRow;
                SollaVex.Range rangeF = range[intV, 7];

                switch (intAttr)
                {
                    // Attr 1, 4 and 5 rows all get the line formula. Only attr 4 rows also join a
                    // group subtotal.
                    case 1:
                        // Line amount = ROUNDDOWN(quantity D × unit price F, 0). Example: 3 ×
                        // 1,250.5 gives 3751. The formula is written only when the row had some
                        // non-empty data.
                        if (flgA == true)
                        {
                            rangeF.Formula = "=ROUNDDOWN(D" + intV.ToString() + "*F" + intV.ToString() + ", 0)";
                        }
                        break;

                    case 5:
                        if (flgA == true)
                        {
                            rangeF.Formula = "=ROUNDDOWN(D" + intV.ToString() + "*F" + intV.ToString() + ", 0)";
                        }
                        break;

                    case 3:

                        // The attr 3 row is a group subtotal. Its row number is kept so the
                        // section total can subtract it.
                        lstElms.Add(intByouRow + intRow);

                        // The subtotal covers the attr 4 rows from the first one (intGPs) down to
                        // the row just above this one. Example: items on rows 10–14 and the
                        // subtotal on row 15 give =SUM(G10:G14).
                        if (intGPs > 0)
                        {
                            intGPe = intByouRow + intRow - 1;
                            rangeF.Formula = "=SUM(G" + intGPs.ToString() + ":G" + intGPe.ToString() + ")";


                            // Both bounds go back to 0 so that the next attr 4 row opens a new
                            // group. An attr 3 row with no attr 4 row before it gets no formula
                            // but is still subtracted from the section total.
                            intGPs = 0;
                            intGPe = 0;
                        }

                        break;

                    case 4:
                        if (flgA == true)
                        {
                            rangeF.Formula = "=ROUNDDOWN(D" + intV.ToString() + "*F" + intV.ToString() + ", 0)";
                        }

                        // Only the first attr 4 row after a subtotal opens a new range. Later attr
                        // 4 rows leave the start where it is.
                        if (intGPs == 0) { intGPs = intByouRow + intRow; }

                        break;

                    case 7:
                        // If a section has more than one attr 7, 8 or 9 row, the last of each kind
                        // is the one the section formulas use.
                        intGM = intByouRow + intRow;

                        // The item range ends just above whichever of the attr 7, 8 or 9 rows
                        // appears first in the section. The later ones do not move it.
                        if ( intEnd == 0 )intEnd = intByouRow + intRow - 1;

                        break;

                    case 8:
                        intGP = intByouRow + intRow;

                        if ( intEnd == 0 ) intEnd = intByouRow + intRow -1;

                        break;

                    case 9:
                        intSP = intByouRow + intRow;

                        if ( intEnd == 0 ) intEnd = intByouRow + intRow -1;

                        break;

                    case 6:
                        // A section's item range starts at its header row (attr 6). This row is
                        // also included in the SUM.
                        intFirst = intByouRow + intRow;

                        break;
                }
            }

            // Returns true once the XML has loaded, whatever rows it held.
            return true;
        }

        //===================================================
        //     実行予算書
        //===================================================

        public bool ExcelOutOrderUt(SollaVex.Workbook obj_workbook) 
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Order.xml";
            // Fills two sheets from Excel_Order.xml. If that file is missing, it returns false and
            // writes nothing.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // The データシート gets KoujiName in D5 and OutDate in D6.
            ws = obj_workbook.Sheets["データシート"];

            // 置換え文章も
            XmlNode Sub = xmlDocData.SelectSingleNode("/OrderMeisai/SubData");
            // If SubData is missing, Sub is null and ChildNodes throws. The Order XML has to
            // contain /OrderMeisai/SubData.
            for (int j = 0; j < Sub.ChildNodes.Count; j++)
            {
                switch (Sub.ChildNodes[j].Name)
                {
                    case "KoujiName":
                        ws.Cells[5, 4].Value = Sub.ChildNodes[j].InnerText;
                        break;

                    case "OutDate":
                        ws.Cells[6, 4].Value = Sub.ChildNodes[j].InnerText;
                        break;
                }
            }

            ws = obj_workbook.Sheets["実行予算書"];

            // Children are matched to fixed columns A to K by name rather than by position.
            XmlNodeList lngRet = xmlDocData.SelectNodes("/OrderMeisai/UtData");

            // intRow starts at 1 and intByouRow is 4, so the first row lands on sheet row 5, or on
            // row 6 when it is an attr 1 row.
            int intRow = 1;

            int intByouRow = 4;

            //==============================================

            for (int i = 0; i < lngRet.Count; i++)
            {
                // attr is required and has to be numeric. Only the value 1 changes the layout
                // here, and no formulas are written.
                int intAttr = System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value);
                // Each attr 1 row moves down one extra row, leaving a blank sheet row above it.
                // The intRow++ at the end of the loop adds the usual single step.
                if (intAttr == 1) { intRow++; }

                for (int j = 0; j < lngRet[i].ChildNodes.Count; j++)
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    // Unlike the breakdown methods, this one writes text even when it is empty.
                    switch (xmlNode.Name)
                    {
                        case "UtNum":
                            ws.Cells[intByouRow + intRow, 1].Value = xmlNode.InnerText;
                            break;

                        case "UtName":
                            ws.Cells[intByouRow + intRow, 2].NumberFormat("@");
                            ws.Cells[intByouRow + intRow, 2].Value = xmlNode.InnerText;
                            break;

                        case "UtMitumorigaku":
                            ws.Cells[intByouRow + intRow, 3].Value = xmlNode.InnerText;
                            break;

                        case "UtMitumoriGenka":
                            ws.Cells[intByouRow + intRow, 4].Value = xmlNode.InnerText;
                            break;

                        case "UtJIkkouYosangaku":
                            ws.Cells[intByouRow + intRow, 5].Value = xmlNode.InnerText;
                            break;
                        case "UtRiekiGaku_Yosan":
                            ws.Cells[intByouRow + intRow, 6].Value = xmlNode.InnerText;
                            break;

                        case "UtRiekiritu_Yosan":
                            ws.Cells[intByouRow + intRow, 7].Value = xmlNode.InnerText;
                            break;

                        case "UtOrderGaku":
                            ws.Cells[intByouRow + intRow, 8].Value = xmlNode.InnerText;
                            break;

                        case "UtRiekiGaku_Order":
                            ws.Cells[intByouRow + intRow, 9].Value = xmlNode.InnerText;
                            break;

                        case "UtRiekiRitu_Order":
                            ws.Cells[intByouRow + intRow, 10].Value = xmlNode.InnerText;
                            break;

                        case "UtNote":
                            ws.Cells[intByouRow + intRow, 11].NumberFormat("@");
                            ws.Cells[intByouRow + intRow, 11].Value = xmlNode.InnerText;
                            break;
                    }
                }
                intRow++;
            }

            return true;
        }

        //===================================================
        // 発注書 発注明細書
        //===================================================

        public bool ExcelOutHaccyuUt(SollaVex.Workbook obj_workbook)
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Haccyu.xml";
            // Called by HaccyuFileMake for item 3. A missing Excel_Haccyu.xml leaves both sheets
            // untouched.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // Only OutDate is copied, into D10 of the データシート.
            ws = obj_workbook.Sheets["データシート"];

            // 置換え文章も
            XmlNode Sub = xmlDocData.SelectSingleNode("/OrderMeisai/SubData");
            // If SubData is missing, Sub is null and ChildNodes throws, so the Haccyu XML has to
            // contain /OrderMeisai/SubData.
            for (int j = 0; j < Sub.ChildNodes.Count; j++)
            {
                switch (Sub.ChildNodes[j].Name)
                {
                    case "OutDate":
                        ws.Cells[10, 4].Value = Sub.ChildNodes[j].InnerText;
                        break;
                }
            }

            // Detail rows start at row 5, and columns A to G follow the element names.
            ws = obj_workbook.Sheets["発注明細書"];
            SollaVex.Range cells = ws.Cells;

            XmlNodeList lngRet = xmlDocData.SelectNodes("/OrderMeisai/UtData");
            // lstElms collects every attr 7 subtotal row in the whole document and is never
            // cleared, because the attr 8 grand subtotal adds them all.
            var lstElms = new List<int>();

            // Each attr 7 row pushes every later row down one more, on top of the usual single
            // step per element.
            int intRow = 1;
            // intGS, intGZ, intGT, intGF and intGG hold the attr 8, 9, 10, 11 and 12 rows. The
            // last occurrence of each wins, and 0 means none.
            int intGG = 0;
            int intGZ = 0;
            int intGT = 0;
            int intGS = 0;
            int intGF = 0;

            int intByouRow = 4;

            int intSubTotal = 0; //小計を入れる行
            int intSubTotalS = 0; //小計の開始行
            int intSubTotalE = 0; //小計の最終行

            for (int i = 0; i < lngRet.Count; intRow++, i++)
            {
                // A missing or non-numeric attr throws here.
                int intAttr = System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value);

                // Reaching an attr 6 header first closes the subtotal of the previous section,
                // then clears the start, end and target rows for the new one.
                if (intAttr == 6)
                {
                    if (intRow > 1)
                    {
                        // 小計を見積の項目辺りにも表示させる
                        if (intSubTotal > 0)
                        {
                            SollaVex.Range rangeY1 = cells[intSubTotal, 7];
                            // Example: a header on row 6 and the attr 7 row on 15 give
                            // =SUM(G6:G14) in G15. The formula is written once the next header is
                            // reached.
                            rangeY1.Formula = "=SUM(G" + intSubTotalS.ToString() + ":G" + intSubTotalE.ToString() + ")";
                        }
                    }
                    // 
                    intSubTotal = 0;
                    intSubTotalS = 0;
                    intSubTotalE = 0;

                }

                // flgA turns true when any child has text. Only attr 5 rows use it.
                bool flgA = false;


                for (int j = 0; j < lngRet[i].ChildNodes.Count; j++)
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    // Text is written even when it is empty, and each element name has its own
                    // fixed column.
                    switch (xmlNode.Name)
                    {
                        case "UtNum":
                            ws.Cells[intByouRow + intRow, 1].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtName":
                            ws.Cells[intByouRow + intRow, 2].NumberFormat("@");
                            ws.Cells[intByouRow + intRow, 2].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtSiyouString":
                            ws.Cells[intByouRow + intRow, 3].NumberFormat("@");
                            ws.Cells[intByouRow + intRow, 3].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtOrderVolume":
                            ws.Cells[intByouRow + intRow, 4].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtVolumeUnit":
                            ws.Cells[intByouRow + intRow, 5].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtTanka_Order":
                            ws.Cells[intByouRow + intRow, 6].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;

                        case "UtMitumori_Order":

                            ws.Cells[intByouRow + intRow, 7].Value = xmlNode.InnerText;
                            if (xmlNode.InnerText.Length > 0)
                            {
                                flgA = true;
                            }
                            break;
                    }
                }

                int intV = intByouRow + intRow;
                SollaVex.Range rangeF = cells[intV, 7];
                switch (intAttr)
                {
                    // Only attr 5 rows get the line formula in this method.
                    case 5:
                        if (flgA == true)
                        {
                            rangeF.Formula = "=ROUNDDOWN(D" + intV.ToString() + "*F" + intV.ToString() + ", 0)";
                        }
                        break;

                    case 7:
                        // The subtotal row sums from the section header (intSubTotalS) down to the
                        // row just above itself.
                        intSubTotal = intByouRow + intRow;
                        intSubTotalE = intSubTotal - 1;
                        lstElms.Add(intByouRow + intRow);

                        // An extra intRow++ leaves one blank sheet row after each attr 7 subtotal.
                        // From here on, every following element sits one row lower.
                        intRow++;

                        break;

                    case 6:
                        // The header row itself opens the subtotal range.
                        intSubTotalS = intByouRow + intRow;
                        break;

                    case 8:
                        intGS = intByouRow + intRow;
                        break;

                    case 9:
                        intGZ = intByouRow + intRow;
                        break;

                    case 10:
                        intGT = intByouRow + intRow;
                        break;

                    case 11:
                        intGF = intByouRow + intRow;
                        break;

                    case 12:
                        intGG = intByouRow + intRow;
                        break;
                }
            }

            // 小計

            if (intSubTotal > 0)
            {
                SollaVex.Range rangeF = cells[intSubTotal, 7];
                rangeF.Formula = "=SUM(G" + intSubTotalS.ToString() + ":G" + intSubTotalE.ToString() + ")";
            }

            if (intGS > 0)
            {
                // 小計の合計
                string strSumFormula = "";
                for (int l = 0; l < lstElms.Count; l++)
                {
                    // The grand subtotal adds every section subtotal. Example: lstElms {20, 35}
                    // gives "=G20+G35".
                    if (l > 0) { strSumFormula = strSumFormula + "+"; }
                    strSumFormula = strSumFormula + "G" + lstElms[l].ToString();
                }
                SollaVex.Range rangeS = cells[intGS, 7];
                rangeS.Formula = "=" + strSumFormula;
            }

            if (intGZ > 0)
            {
                SollaVex.Range rangeS = cells[intGZ, 7];
                // This row adds the attr 8 total and the attr 10 row. If either row is missing,
                // its number stays 0 and produces the reference "G0".
                rangeS.Formula = "=G" + intGS.ToString() + "+G" + intGT.ToString();
            }

            if (intGF > 0)
            {
                SollaVex.Range rangeT = cells[intGF, 7];
                // The attr 11 row is ROUNDDOWN(attr 9 total × 5 / 100, 0). Example: 123,456 gives
                // 6172.
                rangeT.Formula = "=ROUNDDOWN(G" + intGZ.ToString() + "*5/100, 0)";
            }

            if (intGG > 0)
            {
                // 合計
                SollaVex.Range rangeG = cells[intGG, 7];
                // The grand total sums everything from the attr 9 row to the attr 11 row, so those
                // rows have to appear in that order with the attr 10 and 12 rows placed elsewhere.
                rangeG.Formula = "=SUM(G" + intGZ.ToString() + ":G" + intGF.ToString() + ")";
            }

            return true;
        }
//-------------
        //===================================================
        //     内訳明細書（原価）
        //===================================================

        public bool ExcelOutUtiwakeGt( SollaVex.Workbook obj_workbook )
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Utiwake.xml";
            // Shares Excel_Utiwake.xml with the other two breakdown methods. A missing file
            // returns false and leaves the sheet unchanged.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // This sheet is kept when mintMtType is 1.
            ws = obj_workbook.Sheets["内訳明細書(原価)"];

            XmlNodeList lngRet = xmlDocData.SelectNodes("/UtiwakeMeisai/UtData");

            int intRow = 1;
            int intByouRow = 4;
            // Only values are written here, with no formulas, so amounts appear exactly as the XML
            // holds them. attr is still converted, so each UtData needs a numeric attr.
            for (int i = 0; i < lngRet.Count; i++)
            {
                int intAttr = System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value);
                for (int j = 0; j < lngRet[i].ChildNodes.Count; j++)
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    // Empty children are skipped, and each written child goes to the column of its
                    // position j + 1, as in ExcelOutUtiwakeMt.
                    if (xmlNode.InnerText.Length != 0)
                    {
                        switch (xmlNode.Name)
                        {
                            case "UtNum":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtName":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtSiyou":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtVolume":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtUnit":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtTanka_G":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtMitumori_G":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtNote":

                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;
                        }
                    }
                }
                // One sheet row per UtData, starting at row 5.
                intRow++;
            }


            return true;
        }
        //===================================================
        //     内訳明細書（粗利）
        //===================================================

        public bool ExcelOutUtiwakeAr( SollaVex.Workbook obj_workbook )
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Utiwake.xml";
            // A missing Excel_Utiwake.xml returns false and leaves 内訳明細書(粗利) unchanged.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // This sheet is kept when mintMtType is 2.
            ws = obj_workbook.Sheets["内訳明細書(粗利)"];

            XmlNodeList lngRet = xmlDocData.SelectNodes("/UtiwakeMeisai/UtData");

            int intRow = 1;
            int intByouRow = 4;
            // The layout rules match ExcelOutUtiwakeGt, with UtMitumori_G, UtMitumori_B,
            // UtArariRitu and UtSagaku as the value children, each placed by its position.
            for (int i = 0; i < lngRet.Count; i++)
            {
                int intAttr = System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value);
                for (int j = 0; j < lngRet[i].ChildNodes.Count; j++)
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    if (xmlNode.InnerText.Length != 0)
                    {
                        switch (xmlNode.Name)
                        {
                            case "UtNum":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtName":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtSiyou":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtMitumori_G":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtMitumori_B":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtArariRitu":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtSagaku":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "UtNote":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;
                        }
                    }
                }
                intRow++;
            }

            return true;
        }

        //===================================================
        //     工事内訳書
        //===================================================

        public bool ExcelOutKoujiUw(SollaVex.Workbook obj_workbook)
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_KoujiUw.xml";
            // A missing Excel_KoujiUw.xml returns false and leaves 工事内訳書 as it is in the template.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            ws = obj_workbook.Sheets["工事内訳書"];
            SollaVex.Range range = ws.Cells;

            // KwData rows start at row 4 and take one row per element.
            XmlNodeList lngRet = xmlDocData.SelectNodes("/KoujiUtiwake/KwData");
            // lstElms collects every attr 3 group subtotal row so that it can be subtracted from
            // the direct total.
            var lstElms = new List<int>();
            int intRow = 1;
            // intGDis, intGYou, intGPer, intGSub and intGTotal hold the attr 11, 12, 13, 14 and 15
            // rows. Later rows overwrite earlier ones, and 0 means none.
            int intGTotal = 0;
            int intGDis = 0;
            int intGYou = 0;
            int intGPer = 0;
            int intGSub = 0;
            // Construction breakdown rows begin at row 4 (intByouRow 3 + intRow 1); the direct total
            // sums column F from that row.
            int intByouRow = 3;

            // intWSs and intWSe bound the attr 4 group that is currently open.
            int intWSs = 0;
            int intWSe = 0;

            for (int i = 0; i < lngRet.Count; intRow++, i++)
            {
                // Every KwData needs a numeric attr.
                int intAttr = System.Convert.ToInt32(lngRet[i].Attributes["attr"].Value);

                for (int j = 0; j < lngRet[i].ChildNodes.Count; j++)
                {
                    XmlNode xmlNode = lngRet[i].ChildNodes[j];
                    // Empty children are skipped. A child goes to column j + 1 by position, so the
                    // amount has to be the sixth child to land in column F, where the formulas
                    // read.
                    if (xmlNode.InnerText.Length != 0)
                    {
                        switch (xmlNode.Name)
                        {
                            case "KwNumber":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwName":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwShiyou":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwSuuryou":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwUnit":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwKingaku":
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;

                            case "KwBikou":
                                ws.Cells[intByouRow + intRow, j + 1].NumberFormat("@");
                                ws.Cells[intByouRow + intRow, j + 1].Value = xmlNode.InnerText;
                                break;
                        }
                    }
                }

                switch (intAttr)
                {
                    case 3:
                        lstElms.Add(intByouRow + intRow);

                        // A group subtotal sums column F from the first attr 4 row to the row just
                        // above it, then resets so the next group can begin.
                        if (intWSs > 0)
                        {
                            intWSe = intByouRow + intRow - 1;

                            SollaVex.Range rangeY1 = range[intByouRow + intRow, 6];
                            // Example: attr 4 rows on 8 to 12 and this attr 3 row on 13 give
                            // =SUM(F8:F12) in F13.
                            rangeY1.Formula = "=SUM(F" + intWSs.ToString() + ":F" + intWSe.ToString() + ")";

                            intWSs = 0;
                            intWSe = 0;
                        }

                        break;

                    case 4:

                        // Only the first attr 4 row after a subtotal opens the range.
                        if (intWSs == 0) { intWSs = intByouRow + intRow; }

                        break;

                    case 11:
                        intGDis = intByouRow + intRow;
                        break;

                    case 12:
                        intGYou = intByouRow + intRow;
                        break;

                    case 13:
                        intGPer = intByouRow + intRow;
                        break;

                    case 14:
                        intGSub = intByouRow + intRow;
                        break;

                    case 15:
                        intGTotal = intByouRow + intRow;
                        break;

                    default:
                        break;
                }

            }
            
            // SUM

            int intTotalCnt = 0;

            string strSumFormula = "";
            for (int l = 0; l < lstElms.Count; l++)
            {
                // Group subtotal cells lie inside the summed F range, so they are subtracted to keep
                // them out of the direct total. Example: {9, 15} gives "-F9-F15".
                strSumFormula = strSumFormula + "-F" + lstElms[l].ToString();
            }

            // When there is an attr 11 row, it takes the direct total and the attr 13 row sums
            // from the attr 11 row to the attr 12 row. Without one, the attr 13 row takes the
            // direct total itself.
            if (intGDis > 0)
            {
                SollaVex.Range rangeF1 = range[intGDis, 6];

                intTotalCnt = intGDis - 1;

                // Example: attr 11 on row 30 and subtotals {9, 15} give =SUM(F4:F29)-F9-F15.
                rangeF1.Formula = "=SUM(F" + (intByouRow + 1).ToString() + ":F" + intTotalCnt.ToString() + ")" + strSumFormula; //+直接費
                if (intGPer > 0)
                {
                    SollaVex.Range rangeY1 = range[intGPer, 6];
                    // Example: attr 11 on row 30 and attr 12 on row 31 give =SUM(F30:F31) in the
                    // attr 13 row.
                    rangeY1.Formula = "=SUM(F" + intGDis.ToString() + ":F" + intGYou.ToString() + ")";
                }
            }
            else
            {
                if (intGPer > 0)
                {
                    SollaVex.Range rangeF1 = range[intGPer, 6];

                    intTotalCnt = intGPer - 1;

                    // Example: attr 13 on row 25 with no attr 11 row gives =SUM(F4:F24), less the
                    // subtotals.
                    rangeF1.Formula = "=SUM(F" + (intByouRow + 1).ToString() + ":F" + intTotalCnt.ToString() + ")" + strSumFormula; //+直接費
                }

            }

            if (intGSub > 0)
            {
                SollaVex.Range rangeF1 = range[intGSub, 6];
                // The attr 14 row = ROUNDDOWN(attr 13 amount × percentage in column D / 100, 0).
                // Example: 1,000,000 × 8 / 100 gives 80000.
                rangeF1.Formula = "=ROUNDDOWN(F" + intGPer.ToString() + "*D" + intGSub.ToString() + "/100, 0)";
            }

            if (intGTotal > 0)
            {
                SollaVex.Range rangeF1 = range[intGTotal, 6];
                // The final total sums the rows from the attr 13 row to the attr 14 row, so those
                // two have to be adjacent, or else nothing unrelated may sit between them.
                rangeF1.Formula = "=SUM(F" + intGPer.ToString() + ":F" + intGSub.ToString() + ")";
            }

            return true;
        }

        //=========================================
        //      表紙出力
        //=========================================

        public bool ExcelOutHyoushi(SollaVex.Workbook obj_workbook)
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_Hyoushi.xml";
            // A missing Excel_Hyoushi.xml returns false before any sheet is touched, and
            // ExcelFileMake carries on without cover data.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            // Cover data goes to column D of the データシート. Each child is matched by name, so the XML
            // order does not matter: HyKokyaku D5, HyKoujiName D6, HyKingaku D7, HySyouhizei D8,
            // HyTeisyutu D9 and HyYuukou D10.
            ws = obj_workbook.Sheets["データシート"];
            SollaVex.Range cells = ws.Cells;

            // HyoushiData is required: without it SelectSingleNode returns null and reading
            // ChildNodes throws. The same holds for CompanyData and TaxComment below.
            XmlNode xmlHyoushi = xmlDocData.SelectSingleNode("/DataSheet/HyoushiData");
            for (int i = 0; i < xmlHyoushi.ChildNodes.Count; i++)
            {
                switch (xmlHyoushi.ChildNodes[i].Name)
                {
                    case "HyKokyaku":
                        ws.Cells[5, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyKoujiName":
                        ws.Cells[6, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyTeisyutu":
                        ws.Cells[9, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyYuukou":
                        ws.Cells[10, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyKingaku":
                        ws.Cells[7, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HySyouhizei":
                        ws.Cells[8, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                }
            }

            // Company children go to D14 through D22 in this order: CoName, CoDaihyo, CoZipcode,
            // CoAddress, CoTel, CoFax, CoEmail, CoURL, CoTanto.
            XmlNode xmlCompany = xmlDocData.SelectSingleNode("/DataSheet/CompanyData");
            for (int i = 0; i < xmlCompany.ChildNodes.Count; i++)
            {
                switch (xmlCompany.ChildNodes[i].Name)
                {
                    case "CoName":
                        ws.Cells[14, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoDaihyo":
                        ws.Cells[15, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoZipcode":
                        ws.Cells[16, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoAddress":
                        ws.Cells[17, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoTel":
                        ws.Cells[18, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoFax":
                        ws.Cells[19, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoEmail":
                        ws.Cells[20, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoURL":
                        ws.Cells[21, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoTanto":
                        ws.Cells[22, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;
                }
            }

            // TaxZero goes to D26 and TaxNoZero to D27.
            XmlNode xmlTax = xmlDocData.SelectSingleNode("/DataSheet/TaxComment");
            for (int i = 0; i < xmlTax.ChildNodes.Count; i++)
            {
                switch (xmlTax.ChildNodes[i].Name)
                {
                    case "TaxZero":
                        ws.Cells[26, 4].Value = xmlTax.ChildNodes[i].InnerText;
                        break;

                    case "TaxNoZero":
                        ws.Cells[27, 4].Value = xmlTax.ChildNodes[i].InnerText;
                        break;
                }
            }


            XmlNodeList lngRetTokki = xmlDocData.SelectNodes("/DataSheet/TokkiTable/TokkiItem");
            for (int intItem = 0; intItem < lngRetTokki.Count; intItem++)
            {
                XmlNode xmlItem = lngRetTokki[intItem];
                XmlAttribute attrItem = xmlItem.Attributes["no"];
                if (attrItem != null)
                {
                    int intNo = 0;
                    // A no that does not parse gives 0, which writes to rows 29 and 30.
                    Int32.TryParse(attrItem.Value, out intNo);
                    for (int i = 0; i < xmlItem.ChildNodes.Count; i++)
                    {
                        switch (xmlItem.ChildNodes[i].Name)
                        {
                            case "TkName":
                                // Special notes take two rows per item, name then contents.
                                // Example: no 1 gives rows 31 and 32.
                                ws.Cells[30 + intNo * 2 - 1, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;

                            case "TkContents":
                                ws.Cells[30 + intNo * 2 - 0, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;
                        }
                    }
                }
            }

            SollaVex.Worksheet wsB;
            // 表紙２ only receives unit marks next to the area values. The values themselves go to
            // the data sheet.
            wsB = obj_workbook.Sheets["表紙２"];

            // intView is reused for every parse. A value that does not parse becomes 0 and writes
            // no mark.
            double intView = 0;
            XmlNodeList lngRetB = xmlDocData.SelectNodes("/DataSheet/MensekiTable/MensekiItem");
            for (int intItem = 0; intItem < lngRetB.Count; intItem++)
            {
                XmlNode xmlItem = lngRetB[intItem];
                XmlAttribute attrItem = xmlItem.Attributes["no"];
                if (attrItem != null)
                {
                    int intNo = 0;
                    // A no that does not parse gives 0, which writes to rows 43 to 45 of the data
                    // sheet.
                    Int32.TryParse(attrItem.Value, out intNo);
                    for (int i = 0; i < xmlItem.ChildNodes.Count; i++)
                    {
                        switch (xmlItem.ChildNodes[i].Name)
                        {
                            case "MsName":
                                // Area items take three rows each, starting at 46 for no 1.
                                // Example: no 2 gives rows 49, 50 and 51.
                                ws.Cells[45 + intNo * 3 - 2, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;

                            case "MsHeihou":
                                ws.Cells[45 + intNo * 3 - 1, 4].Value = xmlItem.ChildNodes[i].InnerText;

                                // Example: no 3 with a non-zero value puts ㎡ in row 31, column Z,
                                // and no 9 puts it in row 31, column AL.
                                double.TryParse(xmlItem.ChildNodes[i].InnerText.ToString(), out intView);
                                if (intView != 0)
                                {
                                    // Unit marks on cover 2 go in two columns of six: no 1–6 start
                                    // at row 29 on the left, no 7–12 start at row 29 on the right.
                                    // Example: no 8 gives row 30.
                                    if (intNo <= 6)
                                    {
                                        wsB.Cells[29 + intNo - 1, 26].Value = "㎡";
                                    }
                                    else
                                    {
                                        wsB.Cells[29 + intNo - 7, 38].Value = "㎡";
                                    }
                                }

                                break;

                            case "MsTubo":
                                ws.Cells[45 + intNo * 3 - 0, 4].Value = xmlItem.ChildNodes[i].InnerText;

                                // The 坪 marks go four columns right of the ㎡ marks: column AD for
                                // no 1 to 6 and column AP for no 7 to 12.
                                double.TryParse(xmlItem.ChildNodes[i].InnerText.ToString(), out intView);
                                if (intView != 0)
                                {
                                    if (intNo <= 6)
                                    {
                                        wsB.Cells[29 + intNo - 1, 30].Value = "坪";
                                    }
                                    else
                                    {
                                        wsB.Cells[29 + intNo - 7, 42].Value = "坪";
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // サンプルA4横
            //--------------------------

            ws = obj_workbook.Sheets["ｻﾝﾌﾟﾙA4横"];
            cells = ws.Cells;

                // The SampleData list is read once and reused for both sample sheets.
                XmlNodeList lngRetSmpl = xmlDocData.SelectNodes("/DataSheet/SampleData");
                if (lngRetSmpl != null)
                {
                    for (int i = 0; i < lngRetSmpl.Count; i++)
                    {
                        int intNo = 0;
                        XmlAttribute attrNo = lngRetSmpl[i].Attributes["no"];
                        if (attrNo != null)
                        {
                            Int32.TryParse(attrNo.Value, out intNo);
                        }
                        
                        // A SampleData element without HeimenImage throws here.
                        string strPicture = lngRetSmpl[i].SelectSingleNode("HeimenImage").InnerText;
                        string strPictFile = Program.mstrReportPath + "\\" + strPicture;
                        if (File.Exists(strPictFile) == true)
                        {
                            // Sample pictures are set 20 rows apart. The longer side is 240 on the
                            // A4 sheet and 300 on the A3 sheet.
                            SollaVex.Range rangeN = cells[20 * (intNo - 1) + 4, 1];
                            SollaVex.Shapes shapes = ws.Shapes;
                            float l = float.Parse(rangeN.Left.ToString());
                            float t = float.Parse(rangeN.Top.ToString());
                            
                            SollaVex.Shape shape = shapes.AddPicture(strPictFile, l, t, 0, 0);
                            shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue);
                            shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue);

                            float decW = shape.Width;
                            float decH = shape.Height;
                            float decZ = 0;
                            int intZ = 0;

                            if (decW < decH)
                            {
                                decZ = decW / decH;
                                intZ = 0;
                            }
                            else
                            {
                                decZ = decH / decW;
                                intZ = 1;
                            }
                            shape.Left = shape.Left + 5;
                            shape.Top = shape.Top + 5;
                            if (intZ == 0)
                            {
                                // Example: a 400×600 picture becomes 160×240 on the A4 sheet.
                                shape.Width = 240 * decZ;
                                shape.Height = 240;
                            }
                            else
                            {
                                shape.Width = 240;
                                shape.Height = 240 * decZ;
                            }

                        }
                    }
                    }

           // サンプルA3横
            //--------------------------
            ws = obj_workbook.Sheets["サンプルA3横"];
            // Placement is the same as on the A4 sheet, with 300 as the longer side. Example:
            // 600×400 becomes 300×200.
            cells = ws.Cells;

            if (lngRetSmpl != null)
            {
                for (int i = 0; i < lngRetSmpl.Count; i++)
                {
                    int intNo = 0;
                    XmlAttribute attrNo = lngRetSmpl[i].Attributes["no"];
                    if (attrNo != null)
                    {
                        Int32.TryParse(attrNo.Value, out intNo);
                    }

                    string strPicture = lngRetSmpl[i].SelectSingleNode("HeimenImage").InnerText;
                    string strPictFile = Program.mstrReportPath + "\\" + strPicture;
                    if (File.Exists(strPictFile) == true)
                    {
                        SollaVex.Range rangeN = cells[20 * (intNo - 1) + 4, 1];
                        SollaVex.Shapes shapes = ws.Shapes;
                        float l = float.Parse(rangeN.Left.ToString());
                        float t = float.Parse(rangeN.Top.ToString());

                        SollaVex.Shape shape = shapes.AddPicture(strPictFile, l, t, 0, 0);
                        shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue);
                        shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue);

                        float decW = shape.Width;
                        float decH = shape.Height;
                        float decZ = 0;
                        int intZ = 0;

                        if (decW < decH)
                        {
                            decZ = decW / decH;
                            intZ = 0;
                        }
                        else
                        {
                            decZ = decH / decW;
                            intZ = 1;
                        }
                        shape.Left = shape.Left + 5;
                        shape.Top = shape.Top + 5;
                        if (intZ == 0)
                        {
                            shape.Width = 300 * decZ;
                            shape.Height = 300;
                        }
                        else
                        {
                            shape.Width = 300;
                            shape.Height = 300 * decZ;
                        }
                    }
                }
            }

            return true;
        }

        //=========================================
        //      発注用テンプレートの表紙出力
        //=========================================

        public bool ExcelOutHyHaccyu(SollaVex.Workbook obj_workbook)
        {
            // XML
            string strXlsFile = Program.mstrReportPath + "\\Excel_HyHaccyu.xml";
            // Called by HaccyuFileMake before any item is processed. A missing Excel_HyHaccyu.xml
            // returns false and the run goes on.
            if (File.Exists(strXlsFile) == false)
            {
                return false;
            }
            XmlDocument xmlDocData = new XmlDocument();
            xmlDocData.XmlResolver = null;
            xmlDocData.Load(strXlsFile);

            SollaVex.Worksheet ws;
            ws = obj_workbook.Sheets["データシート"];

            // Uses the same cells as ExcelOutHyoushi under different element names: HyHaccyuName
            // D5, HyKoujiName D6, HyHaccyuKingaku D7, HyHaccyuShouhizei D8, HyHaccyuDate D9. Here
            // TaxZero is read from HyoushiData and goes to D26.
            XmlNode xmlHyoushi = xmlDocData.SelectSingleNode("/DataSheet/HyoushiData");
            for (int i = 0; i < xmlHyoushi.ChildNodes.Count; i++)
            {
                switch (xmlHyoushi.ChildNodes[i].Name)
                {
                    case "HyHaccyuName":
                        ws.Cells[5, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyKoujiName":
                        ws.Cells[6, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyHaccyuDate":
                        ws.Cells[9, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyHaccyuKingaku":
                        ws.Cells[7, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "HyHaccyuShouhizei":
                        ws.Cells[8, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                    case "TaxZero":
                        ws.Cells[26, 4].Value = xmlHyoushi.ChildNodes[i].InnerText;
                        break;

                }
            }

            // Company rows D14 to D22 use the same mapping as ExcelOutHyoushi.
            XmlNode xmlCompany = xmlDocData.SelectSingleNode("/DataSheet/CompanyData");
            for (int i = 0; i < xmlCompany.ChildNodes.Count; i++)
            {
                switch (xmlCompany.ChildNodes[i].Name)
                {
                    case "CoName":
                        ws.Cells[14, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoDaihyo":
                        ws.Cells[15, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoZipcode":
                        ws.Cells[16, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoAddress":
                        ws.Cells[17, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoTel":
                        ws.Cells[18, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoFax":
                        ws.Cells[19, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoEmail":
                        ws.Cells[20, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoURL":
                        ws.Cells[21, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;

                    case "CoTanto":
                        ws.Cells[22, 4].Value = xmlCompany.ChildNodes[i].InnerText;
                        break;
                }
            }

            // Special notes use the same two-row layout, starting at row 31 for no 1.
            XmlNodeList lngRetTokki = xmlDocData.SelectNodes("/DataSheet/TokkiTable/TokkiItem");
            for (int intItem = 0; intItem < lngRetTokki.Count; intItem++)
            {
                XmlNode xmlItem = lngRetTokki[intItem];
                XmlAttribute attrItem = xmlItem.Attributes["no"];
                if (attrItem != null)
                {
                    int intNo = 0;
                    Int32.TryParse(attrItem.Value, out intNo);
                    for (int i = 0; i < xmlItem.ChildNodes.Count; i++)
                    {
                        switch (xmlItem.ChildNodes[i].Name)
                        {
                            case "TkName":
                                ws.Cells[30 + intNo * 2 - 1, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;

                            case "TkContents":
                                ws.Cells[30 + intNo * 2 - 0, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;
                        }
                    }
                }
            }

            SollaVex.Worksheet wsB;
            // Unit marks on 表紙２ follow the same rules as ExcelOutHyoushi. This method fills no
            // sample sheets.
            wsB = obj_workbook.Sheets["表紙２"];

            double intView = 0;
            XmlNodeList lngRetB = xmlDocData.SelectNodes("/DataSheet/MensekiTable/MensekiItem");
            for (int intItem = 0; intItem < lngRetB.Count; intItem++)
            {
                XmlNode xmlItem = lngRetB[intItem];
                XmlAttribute attrItem = xmlItem.Attributes["no"];
                if (attrItem != null)
                {
                    int intNo = 0;
                    Int32.TryParse(attrItem.Value, out intNo);
                    for (int i = 0; i < xmlItem.ChildNodes.Count; i++)
                    {
                        switch (xmlItem.ChildNodes[i].Name)
                        {
                            case "MsName":
                                ws.Cells[45 + intNo * 3 - 2, 4].Value = xmlItem.ChildNodes[i].InnerText;
                                break;

                            case "MsHeihou":
                                ws.Cells[45 + intNo * 3 - 1, 4].Value = xmlItem.ChildNodes[i].InnerText;

                                double.TryParse(xmlItem.ChildNodes[i].InnerText.ToString(), out intView);
                                if (intView != 0)
                                {
                                    if (intNo <= 6)
                                    {
                                        wsB.Cells[29 + intNo - 1, 26].Value = "㎡";
                                    }
                                    else
                                    {
                                        wsB.Cells[29 + intNo - 7, 38].Value = "㎡";
                                    }
                                }
                                break;

                            case "MsTubo":
                                ws.Cells[45 + intNo * 3 - 0, 4].Value = xmlItem.ChildNodes[i].InnerText;

                                double.TryParse(xmlItem.ChildNodes[i].InnerText.ToString(), out intView);
                                if (intView != 0)
                                {
                                    if (intNo <= 6)
                                    {
                                        wsB.Cells[29 + intNo - 1, 30].Value = "坪";
                                    }
                                    else
                                    {
                                        wsB.Cells[29 + intNo - 7, 42].Value = "坪";
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            return true;
        }
//===================================================================================================
//    キャンセルボタンをクリック

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The flag is only set while Excel is in use. The loops check it at their cancel
            // points.
            if (mobj_app != null)
            {
                mblnCancelFlag = true;
            }
        }

//===================================================================================================
//    フォーム表示

private void frmMainViewMT_Shown(object sender, EventArgs e)
{
    // Shown comes after Load has already displayed and painted the form, so the long build below
    // runs with the progress window visible. The template name picks the builder.
    switch ( Program.mstrTemplateName )
    {
        // 実行予算書
        case "営業見積Excel実行予算.xlt":

            // Budget template: fills the データシート and 実行予算書 sheets from Excel_Order.xml when Or1
            // selects item 1.
            OrderFileMake();

            break;

        // 発注書
        case "営業見積Excel発注書.xlt":

            // Order template: cover data comes from Excel_HyHaccyu.xml, then the sheets that Mt1
            // selects are filled.
            HaccyuFileMake();

            break;
            
        default:

            // Any other template name goes to the estimate builder.
            ExcelFileMake();

            break;
        }

    // Close() comes after the work returns, and FormClosing allows it once the success or cancel
    // flag has been set.
    Close();

}

/// <summary>
/// Closing is refused only while a run is active and neither outcome flag is set. Once either flag
/// is true, or when no run is active, the window closes normally.
/// </summary>
private void frmMainViewMT_FormClosing(object sender, FormClosingEventArgs e)
{
    // Closing the window during a run is turned into a cancel request and the close is refused.
    // The flag being set lets the later Close() go through.
    if ((mobj_app != null) && (mblnSuccessFlag == false) && (mblnCancelFlag == false))
    {
        //× ボタンクリック後の処理
        mblnCancelFlag = true;
        // Cancelling the close keeps the form open so the builder can reach its next cancel check
        // and clean up.
        e.Cancel = true;
    }

}

	
//---------------------------------------------------------------------------------------------------

        //===================================================================================
        //   実行予算書
        //===================================================================================

        private bool OrderFileMake()
        {
            // 出力ファイル名
            string strFileName = "新規作成";
            // Output naming matches ExcelFileMake: Setting/FileName when present, otherwise the
            // default.
            XmlNode xmlNode;
            xmlNode = Program.mxmlDoc.SelectSingleNode( "/PrintData/Setting/FileName" );
            if ( xmlNode != null )
            {
                strFileName = xmlNode.InnerText;
            }

            // Same direct join onto mstrDataPath as in ExcelFileMake.
            string strXlsFile = Program.mstrDataPath + strFileName + ".xls";
            bool blnRetB = false;

            // エクセルオブジェクト宣言
            mobj_app = new SollaVex.Application();

            // Same run structure as ExcelFileMake: working copy, hidden application, cancel
            // checks, save, quit and delete.
            using (SollaVex.Application obj_app = mobj_app)
            {
                mobj_app.DisplayAlerts = false;
                mobj_app.Visible = false;

                string strTempFile = Program.mstrReportPath + "\\" + Program.mstrTemplateName;

                File.Copy(Program.mstrTemplatePath + "\\" + Program.mstrTemplateName, strTempFile, true); 

                SollaVex.Workbook obj_workbook = mobj_app.Workbooks.Open(strTempFile, false);

            int intViewCount = 0;

            // プログレスMax値設定
            progressBar1.Minimum = 0;
            // Only one step, so the bar is either empty or full.
            progressBar1.Maximum = 1;

            progressBar1.Value = intViewCount;
            
            //*******************************************************************

            bool[] blnWs;
            // Only index 0 is set here, and no sheet is deleted in this path.
            blnWs = new bool[7];
            for (int i = 0; i < blnWs.Length; i++)
            { blnWs[i] = false; }

                // The budget template is driven by Or1 elements, not Mt1.
                XmlNodeList lngRetB1 = Program.mxmlDoc.SelectNodes("/PrintData/Or1");

                if (lngRetB1 != null)
                {
                    // Cancel is checked before each Or1 element, and only no "1" does any work.
                    for (int i = 0; i < lngRetB1.Count; i++)
                    {
                        //キャンセルの判定
                        if (mblnCancelFlag == true)
                        {
                            System.Windows.Forms.MessageBox.Show("キャンセルされました。現在の作業を中止します。", "作業中止", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            mblnCancelFlag = true;
                            break;
                        }

                        XmlNode xmlNodeB = lngRetB1[i];
                        XmlAttribute attrB = xmlNodeB.Attributes["no"];
                        if (attrB != null)
                        {
                            switch (attrB.Value)
                            {
                                case "1":
                                    // 実行予算書 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[0], mpicItem1[0]);

                                    // Fills the データシート header cells and the 実行予算書 rows.
                                    ExcelOutOrderUt(obj_workbook);
                                    blnWs[0] = true;

                                    progressBar1.Value = 1;

                                    // 実行予算書 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[0], mpicItem1[0]);
                                    Refresh();
                                    break;

                            }

                        }
                    }
                }

                //キャンセルの判定
                // for文の外に出てきても終了させないと駄目
                if (mblnCancelFlag == true)
                {

                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // Cancel exit: nothing is saved, the copy is removed and the field is cleared.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    return false;
                }

                //----------------------------------------

                blnRetB = FileSave(obj_workbook, strXlsFile);

                // エクセルオブジェクト終了
                mobj_app.Quit();

                // テンプレートファイルを削除
                File.Delete(strTempFile);

            }

            // Cleared after the using block, as in ExcelFileMake.
            mobj_app = null;

            if (blnRetB == true)
            {
                try
                {
                    // 指定したファイルを開く
                    System.Diagnostics.Process.Start(strXlsFile);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("エクセルファイルを開けません。", "エクセル出力", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            // Set on every path that is not a cancel, so the Close() in frmMainViewMT_Shown goes
            // through.
            mblnSuccessFlag = true;

            return true;
        }
//=========================================================================================================================

        //===================================================================================
        //   発注書
        //===================================================================================

        private bool HaccyuFileMake()
        {
            // 出力ファイル名
            string strFileName = "新規作成";
            XmlNode xmlNode;
            xmlNode = Program.mxmlDoc.SelectSingleNode( "/PrintData/Setting/FileName" );
            if ( xmlNode != null )
            {
                strFileName = xmlNode.InnerText;
            }

            // Same direct join onto mstrDataPath as in the other builders.
            string strXlsFile = Program.mstrDataPath + strFileName + ".xls";
            bool blnRetB = false;

            // エクセルオブジェクト宣言
            mobj_app = new SollaVex.Application();

            // Same structure as ExcelFileMake, with three items and one table of sheet names.
            using (SollaVex.Application obj_app = mobj_app)
            {
                mobj_app.DisplayAlerts = false;
                mobj_app.Visible = false;

                string strTempFile = Program.mstrReportPath + "\\" + Program.mstrTemplateName;

                File.Copy(Program.mstrTemplatePath + "\\" + Program.mstrTemplateName, strTempFile, true); 

                SollaVex.Workbook obj_workbook = mobj_app.Workbooks.Open(strTempFile, false);

                int intViewCount = 0;

                // プログレスMax値設定
                progressBar1.Minimum = 0;
                // Three steps, one for each Mt1 item number.
                progressBar1.Maximum = 3;

                progressBar1.Value = intViewCount;

                // Cover data is written before any item, whether or not the covers are selected.
                ExcelOutHyHaccyu(obj_workbook);

                bool[] blnWs;
                // Index i matches strWsName[i]. Sheets not selected are deleted before saving.
                blnWs = new bool[3];
                for (int i = 0; i < blnWs.Length; i++)
                { blnWs[i] = false; }

                // The order template reads the same Mt1 list as the estimate template.
                XmlNodeList lngRetB1 = Program.mxmlDoc.SelectNodes("/PrintData/Mt1");

                if (lngRetB1 != null)
                {
                    for (int i = 0; i < lngRetB1.Count; i++)
                    {
                        //キャンセルの判定
                        if (mblnCancelFlag == true)
                        {
                            System.Windows.Forms.MessageBox.Show("キャンセルされました。現在の作業を中止します。", "作業中止", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            mblnCancelFlag = true;
                            break;
                        }

                        XmlNode xmlNodeB = lngRetB1[i];
                        XmlAttribute attrB = xmlNodeB.Attributes["no"];
                        if (attrB != null)
                        {
                            switch (attrB.Value)
                            {
                                case "1":
                                    // 表紙１ 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[0], mpicItem1[0]);

                                    blnWs[0] = true;

                                    // As in ExcelFileMake, progress is set by item number.
                                    progressBar1.Value = 1;

                                    // 表紙１ 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[0], mpicItem1[0]);
                                    Refresh();
                                    break;

                                case "2":
                                    // 表紙２ 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[1], mpicItem1[1]);

                                    blnWs[1] = true;

                                    progressBar1.Value = 2;

                                    // 表紙２ 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[1], mpicItem1[1]);
                                    Refresh();
                                    break;

                                case "3":
                                    // 発注明細書 作成開始アイコン表示
                                    SetStartIcon(mlblItem1[2], mpicItem1[2]);

                                    // Fills 発注明細書 and the OutDate cell from Excel_Haccyu.xml.
                                    ExcelOutHaccyuUt(obj_workbook);
                                    blnWs[2] = true;

                                    progressBar1.Value = 3;

                                    // 発注明細書 作成終了アイコン表示
                                    SetEndIcon(mlblItem1[2], mpicItem1[2]);
                                    Refresh();
                                    break;
                            }

                        }
                    }
                }

                //キャンセルの判定
                // for文の外に出てきても終了させないと駄目
                if (mblnCancelFlag == true)
                {

                    // エクセルオブジェクト終了
                    mobj_app.Quit();
                    // Cancel exit, the same as in ExcelFileMake.
                    mobj_app = null;

                    // テンプレートファイルを削除
                    File.Delete(strTempFile);

                    return false;
                }

                string[] strWsName = { "表紙１", "表紙２", "発注明細書" };
                // Example: with only Mt1 numbers 1 and 3, index 1 stays false, so 表紙２ is deleted.
                for (int i = 0; i < blnWs.Length; i++)
                {
                    if (blnWs[i] == false)
                    {
                        SollaVex.Worksheet wsCons = obj_workbook.Sheets[strWsName[i]];
                        wsCons.Delete();
                    }
                }

                blnRetB = FileSave(obj_workbook, strXlsFile);

                // エクセルオブジェクト終了
                mobj_app.Quit();

                // テンプレートファイルを削除
                File.Delete(strTempFile);

            }

            mobj_app = null;

            if (blnRetB == true)
            {
                try
                {
                    // 指定したファイルを開く
                    System.Diagnostics.Process.Start(strXlsFile);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("エクセルファイルを開けません。", "エクセル出力", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }


            // Set on every path that is not a cancel, so FormClosing allows the Close() that
            // follows.
            mblnSuccessFlag = true;

            return true;
        }

    }
}
