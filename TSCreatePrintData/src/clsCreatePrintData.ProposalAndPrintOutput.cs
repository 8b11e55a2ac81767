/*
 * Reads and writes the XML behind printed proposal material and print jobs. ReadGTateguRendoData
 * loads a proposal-material XML file into lstTeianData. It turns each page's NinniData, BuzaiData,
 * FuzokuData and LineData entries, and each Setting cover block, into clsTeianSiryouData records
 * tagged with a mode number. Write_XMLDocument and WritePDF_XMLDocument each build a fresh
 * document with its root element, keep it in the shared xmlDocument, declaration and elem fields,
 * and hand it back by ref; CreateLargePrintData appends one PrintPage to a given document and
 * saves it. GetKoujiTableRowCnt parses a layout file chosen by form kind and returns the row count
 * of its 工事内訳 table.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using CallaRen;
using BribeRio;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        /// <summary>
        /// 規定類・参考資料を読み込み
        /// </summary>
        public void ReadGTateguRendoData(string FilePath , clsFigure cFigure , bool SekisanTaisyo)
        {
            // The list is replaced on every call, before the file check, so a missing file leaves
            // lstTeianData empty rather than still holding the previous load's records.
            lstTeianData = new List<clsTeianSiryouData>();

            XmlDocument xmldoc = new XmlDocument();                                                // ＸＭＬドキュメント
            // Setting XmlResolver to null stops Load from fetching external resources, such as
            // DTDs or entities, that the file refers to.
            xmldoc.XmlResolver = null;
            if (File.Exists(FilePath))
            {
                // Only XmlException is handled below; a missing attribute (null dereference) or a
                // number that int.Parse or float.Parse rejects leaves this method as an exception,
                // and records added before the failure stay in lstTeianData.
                try
                {
                    xmldoc.Load(FilePath);                                                                // ＸＭＬデータを読み込む
                    XmlElement root = xmldoc.DocumentElement;

                    // GetElementsByTagName matches Page elements at any depth in document order,
                    // so pages are turned into records in the order they appear in the file.
                    XmlNodeList xnlPages = root.GetElementsByTagName("Page");
                    // The class-level m_RowMax is reset to zero here; each record carries its own
                    // m_RowMax copied from its page instead.
                    m_RowMax = 0;

                    // Scans lstFigure for a table whose table type is 提案資料; when several match,
                    // the last one ends up in cTate, and when none match cTate stays the fresh
                    // clsTable created here.
                    clsTable cTate = new clsTable();
                    for (int i = 0; i < lstFigure.Count;i++ )
                    {
                        if (lstFigure[i].m_ZukeiType == "表" && lstFigure[i].m_TableType == "提案資料")
                        {
                            cTate = (clsTable)lstFigure[i];
                        }
                    }

                    clsDirectory cDir = new clsDirectory();
                    // Folder choice per record kind: NinniData and BuzaiData records point at the
                    // Report folder under the app-data install directory, FuzokuData records at
                    // the Runtime folder under the program install directory, and LineData and
                    // cover records get no folder.
                    string strImageDir = cDir.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM) + "\\Report";
                    string strBuzaiDir = cDir.GetAppInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_EIGYOUM) + "\\Runtime";
                    
                    for (int i = 0; i < xnlPages.Count; i++)                                            // ページ分ループ
                    {
                        // tData is the record being filled; after each record is added to the list
                        // a new instance replaces it, so no two records in lstTeianData share an
                        // object.
                        clsTeianSiryouData tData = new clsTeianSiryouData();
                        // cNum is replaced for every NinniNumber element, so each entry added to
                        // lstNum is a separate object.
                        clsNumber cNum = new clsNumber();
                        // <Page> ※親 //
                        XmlNode xNodePage = xnlPages[i];

                        // <NinniData> ※ループ
                        XmlNodeList xnlTateItems = xNodePage.SelectNodes("NinniData");
                        // SelectNodes with a bare name finds only direct NinniData children of the
                        // page, and each NinniData becomes one record with mode 0.
                        for (int j = 0; j < xnlTateItems.Count; j++)
                        {
                            XmlNode xNodeTuple = xnlTateItems[j];

                            // 子ノード
                            for (int k = 0; k < xNodeTuple.ChildNodes.Count; k++)
                            {
                                XmlNode xChildNode = xNodeTuple.ChildNodes[k];

                                // The no attribute is read from the NinniData element itself, once
                                // per child node; a NinniData with no child nodes never sets
                                // m_NinniDataNum, and a missing no throws.
                                XmlAttribute xNinniRowatr = xNodeTuple.Attributes["no"];                            // 荷役No
                                tData.m_NinniDataNum = int.Parse(xNinniRowatr.Value);

                                switch (xChildNode.Name)
                                {
                                    // <NinniImage>
                                    case "NinniImage":
                                        tData.m_NinniImage = xChildNode.InnerText;
                                        // iblank defaults to true: a missing attribute or the
                                        // value "1" gives true, and any other value, such as "0",
                                        // gives false.
                                        XmlAttribute xNinniImageblankatr = xChildNode.Attributes["iblank"];
                                        if(xNinniImageblankatr==null)
                                        {
                                            tData.m_Ninniiblank = true;
                                        }
                                        else
                                        {
                                            if(xNinniImageblankatr.Value.ToString()=="1")
                                            {
                                                tData.m_Ninniiblank = true;
                                            }
                                            else
                                            {
                                                tData.m_Ninniiblank = false;
                                            }
                                        }
                                        break;
                                    // <NinniTitle>
                                    case "NinniTitle":
                                        tData.m_NinniTitle = xChildNode.InnerText;
                                        break;
                                    // <NinniText>
                                    case "NinniText":
                                        tData.m_NinniText = xChildNode.InnerText;
                                        break;
                                    // <NinniNumber> ※ループ
                                    case "NinniNumber":
                                        // The XPath self::NinniNumber selects only the current
                                        // element, so this loop runs exactly once per NinniNumber
                                        // child and adds one clsNumber; several NinniNumber
                                        // siblings give several numbers in document order.
                                        XmlNodeList xnlNinniNumberItems = xChildNode.SelectNodes("self::NinniNumber");
                                        for (int cnt = 0; cnt < xnlNinniNumberItems.Count; cnt++)
                                        {
                                            
                                            XmlNode xNinniNumberChildNode = xnlNinniNumberItems[cnt];
                                            cNum = new clsNumber();
                                            {
                                                // number is kept as text while szw and szh are
                                                // parsed as floats using the current culture's
                                                // number format; if any of the three attributes is
                                                // missing the method throws.
                                                XmlAttribute xNinninumberatr = xNinniNumberChildNode.Attributes["number"];      // 番号
                                                cNum.m_Num = xNinninumberatr.Value;
                                                XmlAttribute xNinniszwatr = xNinniNumberChildNode.Attributes["szw"];        // 番号サイズＷＩＤＴＨ
                                                cNum.m_szw = float.Parse(xNinniszwatr.Value);
                                                XmlAttribute xNinniszhatr = xNinniNumberChildNode.Attributes["szh"];        // 番号サイズＨＥＩＧＨＴ
                                                cNum.m_szh = float.Parse(xNinniszhatr.Value);

                                                // Position and Color children set the number's
                                                // placement and colours; child elements with other
                                                // names are skipped and leave those values at their
                                                // defaults.
                                                for (int z = 0; z < xNinniNumberChildNode.ChildNodes.Count; z++)
                                                {
                                                    switch (xNinniNumberChildNode.ChildNodes[z].Name)
                                                    {
                                                        case "Position":                                                                
                                                            XmlAttribute xNinnipoXatr = xNinniNumberChildNode.ChildNodes[z].Attributes["posX"];
                                                            cNum.m_posX = float.Parse(xNinnipoXatr.Value);
                                                            XmlAttribute xNinnipoYatr = xNinniNumberChildNode.ChildNodes[z].Attributes["posY"];
                                                            cNum.m_posY = float.Parse(xNinnipoYatr.Value);
                                                            break;
                                                        // <Color>
                                                        case "Color":
                                                            XmlAttribute xCScRatr = xNinniNumberChildNode.ChildNodes[z].Attributes["forecolor"];
                                                            // Color.FromArgb(int) takes a packed 32-bit ARGB
                                                            // value, so alpha comes from the stored integer as
                                                            // well: -16777216 (0xFF000000) gives opaque black,
                                                            // while 0 gives fully transparent black.
                                                            int fCol = int.Parse(xCScRatr.Value);
                                                            cNum.m_forecolor = Color.FromArgb(fCol);
                                                            XmlAttribute xCSbRatr = xNinniNumberChildNode.ChildNodes[z].Attributes["backcolor"];
                                                            int bCol = int.Parse(xCSbRatr.Value);
                                                            cNum.m_backcolor = Color.FromArgb(bCol);
                                                            break;
                                                    }
                                                }
                                            }
                                            // A number is added even when it had no Position or
                                            // Color child, in which case it keeps default position
                                            // and colours.
                                            tData.lstNum.Add(cNum);
                                        }
                                        break;
                                }
                            }
                            // The page attributes no, row and col are copied onto every NinniData
                            // record of that page, so a page with three NinniData entries yields
                            // three records sharing the same m_PageNum, m_RowMax and m_ColMax.
                            XmlAttribute xNodeNoatr = xNodePage.Attributes["no"];
                            tData.m_PageNum = int.Parse(xNodeNoatr.Value);
                            XmlAttribute xRowatr = xNodePage.Attributes["row"];
                            tData.m_RowMax = int.Parse(xRowatr.Value);
                            XmlAttribute xColatr = xNodePage.Attributes["col"];
                            tData.m_ColMax = int.Parse(xColatr.Value);
                            // Mode numbers set by this reader: 0 for NinniData, 1 for BuzaiData, 2
                            // for FuzokuData, 3 for the cover from Setting and 4 for LineData.
                            tData.m_TeianDataMode = 0;  // 荷役
                            tData.m_Alignmet = FONTPOSITIONMODE.near;
                            // The flag mirrors the SekisanTaisyo argument, so every record from
                            // one call carries the same value.
                            if (SekisanTaisyo)            // 積算対象
                            {
                                tData.m_Sekisantaisyou = true;
                            }
                            else                          // 積算対象外
                            {
                                tData.m_Sekisantaisyou = false;
                            }
                            tData.m_FolderPath = strImageDir;
                            lstTeianData.Add(tData);
                            // Replacing the record right after Add keeps the next NinniData, and
                            // the first BuzaiData after this loop, from overwriting the record
                            // just stored.
                            tData = new clsTeianSiryouData();
                        }


                        // <BuzaiData> ※ループ
                        XmlNodeList xnlBuzaiItems = xNodePage.SelectNodes("BuzaiData");
                        // Each direct BuzaiData child becomes one mode-1 record placed at its own
                        // row and col cell, with the page's no, row and col copied on as for
                        // NinniData.
                        for (int j = 0; j < xnlBuzaiItems.Count; j++)
                        {
                            XmlNode xNodeBuzai = xnlBuzaiItems[j];
                            XmlAttribute xBuzairowatr = xNodeBuzai.Attributes["row"];
                            tData.m_Row = int.Parse(xBuzairowatr.Value);
                            XmlAttribute xBuzaicolatr = xNodeBuzai.Attributes["col"];
                            tData.m_Col = int.Parse(xBuzaicolatr.Value);

                            // 子ノード
                            for (int k = 0; k < xNodeBuzai.ChildNodes.Count; k++)
                            {
                                XmlNode xChildNode = xNodeBuzai.ChildNodes[k];
                                switch (xChildNode.Name)
                                {
                                    // <SubTitle>
                                    case "SubTitle":
                                        tData.m_Title = xChildNode.InnerText;
                                        break;
                                    // <SubString>
                                    case "SubString":
                                        // Only the values "1", "2" and "3" store text; a SubString
                                        // with any other no is ignored, and a repeated no keeps
                                        // the text of the last one.
                                        XmlAttribute xSubstringatr = xChildNode.Attributes["no"];
                                        if (xSubstringatr.Value == "1")
                                        {
                                            tData.m_Substr_1 = xChildNode.InnerText;
                                        }
                                        if (xSubstringatr.Value == "2")
                                        {
                                            tData.m_Substr_2 = xChildNode.InnerText;
                                        }
                                        if (xSubstringatr.Value == "3")
                                        {
                                            tData.m_Substr_3 = xChildNode.InnerText;
                                        }
                                        break;
                                    // <ImageData>
                                    case "ImageData":
                                        // style is parsed as an int and scale as a float using the
                                        // current culture, and the element's text goes to m_Value;
                                        // a missing style or scale attribute throws.
                                        XmlAttribute xImageFolderatr = xChildNode.Attributes["style"];
                                        tData.m_intBuzaiImgStyle = int.Parse(xImageFolderatr.Value);
                                        XmlAttribute xImageFilenameatr = xChildNode.Attributes["scale"];
                                        tData.m_fltBuzaiImgScale =float.Parse(xImageFilenameatr.Value);

                                        tData.m_Value = xChildNode.InnerText;
                                        break;
                                }
                            }
                            XmlAttribute xBuzaiNoatr = xNodePage.Attributes["no"];
                            tData.m_PageNum = int.Parse(xBuzaiNoatr.Value);
                            XmlAttribute xBuzaiRowatr = xNodePage.Attributes["row"];
                            tData.m_RowMax = int.Parse(xBuzaiRowatr.Value);
                            XmlAttribute xBuzaiColatr = xNodePage.Attributes["col"];
                            tData.m_ColMax = int.Parse(xBuzaiColatr.Value);
                            tData.m_TeianDataMode = 1;  // 資材
                            tData.m_Alignmet = FONTPOSITIONMODE.near;
                            if (SekisanTaisyo)            // 積算対象
                            {
                                tData.m_Sekisantaisyou = true;
                            }
                            else                          // 積算対象外
                            {
                                tData.m_Sekisantaisyou = false;
                            }
                            tData.m_FolderPath = strImageDir;
                            lstTeianData.Add(tData);
                            tData = new clsTeianSiryouData();
                        }

                        // <FuzokuData> ※ループ
                        XmlNodeList xnlFuzokuItems = xNodePage.SelectNodes("FuzokuData");
                        // FuzokuData records take mode 2 and, unlike the two kinds above, receive
                        // only the page no, not the page's row and col.
                        for (int j = 0; j < xnlFuzokuItems.Count; j++)
                        {
                            XmlNode xNodeFuzoku = xnlFuzokuItems[j];
                            XmlAttribute xfzkrowatr = xNodeFuzoku.Attributes["row"];
                            tData.m_Row = int.Parse(xfzkrowatr.Value);
                            XmlAttribute xfzkcolatr = xNodeFuzoku.Attributes["col"];
                            tData.m_Col = int.Parse(xfzkcolatr.Value);
                            // A fresh list per FuzokuData keeps its image names apart from those
                            // of any other entry.
                            tData.lstFuzokuImage = new List<string>();
                            // 子ノード
                            for (int k = 0; k < xNodeFuzoku.ChildNodes.Count; k++)
                            {
                                XmlNode xChildNode = xNodeFuzoku.ChildNodes[k];
                                switch (xChildNode.Name)
                                {
                                    // <FuzokuImage>
                                    case "FuzokuImage":
                                        string strImage = xChildNode.InnerText;
                                        // Only the bare file name is kept: a text of
                                        // img\part01.png is stored as part01, with folder and
                                        // extension dropped.
                                        strImage = Path.GetFileNameWithoutExtension(strImage);
                                        tData.lstFuzokuImage.Add(strImage);
                                        break;
                                }
                            }

                            XmlAttribute xfzknoatr = xNodePage.Attributes["no"];
                            tData.m_PageNum = int.Parse(xfzknoatr.Value);
                            tData.m_TeianDataMode = 2;  // 付属施工要領書
                            tData.m_Alignmet = FONTPOSITIONMODE.near;
                            if (SekisanTaisyo)            // 積算対象
                            {
                                tData.m_Sekisantaisyou = true;
                            }
                            else                          // 積算対象外
                            {
                                tData.m_Sekisantaisyou = false;
                            }
                            tData.m_FolderPath = strBuzaiDir;
                            lstTeianData.Add(tData);
                            tData = new clsTeianSiryouData();
                        }

                        XmlNodeList xnlLineDataItems = xNodePage.SelectNodes("LineData");
                        for (int j = 0; j < xnlLineDataItems.Count; j++)
                        {
                            // LineData starts from a new record, takes its cell from row and col,
                            // keeps the element's whole text in m_LineData, and gets the page no
                            // but no folder path.
                            tData = new clsTeianSiryouData();

                            XmlNode xNodeLineData = xnlLineDataItems[j];
                            XmlAttribute xNodeRowatr = xNodeLineData.Attributes["row"];
                            tData.m_Row = int.Parse(xNodeRowatr.Value);
                            XmlAttribute xNodeColatr = xNodeLineData.Attributes["col"];
                            tData.m_Col = int.Parse(xNodeColatr.Value);
                            tData.m_LineData = xNodeLineData.InnerText;

                            XmlAttribute xBuzaiNoatr = xNodePage.Attributes["no"];
                            tData.m_PageNum = int.Parse(xBuzaiNoatr.Value);
                            tData.m_TeianDataMode = 4;  // 行ユーザデータ
                            tData.m_Alignmet = FONTPOSITIONMODE.near;
                            if (SekisanTaisyo)            // 積算対象
                            {
                                tData.m_Sekisantaisyou = true;
                            }
                            else                          // 積算対象外
                            {
                                tData.m_Sekisantaisyou = false;
                            }
                            lstTeianData.Add(tData);
                            tData = new clsTeianSiryouData();
                        }
                    }

                    // 表紙情報も読む。
                    root = xmldoc.DocumentElement;

                    // Each Setting element anywhere in the document becomes one cover record; its
                    // pagecnt attribute is required and parsed as an int.
                    XmlNodeList xnlSetting = root.GetElementsByTagName("Setting");

                    for (int i = 0; i < xnlSetting.Count; i++)
                    {
                        clsTeianSiryouData tData = new clsTeianSiryouData();

                        XmlNode xNodeSetting = xnlSetting[i];
                        XmlAttribute xNodepagecntatr = xNodeSetting.Attributes["pagecnt"];
                        tData.m_PageCount = int.Parse(xNodepagecntatr.Value);
                        for (int j = 0; j < xNodeSetting.ChildNodes.Count; j++)
                        {
                            XmlNode xChildNode = xNodeSetting.ChildNodes[j];
                            // Title, KoujiName and CompanyName are copied as plain text; other
                            // child elements are skipped.
                            switch (xChildNode.Name)
                            {
                                // <Title>
                                case "Title":
                                    tData.m_Title = xChildNode.InnerText;
                                    break;
                                case "KoujiName":
                                    tData.m_KoujiName = xChildNode.InnerText;
                                    break;
                                case "CompanyName":
                                    tData.m_CompanyName = xChildNode.InnerText;
                                    break;
                            }
                        }
                        tData.m_TeianDataMode = 3;  // 表紙
                        tData.m_Alignmet = FONTPOSITIONMODE.near;
                        if (SekisanTaisyo)            // 積算対象
                        {
                            tData.m_Sekisantaisyou = true;
                        }
                        else                          // 積算対象外
                        {
                            tData.m_Sekisantaisyou = false;
                        }
                        lstTeianData.Add(tData);
                        tData = new clsTeianSiryouData();
                    }
                }
                catch (XmlException e)
                {
                    // Malformed XML is reported in a message box and the method returns normally,
                    // keeping whatever records were built before the error.
                    MessageBox.Show(e.Message);
                }
            }
        }

        // ●PrintDataのXMLへ書き出し ****************************************************************
        public void CreatePrintData( string FilePath)
        {
            //////////////////////////////////////////////////////////////////////////////////////////////
            // ＸＭＬへ出力する
            //////////////////////////////////////////////////////////////////////////////////////////////
            clsFigure cFigure = new clsFigure();
            // The ref arguments let cFigure.Write_XMLDocument replace both the document and its
            // root element variable before the figures use them.
            XmlDocument _xmlDocument = new XmlDocument();
            XmlElement _elem = null;
            cFigure.Write_XMLDocument(ref _xmlDocument, ref _elem);
            // 罫線、図、文字・・・
            for (int i = 0; i < lstFigure.Count; i++)
            {
                // Figures are called in list order, and each receives itself, the same document
                // and root element, and FilePath.
                lstFigure[i].Write_XML(lstFigure[i], _xmlDocument, _elem, FilePath);
            }
        }

        /// <summary>
        /// Builds a new document with a UTF-8 declaration and a PrintData root carrying Ver="1.0".
        /// It stores these in the fields xmlDocument, declaration and elem and returns the document
        /// and root through the ref parameters. Incoming ref values are ignored, and each call
        /// drops the document the fields held before.
        /// </summary>
        public void Write_XMLDocument(ref XmlDocument _xmlDocument, ref XmlElement _elem)
        {
            xmlDocument = new XmlDocument();
            declaration = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration is appended before the root element so that it is the document's
            // first node.
            xmlDocument.AppendChild(declaration);

            elem = xmlDocument.CreateElement("PrintData");
            elem.SetAttribute("Ver", "1.0");
            xmlDocument.AppendChild(elem);

            _xmlDocument = xmlDocument;
            _elem = elem;
        }

        /// <summary>
        /// Follows the same steps as Write_XMLDocument, but the declaration names shift_jis and the
        /// root is sheet with version="1.0"; both methods overwrite the same fields, so whichever
        /// ran last owns xmlDocument and elem.
        /// </summary>
        public void WritePDF_XMLDocument(ref XmlDocument _xmlDocument, ref XmlElement _elem)
        {
            xmlDocument = new XmlDocument();
            // When the document is saved to a file path, XmlDocument.Save writes in the encoding
            // named in this declaration, so the file comes out as Shift_JIS.
            declaration = xmlDocument.CreateXmlDeclaration("1.0", "shift_jis", null);
            xmlDocument.AppendChild(declaration);

            elem = xmlDocument.CreateElement("sheet");
            elem.SetAttribute("version", "1.0");
            xmlDocument.AppendChild(elem);

            _xmlDocument = xmlDocument;
            _elem = elem;
        }


        /// <summary>
        /// Appends one PrintPage element named by strPageName under elem, then saves the whole
        /// document to strPath right away. Calling it again with the same document adds another
        /// PrintPage and rewrites the file, so after three calls the file lists three pages in call
        /// order. elem must belong to xmlDocument.
        /// </summary>
        public void CreateLargePrintData(XmlDocument xmlDocument, XmlElement elem, string strPath, string strPageName, string strFilePath, int intLandScape, string strSheetKind)
        {
            // PrintPage_elem and the other element and node fields are overwritten on each call,
            // so afterwards they refer to the last page written.
            PrintPage_elem = xmlDocument.CreateElement("PrintPage");
            PrintPage_elem.SetAttribute("PageName", strPageName);
            elem.AppendChild(PrintPage_elem);

            // FilePath, Landscape and SheetKind each hold a single text node; Landscape holds the
            // integer as text, so 1 is written as "1".
            FilePath_elem = xmlDocument.CreateElement("FilePath");
            PrintPage_elem.AppendChild(FilePath_elem);
            FilePath_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            FilePath_node.Value = strFilePath;
            FilePath_elem.AppendChild(FilePath_node);

            Landscape_elem = xmlDocument.CreateElement("Landscape");
            PrintPage_elem.AppendChild(Landscape_elem);
            Landscape_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            Landscape_node.Value = intLandScape.ToString();
            Landscape_elem.AppendChild(Landscape_node);

            SheetKind_elem = xmlDocument.CreateElement("SheetKind");
            PrintPage_elem.AppendChild(SheetKind_elem);
            SheetKind_node = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
            SheetKind_node.Value = strSheetKind;
            SheetKind_elem.AppendChild(SheetKind_node);

            // Save overwrites any file already at strPath, and I/O errors from it are not caught
            // here.
            xmlDocument.Save(strPath);
        }

        /// <summary>
        /// Returns the row count of the current mode of the 工事内訳 table in the layout file chosen by
        /// FormKind. It returns 0 when the file is absent, holds no such table, or FormKind is not
        /// 0, 1 or 2. The layout XML is first parsed into clsTable objects, which are then
        /// searched.
        /// </summary>
        public int GetKoujiTableRowCnt(string LayoutDataFolder, string ProductFolder, int FormKind)
        {
            int intRowCnt = 0;//工事内訳行の行数

            string LayOutPath = "";
            // Any FormKind other than 0, 1 or 2 leaves LayOutPath empty, which File.Exists reports
            // as missing, so nothing is loaded and the result is 0.
            if (FormKind == 0)          //安全訓練報告書
            {
                LayOutPath = LayoutDataFolder + "\\TEM2_REPORT.EMP";
            }
            else if (FormKind == 1)     //妨害防止報告書
            {
                LayOutPath = LayoutDataFolder + "\\TEM6_REPORT.EMP";
            }
            else if (FormKind == 2)     //生産性向上報告書
            {
                LayOutPath = LayoutDataFolder + "\\TEM8_REPORT.EMP";
            }

            List<clsFigure> lstLayoutFigure = new List<clsFigure>();

            XmlDocument xmldoc = new XmlDocument();                                                // ＸＭＬドキュメント
            xmldoc.XmlResolver = null;
            if (File.Exists(LayOutPath))
            {                
                try
                {
                    xmldoc.Load(LayOutPath);
                    XmlElement root = xmldoc.DocumentElement;
                    // Every ZukeiItem at any depth is examined, but only those whose Type
                    // attribute is 表 become clsTable objects; a ZukeiItem without Type throws.
                    XmlNodeList enumNodesToken = root.GetElementsByTagName("ZukeiItem");

                    for (int i = 0; i < enumNodesToken.Count; i++)
                    {
                        XmlNode nd = enumNodesToken[i];
                        // <ZukeiItem>
                        XmlAttribute xitematr = nd.Attributes["Type"];
                        if (xitematr.Value == "表")
                        {
                            clsTable cTable = new clsTable();
                            cTable.m_ZukeiType = xitematr.Value;

                            XmlNodeList xnlTableTypeItems = nd.SelectNodes("TableType");
                            // Only the first TableType child is read; if there is none, the
                            // indexer yields null and the next line throws.
                            XmlNode xNodeTableType = xnlTableTypeItems[0];
                            xitematr = xNodeTableType.Attributes["TableType"];
                            cTable.m_TableType = xitematr.Value;

                            XmlNodeList xnlTableModeItems = xNodeTableType.SelectNodes("TableMode");
                            // Each TableMode becomes one clsTableSet stored in m_TableDic under
                            // its position: the first TableMode is key 0, the second key 1, and so
                            // on, and CurrentTableMode later picks one of these keys.
                            for (int j = 0; j < xnlTableModeItems.Count; j++)
                            {
                                // <TableMode>
                                XmlNode xNodeTableMode = xnlTableModeItems[j];
                                clsTableSet cTableSet = new clsTableSet();

                                // 子ノード
                                for (int k = 0; k < xNodeTableMode.ChildNodes.Count; k++)
                                {
                                    XmlNode xChildNode = xNodeTableMode.ChildNodes[k];
                                    switch (xChildNode.Name)
                                    {
                                        // <Color>
                                        case "Color":
                                            XmlAttribute xnRed = xChildNode.Attributes["R"];
                                            XmlAttribute xnGreen = xChildNode.Attributes["G"];
                                            XmlAttribute xnBlue = xChildNode.Attributes["B"];
                                            int fRed = int.Parse(xnRed.Value);
                                            int fGreen = int.Parse(xnGreen.Value);
                                            int fBlue = int.Parse(xnBlue.Value);
                                            // Color.FromArgb(r, g, b) makes an opaque colour and
                                            // throws ArgumentException for any component outside 0
                                            // to 255; the same applies to the title, name, other
                                            // and font colours below.
                                            cTableSet.m_PenColor = Color.FromArgb(fRed, fGreen, fBlue);
                                            break;
                                        // <Column>
                                        case "Column":
                                            cTableSet.m_ColumnCount = int.Parse(xChildNode.InnerText);
                                            break;
                                        // <Row>
                                        case "Row":
                                            cTableSet.m_RowCount = int.Parse(xChildNode.InnerText);
                                            break;
                                        // <HeimenWidth>
                                        case "HeimenWidth":
                                            cTableSet.m_HeimenWidth = float.Parse(xChildNode.InnerText);
                                            break;
                                        // <TitleRowHeight>
                                        case "TitleRowHeight":
                                            cTableSet.m_TitleRowheight = float.Parse(xChildNode.InnerText);
                                            break;
                                        // <RowHeight>
                                        case "RowHeight":
                                            cTableSet.m_Rowheight = float.Parse(xChildNode.InnerText);
                                            break;
                                        // <TitleBackColor>
                                        case "TitleBackColor":
                                            XmlAttribute xnTitleRed = xChildNode.Attributes["R"];
                                            XmlAttribute xnTitleGreen = xChildNode.Attributes["G"];
                                            XmlAttribute xnTitleBlue = xChildNode.Attributes["B"];
                                            int iTitleRed = int.Parse(xnTitleRed.Value);
                                            int iTitleGreen = int.Parse(xnTitleGreen.Value);
                                            int iTitleBlue = int.Parse(xnTitleBlue.Value);
                                            cTableSet.m_TitleBackColor = Color.FromArgb(iTitleRed, iTitleGreen, iTitleBlue);
                                            break;
                                        // <MeisyoBackColor>
                                        case "MeisyoBackColor":
                                            XmlAttribute xnMeisyoRed = xChildNode.Attributes["R"];
                                            XmlAttribute xnMeisyoGreen = xChildNode.Attributes["G"];
                                            XmlAttribute xnMeisyoBlue = xChildNode.Attributes["B"];
                                            int iMeisyoRed = int.Parse(xnMeisyoRed.Value);
                                            int iMeisyoGreen = int.Parse(xnMeisyoGreen.Value);
                                            int iMeisyoBlue = int.Parse(xnMeisyoBlue.Value);
                                            cTableSet.m_MeisyoBackColor = Color.FromArgb(iMeisyoRed, iMeisyoGreen, iMeisyoBlue);
                                            break;
                                        // <OtherBackColor>
                                        case "OtherBackColor":
                                            XmlAttribute xnOtherRed = xChildNode.Attributes["R"];
                                            XmlAttribute xnOtherGreen = xChildNode.Attributes["G"];
                                            XmlAttribute xnOtherBlue = xChildNode.Attributes["B"];
                                            int iOtherRed = int.Parse(xnOtherRed.Value);
                                            int iOtherGreen = int.Parse(xnOtherGreen.Value);
                                            int iOtherBlue = int.Parse(xnOtherBlue.Value);
                                            cTableSet.m_OtherBackColor = Color.FromArgb(iOtherRed, iOtherGreen, iOtherBlue);
                                            break;
                                        // <FontColor>
                                        case "FontColor":
                                            XmlAttribute xnFontRed = xChildNode.Attributes["R"];
                                            XmlAttribute xnFontGreen = xChildNode.Attributes["G"];
                                            XmlAttribute xnFontBlue = xChildNode.Attributes["B"];
                                            int iFontRed = int.Parse(xnFontRed.Value);
                                            int iFontGreen = int.Parse(xnFontGreen.Value);
                                            int iFontBlue = int.Parse(xnFontBlue.Value);
                                            cTableSet.m_FontColor = Color.FromArgb(iFontRed, iFontGreen, iFontBlue);
                                            break;
                                        // <FontKind>
                                        case "FontKind":
                                            cTableSet.m_FontKind = xChildNode.InnerText;
                                            break;
                                        // <ColumnWidth>
                                        case "ColumnWidth":
                                            XmlNodeList xnlColumnWidthItems = xChildNode.SelectNodes("Col");
                                            // The width array is sized from m_ColumnCount as read
                                            // so far, so Column must come before ColumnWidth. With
                                            // Column 3 and three Col entries, indices 0 to 2 are
                                            // filled, and fewer Col entries leave trailing zeros.
                                            // More entries than m_ColumnCount throw
                                            // IndexOutOfRangeException, which is not caught.
                                            cTableSet.m_ColumnWidth = new float[cTableSet.m_ColumnCount];
                                            for (int intCol = 0; intCol < xnlColumnWidthItems.Count; intCol++)
                                            {
                                                cTableSet.m_ColumnWidth[intCol] = float.Parse(xnlColumnWidthItems[intCol].InnerText);
                                            }
                                            break;
                                    }
                                }

                                // Keys cannot collide, because j counts up once per TableMode
                                // within this table.
                                cTable.m_TableDic.Add(j, cTableSet);
                            }

                            // 子ノード
                            for (int j = 0; j < xNodeTableType.ChildNodes.Count; j++)
                            {
                                XmlNode xChildNode = xNodeTableType.ChildNodes[j];

                                switch (xChildNode.Name)
                                {
                                    // <CurrentTableMode>
                                    case "CurrentTableMode":
                                        cTable.m_CurrentTableMode = int.Parse(xChildNode.InnerText);
                                        break;
                                    // <GoukeiDisp>
                                    case "GoukeiDisp":
                                        // Only the exact text "True" turns the flag on; "true",
                                        // "1" or anything else gives false, and the same holds for
                                        // KoujiGoukei below.
                                        if (xChildNode.InnerText == "True")
                                        {
                                            cTable.m_GoukeiDisp = true;
                                        }
                                        else
                                        {
                                            cTable.m_GoukeiDisp = false;
                                        }
                                        break;
                                    // <KoujiGoukei>
                                    case "KoujiGoukei":
                                        if (xChildNode.InnerText == "True")
                                        {
                                            cTable.m_KoujiGoukeiDisp = true;
                                        }
                                        else
                                        {
                                            cTable.m_KoujiGoukeiDisp = false;
                                        }
                                        break;
                                    // <Haitikijun>
                                    case "Haitikijun":
                                        // The text is compared with the nine anchor names; an
                                        // unmatched value leaves m_Haitikijun at whatever the new
                                        // clsTable started with.
                                        if (xChildNode.InnerText == "lefttop")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.lefttop;
                                        }
                                        else if (xChildNode.InnerText == "leftcenter")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.leftcenter;
                                        }
                                        else if (xChildNode.InnerText == "leftbottom")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.leftbottom;
                                        }
                                        else if (xChildNode.InnerText == "centertop")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.centertop;
                                        }
                                        else if (xChildNode.InnerText == "center")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.center;
                                        }
                                        else if (xChildNode.InnerText == "centerbottom")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.centerbottom;
                                        }
                                        else if (xChildNode.InnerText == "righttop")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.righttop;
                                        }
                                        else if (xChildNode.InnerText == "rightcenter")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.rightcenter;
                                        }
                                        else if (xChildNode.InnerText == "rightbottom")
                                        {
                                            cTable.m_Haitikijun = HAITIKIJUN.rightbottom;
                                        }
                                        break;
                                    // <Position>
                                    case "Position":
                                        // sx, sy, ex and ey give the table's start and end points;
                                        // all four must be present and parseable as floats.
                                        XmlAttribute xnStartX = xChildNode.Attributes["sx"];
                                        XmlAttribute xnStartY = xChildNode.Attributes["sy"];
                                        XmlAttribute xnEndX = xChildNode.Attributes["ex"];
                                        XmlAttribute xnEndY = xChildNode.Attributes["ey"];
                                        cTable.m_ptStart.X = float.Parse(xnStartX.Value);
                                        cTable.m_ptStart.Y = float.Parse(xnStartY.Value);
                                        cTable.m_ptEnd.X = float.Parse(xnEndX.Value);
                                        cTable.m_ptEnd.Y = float.Parse(xnEndY.Value);
                                        break;
                                }
                            }

                            lstLayoutFigure.Add(cTable);
                        }
                    }
                }
                catch (XmlException e)
                {
                    // Malformed XML is reported in a message box; tables parsed before the error
                    // are still searched below, so a result can come from a partly read file.
                    MessageBox.Show(e.Message);
                }
            }

            // 工事内訳表を確認し、行数を取得する。
            for (int i = 0; i < lstLayoutFigure.Count; i++)
            {
                // When several 表 items have TableType 工事内訳, the last one wins. Its row count comes
                // from the TableMode at index m_CurrentTableMode, so mode 1 reads the second
                // TableMode's Row value. A mode number with no matching key throws
                // KeyNotFoundException.
                if (lstLayoutFigure[i].m_ZukeiType == "表" && lstLayoutFigure[i].m_TableType == "工事内訳")
                {
                    intRowCnt = lstLayoutFigure[i].m_TableDic[lstLayoutFigure[i].m_CurrentTableMode].m_RowCount;
                }
            }

            return intRowCnt;
        }
    }
}
