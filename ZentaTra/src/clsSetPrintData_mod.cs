/*
 * Reads a list of print pages from an XML file into clsPrintData objects. ReadPrintData replaces
 * lstPrintData with a new list, then adds one entry per PrintPage element in document order,
 * filled from the element's PageName attribute and its FilePath, Landscape and SheetKind child
 * elements.
 */
using System.Collections.Generic;


using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ZentaTra
{
    /// <summary>
    /// One print page entry; ReadPrintData fills m_PageName, m_FilePath, m_Landscape and
    /// m_SheetKind.
    /// </summary>
    public class clsPrintData
    {
        public string m_PageName;
        public string m_FilePath;
        public bool m_Landscape;
        public string m_SheetKind;

        public XmlElement PageName_elem;
        public XmlNode PageName_node;

        public XmlElement FilePath_elem;
        public XmlNode FilePath_node;

        public XmlElement Landscape_elem;
        public XmlNode Landscape_node;

        public XmlElement SheetKind_elem;
        public XmlNode SheetKind_node;

        
    }
    public class clsSetPrintData
    {
        public List<clsPrintData> lstPrintData = new List<clsPrintData>();
        public void ReadPrintData(string FilePath)//POINT 引数見積ファイル呼び出し
        {
            // A missing file leaves the list empty rather than keeping the entries from an earlier
            // call.
            lstPrintData = new List<clsPrintData>();

            XmlDocument xDocument = new XmlDocument();
            //見積ファイル存在確認
            if (System.IO.File.Exists(FilePath))
            {
                // Load is outside the try, so a malformed file raises XmlException to the caller
                // instead of showing a message.
                xDocument.Load(FilePath);
                try
                {
                    XmlElement xRoot = xDocument.DocumentElement;
                    //帳票のノードを取得
                    XmlNodeList printNodes = xRoot.GetElementsByTagName("PrintPage");
                    int iloop;

                    for (iloop = 0; iloop < printNodes.Count; iloop++)
                    {
                        XmlNode pageNode = printNodes[iloop];

                        XmlAttribute PageName = pageNode.Attributes["PageName"];
                        string filepath;
                        filepath = PageName.Value;
                        //印刷データ格納用のLISTに新規セットを作成して格納
                        clsPrintData clsPrintData = new clsPrintData();
                        clsPrintData.m_PageName = PageName.Value;
                        //格納用構造体にデータをセットする
                        int jloop;
                        // Child elements with other names are ignored, and a repeated name
                        // overwrites the earlier value.
                        for (jloop = 0; jloop < pageNode.ChildNodes.Count; jloop++)
                        {
                            XmlNode childrenNode = pageNode.ChildNodes[jloop];


                            switch (childrenNode.Name)
                            {
                                case "FilePath":
                                    {
                                        clsPrintData.m_FilePath = childrenNode.InnerText;
                                    }
                                    break;

                                case "Landscape":
                                    // The text 1 sets m_Landscape to false and 0 sets it to true;
                                    // any other text leaves the default, false.
                                    if (childrenNode.InnerText == "1")
                                    {
                                        clsPrintData.m_Landscape = false;
                                    }
                                    else if (childrenNode.InnerText == "0")
                                    {

                                        clsPrintData.m_Landscape = true;
                                    }

                                    break;

                                case "SheetKind":
                                    {
                                        clsPrintData.m_SheetKind = childrenNode.InnerText;
                                    }
                                    break;
                            }
                        }
                        lstPrintData.Add(clsPrintData);

                    }
                }
                catch (XmlException e)
                {

                    // An XmlException while reading stops the loop and shows its message; the
                    // entries added so far stay in lstPrintData.
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }

            }
        }
        /// <summary>
        /// 印刷データ全体をセーブ
        /// </summary>
        /// <param name="FilePath"></param>
        public void SavePrintData(string FilePath)
        {

            XmlDocument doc = new XmlDocument();

        }

    }
}
