/*
 * Holds the print-page choices and report-column switches as public fields, and fills them from an
 * XML settings file through ReadPreviewDisp. The method loads the file into a local document and
 * walks every PrintPage element. Each element's Page attribute picks one page flag, which takes
 * the value of that element's Printflag child. It then looks up standalone elements by tag name
 * anywhere in the document for the table switches, the table type and the column switches of two
 * reports. Any field the file does not mention keeps its current value, so callers see the
 * declared defaults until a load supplies something else.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CallaRen;
using BribeRio;

namespace TSCreatePrintData
{
	public partial class clsCreatePrintData
	{
		/// <summary>
		/// ReadPreviewDisp takes its path as a parameter and does not read this field.
		/// </summary>
		public string m_ReadFilePath		= "";

		/// <summary>
		/// Each page flag starts false and changes only when ReadPreviewDisp finds a PrintPage
		/// whose Page attribute matches. Page "外構部材" drives m_PrintSekisanGaikouBuzai and "カーテン"
		/// drives m_PrintSekisanKaten. No Page value handled there sets m_PrintGaikouBuzai or
		/// m_PrintKaten.
		/// </summary>
		public bool m_PrintHyoshi1			= false; //表紙１
		public bool m_PrintHyoshi2			= false; //表紙２
		public bool m_PrintKoujiUtiwake		= false; //工事内訳書
		public bool m_PrintUtiwakeMeisai	= false; //数量拾出表
		public bool m_PrintGaisouBuzai		= false; //外装部材表
		public bool m_PrintNaisouBuzai		= false; //内装部材表
		public bool m_PrintSekisanGaikouBuzai = false; //積算外構部材表
		public bool m_PrintGaibuTategu		= false; //外部建具表
		public bool m_PrintNaibuTategu		= false; //内部建具表
		public bool m_PrintKiguKagu			= false; //器具家具表
		public bool m_PrintSyoumeiKigu		= false; //照明器具表
		public bool m_PrintSekisanKaten		= false; //積算カーテン表
		public bool m_PrintKaten			= false; //カーテン表
		public bool m_PrintGaikouBuzai		= false; //外構部材表
		public bool m_PrintHacyumeisai		= false; //発注明細書
		public bool m_PrintJiltukoyosan		= false; //実行予算書

		/// <summary>
		/// Set from the last Menseki and Tokki elements found anywhere in the file; only the exact
		/// text "true" turns them on.
		/// </summary>
		public bool m_MensekiTable			= false; //床仕上げ表
		public bool m_TokkiTable			= false; //特記事項表
		/// <summary>
		/// Ten numbered flag and name pairs, filled by the Page values "積算対象外1" through "積算対象外10";
		/// flag N always pairs with name N.
		/// </summary>
		public bool m_PrintTaisyougai1		= false; //積算対象外
		public bool m_PrintTaisyougai2		= false; //積算対象外
		public bool m_PrintTaisyougai3		= false; //積算対象外
		public bool m_PrintTaisyougai4		= false; //積算対象外
		public bool m_PrintTaisyougai5		= false; //積算対象外
		public bool m_PrintTaisyougai6		= false; //積算対象外
		public bool m_PrintTaisyougai7		= false; //積算対象外
		public bool m_PrintTaisyougai8		= false; //積算対象外
		public bool m_PrintTaisyougai9		= false; //積算対象外
		public bool m_PrintTaisyougai10		= false; //積算対象外

		/// <summary>
		/// Each name receives the matched Page attribute value, which by the case label equals that
		/// label, so Page "積算対象外3" stores "積算対象外3" in m_TaisyougaiName3.
		/// </summary>
		public string m_TaisyougaiName1		= ""; //積算対象外
		public string m_TaisyougaiName2		= ""; //積算対象外
		public string m_TaisyougaiName3		= ""; //積算対象外
		public string m_TaisyougaiName4		= ""; //積算対象外
		public string m_TaisyougaiName5		= ""; //積算対象外
		public string m_TaisyougaiName6		= ""; //積算対象外
		public string m_TaisyougaiName7		= ""; //積算対象外
		public string m_TaisyougaiName8		= ""; //積算対象外
		public string m_TaisyougaiName9		= ""; //積算対象外
		public string m_TaisyougaiName10	= ""; //積算対象外

		public int m_RowMax = 0;
		public int m_SpecialRowCount = 0;
		/// <summary>
		/// Both m_KoujiTableType and m_UtiwakeTableType are set from the same MitumoriType number,
		/// so after a load they are always equal unless other code changes one.
		/// </summary>
		public int m_KoujiTableType = 0;
		public int m_UtiwakeTableType = 0;
		public int m_UtiwakeBikouVisible = 0;
		/// <summary>
		/// One of only two fields here that start true (with m_HCColor); ReadPreviewDisp never
		/// changes it.
		/// </summary>
		public bool m_TankaVisible = true;

		#region 発注明細書用変数
		/// <summary>
		/// The flags in this region that ReadPreviewDisp reads are parsed with bool.Parse. That
		/// accepts "true" or "false" in any letter case with surrounding whitespace, and throws
		/// FormatException on anything else.
		/// </summary>
		public bool m_HCDispSum = false; //発注明細書集計行表示フラグ

		public bool m_HCMeisaiMeisyo = false; //明細書名称
		public bool m_HCSiyou = false; //仕様
		public bool m_HCMitumoriSuuryo = false; //見積数量
		public bool m_HCSuuryo = false; //発注数量
		public bool m_HCTanni = false; //発注単位
		public bool m_HCMitumoriGenka = false; //見積原価
		public bool m_HCTannka = false; //発注単価
		public bool m_HCHacyugaku = false; //発注額
		public bool m_HCDispKouji = false; //工事名称
		public bool m_HCDispDate = false; //出力日
		/// <summary>
		/// Starts true and is not read from the settings file by ReadPreviewDisp, so it stays at
		/// its default unless set elsewhere.
		/// </summary>
		public bool m_HCColor = true; //印刷時のカラー状況
		#endregion

		#region 実行予算書用変数
		/// <summary>
		/// ReadPreviewDisp fills these from tags named after each column; m_JKDispSyuturyokubi and
		/// m_JKDispKoujimeisyou are filled from the 出力日 and 工事名称 tags.
		/// </summary>
		public bool m_JKHacyusaki = false; //発注先
		public bool m_JKMitumorigaku = false; //見積額
		public bool m_JKMitumorigenka = false; //見積原価
		public bool m_JKJikkouyosanngaku = false; //実行予算額
		public bool m_JKYosanararieki = false; //予算粗利益
		public bool m_JKYosanarariritu = false; //予算粗利率
		public bool m_JKHacyugaku = false; //発注額
		public bool m_JKHacyuararieki = false; //発注粗利益
		public bool m_JKHacyuarariritu = false; //発注粗利率
		public bool m_JKBikou = false; //備考
		public bool m_JKDispSyuturyokubi = false; //出力日印刷
		public bool m_JKDispKoujimeisyou = false; //工事名称印刷

		/// <summary>
		/// These text values are not read from the file by ReadPreviewDisp and start empty.
		/// </summary>
		public string m_JKSyuturyokubi = ""; //出力日
		public string m_JKKoujimeisyou = ""; //工事名称

		public int m_intUtiwakeTableStartIndex = 0;

		#endregion

		/// <summary>
		/// XML-building fields shared across the partial class; ReadPreviewDisp declares its own
		/// local document and leaves them untouched.
		/// </summary>
		public XmlDocument xmlDocument;
		public XmlDeclaration declaration;
		public XmlElement elem;
		public XmlElement PrintPage_elem;
		public XmlElement FilePath_elem;
		public XmlNode FilePath_node;
		public XmlElement Landscape_elem;
		public XmlNode Landscape_node;
		public XmlElement SheetKind_elem;
		public XmlNode SheetKind_node;

		/// <summary>
		/// Win32 INI reader bound to the ANSI export. The value comes back as raw bytes, which the
		/// caller must decode with the matching code page. nSize is the buffer length, and the
		/// return value is the number of characters copied, excluding the terminating null.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
		public static extern uint GetPrivateProfileStringByByteArray(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			byte[] lpReturnedString,
			uint nSize,
			string lpFileName);

		/// <summary>
		/// StringBuilder variant: the marshaller converts the returned text into the builder. Its
		/// capacity must be at least nSize, or longer values are cut short.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
		public static extern uint GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			System.Text.StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName);

		/// <summary>
		/// Reads page selections and column switches from the XML file at FilePath into the fields
		/// above. A missing file returns without changing anything. Where a tag appears more than
		/// once, the last occurrence in document order wins, because each loop simply overwrites
		/// the field.
		/// </summary>
		public void ReadPreviewDisp(string FilePath)
		{
			// This local shadows the public xmlDocument field, so loading here never replaces the
			// shared document.
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// references.
			xmlDocument.XmlResolver = null;
			if (File.Exists(FilePath) == true)
			{
				// Load runs before the try block, so a malformed file throws its XmlException to
				// the caller instead of reaching the message box below.
				xmlDocument.Load(FilePath);

				try
				{
					XmlElement root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// The outer loop only counts Data elements. The PrintPage lookup inside
					// searches from root, not from the current Data node. With no Data element no
					// page flag is read; with several, every PrintPage is processed once per Data
					// element, which repeats the same assignments with the same result.
					XmlNodeList xNodeList = root.GetElementsByTagName("Data");
					for (int i = 0; i < xNodeList.Count; i++)
					{
						XmlNodeList elemList = root.GetElementsByTagName("PrintPage");
						for (int j = 0; j<elemList.Count; j++)
						{
							XmlNode elem = elemList[j];
							// Each PrintPage must carry a Page attribute, because its Value is
							// read directly. Page values that match no case below are ignored.
							XmlAttribute elemAttr = elem.Attributes["Page"];
							string value = elemAttr.Value;
							switch (value)
							{
								case "表紙１":
									// Only child elements named Printflag count. The flag becomes
									// true only for the exact text "true", so "True" or " true"
									// give false. If several Printflag children exist, the last
									// one decides.
									for(int k = 0; k<elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintHyoshi1 = true;
												}
												else
												{
													m_PrintHyoshi1 = false;
												}
												break;
										}
									}
									break;
								case "表紙２":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintHyoshi2 = true;
												}
												else
												{
													m_PrintHyoshi2 = false;
												}
												break;
										}
									}
									break;
								case "工事内訳":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintKoujiUtiwake = true;
												}
												else
												{
													m_PrintKoujiUtiwake = false;
												}
												break;
										}
									}
									break;
								case "内訳明細":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintUtiwakeMeisai = true;
												}
												else
												{
													m_PrintUtiwakeMeisai = false;
												}
												break;
										}
									}
									break;
								case "外装部材":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintGaisouBuzai = true;
												}
												else
												{
													m_PrintGaisouBuzai = false;
												}
												break;
										}
									}
									break;
								case "内装部材":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintNaisouBuzai = true;
												}
												else
												{
													m_PrintNaisouBuzai = false;
												}
												break;
										}
									}
									break;
								case "外構部材":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintSekisanGaikouBuzai = true;
												}
												else
												{
													m_PrintSekisanGaikouBuzai = false;
												}
												break;
										}
									}
									break;
								case "外部建具":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintGaibuTategu = true;
												}
												else
												{
													m_PrintGaibuTategu = false;
												}
												break;
										}
									}
									break;
								case "内部建具":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintNaibuTategu = true;
												}
												else
												{
													m_PrintNaibuTategu = false;
												}
												break;
										}
									}
									break;
								case "器具家具":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintKiguKagu = true;
												}
												else
												{
													m_PrintKiguKagu = false;
												}
												break;
										}
									}
									break;
								case "照明器具":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintSyoumeiKigu = true;
												}
												else
												{
													m_PrintSyoumeiKigu = false;
												}
												break;
										}
									}
									break;
								case "カーテン":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintSekisanKaten = true;
												}
												else
												{
													m_PrintSekisanKaten = false;
												}
												break;
										}
									}
									break;
								case "積算対象外1":
									// The name is assigned before the Printflag loop, so it is
									// stored even when the element has no Printflag child.
									m_TaisyougaiName1 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai1 = true;
												}
												else
												{
													m_PrintTaisyougai1 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外2":
									m_TaisyougaiName2 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai2 = true;
												}
												else
												{
													m_PrintTaisyougai2 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外3":
									m_TaisyougaiName3 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai3 = true;
												}
												else
												{
													m_PrintTaisyougai3 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外4":
									m_TaisyougaiName4 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai4 = true;
												}
												else
												{
													m_PrintTaisyougai4 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外5":
									m_TaisyougaiName5 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai5 = true;
												}
												else
												{
													m_PrintTaisyougai5 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外6":
									m_TaisyougaiName6 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai6 = true;
												}
												else
												{
													m_PrintTaisyougai6 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外7":
									m_TaisyougaiName7 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai7 = true;
												}
												else
												{
													m_PrintTaisyougai7 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外8":
									m_TaisyougaiName8 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai8 = true;
												}
												else
												{
													m_PrintTaisyougai8 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外9":
									m_TaisyougaiName9 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai9 = true;
												}
												else
												{
													m_PrintTaisyougai9 = false;
												}
												break;
										}
									}
									break;
								case "積算対象外10":
									m_TaisyougaiName10 = elemAttr.Value;
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintTaisyougai10 = true;
												}
												else
												{
													m_PrintTaisyougai10 = false;
												}
												break;
										}
									}
									break;
								case "発注明細書":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintHacyumeisai = true;
												}
												else
												{
													m_PrintHacyumeisai = false;
												}
												break;
										}
									}
									break;
								case "実行予算書":
									for (int k = 0; k < elem.ChildNodes.Count; k++)
									{
										XmlNode CNode = elem.ChildNodes[k];
										switch (CNode.Name)
										{
											case "Printflag":
												if (CNode.InnerText == "true")
												{
													m_PrintJiltukoyosan = true;
												}
												else
												{
													m_PrintJiltukoyosan = false;
												}
												break;
										}
									}
									break;
							}
						}
					}

					// Reassigning root to the same DocumentElement has no effect; every tag lookup
					// below searches the whole document, not just one section.
					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// Unlike the column switches further down, Menseki is compared as a string, so
					// bad text silently yields false instead of throwing.
					XmlNodeList list1 = root.GetElementsByTagName("Menseki");
					for (int i = 0; i<list1.Count; i++)
					{
						XmlNode node1 = list1[i];
						string dispData = node1.InnerText;
						if(dispData == "true")
						{
							m_MensekiTable = true;
						}
						else
						{
							m_MensekiTable = false;
						}
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list2 = root.GetElementsByTagName("Tokki");
					for (int i = 0; i<list2.Count; i++)
					{
						XmlNode node2 = list2[i];
						string dispData = node2.InnerText;
						if(dispData == "true")
						{
							m_TokkiTable = true;
						}
						else
						{
							m_TokkiTable = false;
						}
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// int.Parse throws FormatException on non-numeric text such as "" or "A". That
					// is not an XmlException, so it leaves the method and is not shown in the
					// message box.
					XmlNodeList list3 = root.GetElementsByTagName("MitumoriType");
					for (int i = 0; i<list3.Count; i++)
					{
						XmlNode node3 = list3[i];
						m_KoujiTableType = int.Parse(node3.InnerText);
						m_UtiwakeTableType = int.Parse(node3.InnerText);
					}

					#region 発注明細書使用データ取得
					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list4 = root.GetElementsByTagName("HCDispSum");
					for (int i = 0; i < list4.Count; i++)
					{
						XmlNode node4 = list4[i];
						// Example: text "True" sets the flag true, while "yes" throws
						// FormatException. Any flags read before the exception keep their new
						// values, and the ones after it keep their old ones.
						m_HCDispSum = bool.Parse(node4.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得

					XmlNodeList list6 = root.GetElementsByTagName("仕様");
					for (int i = 0; i < list6.Count; i++)
					{
						XmlNode node6 = list6[i];
						m_HCSiyou = bool.Parse(node6.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list8 = root.GetElementsByTagName("発注数量");
					for (int i = 0; i < list8.Count; i++)
					{
						XmlNode node8 = list8[i];
						m_HCSuuryo = bool.Parse(node8.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list9 = root.GetElementsByTagName("単位");
					for (int i = 0; i < list9.Count; i++)
					{
						XmlNode node9 = list9[i];
						m_HCTanni = bool.Parse(node9.InnerText);
					}
					
					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list11 = root.GetElementsByTagName("発注単価");
					for (int i = 0; i < list11.Count; i++)
					{
						XmlNode node11 = list11[i];
						m_HCTannka = bool.Parse(node11.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// The same 発注額 tag is read again into m_JKHacyugaku later, so both fields
					// always receive the value of the last 発注額 element in the file.
					XmlNodeList list15 = root.GetElementsByTagName("発注額");
					for (int i = 0; i < list15.Count; i++)
					{
						XmlNode node15 = list15[i];
						m_HCHacyugaku = bool.Parse(node15.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list16 = root.GetElementsByTagName("HCDispKouji");
					for (int i = 0; i < list16.Count; i++)
					{
						XmlNode node16 = list16[i];
						m_HCDispKouji = bool.Parse(node16.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list17 = root.GetElementsByTagName("HCDispDate");
					for (int i = 0; i < list17.Count; i++)
					{
						XmlNode node17 = list17[i];
						m_HCDispDate = bool.Parse(node17.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// Although this sits in the order-detail region, 出力日 and the following 工事名称
					// set the m_JK display flags, not m_HCDispDate or m_HCDispKouji, which come
					// from HCDispDate and HCDispKouji.
					XmlNodeList list21 = root.GetElementsByTagName("出力日");
					for (int i = 0; i < list21.Count; i++)
					{
						XmlNode node21 = list21[i];
						m_JKDispSyuturyokubi = bool.Parse(node21.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list22 = root.GetElementsByTagName("工事名称");
					for (int i = 0; i < list22.Count; i++)
					{
						XmlNode node22 = list22[i];
						m_JKDispKoujimeisyou = bool.Parse(node22.InnerText);
					}

					#endregion

					#region 実行予算書使用データ取得
					// Every budget-report column switch comes from a tag that can appear anywhere
					// in the file, so a tag with the same name placed elsewhere in the document
					// also changes these fields.
					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list31 = root.GetElementsByTagName("発注先");
					for (int i = 0; i < list31.Count; i++)
					{
						XmlNode node31 = list31[i];
						m_JKHacyusaki = bool.Parse(node31.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list32 = root.GetElementsByTagName("見積額");
					for (int i = 0; i < list32.Count; i++)
					{
						XmlNode node32 = list32[i];
						m_JKMitumorigaku = bool.Parse(node32.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list33 = root.GetElementsByTagName("見積原価");
					for (int i = 0; i < list33.Count; i++)
					{
						XmlNode node33 = list33[i];
						m_JKMitumorigenka = bool.Parse(node33.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list34 = root.GetElementsByTagName("実行予算額");
					for (int i = 0; i < list34.Count; i++)
					{
						XmlNode node34 = list34[i];
						m_JKJikkouyosanngaku = bool.Parse(node34.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list35 = root.GetElementsByTagName("予算粗利益");
					for (int i = 0; i < list35.Count; i++)
					{
						XmlNode node35 = list35[i];
						m_JKYosanararieki = bool.Parse(node35.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list36 = root.GetElementsByTagName("予算粗利率");
					for (int i = 0; i < list36.Count; i++)
					{
						XmlNode node36 = list36[i];
						m_JKYosanarariritu = bool.Parse(node36.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// Second read of 発注額. It yields the same value already stored in
					// m_HCHacyugaku, so the two fields cannot differ after a load.
					XmlNodeList list37 = root.GetElementsByTagName("発注額");
					for (int i = 0; i < list37.Count; i++)
					{
						XmlNode node37 = list37[i];
						m_JKHacyugaku = bool.Parse(node37.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list38 = root.GetElementsByTagName("発注粗利益");
					for (int i = 0; i < list38.Count; i++)
					{
						XmlNode node38 = list38[i];
						m_JKHacyuararieki = bool.Parse(node38.InnerText);
					}

					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					XmlNodeList list39 = root.GetElementsByTagName("発注粗利率");
					for (int i = 0; i < list39.Count; i++)
					{
						XmlNode node39 = list39[i];
						m_JKHacyuarariritu = bool.Parse(node39.InnerText);
					}


					root = xmlDocument.DocumentElement;	//ルート（ProgramSetting）を取得
					// 備考 is parsed with bool.Parse like the other columns, so its text must be
					// true or false, not free remarks, or a FormatException leaves the method.
					XmlNodeList list51 = root.GetElementsByTagName("備考");
					for (int i = 0; i < list51.Count; i++)
					{
						XmlNode node51 = list51[i];
						m_JKBikou = bool.Parse(node51.InnerText);
					}
					#endregion



				}
				catch (XmlException e)
				{
					// Only an XmlException raised inside the try reaches here. FormatException
					// from int.Parse or bool.Parse, and an exception from a missing Page
					// attribute, are not caught. Fields assigned before a failure keep their new
					// values.
					MessageBox.Show(e.Message);
				}

			}
		}
	}
}
