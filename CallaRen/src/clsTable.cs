/*
 * Draws a table figure on screen or into a PDF sheet XML, draws its selection handles, and reads
 * and writes its per-mode layout as XML. Each mode's layout is a clsTableSet in m_TableDic, keyed
 * by mode number, and drawing and saving both read the entry at m_CurrentTableMode. DispZukei and
 * WritePDF_XML both go through DrawTable. DrawTable stores the table box in m_x, m_y, m_w and m_h,
 * then lays out the grid and cells, or for a proposal table passes each proposal item to
 * DispTeianData. The drawing helpers test m_pdfPage: when WritePDF_XML has set it they append
 * items in mm to the sheet XML, otherwise they paint with GDI+ in pixels. RefReadTableData fills
 * one clsTableSet from a settings file, Write_XML and WriteObjInputData_XML save every mode, and
 * the remaining members measure text extents and test Shift_JIS byte widths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic;
using System.Xml;
using System.Windows.Forms;
using Leadtools.Codecs;
using Leadtools;
namespace CallaRen
{
	/// <summary>
	/// Besides the fields inherited from clsFigure, an instance keeps the box from the last
	/// DrawTable call, mclsLead for loading images, and the PDF target fields. m_TableDic maps mode
	/// numbers to clsTableSet layouts, and m_CurrentTableMode picks the one that is drawn.
	/// </summary>
	public class clsTable : clsFigure
	{
		#region    メンバー変数
		/// <summary>
		/// Left edge of the table box in drawing units, set by DrawTable on every call: pixels on
		/// screen, millimetres in the PDF pass, already shifted by the print gap. DispTeianData
		/// reads m_x, m_y, m_w and m_h, so it must run after DrawTable has set them in the same
		/// pass.
		/// </summary>
		private float m_x;
		/// <summary>
		/// Top edge, taken from the smaller of the start and end Y, in the same units as m_x.
		/// </summary>
		private float m_y;
		/// <summary>
		/// Width of the box: the absolute X distance between start and end, scaled by kx. It does
		/// not include the print gap.
		/// </summary>
		private float m_w;
		/// <summary>
		/// Height of the box, scaled by ky. The proposal layouts split this height into grid rows
		/// or mode 0 panels.
		/// </summary>
		private float m_h;

		/// <summary>
		/// Public dictionary that starts empty for every instance. The copy constructor does not
		/// fill it, so a copy starts with no entries.
		/// </summary>
		public Dictionary< string, string> m_TabledicRendo = new Dictionary<string, string>();
		// 提案用

		#endregion
		private clsLead16Net mclsLead = new clsLead16Net();
		/// <summary>
		/// Shared by every instance and used by isZenkaku and isHankaku to count bytes in
		/// Shift_JIS.
		/// </summary>
		private static System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
		#region    メソッド

		#region    プロパティ

		#endregion
        /// <summary>
        /// This constructor adds no modes to m_TableDic itself, so DrawTable returns without
        /// drawing until a mode at m_CurrentTableMode has been added.
        /// </summary>
        public clsTable(){
        }
		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="d"></param>
		public clsTable(clsTable d)
		{
            // Copies d's inherited style, geometry, text, table, image and page fields one by one.
            // m_TabledicRendo, mclsLead, the box fields m_x to m_h and the PDF target fields are
            // not taken from d and keep the defaults of a new instance.
            this.m_PenColor = d.m_PenColor;
            this.m_PenWidth = d.m_PenWidth;
            this.m_PenDashStyle = d.m_PenDashStyle;
            this.m_PenStartcap = d.m_PenStartcap;
            this.m_PenEndcap = d.m_PenEndcap;
            this.m_PenStartcapWidth = d.m_PenStartcapWidth;
            this.m_PenEndcapWidth = d.m_PenEndcapWidth;
            this.m_FillColor = d.m_FillColor;
            this.m_FillFlag = d.m_FillFlag;
            this.m_LucidFlag = d.m_LucidFlag;
            this.m_MentoriFlag = d.m_MentoriFlag;
            this.m_ptStart = d.m_ptStart;
            this.m_ptEnd = d.m_ptEnd;
            this.m_ptStartWork = d.m_ptStartWork;
            this.m_ptEndWork = d.m_ptEndWork;
            this.m_ZukeiType = d.m_ZukeiType;
            this.m_Selectedflag = d.m_Selectedflag;
            this.m_SelectChar = d.m_SelectChar;
            this.m_DispValue = d.m_DispValue;
            this.m_DispMode = d.m_DispMode;
            this.m_FontKind = d.m_FontKind;
            this.m_FontSize = d.m_FontSize;
            this.m_FontSpace = d.m_FontSpace;
            this.m_FontStyle = d.m_FontStyle;
            this.m_Fontdirection = d.m_Fontdirection;
            this.m_Fontangle = d.m_Fontangle;
            this.m_UnderLineflag = d.m_UnderLineflag;
            //Table
            this.m_ptLtop = d.m_ptLtop;
            this.m_ptLcenter = d.m_ptLcenter;
            this.m_ptLbottom = d.m_ptLbottom;
            this.m_ptCtop = d.m_ptCtop;
            this.m_ptCbottom = d.m_ptCbottom;
            this.m_ptRtop = d.m_ptRtop;
            this.m_ptRcenter = d.m_ptRcenter;
            this.m_ptRbottom = d.m_ptRbottom;
            this.m_ptCenter = d.m_ptCenter;
            this.m_TitleRowheight = d.m_TitleRowheight;
            this.m_Rowheight = d.m_Rowheight;
            this.m_RowCount = d.m_RowCount;
            this.m_ColumnCount = d.m_ColumnCount;
            this.m_HeimenWidth = d.m_HeimenWidth;
            this.m_TitleBackColor = d.m_TitleBackColor;
            this.m_MeisyoBackColor = d.m_MeisyoBackColor;
            this.m_OtherBackColor = d.m_OtherBackColor;
            this.m_ColumnWidth = d.m_ColumnWidth;
            this.m_TableType = d.m_TableType;
            // The copy keeps d's current mode, which indexes the rebuilt m_TableDic below, so the
            // copy draws the same mode as d.
            this.m_CurrentTableMode = d.m_CurrentTableMode;
            this.m_GoukeiDisp = d.m_GoukeiDisp;
            this.m_KoujiGoukeiDisp = d.m_KoujiGoukeiDisp;
            //辞書型変数の処理
            this.m_TableDic.Clear();
            // A new clsTableSet is built from each of d's entries rather than sharing d's entries,
            // and the keys are kept as they are.
            clsTableSet clsset;
            foreach (int key in d.m_TableDic.Keys)
            {
                clsset = new clsTableSet(d.m_TableDic[key]);
                this.m_TableDic.Add(key, clsset);
            }
            this.m_FileName = d.m_FileName;
            this.m_FileIndex = d.m_FileIndex;
            this.m_WorkFolder = d.m_WorkFolder;
            this.m_SaveFolder = d.m_SaveFolder;
            this.m_SetptStart = d.m_SetptStart;
            this.m_SetptEnd = d.m_SetptEnd;
            this.m_ImageWidth = d.m_ImageWidth;
            this.m_ImageHeight = d.m_ImageHeight;
            this.m_ImgFlameWidth = d.m_ImgFlameWidth;
            this.m_ImgFlameHeight = d.m_ImgFlameHeight;
            this.m_DImageWidth = d.m_DImageWidth;
            this.m_DImageHeight = d.m_DImageHeight;
            this.m_DFlameWidth = d.m_DFlameWidth;
            this.m_DFlameHeight = d.m_DFlameHeight;
            this.m_ImagePaintmode = d.m_ImagePaintmode;
            this.m_ImageDispmode = d.m_ImageDispmode;
            this.m_ImageSelectmode = d.m_ImageSelectmode;
            this.m_SetHyousiexist = d.m_SetHyousiexist;
            this.m_ThumbnailName = d.m_ThumbnailName;
            this.m_TeianImgData = d.m_TeianImgData;
            this.m_ImgCount = d.m_ImgCount;
            this.m_TeianGtategu = d.m_TeianGtategu;
            // m_Haitikijun picks which of the nine selection handles DispSelectedMode fills red,
            // so the copy shows the same anchor.
            this.m_Haitikijun = d.m_Haitikijun;
            this.m_blnLineVisible = d.m_blnLineVisible;
            this.m_blnPageChange = d.m_blnPageChange;
            // These page fields are what DrawTable uses to print the page label under a
            // non-proposal table. m_NinniCount sets how many panels the page is split into for
            // mode 0 proposal items.
            this.m_SetPageNumDisp = d.m_SetPageNumDisp;
            this.m_strPageNum = d.m_strPageNum;
            this.m_strAllPageNum = d.m_strAllPageNum;
            this.m_NinniCount = d.m_NinniCount;
		}

		/// <summary>
		/// 部材の複写処理
		/// </summary>
		/// <param name="d"></param>
		public void CopyTable(clsTable d)
		{
			// Only m_x is copied, and every other field of this table keeps its value. DrawTable
			// recomputes m_x from the start and end points on each draw, so the copied value lasts
			// only until the next draw.
			this.m_x = d.m_x;
        }

		#region    幾何計算処理

		/// <summary>
		/// 中心点と通過点から円の外接矩形を求める
		/// </summary>
		/// <param name="CenterPoint"></param>
		/// <param name="WorkPoint"></param>
		/// <param name="ptfStart"></param>
		/// <param name="ptfEnd"></param>
		private void GetEllpsePoint(PointF CenterPoint, PointF WorkPoint, ref PointF ptfStart, ref PointF ptfEnd)
		{

			// The radius is the distance from the centre to the passing point, and the bounding
			// square extends that far on each side. For example, centre (10,10) and point (13,14)
			// give r 5 and the corners (5,5) and (15,15).
			float WorkR = 0f;
			float r = 0f;
			float wx = CenterPoint.X - WorkPoint.X;
			float wy = CenterPoint.Y - WorkPoint.Y;

			WorkR = (float)(Math.Sqrt(wx * wx + wy * wy));
			r = WorkR;

			// Both ref outputs are replaced, so the caller's earlier values do not matter. When
			// the two points coincide, r is 0 and both corners equal the centre.
			ptfStart = new PointF(CenterPoint.X - r, CenterPoint.Y - r);
			ptfEnd = new PointF(CenterPoint.X + r, CenterPoint.Y + r);

		}

		#endregion
        /// <summary>
        /// 表の設定データを読み込む
        /// </summary>
        /// <param name="path"></param>
        /// <param name="clsSet"></param>
        public void RefReadTableData(string path, ref clsTableSet clsSet)
        {

            // A fresh document is created on each call, so nothing from an earlier read carries
            // over.
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities that the file
            // refers to.
            xmlDocument.XmlResolver = null;
            // Load sits outside the try, so a missing file or malformed XML propagates to the
            // caller instead of reaching the message box below.
            xmlDocument.Load(path);
            try
            {
                // GetElementsByTagName searches every descendant of the root at any depth, so a
                // TableType element is found wherever it is nested. The SelectNodes call further
                // down looks only at direct TableMode children.
                XmlElement el = xmlDocument.DocumentElement;
                XmlNodeList xnodeList;
                XmlNodeList xnodeList1;
                XmlNodeList xnodeList2;
                XmlNodeList xnodeList3;
                XmlAttribute xmlAttribute;
                XmlNode xmlNode;
                XmlNode xmlNode1;
                xnodeList = el.GetElementsByTagName("TableType");
                // The table's modes are replaced by what this file defines, not merged with them.
                if (m_TableDic != null)
                {
                    m_TableDic.Clear();
                }
                // Elements are visited in document order, so when two TableType elements share a
                // Type, the earlier one wins.
                for (int i = 0; i < xnodeList.Count; i++)
                {
                    xmlNode = xnodeList[i];
                    xmlAttribute = xmlNode.Attributes["mode"];
                    // If the element has no Type attribute, the indexer yields null and the
                    // comparison below throws NullReferenceException. The XmlException handler
                    // does not catch it.
                    xmlAttribute = xmlNode.Attributes["Type"];

                    // Only the first TableType whose Type attribute equals m_TableType is used;
                    // the break after the inner loop stops the search there. If no element
                    // matches, m_TableDic stays empty because it was cleared above.
                    if (xmlAttribute.Value == m_TableType)
                    {
                        // SelectNodes with a bare name returns only the direct TableMode children
                        // of the matched TableType, in document order.
                        xnodeList1 = xmlNode.SelectNodes("TableMode");
                        for (int j = 0; j < xnodeList1.Count; j++)
                        {
                            // Only the first TableMode under the matching type is read. Any later
                            // TableMode elements are ignored, so the dictionary gets at most one
                            // entry, under key 0.
                            if (j != 0)
                            {
                                break;
                            }
                            xmlNode = xnodeList1[j];
                            // Every child node is passed to the switch by its name. Names not
                            // listed, such as #comment for a comment or an unknown element, match
                            // no case and are skipped.
                            for (int k = 0; k < xmlNode.ChildNodes.Count; k++)
                            {
                                xmlNode1 = xmlNode.ChildNodes[k];
                                // Names are matched exactly and case-sensitively. A later element
                                // with the same name overwrites the value set by an earlier one.
                                switch (xmlNode1.Name)
                                {
                                    case "TitleRowHeight":
                                        {
                                            // The number is parsed with the current culture, the
                                            // same culture that ToString uses when the layout is
                                            // written, so a file keeps reading back correctly only
                                            // on a machine with the same decimal separator.
                                            clsSet.m_TitleRowheight = float.Parse(xmlNode1.InnerText);
                                            break;
                                        }
                                    // Row height also sets the line height for proposal text in
                                    // DispTeianData, which uses 5 mm instead when the value is 0
                                    // or less.
                                    case "RowHeight":
                                        {
                                            clsSet.m_Rowheight = float.Parse(xmlNode1.InnerText);
                                            break;
                                        }
                                    case "Column":
                                        {
                                            // Column only sets the count. m_ColumnWidth is sized
                                            // from it only when a ColumnWidth element follows.
                                            clsSet.m_ColumnCount = int.Parse(xmlNode1.InnerText);
                                            break;
                                        }
                                    case "Row":
                                        {
                                            // Stored as read. DrawTable uses it for the body
                                            // height and the number of inner row rules, and skips
                                            // any cell whose row number is larger.
                                            clsSet.m_RowCount = int.Parse(xmlNode1.InnerText);
                                            break;
                                        }
                                    case "ColumnWidth":
                                        {
                                            // Col children are read in document order, so the
                                            // first Col is the width of the leftmost column.
                                            xnodeList2 = xmlNode1.SelectNodes("Col");
                                            // The array is sized from whatever m_ColumnCount holds
                                            // when this element is reached, so Column must come
                                            // before ColumnWidth in the file. With more Col
                                            // elements than that count, the loop throws
                                            // IndexOutOfRangeException. With fewer, the trailing
                                            // widths stay 0.
                                            clsSet.m_ColumnWidth = new float[clsSet.m_ColumnCount];
                                            for (int l = 0; l < xnodeList2.Count; l++)
                                            {
                                                // Widths are kept in mm as written. DrawTable
                                                // multiplies each one by kx when laying out the
                                                // columns.
                                                clsSet.m_ColumnWidth[l] = float.Parse(xnodeList2[l].InnerText);
                                            }
                                        }
                                        break;
                                    case "HeimenWidth":
                                        {
                                            clsSet.m_HeimenWidth = float.Parse(xmlNode1.InnerText);
                                            break;
                                        }
                                    case "TitleBackColor":
                                        {
                                            // R, G and B are looked up by name. The colour name
                                            // attribute that the writers add beside them is not
                                            // read.
                                            XmlAttribute xmlAttributeR = xmlNode1.Attributes["R"];
                                            XmlAttribute xmlAttributeG = xmlNode1.Attributes["G"];
                                            XmlAttribute xmlAttributeB = xmlNode1.Attributes["B"];
                                            int r = int.Parse(xmlAttributeR.Value);
                                            int g = int.Parse(xmlAttributeG.Value);
                                            int b = int.Parse(xmlAttributeB.Value);

                                            // FromArgb with three arguments sets alpha to 255.
                                            // Each component must be in 0–255 or an
                                            // ArgumentException is thrown.
                                            clsSet.m_TitleBackColor = Color.FromArgb(r, g, b);
                                            break;
                                        }
                                    case "MeisyoBackColor":
                                        {
                                            XmlAttribute xmlAttributeR = xmlNode1.Attributes["R"];
                                            XmlAttribute xmlAttributeG = xmlNode1.Attributes["G"];
                                            XmlAttribute xmlAttributeB = xmlNode1.Attributes["B"];
                                            int r = int.Parse(xmlAttributeR.Value);
                                            int g = int.Parse(xmlAttributeG.Value);
                                            int b = int.Parse(xmlAttributeB.Value);

                                            clsSet.m_MeisyoBackColor = Color.FromArgb(r, g, b);
                                            break;
                                        }
                                    case "OtherBackColor":
                                        {
                                            XmlAttribute xmlAttributeR = xmlNode1.Attributes["R"];
                                            XmlAttribute xmlAttributeG = xmlNode1.Attributes["G"];
                                            XmlAttribute xmlAttributeB = xmlNode1.Attributes["B"];
                                            int r = int.Parse(xmlAttributeR.Value);
                                            int g = int.Parse(xmlAttributeG.Value);
                                            int b = int.Parse(xmlAttributeB.Value);

                                            clsSet.m_OtherBackColor = Color.FromArgb(r, g, b);
                                            break;
                                        }
                                    case "PenColor":
                                        {
                                            XmlAttribute xmlAttributeR = xmlNode1.Attributes["R"];
                                            XmlAttribute xmlAttributeG = xmlNode1.Attributes["G"];
                                            XmlAttribute xmlAttributeB = xmlNode1.Attributes["B"];
                                            int r = int.Parse(xmlAttributeR.Value);
                                            int g = int.Parse(xmlAttributeG.Value);
                                            int b = int.Parse(xmlAttributeB.Value);

                                            clsSet.m_PenColor = Color.FromArgb(r, g, b);
                                            break;
                                        }
                                    // FontColor is applied by DrawTable and DispTeianData to text
                                    // only in colour display. Monochrome output uses black.
                                    case "FontColor":
                                        {
                                            XmlAttribute xmlAttributeR = xmlNode1.Attributes["R"];
                                            XmlAttribute xmlAttributeG = xmlNode1.Attributes["G"];
                                            XmlAttribute xmlAttributeB = xmlNode1.Attributes["B"];
                                            int r = int.Parse(xmlAttributeR.Value);
                                            int g = int.Parse(xmlAttributeG.Value);
                                            int b = int.Parse(xmlAttributeB.Value);

                                            clsSet.m_FontColor = Color.FromArgb(r, g, b);
                                            break;
                                        }
                                    // InnerText is stored without trimming. An empty value later
                                    // makes DrawTable fall back to its default font face.
                                    case "FontKind":
                                        {
                                            clsSet.m_FontKind = xmlNode1.InnerText;
                                            break;
                                        }
                                }
                            }

                            // The same clsSet object the caller passed by ref goes into the
                            // dictionary, so the caller's variable and m_TableDic[0] are one
                            // instance. Adding key 0 a second time would throw, which the
                            // single-pass rule above prevents.
                            m_TableDic.Add(j, clsSet);
                        }
                        // The outer loop stops after the first matching TableType, whether or not
                        // that element held any TableMode.
                        break;
                    }
                }
            }
            catch (XmlException e)
            {
                // Only XmlException is caught here. A FormatException from Parse, a
                // NullReferenceException from a missing R, G or B attribute, or an
                // ArgumentException from FromArgb still propagates, and clsSet may then be partly
                // filled.
                MessageBox.Show(e.Message);
            }
        }


        /// <summary>
		/// 全角チェック
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool isZenkaku(string str)
		{
			// A string counts as full-width when every character takes two bytes in Shift_JIS. For
			// example, "あい" gives 4 bytes for 2 characters, so the result is true. A mixed string
			// such as "aあ" gives 3 bytes, so both this check and isHankaku return false. An empty
			// string gives 0 == 0, so both return true.
			int len = sjisEnc.GetByteCount(str);
			return (len == (str.Length * 2));
		}
		/// <summary>
		/// 半角判定
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool isHankaku(string str)
		{
			// Half-width means one byte per character in Shift_JIS. For example, "abc" gives 3
			// bytes for 3 characters.
			int len = sjisEnc.GetByteCount(str);
			return (len == str.Length);
		}

		/// <summary>
		/// 頂点描画（選択時）
		/// </summary>
		/// <param name="m_g"></param>
		/// <param name="zoomratio"></param>
		/// <param name="ViewWidth"></param>
		/// <param name="ViewHeight"></param>

		public override void DispSelectedMode(Graphics m_g, float zoomratio, int ViewWidth, int ViewHeight)
		{


			string SelectChar = m_SelectChar;
			float fMilx = 0f;
			float fMily = 0f;
			float fXsize = 0f;
			float fYsize = 0f;
			// fScale is the reciprocal of the zoom ratio, so dividing by it multiplies by
			// zoomratio. A value in mm maps to pixels as mm * dpi / 25.4 * zoom. For example, 10
			// mm at 96 dpi and zoom 2 gives about 75.6 px.
			float fScale = (float)(1 / zoomratio);

			Brush m_brush = new SolidBrush(m_FillColor);
			// Light grey pen for the handle outlines that are not drawn in black.
			Pen m_Selectpen = new Pen(Color.FromArgb(255, 230, 230, 230));
			PointF pt1 = new PointF();
			// pt1 and pt3 receive the normalised top-left and bottom-right corners from GetPoint,
			// so their starting values do not matter.
			PointF pt3 = new PointF();
			// Start and end are normalised first, so the handles come out in the same place
			// whichever corner the table was dragged from.
			GetPoint((PointF)(m_ptStart), (PointF)(m_ptEnd), ref pt1, ref pt3);
			// The nine handle points are written back to fields, so every selection draw refreshes
			// m_ptLtop through m_ptCenter for any code that reads them later. For example, start
			// (50,60) and end (10,20) give pt1 (10,20), pt3 (50,60) and a centre handle at
			// (30,40).
			m_ptLtop = new PointF(pt1.X, pt1.Y);
			m_ptLbottom = new PointF(pt1.X, pt3.Y);
			m_ptRtop = new PointF(pt3.X, pt1.Y);
			m_ptLcenter = new PointF(pt1.X, Math.Abs(pt1.Y + ((pt3.Y - pt1.Y) / 2)));
			m_ptRcenter = new PointF(pt3.X, Math.Abs(pt1.Y + (pt3.Y - pt1.Y) / 2));
			m_ptRbottom = new PointF(pt3.X, pt3.Y);
			m_ptCtop = new PointF(Math.Abs(pt1.X + (pt3.X - pt1.X) / 2), pt1.Y);
			m_ptCbottom = new PointF(Math.Abs(pt1.X + ((pt3.X - pt1.X) / 2)), pt3.Y);
			m_ptCenter = new PointF(Math.Abs(pt1.X + (pt3.X - pt1.X) / 2), Math.Abs(pt1.Y + (pt3.Y - pt1.Y) / 2));

			// The outline starts at the smaller coordinate and uses absolute extents, because
			// DrawRectangle needs a non-negative width and height.
			if (m_ptStart.X < m_ptEnd.X)
			{
				// For example, a start X of 10 mm at 96 dpi and zoom 1 gives fScale 1 and fMilx =
				// 10 × 96 / 25.4 ≈ 37.8 px.
				fMilx = m_ptStart.X * m_g.DpiX / 25.4f / fScale;
			}
			else
			{
				fMilx = m_ptEnd.X * m_g.DpiX / 25.4f / fScale;
			}
			if (m_ptStart.Y < m_ptEnd.Y)
			{
				fMily = m_ptStart.Y * m_g.DpiY / 25.4f / fScale;
			}
			else
			{
				fMily = m_ptEnd.Y * m_g.DpiY / 25.4f / fScale;
			}

			// Width in pixels. For example, an X distance of 40 mm at 96 dpi and zoom 1 gives
			// about 151.2 px.
			fXsize = System.Math.Abs(m_ptEnd.X - m_ptStart.X) * m_g.DpiX / 25.4f / fScale;
			// The height uses DpiY in the same formula, so a Graphics with different horizontal
			// and vertical DPI is handled per axis.
			fYsize = System.Math.Abs(m_ptEnd.Y - m_ptStart.Y) * m_g.DpiY / 25.4f / fScale;

			// The outline uses the stock black pen, which stays one pixel wide at any zoom.
			m_g.DrawRectangle(Pens.Black, fMilx, fMily, fXsize, fYsize);

			// Each of the nine if blocks below compares m_Haitikijun with one handle, so at most
			// one handle is filled red. Any other value leaves all of them white.
			if (m_Haitikijun == HAITIKIJUN.lefttop)
			{
				// Each handle is a 7 × 7 pixel square offset by 3.3 px, so it sits roughly centred
				// on its point and keeps the same screen size at any zoom. Red marks the point
				// selected in m_Haitikijun, and white marks the others.
				m_g.FillRectangle(Brushes.Red, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)((m_ptLtop.Y) * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			// The outline is drawn after the fill so it sits on top. The four corner handles and
			// the centre handle always use the light grey pen.
			m_g.DrawRectangle(m_Selectpen, (float)(m_ptLtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)((m_ptLtop.Y) * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			if (m_Haitikijun == HAITIKIJUN.rightbottom)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			m_g.DrawRectangle(m_Selectpen, (float)(m_ptRbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			if (m_Haitikijun == HAITIKIJUN.leftcenter)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);


			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			// The middle-left handle of a proposal table gets the light outline. Every other table
			// type outlines this handle in black.
			if (m_TableType == "提案資料")
			{
				m_g.DrawRectangle(m_Selectpen, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);
			}
			else
			{
				m_g.DrawRectangle(Pens.Black, (float)(m_ptLcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);
			}

			if (m_Haitikijun == HAITIKIJUN.leftbottom)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{

				m_g.FillRectangle(Brushes.White, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			m_g.DrawRectangle(m_Selectpen, (float)(m_ptLbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptLbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);


			if (m_Haitikijun == HAITIKIJUN.centertop)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			// For the four estimate and order table types, the top and bottom middle handles are
			// outlined in black. All other types use the light outline.
			if (m_TableType == "工事内訳" || m_TableType == "内訳明細" || m_TableType == "Light見積書" || m_TableType == "発注明細")
			{
				m_g.DrawRectangle(Pens.Black, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.DrawRectangle(m_Selectpen, (float)(m_ptCtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);
			}


			if (m_Haitikijun == HAITIKIJUN.centerbottom)
			{

				m_g.FillRectangle(Brushes.Red, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);


			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			// Same table-type rule as the top middle handle, so both middle handles on the
			// horizontal edges share one outline colour.
			if (m_TableType == "工事内訳" || m_TableType == "内訳明細" || m_TableType == "Light見積書" || m_TableType == "発注明細")
			{
				m_g.DrawRectangle(Pens.Black, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.DrawRectangle(m_Selectpen, (float)(m_ptCbottom.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCbottom.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);


			}

			if (m_Haitikijun == HAITIKIJUN.righttop)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			m_g.DrawRectangle(m_Selectpen, (float)(m_ptRtop.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRtop.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			if (m_Haitikijun == HAITIKIJUN.rightcenter)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			// As on the left, only a proposal table gets the light outline on the middle-right
			// handle.
			if (m_TableType == "提案資料")
			{
				m_g.DrawRectangle(m_Selectpen, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);
			}
			else
			{
				m_g.DrawRectangle(Pens.Black, (float)(m_ptRcenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptRcenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);
			}
			// The centre handle is drawn last, so where squares overlap on a very small table it
			// lies on top.
			if (m_Haitikijun == HAITIKIJUN.center)
			{
				m_g.FillRectangle(Brushes.Red, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			else
			{
				m_g.FillRectangle(Brushes.White, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

			}
			m_g.DrawRectangle(m_Selectpen, (float)(m_ptCenter.X * m_g.DpiX / 25.4f / fScale - 3.3), (float)(m_ptCenter.Y * m_g.DpiY / 25.4f / fScale - 3.3), (float)7, (float)7);

		}

		#region    XML関連

		#region    表の描画

		/// <summary>
		/// 表を描画する。現在のモードの定義(タイトル行・行の高さ・列幅・背景色・線色・文字色・フォント)で
		/// 罫線と各セルの値を描き、提案資料は提案データ(部材・任意画像・付属画像・表紙・ライン)を描く。
		/// mm は Graphics の DPI とズームで画素にし、印刷位置の補正分だけずらす。ColorDisp が false なら白黒。
		/// </summary>
		public void DispZukei(Graphics m_g, Graphics p_g, float zoomratio, int ViewWidth, int ViewHeight, string strReportFolder,
		                      string strRuntimeFolder, int FormSize, float PrintPosGap_X, float PrintPosGap_Y, bool ColorDisp)
		{
			// kx and ky convert mm to pixels. For example, zoom 1.5 at 96 dpi gives kx = 1.5 × 96
			// / 25.4 ≈ 5.67 px per mm. Only m_g is drawn on, and the print gaps are subtracted in
			// mm before scaling.
			DrawTable(m_g, zoomratio * m_g.DpiX / 25.4f, zoomratio * m_g.DpiY / 25.4f, PrintPosGap_X, PrintPosGap_Y, strReportFolder, strRuntimeFolder, ColorDisp);
		}

		/// <summary>
		/// PDF 作成用: DispZukei と同じ内容(罫線・背景・セルの値・ページ番号・提案データ)を、mm 単位のシート XML の
		/// 項目(line, rect, text, image)としてページに書く。
		/// </summary>
		public override void WritePDF_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, XmlElement PageName_elem, string ObjName, int LandScape, string NinniImgPath, string TeianImgPath, string ProgramFolder, Graphics g, string ProductFolder, bool ColorDisp)
		{
			// The page element is attached to elem before any items, and DrawTable then appends
			// items to it through PdfItem. Fig is cast to clsTable, so a figure of another type
			// throws InvalidCastException after only the page element has been added.
			elem.AppendChild(PageName_elem);
			clsTable table = (clsTable)Fig;
			table.m_pdfDocument = xmlDocument;
			table.m_pdfPage = PageName_elem;
			try
			{
				// kx and ky of 1 with zero gaps keep every coordinate in mm, the unit of the sheet
				// XML. The Graphics is still passed because DrawCellString measures text widths
				// with it.
				table.DrawTable(g, 1f, 1f, 0f, 0f, TeianImgPath, ProgramFolder + "\\Runtime", ColorDisp);
			}
			finally
			{
				// Clearing m_pdfPage in finally returns the helpers to screen drawing even when
				// DrawTable throws. m_pdfDocument stays set, but it is read only while m_pdfPage
				// is non-null.
				table.m_pdfPage = null;
			}
		}

		/// <summary>PDF 作成中の書き出し先。null でなければ描く代わりにシート XML の項目を書く。</summary>
		private XmlDocument m_pdfDocument;
		/// <summary>
		/// Output page for the PDF pass, and the switch tested by DrawTeianImage, DrawCellString,
		/// PenWidth, FillBox, FrameBox and DrawRule. WritePDF_XML sets and clears it around one
		/// DrawTable call on the figure being written.
		/// </summary>
		private XmlElement m_pdfPage;

		/// <summary>
		/// 表を描く。kx, ky は mm から描画単位への倍率、PrintPosGap は印刷位置の補正(mm)。
		/// </summary>
		private void DrawTable(Graphics m_g, float kx, float ky, float PrintPosGap_X, float PrintPosGap_Y, string strReportFolder,
		                       string strRuntimeFolder, bool ColorDisp)
		{
			// Nothing is drawn when the current mode has no entry. That is the case after
			// RefReadTableData found no matching type, because it clears the dictionary first.
			if (!m_TableDic.ContainsKey(m_CurrentTableMode))
			{
				return;
			}
			clsTableSet set = m_TableDic[m_CurrentTableMode];
			// The print gap is subtracted in mm before scaling, so a gap of 5 mm at kx 3.78 moves
			// the table about 18.9 px left. For example, start X 30, end X 10 and gap 0 at kx 2
			// give m_x 20 and m_w 40.
			m_x = (Math.Min(m_ptStart.X, m_ptEnd.X) - PrintPosGap_X) * kx;
			m_y = (Math.Min(m_ptStart.Y, m_ptEnd.Y) - PrintPosGap_Y) * ky;
			m_w = Math.Abs(m_ptEnd.X - m_ptStart.X) * kx;
			m_h = Math.Abs(m_ptEnd.Y - m_ptStart.Y) * ky;
			// A null or empty font name in the mode falls back to this fixed face for every string
			// the table draws.
			string strFontKind = string.IsNullOrEmpty(set.m_FontKind) ? "ＭＳ ゴシック" : set.m_FontKind;

			// Proposal tables skip the grid entirely. Each item in the mode's lstTeianData is
			// drawn in list order, so on screen later items paint over earlier ones where they
			// overlap.
			if (m_TableType == "提案資料")
			{
				foreach (clsTeianSiryouData data in set.lstTeianData)
				{
					DispTeianData(m_g, data, set, strFontKind, kx, ky, strReportFolder, strRuntimeFolder, ColorDisp);
				}
				return;
			}

			// The column count is the smaller of m_ColumnCount and the widths array length, so a
			// short array is never indexed past its end. With no widths, intColCount is 0 and
			// every rectangle below has zero width.
			int intColCount = (set.m_ColumnWidth == null) ? 0 : Math.Min(set.m_ColumnCount, set.m_ColumnWidth.Length);
			// fltColX holds the left edge of each column and, in its last slot, the right edge of
			// the table. For example, m_x 10, widths 20 and 30 mm and kx 1 give 10, 30 and 60.
			float[] fltColX = new float[intColCount + 1];
			fltColX[0] = m_x;
			for (int i = 0; i < intColCount; i++)
			{
				fltColX[i + 1] = fltColX[i] + set.m_ColumnWidth[i] * kx;
			}
			float fltTitle = set.m_TitleRowheight * ky;
			float fltRow = set.m_Rowheight * ky;
			// Bottom of the body: the title height plus one row height per row. For example, title
			// 8, row 6 and RowCount 5 at ky 1 give m_y + 38.
			float fltBottom = m_y + fltTitle + fltRow * set.m_RowCount;

			// 背景: タイトル行、名称列(2列目)、その他
			FillBox(m_g, TableColor(set.m_TitleBackColor, ColorDisp), new RectangleF(m_x, m_y, fltColX[intColCount] - m_x, fltTitle));
			// Backgrounds are painted before any rule, so the lines drawn next stay visible on
			// top. TableColor turns a transparent colour into white and greys the rest in
			// monochrome.
			for (int i = 0; i < intColCount; i++)
			{
				FillBox(m_g, TableColor(i == 1 ? set.m_MeisyoBackColor : set.m_OtherBackColor, ColorDisp), new RectangleF(fltColX[i], m_y + fltTitle, fltColX[i + 1] - fltColX[i], fltRow * set.m_RowCount));
			}

			// 罫線
			Color clrPen = ColorDisp ? set.m_PenColor : Color.Black;
			// The frame follows the total column width and the computed bottom, not m_w and m_h,
			// so the drawn table can be smaller or larger than the dragged box.
			float fltPen = PenWidth(kx);
			FrameBox(m_g, clrPen, fltPen, new RectangleF(m_x, m_y, fltColX[intColCount] - m_x, fltBottom - m_y));
			// One rule goes under the title row, then RowCount − 1 inner row rules follow. The
			// frame already supplies the top and bottom edges.
			DrawRule(m_g, clrPen, fltPen, m_x, m_y + fltTitle, fltColX[intColCount], m_y + fltTitle);
			for (int r = 1; r < set.m_RowCount; r++)
			{
				DrawRule(m_g, clrPen, fltPen, m_x, m_y + fltTitle + fltRow * r, fltColX[intColCount], m_y + fltTitle + fltRow * r);
			}
			// Inner column rules run from the table top through the title row to the bottom. The
			// outermost edges come from the frame.
			for (int i = 1; i < intColCount; i++)
			{
				DrawRule(m_g, clrPen, fltPen, fltColX[i], m_y, fltColX[i], fltBottom);
			}

			// セルの値: 行 1 がタイトル行の下の 1 行目、列 1 が左端の列
			Color clrFont = ColorDisp ? set.m_FontColor : Color.Black;
			// Cells are drawn in lstCell order, so a later cell at the same row and column draws
			// its text over the earlier one.
			foreach (clsTableDataCell cell in set.lstCell)
			{
				// A cell is skipped when its text is empty, its column is outside 1 to
				// intColCount, or its row is outside 0 to RowCount. Row 0 is placed in the title
				// band.
				if (string.IsNullOrEmpty(cell.m_Value) || cell.m_Col < 1 || cell.m_Col > intColCount || cell.m_Row < 0 || cell.m_Row > set.m_RowCount)
				{
					continue;
				}
				// For example, row 3 with title 8 and row height 6 at ky 1 starts at m_y + 8 + 12
				// = m_y + 20.
				RectangleF rc = (cell.m_Row == 0)
					? new RectangleF(fltColX[cell.m_Col - 1], m_y, fltColX[cell.m_Col] - fltColX[cell.m_Col - 1], fltTitle)
					: new RectangleF(fltColX[cell.m_Col - 1], m_y + fltTitle + fltRow * (cell.m_Row - 1), fltColX[cell.m_Col] - fltColX[cell.m_Col - 1], fltRow);
				// Each cell uses its own style and alignment, but the mode's font face and text
				// colour.
				DrawCellString(m_g, cell.m_Value, strFontKind, cell.m_FntStyle, rc, cell.m_Alignmet, clrFont);
			}

			// ページ番号: 表の下に 頁 または 頁/総頁
			if (m_SetPageNumDisp != PAGENUM.nothing && !string.IsNullOrEmpty(m_strPageNum))
			{
				// The label is drawn only when page display is on and a page string exists. The
				// three andallnum settings add the total after a slash, such as 3/12.
				string strPage = m_strPageNum;
				if (m_SetPageNumDisp == PAGENUM.centerpagenumandallnum || m_SetPageNumDisp == PAGENUM.rightpagenumandallnum
				    || m_SetPageNumDisp == PAGENUM.leftpagenumandallnum)
				{
					strPage = m_strPageNum + "/" + m_strAllPageNum;
				}
				// Center is the default. The right and left settings move the label to the far or
				// near edge of its band.
				FONTPOSITIONMODE pos = FONTPOSITIONMODE.center;
				if (m_SetPageNumDisp == PAGENUM.rightpagenumonly || m_SetPageNumDisp == PAGENUM.rightpagenumandallnum)
				{
					pos = FONTPOSITIONMODE.far;
				}
				else if (m_SetPageNumDisp == PAGENUM.leftpagenumonly || m_SetPageNumDisp == PAGENUM.leftpagenumandallnum)
				{
					pos = FONTPOSITIONMODE.near;
				}
				// The label sits in a band one body row high, just below the table bottom and as
				// wide as the columns.
				DrawCellString(m_g, strPage, strFontKind, FontStyle.Regular, new RectangleF(m_x, fltBottom, fltColX[intColCount] - m_x, fltRow), pos, clrFont);
			}
		}

		/// <summary>
		/// 提案データを一つ描く。0:任意画像(番号付き) 1:部材 2:付属画像 3:表紙 4:ライン。
		/// 位置はページを m_ColMax × m_RowMax に割った枠(行・列は 1 から)。
		/// </summary>
		private void DispTeianData(Graphics m_g, clsTeianSiryouData data, clsTableSet set, string strFontKind, float kx, float ky,
		                           string strReportFolder, string strRuntimeFolder, bool ColorDisp)
		{
			// The grid size is clamped to at least 1, so the divisions below never divide by zero.
			// For example, m_ColMax 3 and m_Col 2 on a box 90 units wide give a cell from m_x + 30
			// to m_x + 60.
			int intColMax = Math.Max(1, data.m_ColMax);
			int intRowMax = Math.Max(1, data.m_RowMax);
			float fltCellW = m_w / intColMax;
			float fltCellH = m_h / intRowMax;
			RectangleF rcCell = new RectangleF(m_x + fltCellW * (Math.Max(1, data.m_Col) - 1), m_y + fltCellH * (Math.Max(1, data.m_Row) - 1), fltCellW, fltCellH);
			// Every text line is the mode's row height high, or 5 mm when that is 0 or less,
			// scaled by ky and never under 1 unit.
			float fltLine = Math.Max(1f, (set.m_Rowheight > 0 ? set.m_Rowheight : 5f) * ky);
			FontStyle fntStyle = FontStyle.Regular;
			// The base style comes from the figure's own m_FontStyle, not from the item. Titles
			// add bold on top of it.
			SetFontStyle(m_FontStyle, ref fntStyle);

			Color clrFont = ColorDisp ? set.m_FontColor : Color.Black;
			// Each branch reads only the item fields its mode needs. A mode outside 0 to 4 draws
			// nothing.
			switch (data.m_TeianDataMode)
			{
				case 0:
					{
						// 任意画像: ページを m_NinniCount 段に分け、画像の下にタイトルと文章、画像の上に番号
						int intCount = Math.Max(1, m_NinniCount);
						// Mode 0 places itself by m_NinniDataNum rather than Row and Col. For
						// example, m_NinniCount 2 on a box 200 units high gives panels of 100, and
						// number 2 starts at m_y + 100.
						float fltPanelH = m_h / intCount;
						RectangleF rcPanel = new RectangleF(m_x, m_y + fltPanelH * (Math.Max(1, data.m_NinniDataNum) - 1), m_w, fltPanelH);
						// The image area keeps the panel's top and width and gives up two line
						// heights at the bottom for the title and text.
						RectangleF rcImage = new RectangleF(rcPanel.X, rcPanel.Y, rcPanel.Width, rcPanel.Height - fltLine * 2);
						// When m_Ninniiblank is true only the image is left out. The title, text
						// and number boxes are still drawn.
						if (!data.m_Ninniiblank)
						{
							DrawTeianImage(m_g, strReportFolder, data.m_NinniImage, rcImage, ColorDisp);
						}
						DrawCellString(m_g, data.m_NinniTitle, strFontKind, fntStyle | FontStyle.Bold, new RectangleF(rcPanel.X, rcImage.Bottom, rcPanel.Width, fltLine), data.m_Alignmet, clrFont);
						DrawCellString(m_g, data.m_NinniText, strFontKind, fntStyle, new RectangleF(rcPanel.X, rcImage.Bottom + fltLine, rcPanel.Width, fltLine), data.m_Alignmet, clrFont);
						foreach (clsNumber num in data.lstNum)
						{
							// Number boxes are offset from the image area's top-left by their mm
							// positions times kx and ky, so they keep their place relative to that
							// area at any zoom.
							RectangleF rcNum = new RectangleF(rcImage.X + num.m_posX * kx, rcImage.Y + num.m_posY * ky, num.m_szw * kx, num.m_szh * ky);
							FillBox(m_g, TableColor(num.m_backcolor, ColorDisp), rcNum);
							// The number is centred in its box and uses the item's fore colour
							// only in colour display.
							DrawCellString(m_g, num.m_Num, strFontKind, FontStyle.Regular, rcNum, FONTPOSITIONMODE.center, ColorDisp ? num.m_forecolor : Color.Black);
						}
					}
					break;
				case 1:
					{
						// 部材: 枠、タイトルと説明 3 行、残りに画像(拡大率 % で枠に合わせる)
						FrameBox(m_g, ColorDisp ? set.m_PenColor : Color.Black, PenWidth(kx), rcCell);
						string[] strLines = { data.m_Title, data.m_Substr_1, data.m_Substr_2, data.m_Substr_3 };
						for (int i = 0; i < strLines.Length; i++)
						{
							DrawCellString(m_g, strLines[i], strFontKind, i == 0 ? (fntStyle | FontStyle.Bold) : fntStyle,
							               new RectangleF(rcCell.X, rcCell.Y + fltLine * i, rcCell.Width, fltLine), data.m_Alignmet, clrFont);
						}
						// A scale of 0 or less counts as 100%. For example, 50 on a 60 × 40 area
						// gives a 30 × 20 rectangle, offset 15 and 10 from the area's top-left.
						float fltScale = (data.m_fltBuzaiImgScale > 0 ? data.m_fltBuzaiImgScale : 100f) / 100f;
						// The image area starts four lines down, below the title and the three
						// text lines.
						RectangleF rcArea = new RectangleF(rcCell.X, rcCell.Y + fltLine * 4, rcCell.Width, rcCell.Height - fltLine * 4);
						RectangleF rcImage = new RectangleF(rcArea.X + rcArea.Width * (1 - fltScale) / 2, rcArea.Y + rcArea.Height * (1 - fltScale) / 2,
						                                    rcArea.Width * fltScale, rcArea.Height * fltScale);
						DrawTeianImage(m_g, strReportFolder, data.m_Value, rcImage, ColorDisp);
					}
					break;
				case 2:
					{
						// 付属画像: 枠の中に横に並べる(付属画像はランタイムフォルダ)
						int intImages = data.lstFuzokuImage.Count;
						// With no file names the loop does not run, so no division by zero
						// happens. Three images in a cell 90 units wide each get a 30-unit slot,
						// and DrawTeianImage fits each image inside its slot.
						for (int i = 0; i < intImages; i++)
						{
							RectangleF rcImage = new RectangleF(rcCell.X + rcCell.Width / intImages * i, rcCell.Y, rcCell.Width / intImages, rcCell.Height);
							// These files come from the runtime folder, unlike modes 0 and 1,
							// which read from the report folder.
							DrawTeianImage(m_g, strRuntimeFolder, data.lstFuzokuImage[i], rcImage, ColorDisp);
						}
					}
					break;
				case 3:
					{
						// 表紙: タイトルを中央、工事名と会社名をその下
						float fltTitleH = fltLine * 2;
						// Mode 3 ignores the item's grid position and centres on the whole box.
						// With fltLine 5, the title band ends at the middle, the second string
						// starts 5 below it and the third 15 below it.
						float fltMid = m_y + m_h / 2;
						DrawCellString(m_g, data.m_Title, strFontKind, fntStyle | FontStyle.Bold, new RectangleF(m_x, fltMid - fltTitleH, m_w, fltTitleH), FONTPOSITIONMODE.center, clrFont);
						DrawCellString(m_g, data.m_KoujiName, strFontKind, fntStyle, new RectangleF(m_x, fltMid + fltLine, m_w, fltLine), FONTPOSITIONMODE.center, clrFont);
						DrawCellString(m_g, data.m_CompanyName, strFontKind, fntStyle, new RectangleF(m_x, fltMid + fltLine * 3, m_w, fltLine), FONTPOSITIONMODE.center, clrFont);
					}
					break;
				case 4:
					{
						// ライン: 枠の上端に文字列
						DrawCellString(m_g, data.m_LineData, strFontKind, fntStyle, new RectangleF(rcCell.X, rcCell.Y, rcCell.Width, fltLine), FONTPOSITIONMODE.near, clrFont);
					}
					break;
			}
		}

		/// <summary>
		/// 画像をフォルダから読み、縦横比を保って枠の中央に描く。ファイルが無ければ描かない。
		/// </summary>
		private void DrawTeianImage(Graphics m_g, string strFolder, string strFile, RectangleF rc, bool ColorDisp)
		{
			// A null or empty name, or a rectangle with no area, returns before any file access.
			if (string.IsNullOrEmpty(strFile) || rc.Width <= 0 || rc.Height <= 0)
			{
				return;
			}
			// The folder and the file name are joined with a single backslash.
			string strPath = strFolder + "\\" + strFile;
			// File.Exists is checked before LoadImage. When either fails, nothing is drawn or
			// written, not even a placeholder.
			if (!System.IO.File.Exists(strPath) || !mclsLead.LoadImage(strPath))
			{
				return;
			}
			float fltW = 0;
			float fltH = 0;
			// GetImageSize is called on the same mclsLead after LoadImage has succeeded. Its
			// values are used only as a ratio, so their unit does not matter as long as width and
			// height share it.
			mclsLead.GetImageSize(ref fltW, ref fltH);
			if (fltW <= 0 || fltH <= 0)
			{
				return;
			}
			// The smaller of the two scale factors keeps the whole image inside the box. For
			// example, a 100 × 50 box and a 200 × 200 image give ratio 0.25, a 50 × 50 result and
			// offsets of 25 and 0.
			float fltRatio = Math.Min(rc.Width / fltW, rc.Height / fltH);
			RectangleF rcDest = new RectangleF(rc.X + (rc.Width - fltW * fltRatio) / 2, rc.Y + (rc.Height - fltH * fltRatio) / 2, fltW * fltRatio, fltH * fltRatio);
			// In the PDF pass the image is not drawn. An image item instead stores the fitted mm
			// rectangle, with the full file path in a file child.
			if (m_pdfPage != null)
			{
				XmlElement file = m_pdfDocument.CreateElement("file");
				file.InnerText = strPath;
				PdfItem("image", rcDest, Color.Black, 0f).AppendChild(file);
				return;
			}
			// On screen, the fitted rectangle and the colour flag are passed to mclsLead, which
			// paints the loaded image.
			mclsLead.PaintImageF(m_g, rcDest, Leadtools.RasterPaintProperties.Default, ColorDisp);
		}

		/// <summary>
		/// 文字列を枠の高さに合うフォントで、配置に従って枠の中に描く。
		/// </summary>
		private void DrawCellString(Graphics m_g, string strValue, string strFontKind, FontStyle fntStyle, RectangleF rc, FONTPOSITIONMODE align, Color clr)
		{
			// Null or empty text, or a box of zero or negative height, returns at once.
			if (string.IsNullOrEmpty(strValue) || rc.Height <= 0)
			{
				return;
			}
			if (m_pdfPage != null)
			{
				// mm の枠: 文字の高さは枠の 0.7、幅を測って配置に合わせた左上を書く
				float fltSize = rc.Height * 0.7f;
				float fltWidth;
				using (Font fntMm = new Font(strFontKind, fltSize, fntStyle, GraphicsUnit.Millimeter))
				{
					// MeasureString returns pixels for the Graphics' DPI, so dividing by DpiX and
					// multiplying by 25.4 gives mm. For example, a 10 mm box gives a 7 mm font. A
					// string measured at 96 px on a 96 dpi Graphics is 25.4 mm wide, and in a 20
					// mm cell the width is capped at 20.
					fltWidth = Math.Min(rc.Width, m_g.MeasureString(strValue, fntMm).Width / m_g.DpiX * 25.4f);
				}
				// The left edge depends on the alignment. With a 20 mm cell at X 0 and a 12 mm
				// string, far gives 8, center gives 4 and near gives 0.
				float fltX = (align == FONTPOSITIONMODE.far) ? rc.Right - fltWidth
				           : (align == FONTPOSITIONMODE.center) ? rc.X + (rc.Width - fltWidth) / 2 : rc.X;
				// The text item's rectangle is one font height tall, centred vertically in the
				// box.
				XmlElement item = PdfItem("text", new RectangleF(fltX, rc.Y + (rc.Height - fltSize) / 2, fltWidth, fltSize), clr, 0f);
				XmlElement font = m_pdfDocument.CreateElement("font");
				font.SetAttribute("name", strFontKind);
				// The size is written in the current culture's number format, like every other
				// value in this XML.
				font.SetAttribute("size", fltSize.ToString());
				// Bold and italic are stored as 1 or 0. Underline and strikeout in the style are
				// not written.
				font.SetAttribute("bold", (fntStyle & FontStyle.Bold) != 0 ? "1" : "0");
				font.SetAttribute("italic", (fntStyle & FontStyle.Italic) != 0 ? "1" : "0");
				item.AppendChild(font);
				XmlElement data = m_pdfDocument.CreateElement("data");
				// The string goes in as element text, so the document escapes characters such as <
				// and & when it is saved.
				data.InnerText = strValue;
				item.AppendChild(data);
				return;
			}
			// The brush, font and format are created for each string and disposed when the block
			// ends. The font is 0.7 of the box height in pixels, so a 20 px row gives a 14 px
			// font.
			using (Brush br = new SolidBrush(clr))
			using (Font fnt = new Font(strFontKind, rc.Height * 0.7f, fntStyle, GraphicsUnit.Pixel))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = (align == FONTPOSITIONMODE.far) ? StringAlignment.Far
				                 : (align == FONTPOSITIONMODE.center) ? StringAlignment.Center : StringAlignment.Near;
				// With NoWrap and character trimming, text that does not fit is cut at a character
				// instead of wrapping onto another line.
				format.Trimming = StringTrimming.Character;
				m_g.DrawString(strValue, fnt, br, rc, format);
			}
		}

		/// <summary>
		/// 白黒表示では色を明るさの灰色にする。
		/// </summary>
		private static Color TableColor(Color clr, bool ColorDisp)
		{
			// A colour with alpha 0, such as Color.Empty, becomes white in both colour and
			// monochrome output, so an unset background still paints solid.
			if (clr.A == 0)
			{
				return Color.White;
			}
			if (ColorDisp)
			{
				return clr;
			}
			// Luminance uses the weights 0.299, 0.587 and 0.114, and the result is truncated. For
			// example, pure red gives 76, and (100, 150, 200) gives 140.
			int intGray = (int)(clr.R * 0.299f + clr.G * 0.587f + clr.B * 0.114f);
			// The three-argument FromArgb makes the grey fully opaque, whatever the input's alpha
			// was.
			return Color.FromArgb(intGray, intGray, intGray);
		}

		/// <summary>罫線の太さ: 0.1mm、画面では 1 画素以上。</summary>
		private float PenWidth(float kx)
		{
			// In the PDF pass the width is 0.1 mm. On screen at 96 dpi, kx is about 3.78 at zoom
			// 1, which gives 0.378, raised to 1 px. At zoom 4 it is about 1.51 px.
			return (m_pdfPage != null) ? 0.1f : Math.Max(1f, 0.1f * kx);
		}

		/// <summary>
		/// Paints a solid rectangle on screen. In the PDF pass it writes a rect item with width 0
		/// and a backcolor child flagged for filling.
		/// </summary>
		private void FillBox(Graphics m_g, Color clr, RectangleF rc)
		{
			if (m_pdfPage != null)
			{
				XmlElement back = m_pdfDocument.CreateElement("backcolor");
				back.SetAttribute("r", clr.R.ToString());
				back.SetAttribute("g", clr.G.ToString());
				back.SetAttribute("b", clr.B.ToString());
				back.SetAttribute("fill", "1");
				PdfItem("rect", rc, clr, 0f).AppendChild(back);
				return;
			}
			using (SolidBrush br = new SolidBrush(clr))
			{
				m_g.FillRectangle(br, rc);
			}
		}

		/// <summary>
		/// Outlines a rectangle. In the PDF pass the rect item has no backcolor child, so it
		/// carries only the line colour and width.
		/// </summary>
		private void FrameBox(Graphics m_g, Color clr, float fltWidth, RectangleF rc)
		{
			if (m_pdfPage != null)
			{
				PdfItem("rect", rc, clr, fltWidth);
				return;
			}
			using (Pen pen = new Pen(clr, fltWidth))
			{
				// DrawRectangle strokes along the edge, so about half the pen width falls outside
				// rc.
				m_g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
			}
		}

		/// <summary>
		/// Draws one straight rule. In the PDF pass the two ends are stored as a line item.
		/// </summary>
		private void DrawRule(Graphics m_g, Color clr, float fltWidth, float x1, float y1, float x2, float y2)
		{
			if (m_pdfPage != null)
			{
				// FromLTRB keeps x1,y1 as Left and Top and x2,y2 as Right and Bottom, even when
				// the width or height is zero as for a vertical or horizontal rule, so PdfItem
				// writes the two ends unchanged.
				PdfItem("line", RectangleF.FromLTRB(x1, y1, x2, y2), clr, fltWidth);
				return;
			}
			using (Pen pen = new Pen(clr, fltWidth))
			{
				m_g.DrawLine(pen, x1, y1, x2, y2);
			}
		}

		/// <summary>シート XML の項目(位置 mm、色、線の太さ)をページに足す。</summary>
		private XmlElement PdfItem(string strType, RectangleF rc, Color clr, float fltWidth)
		{
			// The item is attached to the page before its children are added, so callers can keep
			// appending to the returned element. Every item gets disp 0.
			XmlElement item = m_pdfDocument.CreateElement("item");
			item.SetAttribute("type", strType);
			item.SetAttribute("disp", "0");
			m_pdfPage.AppendChild(item);
			XmlElement position = m_pdfDocument.CreateElement("position");
			// sx, sy, ex and ey are the rectangle's edges in the units DrawTable used, which are
			// mm in this pass.
			position.SetAttribute("sx", rc.Left.ToString());
			position.SetAttribute("sy", rc.Top.ToString());
			position.SetAttribute("ex", rc.Right.ToString());
			position.SetAttribute("ey", rc.Bottom.ToString());
			item.AppendChild(position);
			XmlElement color = m_pdfDocument.CreateElement("color");
			color.SetAttribute("r", clr.R.ToString());
			color.SetAttribute("g", clr.G.ToString());
			color.SetAttribute("b", clr.B.ToString());
			item.AppendChild(color);
			// Fills, text and images pass 0 here. Frames and rules pass the pen width.
			XmlElement width = m_pdfDocument.CreateElement("width");
			width.SetAttribute("value", fltWidth.ToString());
			item.AppendChild(width);
			return item;
		}

		#endregion

		/// <summary>
		/// 部材情報をXML形式で保存
		/// </summary>
		/// <param name="xmlDocument"></param>
		/// <param name="elem"></param>
		/// <param name="path"></param>
		/// <remarks></remarks>
		public override void Write_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
		{
            // Writes a ZukeiItem holding a TableType element. Inside it go one TableMode per mode,
            // then the table-wide settings and the dragged position, and the whole document is
            // saved. Each element and node member is reassigned before use, so nothing left from
            // an earlier call carries into this one.
            Type_elem = xmlDocument.CreateElement("ZukeiItem");
            Type_elem.SetAttribute("Type", Fig.m_ZukeiType);
            elem.AppendChild(Type_elem);
            TableType_elem = xmlDocument.CreateElement("TableType");
            TableType_elem.SetAttribute("TableType", Fig.m_TableType);
            Type_elem.AppendChild(TableType_elem);
            // Modes are looked up by index 0..Count-1, so the dictionary keys must be contiguous
            // from 0. A gap throws KeyNotFoundException partway through, after some elements are
            // already appended.
            for (int i = 0; i < m_TableDic.Count; i++)
            {
                //自分のモードすべて保存・・・
                TableMode_elem = xmlDocument.CreateElement("TableMode");
                // The Mode attribute is the loop index, which equals the dictionary key because
                // the keys run from 0.
                TableMode_elem.SetAttribute("Mode", i.ToString());
                TableType_elem.AppendChild(TableMode_elem);
                ColumnCount_elem = xmlDocument.CreateElement("Column");
                TableMode_elem.AppendChild(ColumnCount_elem);
                // Each value goes into its own text node made with CreateNode, which gives the
                // same XML as setting the element's text.
                ColumnCount_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                // Column count, HeimenWidth and column widths come from mode i. Title and row
                // heights, colours and font come from the current mode, so every TableMode element
                // written carries the current mode's values for those fields.
                ColumnCount_node.Value = Fig.m_TableDic[i].m_ColumnCount.ToString();
                ColumnCount_elem.AppendChild(ColumnCount_node);
                RowCount_elem = xmlDocument.CreateElement("Row");
                TableMode_elem.AppendChild(RowCount_elem);
                RowCount_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                // Only proposal tables keep a row count per mode. Every other table type writes
                // the current mode's row count under every mode.
                if (m_TableType == "提案資料")
                {
                    RowCount_node.Value = Fig.m_TableDic[i].m_RowCount.ToString();
                }
                else
                {
                    RowCount_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_RowCount.ToString();
                }
                RowCount_elem.AppendChild(RowCount_node);
                HeimenWidth_elem = xmlDocument.CreateElement("HeimenWidth");
                TableMode_elem.AppendChild(HeimenWidth_elem);
                HeimenWidth_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                // HeimenWidth comes from mode i, like the column count.
                HeimenWidth_node.Value = Fig.m_TableDic[i].m_HeimenWidth.ToString();
                HeimenWidth_elem.AppendChild(HeimenWidth_node);
                TitleRowHeight_elem = xmlDocument.CreateElement("TitleRowHeight");
                TableMode_elem.AppendChild(TitleRowHeight_elem);
                TitleRowHeight_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                TitleRowHeight_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleRowheight.ToString();
                TitleRowHeight_elem.AppendChild(TitleRowHeight_node);
                RowHeight_elem = xmlDocument.CreateElement("RowHeight");
                TableMode_elem.AppendChild(RowHeight_elem);
                RowHeight_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                RowHeight_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_Rowheight.ToString();
                RowHeight_elem.AppendChild(RowHeight_node);
                TitleBackColor_elem = xmlDocument.CreateElement("TitleBackColor");
                // The colour's Name is written beside its components. For a colour without a known
                // name, Name is its ARGB value in hexadecimal digits.
                TitleBackColor_elem.SetAttribute("TitleBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.Name);
                // B, G and R are written as attributes, and the reader looks them up by name, so
                // attribute order does not matter.
                TitleBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.B.ToString());
                TitleBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.G.ToString());
                TitleBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.R.ToString());
                TableMode_elem.AppendChild(TitleBackColor_elem);
                TitleBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                // An empty text child is appended on purpose alongside the attributes. It gives
                // the colour element an explicit end tag rather than a self-closing one.
                TitleBackColor_elem.AppendChild(TitleBackColor_node);
                MeisyoBackColor_elem = xmlDocument.CreateElement("MeisyoBackColor");
                MeisyoBackColor_elem.SetAttribute("MeisyoBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.Name);
                MeisyoBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.B.ToString());
                MeisyoBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.G.ToString());
                MeisyoBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.R.ToString());
                TableMode_elem.AppendChild(MeisyoBackColor_elem);
                MeisyoBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                MeisyoBackColor_elem.AppendChild(MeisyoBackColor_node);
                OtherBackColor_elem = xmlDocument.CreateElement("OtherBackColor");
                OtherBackColor_elem.SetAttribute("OtherBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.Name);
                OtherBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.B.ToString());
                OtherBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.G.ToString());
                OtherBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.R.ToString());
                TableMode_elem.AppendChild(OtherBackColor_elem);
                OtherBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                OtherBackColor_elem.AppendChild(OtherBackColor_node);
                Color_elem = xmlDocument.CreateElement("Color");
                Color_elem.SetAttribute("ColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.Name);
                Color_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.B.ToString());
                Color_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.G.ToString());
                Color_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.R.ToString());
                TableMode_elem.AppendChild(Color_elem);
                Color_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                Color_elem.AppendChild(Color_node);
                FntColor_elem = xmlDocument.CreateElement("FontColor");
                FntColor_elem.SetAttribute("ColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.Name);
                FntColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.B.ToString());
                FntColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.G.ToString());
                FntColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.R.ToString());
                TableMode_elem.AppendChild(FntColor_elem);
                FntColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                FntColor_elem.AppendChild(FntColor_node);
                // The font name comes from the current mode, like the colours.
                CharKind_elem = xmlDocument.CreateElement("FontKind");
                TableMode_elem.AppendChild(CharKind_elem);
                CharKind_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                CharKind_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontKind;
                CharKind_elem.AppendChild(CharKind_node);
                ColumnWidth_elem = xmlDocument.CreateElement("ColumnWidth");
                TableMode_elem.AppendChild(ColumnWidth_elem);
                // The loop runs to m_ColumnCount, so m_ColumnWidth must hold at least that many
                // entries or an IndexOutOfRangeException is thrown mid-write.
                for (int j = 0; j < m_TableDic[i].m_ColumnCount; j++)
                {
                    Col_elem = xmlDocument.CreateElement("Col");
                    ColumnWidth_elem.AppendChild(Col_elem);
                    Col_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                    Col_node.Value = Fig.m_TableDic[i].m_ColumnWidth[j].ToString();
                    Col_elem.AppendChild(Col_node);
                }
                // Non-proposal tables get a CellData element with one CellItem per cell. Proposal
                // tables get TeianData instead.
                if (Fig.m_TableType != "提案資料")
                {
                    //セルデータをすべて保存・・・
                    CellData_elem = xmlDocument.CreateElement("CellData");
                    TableMode_elem.AppendChild(CellData_elem);
                    // The cell list of the current mode is written under every TableMode element.
                    // The files therefore repeat the same cells once per mode.
                    for (int j = 0; j < m_TableDic[Fig.m_CurrentTableMode].lstCell.Count; j++)
                    {
                        CellItem_elem = xmlDocument.CreateElement("CellItem");
                        // Row, Col, Attr, Alignment and FontStyle are written with ToString, so
                        // enum values are saved by name, such as "Bold, Italic" for a combined
                        // style. The cell text becomes the element's text.
                        CellItem_elem.SetAttribute("Row", Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_Row.ToString());
                        CellItem_elem.SetAttribute("Col", Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_Col.ToString());
                        CellItem_elem.SetAttribute("Attr", Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_Attr.ToString());
                        CellItem_elem.SetAttribute("Alignment", Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_Alignmet.ToString());
                        CellData_elem.AppendChild(CellItem_elem);
                        // Attributes keep the order of their SetAttribute calls, so FontStyle
                        // comes last in the file even though it is set after the element is
                        // attached.
                        CellItem_elem.SetAttribute("FontStyle", Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_FntStyle.ToString());
                        
                        CellItem_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                        CellItem_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstCell[j].m_Value;
                        CellItem_elem.AppendChild(CellItem_node);
                    }
                }
                else
                {
                    //提案データをすべて保存・・・
                    CellData_elem = xmlDocument.CreateElement("TeianData");
                    TableMode_elem.AppendChild(CellData_elem);

                    // Proposal items are taken from the current mode and repeated under each
                    // TableMode. Each item's Mode (0–4) decides which attributes and text it
                    // carries. An item with any other mode value is written as nothing.
                    for (int j = 0; j < m_TableDic[Fig.m_CurrentTableMode].lstTeianData.Count; j++)
                    {
                        //XMLモードー0
                        if (Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode == 0)
                        {
                            // A mode 0 item stores its number, title, text, alignment and flags as
                            // attributes. Each number box becomes a NinniNumber child, and the
                            // image file name is the item's text.
                            CellItem_elem = xmlDocument.CreateElement("TeianItem");
                            CellItem_elem.SetAttribute("Mode", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode.ToString());
                            CellItem_elem.SetAttribute("no", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_NinniDataNum.ToString());
                            CellItem_elem.SetAttribute("Title", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_NinniTitle);
                            CellItem_elem.SetAttribute("Text", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_NinniText);
                            CellItem_elem.SetAttribute("Alignment", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Alignmet.ToString());
                            CellItem_elem.SetAttribute("Sekisantaisyou", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Sekisantaisyou.ToString());
                            // Booleans are written as True or False by ToString.
                            CellItem_elem.SetAttribute("Ninniiblank", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Ninniiblank.ToString());
                            CellItem_elem.SetAttribute("FolderPath", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_FolderPath);
                            for (int k = 0; k < Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum.Count; k++)
                            {
                                NinniNumber_elem = xmlDocument.CreateElement("NinniNumber");
                                // Colours are stored as separate components with F or B prefixes
                                // for fore and back. Alpha is not written, so a reader can restore
                                // only opaque colours.
                                NinniNumber_elem.SetAttribute("Num", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_Num);
                                NinniNumber_elem.SetAttribute("szw", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_szw.ToString());
                                NinniNumber_elem.SetAttribute("szh", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_szh.ToString());
                                NinniNumber_elem.SetAttribute("posX", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_posX.ToString());
                                NinniNumber_elem.SetAttribute("posY", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_posY.ToString());
                                NinniNumber_elem.SetAttribute("FB", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_forecolor.B.ToString());
                                NinniNumber_elem.SetAttribute("FG", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_forecolor.G.ToString());
                                NinniNumber_elem.SetAttribute("FR", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_forecolor.R.ToString());
                                NinniNumber_elem.SetAttribute("BB", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_backcolor.B.ToString());
                                NinniNumber_elem.SetAttribute("BG", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_backcolor.G.ToString());
                                NinniNumber_elem.SetAttribute("BR", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstNum[k].m_backcolor.R.ToString());
                                NinniNumber_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                                NinniNumber_elem.AppendChild(NinniNumber_node);
                                CellItem_elem.AppendChild(NinniNumber_elem);
                            }
                            CellItem_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                            CellItem_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_NinniImage;
                            CellItem_elem.AppendChild(CellItem_node);
                            CellData_elem.AppendChild(CellItem_elem);
                            //XMLモードー１
                        }
                        else if (Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode == 1)
                        {
                            // A mode 1 item stores its grid position, title, three sub strings,
                            // alignment, folder and image style and scale as attributes, and the
                            // image file name as text.
                            CellItem_elem = xmlDocument.CreateElement("TeianItem");
                            CellItem_elem.SetAttribute("Mode", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode.ToString());
                            CellItem_elem.SetAttribute("Row", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Row.ToString());
                            CellItem_elem.SetAttribute("Col", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Col.ToString());
                            CellItem_elem.SetAttribute("Title", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Title);
                            CellItem_elem.SetAttribute("SubString1", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Substr_1);
                            CellItem_elem.SetAttribute("SubString2", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Substr_2);
                            CellItem_elem.SetAttribute("SubString3", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Substr_3);
                            CellItem_elem.SetAttribute("Alignment", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Alignmet.ToString());
                            CellItem_elem.SetAttribute("FolderPath", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_FolderPath);
                            CellItem_elem.SetAttribute("BuzaiImgStyle", Fig.m_TableDic[m_CurrentTableMode].lstTeianData[j].m_intBuzaiImgStyle.ToString());
                            CellItem_elem.SetAttribute("BuzaiImgScale", Fig.m_TableDic[m_CurrentTableMode].lstTeianData[j].m_fltBuzaiImgScale.ToString());
                            CellItem_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                            CellItem_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Value;
                            CellItem_elem.AppendChild(CellItem_node);
                            CellData_elem.AppendChild(CellItem_elem);
                            //XMLモードー２
                        }
                        else if (Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode == 2)
                        {
                            // A mode 2 item stores its position and folder, with one FuzokuImage
                            // child per file name in list order.
                            CellItem_elem = xmlDocument.CreateElement("TeianItem");
                            CellItem_elem.SetAttribute("Mode", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode.ToString());
                            CellItem_elem.SetAttribute("Row", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Row.ToString());
                            CellItem_elem.SetAttribute("Col", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Col.ToString());
                            CellItem_elem.SetAttribute("FolderPath", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_FolderPath);
                            for (int k = 0; k < Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstFuzokuImage.Count; k++)
                            {
                                FuzokuImage_elem = xmlDocument.CreateElement("FuzokuImage");
                                CellItem_elem.AppendChild(FuzokuImage_elem);
                                FuzokuImage_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                                FuzokuImage_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].lstFuzokuImage[k];
                                FuzokuImage_elem.AppendChild(FuzokuImage_node);
                            }
                            CellData_elem.AppendChild(CellItem_elem);
                            //XMLモードー３
                        }
                        else if (Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode == 3)
                        {
                            // A mode 3 item stores the page count and the two names as attributes
                            // and the title as text. It has no Row or Col.
                            CellItem_elem = xmlDocument.CreateElement("TeianItem");
                            CellItem_elem.SetAttribute("Mode", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode.ToString());
                            CellItem_elem.SetAttribute("PageCount", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_PageCount.ToString());
                            CellItem_elem.SetAttribute("KoujiName", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_KoujiName);
                            CellItem_elem.SetAttribute("CompanyName", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_CompanyName);
                            CellItem_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                            CellItem_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Title;
                            CellItem_elem.AppendChild(CellItem_node);
                            CellData_elem.AppendChild(CellItem_elem);
                            //XMLモードー４
                        }
                        else if (Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode == 4)
                        {
                            // A mode 4 item stores only its grid position, with the line string as
                            // text.
                            CellItem_elem = xmlDocument.CreateElement("TeianItem");
                            CellItem_elem.SetAttribute("Mode", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_TeianDataMode.ToString());
                            CellItem_elem.SetAttribute("Row", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Row.ToString());
                            CellItem_elem.SetAttribute("Col", Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_Col.ToString());
                            CellItem_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                            CellItem_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].lstTeianData[j].m_LineData;
                            CellItem_elem.AppendChild(CellItem_node);
                            CellData_elem.AppendChild(CellItem_elem);

                        }
                    }
                }
            }
            //カレントモード
            TableMode_elem = xmlDocument.CreateElement("CurrentTableMode");
            TableType_elem.AppendChild(TableMode_elem);
            TableMode_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // Written after all the modes, as a sibling of the TableMode elements.
            TableMode_node.Value = Fig.m_CurrentTableMode.ToString();
            TableMode_elem.AppendChild(TableMode_node);
            //罫線表示可非表示
            LineVisible_elem = xmlDocument.CreateElement("LineVisible");
            TableType_elem.AppendChild(LineVisible_elem);
            LineVisible_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // Written as True or False by bool.ToString.
            LineVisible_node.Value = Fig.m_blnLineVisible.ToString();
            LineVisible_elem.AppendChild(LineVisible_node);
            //ページ番号表示
            SetPageNumDisp_elem = xmlDocument.CreateElement("SetPageNumDisp");
            TableType_elem.AppendChild(SetPageNumDisp_elem);
            SetPageNumDisp_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // Saved by enum name, like Haitikijun further down.
            SetPageNumDisp_node.Value = Fig.m_SetPageNumDisp.ToString();
            SetPageNumDisp_elem.AppendChild(SetPageNumDisp_node);
            //StrAllPageNum
            StrAllPageNum_elem = xmlDocument.CreateElement("AllPageNum");
            TableType_elem.AppendChild(StrAllPageNum_elem);
            StrAllPageNum_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // The total page string is written here and the current page string next, each as
            // plain text.
            StrAllPageNum_node.Value = Fig.m_strAllPageNum;
            StrAllPageNum_elem.AppendChild(StrAllPageNum_node);
            //StrPageNum
            StrPageNum_elem = xmlDocument.CreateElement("PageNum");
            TableType_elem.AppendChild(StrPageNum_elem);
            StrPageNum_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            StrPageNum_node.Value = Fig.m_strPageNum;

            StrPageNum_elem.AppendChild(StrPageNum_node);
            //ＮＩＮＮＩ
            NinniCount_elem = xmlDocument.CreateElement("NinniCount");
            TableType_elem.AppendChild(NinniCount_elem);
            NinniCount_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            NinniCount_node.Value = Fig.m_NinniCount.ToString();
            NinniCount_elem.AppendChild(NinniCount_node);


            GoukeiDisp_elem = xmlDocument.CreateElement("GoukeiDisp");
            TableType_elem.AppendChild(GoukeiDisp_elem);
            GoukeiDisp_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // GoukeiDisp, KoujiGoukei, TeianImgData and TeianGtategu each hold only the ToString
            // text of their field, with no attributes.
            GoukeiDisp_node.Value = Fig.m_GoukeiDisp.ToString();
            GoukeiDisp_elem.AppendChild(GoukeiDisp_node);

            KoujiGoukeiDisp_elem = xmlDocument.CreateElement("KoujiGoukei");
            TableType_elem.AppendChild(KoujiGoukeiDisp_elem);
            KOujiGoukeiDisp_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            KOujiGoukeiDisp_node.Value = Fig.m_KoujiGoukeiDisp.ToString();
            KoujiGoukeiDisp_elem.AppendChild(KOujiGoukeiDisp_node);

            TeianImgData_elem = xmlDocument.CreateElement("TeianImgData");
            TableType_elem.AppendChild(TeianImgData_elem);
            TeianImgData_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            TeianImgData_node.Value = Fig.m_TeianImgData.ToString();
            TeianImgData_elem.AppendChild(TeianImgData_node);

            TeianGtategu_elem = xmlDocument.CreateElement("TeianGtategu");
            TableType_elem.AppendChild(TeianGtategu_elem);
            TeianGtategu_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            TeianGtategu_node.Value = Fig.m_TeianGtategu.ToString();
            TeianGtategu_elem.AppendChild(TeianGtategu_node);

            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            TableType_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // The enum is saved by name, so renaming a HAITIKIJUN member changes what older files
            // contain.
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);


            // Start and end are saved as drawn, without normalising to top-left and bottom-right.
            Position_elem = xmlDocument.CreateElement("Position");
            // The end point's attributes are set before the start's, so the file lists ey, ex, sy
            // and sx in that order.
            Position_elem.SetAttribute("ey", Fig.m_ptEnd.Y.ToString());
            Position_elem.SetAttribute("ex", Fig.m_ptEnd.X.ToString());
            Position_elem.SetAttribute("sy", Fig.m_ptStart.Y.ToString());
            Position_elem.SetAttribute("sx", Fig.m_ptStart.X.ToString());
            TableType_elem.AppendChild(Position_elem);
            Position_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            Position_elem.AppendChild(Position_node);

            // The whole document is saved on every call, so writing several figures into one
            // document rewrites the file each time.
            xmlDocument.Save(path);
        }


		/// <summary>
		/// 部材情報をXML形式で保存
		/// </summary>
		/// <param name="Fig">部材</param>
        /// <param name="xmlDocument">XmlDocument</param>
        /// <param name="elem">XmlElement</param>
		/// <param name="path">パス</param>
		/// <remarks></remarks>
		public override void WriteObjInputData_XML(clsFigure Fig, XmlDocument xmlDocument, XmlElement elem, string path)
		{
            // This variant writes only the layout of each mode (sizes, colours, font, widths) and
            // the anchor. It writes no cells or proposal items, and the pen colour element is
            // named PenColor, the name the reader looks for.
            Type_elem = xmlDocument.CreateElement("ObjType");
            // The Type attribute holds the table type rather than the figure type, and the modes
            // are direct children of ObjType, with no TableType level between them.
            Type_elem.SetAttribute("Type", Fig.m_TableType);
            elem.AppendChild(Type_elem);
            // As in Write_XML, the mode indices must run from 0 with no gaps. Each TableMode takes
            // the column count, HeimenWidth and widths from mode i, and the heights, colours and
            // font from the current mode.
            for (int i = 0; i < m_TableDic.Count; i++)
            {
                //自分のモードすべて保存・・・
                TableMode_elem = xmlDocument.CreateElement("TableMode");
                TableMode_elem.SetAttribute("Mode", i.ToString());
                Type_elem.AppendChild(TableMode_elem);
                ColumnCount_elem = xmlDocument.CreateElement("Column");
                TableMode_elem.AppendChild(ColumnCount_elem);
                ColumnCount_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                ColumnCount_node.Value = Fig.m_TableDic[i].m_ColumnCount.ToString();
                ColumnCount_elem.AppendChild(ColumnCount_node);
                RowCount_elem = xmlDocument.CreateElement("Row");
                TableMode_elem.AppendChild(RowCount_elem);
                RowCount_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                // Same per-mode rule as in Write_XML: only proposal tables keep a row count per
                // mode.
                if (m_TableType == "提案資料")
                {
                    RowCount_node.Value = Fig.m_TableDic[i].m_RowCount.ToString();
                }
                else
                {
                    RowCount_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_RowCount.ToString();
                }
                RowCount_elem.AppendChild(RowCount_node);
                HeimenWidth_elem = xmlDocument.CreateElement("HeimenWidth");
                TableMode_elem.AppendChild(HeimenWidth_elem);
                HeimenWidth_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                HeimenWidth_node.Value = Fig.m_TableDic[i].m_HeimenWidth.ToString();
                HeimenWidth_elem.AppendChild(HeimenWidth_node);
                TitleRowHeight_elem = xmlDocument.CreateElement("TitleRowHeight");
                TableMode_elem.AppendChild(TitleRowHeight_elem);
                TitleRowHeight_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                TitleRowHeight_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleRowheight.ToString();
                TitleRowHeight_elem.AppendChild(TitleRowHeight_node);
                RowHeight_elem = xmlDocument.CreateElement("RowHeight");
                TableMode_elem.AppendChild(RowHeight_elem);
                RowHeight_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                RowHeight_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_Rowheight.ToString();
                RowHeight_elem.AppendChild(RowHeight_node);
                TitleBackColor_elem = xmlDocument.CreateElement("TitleBackColor");
                TitleBackColor_elem.SetAttribute("TitleBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.Name);
                TitleBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.B.ToString());
                TitleBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.G.ToString());
                TitleBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_TitleBackColor.R.ToString());
                TableMode_elem.AppendChild(TitleBackColor_elem);
                TitleBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                TitleBackColor_elem.AppendChild(TitleBackColor_node);
                MeisyoBackColor_elem = xmlDocument.CreateElement("MeisyoBackColor");
                MeisyoBackColor_elem.SetAttribute("MeisyoBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.Name);
                MeisyoBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.B.ToString());
                MeisyoBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.G.ToString());
                MeisyoBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_MeisyoBackColor.R.ToString());
                TableMode_elem.AppendChild(MeisyoBackColor_elem);
                MeisyoBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                MeisyoBackColor_elem.AppendChild(MeisyoBackColor_node);
                OtherBackColor_elem = xmlDocument.CreateElement("OtherBackColor");
                OtherBackColor_elem.SetAttribute("OtherBackColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.Name);
                OtherBackColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.B.ToString());
                OtherBackColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.G.ToString());
                OtherBackColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_OtherBackColor.R.ToString());
                TableMode_elem.AppendChild(OtherBackColor_elem);
                OtherBackColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                OtherBackColor_elem.AppendChild(OtherBackColor_node);
                Color_elem = xmlDocument.CreateElement("PenColor");
                Color_elem.SetAttribute("ColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.Name);
                Color_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.B.ToString());
                Color_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.G.ToString());
                Color_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_PenColor.R.ToString());
                TableMode_elem.AppendChild(Color_elem);
                Color_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                Color_elem.AppendChild(Color_node);
                FntColor_elem = xmlDocument.CreateElement("FontColor");
                FntColor_elem.SetAttribute("ColorName", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.Name);
                FntColor_elem.SetAttribute("B", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.B.ToString());
                FntColor_elem.SetAttribute("G", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.G.ToString());
                FntColor_elem.SetAttribute("R", Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontColor.R.ToString());
                TableMode_elem.AppendChild(FntColor_elem);
                FntColor_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                FntColor_elem.AppendChild(FntColor_node);
                CharKind_elem = xmlDocument.CreateElement("FontKind");
                TableMode_elem.AppendChild(CharKind_elem);
                CharKind_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                CharKind_node.Value = Fig.m_TableDic[Fig.m_CurrentTableMode].m_FontKind;
                CharKind_elem.AppendChild(CharKind_node);
                ColumnWidth_elem = xmlDocument.CreateElement("ColumnWidth");
                TableMode_elem.AppendChild(ColumnWidth_elem);
                // As in Write_XML, m_ColumnWidth must hold at least m_ColumnCount entries for mode
                // i.
                for (int j = 0; j < m_TableDic[i].m_ColumnCount; j++)
                {
                    Col_elem = xmlDocument.CreateElement("Col");
                    ColumnWidth_elem.AppendChild(Col_elem);
                    Col_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                    Col_node.Value = Fig.m_TableDic[i].m_ColumnWidth[j].ToString();
                    Col_elem.AppendChild(Col_node);
                }
            }

            //カレントモード
            TableMode_elem = xmlDocument.CreateElement("CurrentTableMode");
            Type_elem.AppendChild(TableMode_elem);
            TableMode_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            TableMode_node.Value = Fig.m_CurrentTableMode.ToString();
            TableMode_elem.AppendChild(TableMode_node);
            Haitikijun_elem = xmlDocument.CreateElement("Haitikijun");
            Type_elem.AppendChild(Haitikijun_elem);
            Haitikijun_node = xmlDocument.CreateNode(System.Xml.XmlNodeType.Text, "", "");
            // Saved by name through ToString.
            Haitikijun_node.Value = Fig.m_Haitikijun.ToString();
            Haitikijun_elem.AppendChild(Haitikijun_node);
            // The full document is written to path on each call.
            xmlDocument.Save(path);
        }
		#endregion
		#region    文字オブジェクト基本メソッド
		/// <summary>
		/// Orders two corners into top-left and bottom-right. When coordinates are equal, sp's
		/// value is taken. For example, sp (30,5) and ep (10,20) give (10,5) and (30,20).
		/// </summary>
		public void GetPoint(System.Drawing.PointF sp, System.Drawing.PointF ep, ref System.Drawing.PointF ptWorkLtop, ref System.Drawing.PointF ptWorkRbottom)
		{
			// Each axis is ordered on its own, so any two corners work, including equal points.
			if (sp.X <= ep.X)
			{
				ptWorkLtop.X = sp.X;
				ptWorkRbottom.X = ep.X;
			}
			else
			{
				ptWorkLtop.X = ep.X;
				ptWorkRbottom.X = sp.X;

			}

			if (sp.Y <= ep.Y)
			{
				ptWorkLtop.Y = sp.Y;
				ptWorkRbottom.Y = ep.Y;
			}
			else
			{
				ptWorkLtop.Y = ep.Y;
				ptWorkRbottom.Y = sp.Y;
			}
		}

		/// <summary>
		/// This is the same one-byte-per-character test using code page 932. An empty string
		/// returns true.
		/// </summary>
		public bool isOneByteChar(string str)
		{
			//文字列をバイト配列に変換
			byte[] bs = System.Text.Encoding.GetEncoding(932)
				.GetBytes(str);
			//バイト数と文字数が同じなら、半角文字のみ
			if (bs.Length == str.Length)
			{
				return true;
			}

			return false;
		}

		#region    文字列に関する処理

		/// <summary>
		/// フォントスタイルの変換処理
		/// </summary>
		/// <param name="Stylemode"></param>
		/// <param name="FntStyle"></param>

		private void SetFontStyle(FONTSTYLEMODE Stylemode, ref FontStyle FntStyle)
		{
			// A style that matches none of the four branches leaves FntStyle as the caller passed
			// it.
			if (Stylemode == FONTSTYLEMODE.regular)
			{
				FntStyle = FontStyle.Regular;
			}
			else if (Stylemode == FONTSTYLEMODE.italic)
			{
				FntStyle = FontStyle.Italic;
			}
			else if (Stylemode == FONTSTYLEMODE.bold)
			{
				FntStyle = FontStyle.Bold;
			}
			else if (Stylemode == FONTSTYLEMODE.italic_bold)
			{
				// Italic and bold are combined as flags.
				FntStyle = FontStyle.Italic | FontStyle.Bold;
			}
		}

		/// <summary>
		/// 文字列番兵座標を返す
		/// </summary>
		/// <param name="ptStart"></param>
		/// <param name="ptEnd"></param>
		/// <param name="ptEndWork"></param>
		/// <param name="FontKind"></param>
		/// <param name="FontStyle"></param>
		/// <param name="FontSize"></param>
		/// <param name="SelectChar"></param>
		/// <param name="Fontdirection"></param>
		/// <param name="FontSpace"></param>
		/// <param name="Fontangle"></param>
		/// <param name="ViewWidth"></param>
		/// <param name="ViewHeight"></param>
		/// <param name="zoomratio"></param>
		/// <param name="g"></param>

		public void SetAryCharptEnd(PointF ptStart, ref PointF ptEnd, PointF ptEndWork, string FontKind, FONTSTYLEMODE FontStyle, float FontSize, string SelectChar, FONTDIRECTIONMODE Fontdirection, float FontSpace, float Fontangle, int ViewWidth, int ViewHeight, float zoomratio, System.Drawing.Graphics g)
		{
			// The zoom is inverted so that dividing by fScale applies it, as in DispSelectedMode.
			float fScale = (float)(1 / zoomratio);
			// Lines are separated by a line feed. The split keeps empty strings, so consecutive
			// breaks count as empty lines, and an empty SelectChar yields one empty line.
			string a_row = "\n";
			string[] arrRow;// 改行の配列
			// ChenVal ends up as the line that sets the text extent. Fsize sums FontSize once per
			// line to give the total stack of lines in mm.
			string ChenVal = "";
			float Fsize = 0;
			// The measuring font always uses the regular style.
			System.Drawing.FontStyle FntStyle = System.Drawing.FontStyle.Regular;

			// The size in mm is scaled by zoom and converted to points using about 0.352 mm per
			// point, then rounded half away from zero. For example, 3.52 mm at zoom 1 gives 10 pt,
			// and 3.35 mm gives 9.52, which rounds to 10.
			Font fnt = new Font(FontKind, (float)Math.Round((FontSize / fScale / 0.352f), (0), MidpointRounding.AwayFromZero), FntStyle);
			//StringFormatオブジェクトを作成して、MeasureTrailingSpaces属性をtrueにして、指定した文字列で幅を計算する。
			StringFormat format = new StringFormat();
			// Lines are split on "\n" alone, so a "\r" left before each break stays part of the
			// line and is measured with it.
			arrRow = Strings.Split(SelectChar, a_row, -1, Microsoft.VisualBasic.CompareMethod.Text);
			// Holds the widest measured line in pixels, for horizontal writing.
			float fMaxstrsize = 0;
			//文字位置を計算

			foreach (string ary in arrRow)
			{

				// An empty line still adds one FontSize to the height, so blank lines take up
				// space. For example, three lines at 5 mm give Fsize 15.
				if (ary.Length == 0)
				{
					Fsize = Fsize + FontSize;
				}
				else
				{
					// Each non-empty line is measured as one character range in a ViewWidth ×
					// ViewHeight layout box, and regions[0] gives its bounds in pixels.
					Graphics graph = g;
					//指定した文字列で幅を計算する。
					System.Drawing.CharacterRange[] ranges = { new System.Drawing.CharacterRange(0, ary.Length) };
					format.SetMeasurableCharacterRanges(ranges);

					System.Drawing.RectangleF rectf = new System.Drawing.RectangleF(0, 0, ViewWidth, ViewHeight);
					System.Drawing.Region[] regions = graph.MeasureCharacterRanges(ary, fnt, rectf, format);

					System.Drawing.RectangleF size = regions[0].GetBounds(graph);

					Fsize = Fsize + FontSize;

					// In vertical writing, the line with the most characters sets the extent, and
					// a later line wins a tie. In horizontal writing, the widest measured line
					// wins.
					if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
					{
						//縦書きの場合
						if (ChenVal.Length <= ary.Length)
						{
							ChenVal = ary;
						}

					}
					else
					{
						if (fMaxstrsize <= size.Width)
						{
							ChenVal = ary;
							fMaxstrsize = size.Width;
						}


					}
				}
			}

			// When every line is empty, nothing is measured and ptEnd is left as the caller passed
			// it.
			if (ChenVal.Length != 0)
			{
				// The chosen line is measured again with the same font and layout box. Vertical
				// writing then uses only its character count, not this width.
				System.Drawing.CharacterRange[] ranges = { new System.Drawing.CharacterRange(0, ChenVal.Length) };
				format.SetMeasurableCharacterRanges(ranges);

				System.Drawing.RectangleF rectf = new System.Drawing.RectangleF(0, 0, ViewWidth, ViewHeight);
				System.Drawing.Region[] regions = g.MeasureCharacterRanges(ChenVal, fnt, rectf, format);

				System.Drawing.RectangleF size = regions[0].GetBounds(g);

				// Vertical text grows along X by the line stack and along Y by the characters. For
				// example, two 5 mm lines with four characters in the longest and a spacing of 1
				// mm give an extent of 10 by 3 + 20 = 23 mm.
				if (Fontdirection == FONTDIRECTIONMODE.Vwrite)
				{
					//縦書きの場合
					ptEndWork = new PointF(ptStart.X + Fsize, ptStart.Y + (ChenVal.Length - 1) * FontSpace + FontSize * ChenVal.Length);
				}
				else
				{
					// The measured width in pixels is turned back into mm by undoing the zoom and
					// the DPI, and the gaps between characters are added. For example, 96 px at 96
					// dpi and zoom 1 gives 25.4 mm, and four characters with a spacing of 1 mm add
					// 3 mm.
					ptEndWork = new PointF(ptStart.X + (ChenVal.Length - 1) * FontSpace + (size.Width) * fScale / g.DpiX * 25.4f, ptStart.Y + Fsize);
				}
				// ptEnd takes the unrotated corner first. Both branches below then overwrite its X
				// and Y.
				ptEnd = ptEndWork;
				float XL = ptEnd.X - ptStart.X;
				float XS = ptStart.X;
				float YL = ptEnd.Y - ptStart.Y;
				float YS = ptStart.Y;

				// For plain vertical or horizontal writing the angle is forced to 0, so the
				// rotation leaves ptEnd equal to ptEndWork. Fontangle is a value parameter, so the
				// caller's angle is unchanged.
				if (Fontdirection == FONTDIRECTIONMODE.Vwrite || Fontdirection == FONTDIRECTIONMODE.Hwrite)
				{
					Fontangle = 0;
					ptEnd.X = ((ptEndWork.X - ptStart.X) * (float)Math.Cos(Fontangle * 3.14 / 180)
					- (ptEndWork.Y - ptStart.Y) * (float)Math.Sin(Fontangle * 3.14 / 180) + ptStart.X);
					ptEnd.Y = ((ptEndWork.X - ptStart.X) * (float)Math.Sin(Fontangle * 3.14 / 180)
					+ (ptEndWork.Y - ptStart.Y) * (float)Math.Cos(Fontangle * 3.14 / 180) + ptStart.Y);

				}
				else
				{
					// The end point is rotated about ptStart by Fontangle degrees, using 3.14 for
					// π.
					ptEnd.X = (((ptEndWork.X - ptStart.X) * (float)Math.Cos(Fontangle * 3.14 / 180))
					   - (ptEndWork.Y - ptStart.Y) * (float)Math.Sin(Fontangle * 3.14 / 180) + ptStart.X);
					ptEnd.Y = (ptEndWork.X - ptStart.X) * (float)Math.Sin(Fontangle * 3.14 / 180)
					   + (ptEndWork.Y - ptStart.Y) * (float)Math.Cos(Fontangle * 3.14 / 180) + ptStart.Y;
				}
			}
		}

		#endregion
		#endregion
		#endregion
	}
}
