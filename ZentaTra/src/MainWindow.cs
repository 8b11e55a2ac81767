/*
 * Shows a print preview of layout pages in an embedded PrintPage control. Startup runs hidden: it
 * reads the command line, loads the print position data and print data, then sets paper size, zoom
 * and toolbar layout before showing the window and closing the splash. The selected index of
 * cmbSelPage picks the layout file from cSetPrintData.lstPrintData, and page changes keep
 * m_CurPageIndex, the page label and the navigation buttons in step with it. Zoom buttons move
 * m_uc's ratio along a fixed ladder, and printing runs two dialogs before reloading the current
 * page. The closing buttons write an exit code under the current user's settings key.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using TSCreatePrintData;

namespace ZentaTra
{
	public partial class MainWindow : Window
	{
		public int CmbSelPageIndex = 0;


		/// <summary>
		/// 印刷プレビュー用
		/// </summary>
		public PrintPage m_uc = new PrintPage();

		/// <summary>
		/// クリエーション情報
		/// </summary>
		clsSetPrintData cSetPrintData = new clsSetPrintData();

		TSCreatePrintData.clsCreatePrintData cCreatePrintdata = new TSCreatePrintData.clsCreatePrintData();

		#region 表示変数

		/// <summary>
		/// 表示データ設定済みフラグ
		/// </summary>
		public bool m_loadFlag = false;

		/// <summary>
		/// Passed to frmPrintCheck when printing; m_CurPageIndex follows the combo's selected index
		/// after every page change and is handed to m_uc before a print.
		/// </summary>
		public int m_PageCount = 0;
		public int m_CurPageIndex = 0;

		/// <summary>
		/// The fields from here down are filled by ReadCmdLine and only when the mode argument is
		/// "TEM"; in any other mode they keep these defaults.
		/// </summary>
		public string m_ProductMode = "";
		public int m_FormSize = 0;
		public int m_FormKind = 0;
		public string m_ProductFolder = "";
		public string m_ProgramFolder = "";
		public string m_LayoutDataFolder = "";

		/// <summary>
		/// テンポラリフォルダパス
		/// </summary>
		public string m_TempFolderPath = "";

		public string m_LayoutDataFolderPath = "";

		public string m_strHacyusaki = "";

		public string m_FormName = "";

		public int m_UtiwakeTablePageCnt = 0;
		public int m_HacyuTablePageCnt = 0;
		public int m_KoujiTablePageCnt = 0;

		public int m_UtiwakeCurPageNum = 0;
		public int m_HacyuCurPageNum = 0;

		public bool m_AllPageprint = true;

		public System.Xml.XmlElement PageName_elem = null;

		public bool m_ColorDisp = true;

		/// <summary>
		/// Filled by m_uc.GetAllShowZoomRatio on each combo selection change, before the new layout
		/// is loaded.
		/// </summary>
		public float m_fltAllShowZoomRatio = 1;

		public int m_intThumbnailCnt = 1;

		/// <summary>
		/// Both gaps start at 5.0 and are left to ReadPrintPosGapData at load time.
		/// </summary>
		public float m_PrintPosGap_X = 5.0F;
		public float m_PrintPosGap_Y = 5.0F;

		#endregion

		#region サムネイル用変数

		/// <summary>
		/// Panel scroll position saved on each combo selection change and put back on the panel
		/// after a completed print.
		/// </summary>
		public System.Drawing.PointF m_AutoScrollPos = new System.Drawing.PointF();
		#endregion

		/// <summary>
		/// Maps to the ANSI entry point and fills a raw byte buffer, so the caller decodes the
		/// bytes itself; the declaration below fills a StringBuilder instead.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
		public static extern uint GetPrivateProfileStringByByteArray(
			string lpAppName, string lpKeyName, string lpDefault,	// ini ファイルのセクション名、キー名、キーのデフォルト値
			byte[] lpReturnedString, uint nSize,					// 情報が入るバッファ、バッファサイズ
			string lpFileName);										// ini ファイルの名前
		[System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
		public static extern uint GetPrivateProfileString(
			string lpAppName, string lpKeyName, string lpDefault,	// ini ファイルのセクション名、キー名、キーのデフォルト値
			StringBuilder lpReturnedString, uint nSize,				// 情報が入るバッファ、バッファサイズ
			string lpFileName);										// ini ファイルの名前

		/// <summary>
		/// Image loader used by the thumbnail loops to read an image file and report its width and
		/// height.
		/// </summary>
		private CallaRen.clsLead16Net mclsLead = new global::CallaRen.clsLead16Net();

		//Registry関係
        public string HKCU_TEREGKEYSETTINGS = "Software\\LanroVo\\ザ・営業見積\\Settings";
        public string HKCU_TEDEMOREGKEYSETTINGS = "Software\\LanroVoDEMO\\ザ・営業見積\\Settings";
		public void ExitCodeSet(int ExitCode)
		{
			// CreateSubKey opens the key or creates it if absent, so the value can be written on a
			// first run.
			Microsoft.Win32.RegistryKey rkTesettings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HKCU_TEREGKEYSETTINGS);
			// Stored as a DWORD named PREVIEW_EXITCODE; startup and the End button write 0, print
			// setup writes 1 and the supplier change button writes 2.
			rkTesettings.SetValue("PREVIEW_EXITCODE", ExitCode);
		}
		
		public MainWindow()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// プレビュー画面ロード
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{

			//表示抑止
			this.Hide();

			//終了コードの設定
			this.ExitCodeSet(0);
			
			// Must run before the title, the print position file path and CreatePrintData, all of
			// which use the fields it fills.
			ReadCmdLine();						// コマンドラインパラメータの解析
			
			// With a command line in the "TEM" mode whose form name argument is "Sample", the
			// title reads 印刷プレビュー [Sample].
			Title = "印刷プレビュー [" + m_FormName + "]";
			
			//PrintPosSetup.datが存在すれば、その値を格納してＸｙ開始位置を補正する。
			string strFile = m_ProductFolder + "\\Master\\PrintPosSetup.dat";
			//TrueであればＸ，Ｙーがセットされる。
			ReadPrintPosGapData(strFile);

            //レポート情報作成
            this.CreatePrintData (m_ProductFolder, m_LayoutDataFolder, m_strHacyusaki, m_FormSize);

			//印刷プレビュー用コントロールをマッピング
			windowsFormsHost1.Child = m_uc;
			//ステータスバーを非表示
			this.statusBar1.Items[0] = "";

			//初期設定
			//用紙サイズを設定 A4横
			if (m_FormSize == 0)
			{
				//横297.0fmm 縦210.0fmm
				m_uc.Sizechange(297.0f, 210.0f, "A4-横");
			}
			else 
			{
				//横210.0fmm 縦297.0fmm
				m_uc.Sizechange(210.0f, 297.0f, "A4-縦");
			}
			
			//倍率を設定 100％
			m_uc.ScaleChange(1.0f);
			
			// Estimate (0) and contract (1) forms hide the supplier label, name, border and change
			// button and pack the toolbar from the left edge.
			if (m_FormKind == 0 || m_FormKind == 1)
			{
				//メニューバーの配置を移動
				tglbtnKakudai.Margin = new Thickness(20.0f, 5.0f, 0.0f, 0.0f);
				tglbtnSyukusyo.Margin = new Thickness(62.0f,  5.0f, 0.0f, 0.0f);
				tglbtnZentai.Margin = new Thickness(104.0f,  5.0f, 0.0f, 0.0f);
				lblSelPage.Margin = new Thickness(159.0F, 0.0f, 0.0f, 0.0f);
				cmbSelPage.Margin = new Thickness(159.0F, 20.0F, 0.0f, 0.0f);
				btnHead.Margin = new Thickness(321.0F, 15.0F, 0.0f, 0.0f);
				btnPrevious.Margin = new Thickness(360.0F, 15.0F, 0.0f, 0.0f);
				lblCurPage.Margin = new Thickness(399.0F, 15.0F, 0.0f, 0.0f);
				btnNext.Margin = new Thickness(493.0F, 15.0F, 0.0f, 0.0f);
				btnLast.Margin = new Thickness(532.0F, 15.0F, 0.0f, 0.0f);
				tglbtnPrintSetup.Margin = new Thickness(581.0F,  5.0f, 0.0f, 0.0f);
				tglbtnPrint.Margin = new Thickness(621.0F, 5.0f, 0.0f, 0.0f);
				tglbtnEnd.Margin = new Thickness(663.0F, 5.0f, 0.0f, 0.0f);
				border1.Margin = new Thickness(149.0F, 0.0f, 0.0f, 0.0f);
				border2.Margin = new Thickness(314.0F, 0.0f, 0.0f, 0.0f);
				border3.Margin = new Thickness(577.0F, 0.0f, 0.0f, 0.0f);
				lblHatyusaki.Visibility = Visibility.Hidden;
				lblCurHatyusaki.Visibility = Visibility.Hidden;
				border4.Visibility = Visibility.Hidden;
				btnChangeHatyusaki.Visibility = Visibility.Hidden;
			}

			// Order forms (2) show the supplier controls at the left and move every toolbar
			// control right to make room; any other form kind keeps the layout from the markup.
			if (m_FormKind == 2)
			{				
				lblHatyusaki.Visibility = Visibility.Visible;
				lblCurHatyusaki.Visibility = Visibility.Visible;
				border4.Visibility = Visibility.Visible;

				//メニューバーの配置を移動
				tglbtnKakudai.Margin = new Thickness(276.0f, 5.0f, 0.0f, 0.0f);
				tglbtnSyukusyo.Margin = new Thickness(318.0f, 5.0f, 0.0f, 0.0f);
				tglbtnZentai.Margin = new Thickness(360.0f, 5.0f, 0.0f, 0.0f);
				lblSelPage.Margin = new Thickness(411.0F, -2.0f, 0.0f, 0.0f);
				cmbSelPage.Margin = new Thickness(415.0F, 20.0F, 0.0f, 0.0f);
				btnHead.Margin = new Thickness(585.0F, 15.0F, 0.0f, 0.0f);
				btnPrevious.Margin = new Thickness(624.0F, 15.0F, 0.0f, 0.0f);
				lblSelPage.Margin = new Thickness(633.0F, 15.0F, 0.0f, 0.0f);
				btnNext.Margin = new Thickness(757.0F, 15.0F, 0.0f, 0.0f);
				btnLast.Margin = new Thickness(796.0F, 15.0F, 0.0f, 0.0f);
				tglbtnPrintSetup.Margin = new Thickness(862.0F, 5.0f, 0.0f, 0.0f);
				tglbtnPrint.Margin = new Thickness(902.0F, 5.0f, 0.0f, 0.0f);
				tglbtnEnd.Margin = new Thickness(944.0F, 5.0f, 0.0f, 0.0f);
				border1.Margin = new Thickness(268.0F, 0.0f, 0.0f, 0.0f);
				border2.Margin = new Thickness(404.0F, 0.0f, 0.0f, 0.0f);
				border3.Margin = new Thickness(573.0F, 0.0f, 0.0f, 0.0f);
				border4.Margin = new Thickness(849.0F, 0.0f, 0.0f, 0.0f);
				lblCurHatyusaki.Margin = new Thickness(20.0F, 20.0f, 0.0f, 0.0f);
				lblHatyusaki.Margin = new Thickness(12.0F, -2.0f, 0.0f, 0.0f);
				btnChangeHatyusaki.Margin = new Thickness(212.0F, 20.0F, 0.0f, 0.0f);
				lblCurPage.Margin = new Thickness(663.0F, 15.0F, 0.0f, 0.0f);

				//発注先名称を表示
				lblCurHatyusaki.Content = m_strHacyusaki;
			}
				
			//ページ表示
			lblCurPage.Content = ((cmbSelPage.SelectedIndex + 1).ToString() + "/" + cmbSelPage.Items.Count.ToString());

			//表示
			this.Show();

			// The splash is only closed when the running application is App and it holds a splash
			// object; otherwise the method ends here.
			App app = System.Windows.Application.Current as App;

			if (app == null || app.cSplash == null)
				return;

			app.cSplash.CloseSplash();
		}

 
		/// <summary>
		/// Unchecks the toggle buttons, writes exit code 0 and closes the window.
		/// </summary>
		private void tglbtnEnd_Click(object sender, RoutedEventArgs e)
		{
			tglbtnKakudai.IsChecked = false;
			tglbtnSyukusyo.IsChecked = false;
			tglbtnPrintSetup.IsChecked = false;
			tglbtnPrint.IsChecked = false;
			ExitCodeSet(0);
			this.Close();
		}

		/// <summary>
		/// 拡大ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tglbtnKakudai_Click(object sender, RoutedEventArgs e)
		{
			new System.Drawing.Point((int)((m_uc.pictureBox1.Width / 2) * (1.0f / m_uc.m_zoomRatio)), (int)((m_uc.pictureBox1.Height / 2) * (1.0f / m_uc.m_zoomRatio)));

			// The picture box sits at a negative offset inside the scrolling panel, so negating
			// its Left and Top gives the panel's visible top-left in picture coordinates, and
			// adding the panel size gives the bottom-right.
			System.Drawing.Point panel1lt = new System.Drawing.Point(-(m_uc.pictureBox1.Left), -(m_uc.pictureBox1.Top));
			System.Drawing.Point panel1rb = new System.Drawing.Point((panel1lt.X + m_uc.panel1.Width), (panel1lt.Y + m_uc.panel1.Height));
			System.Drawing.PointF point = new System.Drawing.PointF();
			m_uc.GetCenterPoint(panel1lt, panel1rb, ref point);
			// Dividing by the current ratio turns the point into unzoomed coordinates before
			// ScaleChange runs, e.g. X 600 at ratio 2.0 becomes 300; the cast to int drops any
			// fraction.
			point = new System.Drawing.Point((int)(point.X * (1.0f / m_uc.m_zoomRatio)), (int)(point.Y * (1.0f / m_uc.m_zoomRatio)));
			
			// Zoom in moves to the next step up the ladder 0.5, 0.75, 1, 1.25, 1.5, 2, 5, 10; at
			// 10 or above nothing changes. A ratio of 1.1 becomes 1.25, exactly 0.5 becomes 0.75,
			// and anything below 0.5 is set to 0.5.
			if (m_uc.m_zoomRatio < 10.0f)
			{
				if (5.0f <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 10.0f)
					m_uc.ScaleChange(10.0f);
				
				else if (2.0f <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 5.0f)
					m_uc.ScaleChange(5.0f);
				
				else if (1.5 <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 2.0f)
					m_uc.ScaleChange(2.0f);
				
				else if (1.25 <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 1.5)
					m_uc.ScaleChange(1.5f);
				
				else if (1.0f <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 1.25)
					m_uc.ScaleChange(1.25f);
				
				else if (0.75 <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 1.0f)
					m_uc.ScaleChange(1.0f);
				
				else if (0.5 <= m_uc.m_zoomRatio && m_uc.m_zoomRatio < 0.75)
					m_uc.ScaleChange(0.75f);
				
				else if (m_uc.m_zoomRatio <= 0.5)
					m_uc.ScaleChange(0.5f);
			}
			
			// Scrolls to the saved unzoomed point at the new ratio, so it must come after
			// ScaleChange.
			m_uc.MoveAutoScroll(point);
			
			// Shows the wait cursor while the picture box repaints and BackImageMake runs, then
			// puts the saved cursor back.
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
				m_uc.pictureBox1.Refresh();
			m_uc.BackImageMake();
				System.Windows.Forms.Cursor.Current = c;

			//表示倍率ボタンを初期化
			tglbtnSyukusyo.IsChecked = false;
			
			//他のボタンが押されている場合は、外す
			tglbtnPrintSetup.IsChecked = false;
			tglbtnPrint.IsChecked = false;
			tglbtnEnd.IsChecked = false;
			tglbtnZentai.IsChecked = false;
		}

		/// <summary>
		/// 縮小ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tglbtnSyukusyo_Click(object sender, RoutedEventArgs e)
		{
			new System.Drawing.Point((int)((m_uc.pictureBox1.Width / 2) * (1.0f / m_uc.m_zoomRatio)), (int)((m_uc.pictureBox1.Height / 2) * (1.0f / m_uc.m_zoomRatio)));

			System.Drawing.Point panel1lt = new System.Drawing.Point(-(m_uc.pictureBox1.Left), -(m_uc.pictureBox1.Top));
			System.Drawing.Point panel1rb = new System.Drawing.Point((panel1lt.X + m_uc.panel1.Width), (panel1lt.Y + m_uc.panel1.Height));
			System.Drawing.PointF point = new System.Drawing.PointF();
			m_uc.GetCenterPoint(panel1lt, panel1rb, ref point);
			point = new System.Drawing.Point((int)(point.X * (1.0f / m_uc.m_zoomRatio)), (int)(point.Y * (1.0f / m_uc.m_zoomRatio)));

			// Zoom out moves one step down the same ladder: above 10 becomes 10, 1.0 becomes 0.75,
			// 0.6 becomes 0.5. At 0.5 or below no branch matches and the ratio stays as it is.
			if (m_uc.m_zoomRatio > 10.0f)
				m_uc.ScaleChange(10.0f);
			
			else if (5.0f < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 10.0f)
				m_uc.ScaleChange(5.0f);
			
			else if (2.0f < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 5.0f)
				m_uc.ScaleChange(2.0f);
			
			else if (1.5 < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 2.0f)
				m_uc.ScaleChange(1.5f);
			
			else if (1.25 < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 1.5)
				m_uc.ScaleChange(1.25f);
			
			else if (1.0f < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 1.25)
				m_uc.ScaleChange(1.0f);
			
			else if (0.75 < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 1.0f)
				m_uc.ScaleChange(0.75f);
			
			else if (0.5 < m_uc.m_zoomRatio && m_uc.m_zoomRatio <= 0.75)
				m_uc.ScaleChange(0.5f);

			// As with zoom in, the scroll target comes from the point taken before the scale
			// change.
			m_uc.MoveAutoScroll(point);

			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_uc.pictureBox1.Refresh();
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
			//表示倍率ボタンを初期化
			tglbtnKakudai.IsChecked = false;
			
			//他のボタンが押されている場合は、外す
			tglbtnPrintSetup.IsChecked = false;
			tglbtnPrint.IsChecked = false;
			tglbtnEnd.IsChecked = false;
			tglbtnZentai.IsChecked = false;
		}

		/// <summary>
		/// 印刷ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tglbtnPrint_Click(object sender, RoutedEventArgs e)
		{
			//OS別のデフォルトサイズを設定
			//OSベースのA4横を選択
			for (int i = 0; i < m_uc.printDocument1.PrinterSettings.PaperSizes.Count; i++)
			{
				// Takes the first paper size whose name contains "A4"; if the printer lists none,
				// the document keeps its existing default paper size.
				if (m_uc.printDocument1.PrinterSettings.PaperSizes[i].PaperName.Contains("A4"))
				{
					m_uc.printDocument1.DefaultPageSettings.PaperSize = m_uc.printDocument1.PrinterSettings.PaperSizes[i];
					break;
				}
			}

			//全ページ印刷かどうか選択メニューを表示
			frmPrintCheck cfrm = new frmPrintCheck(m_PageCount);
			// The page-choice dialog is modal; only OK leads on to the print dialog, and any other
			// result just unchecks the print button.
			cfrm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			System.Windows.Forms.DialogResult cresult = cfrm.ShowDialog();

			if (cresult == System.Windows.Forms.DialogResult.OK)
			{
				m_AllPageprint = cfrm.m_AllPageprint;
				// The page-choice answer and the current page index are handed to m_uc before
				// Print, so it knows whether to print every page or just the current one.
				m_uc.SetAllPagaprint = m_AllPageprint;
				m_uc.SetCurPageIndex = m_CurPageIndex;

				//印刷状態はＯＫ
				System.Windows.Forms.PrintDialog printDialog1 = new System.Windows.Forms.PrintDialog();
				printDialog1.Document = m_uc.printDocument1;
				System.Windows.Forms.DialogResult result = printDialog1.ShowDialog();
				if (result == System.Windows.Forms.DialogResult.OK)
				{
					m_uc.printDocument1.Print();

					//パネルを元の位置に戻す
					m_uc.panel1.AutoScrollPosition = new System.Drawing.Point((int)m_AutoScrollPos.X, (int)m_AutoScrollPos.Y);
					
					//ボタンを解除
					tglbtnPrint.IsChecked = false;

					// Resets m_uc's page counter to the first page before the current page is
					// reloaded for display.
					m_uc.curPageNumber = 0;

					//印刷プレビューの表示
					m_CurPageIndex = cmbSelPage.SelectedIndex;
					// Reloads the layout for the page still selected in the combo, so the preview
					// shows that page again after printing.
					m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
					
					//サムネイルを表示状態に戻す
					System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					float imagew = 0.0F;
					float imageh = 0.0F;
					// Same thumbnail pass as on a page switch: every figure whose type is "画像" is
					// checked, and its file is skipped if it does not exist.
					for (int i = 0; i < m_uc.cReportData.lstFigure.Count; i++)
					{
						if (m_uc.cReportData.lstFigure[i].m_ZukeiType == "画像")
						{
							// Images in hyousigazou mode are read from the product folder's Temp
							// directory; all others come from the layout data folder.
							if (m_uc.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
							{
								if (!System.IO.File.Exists(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName))
									continue;
								mclsLead.LoadImage(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName);
							}
							else
							{
								if (!System.IO.File.Exists(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName))
									continue;
								mclsLead.LoadImage(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName);
							}
							// Reset before each read so a size left from the previous figure is
							// never reused.
							imagew = 0.0F;
							imageh = 0.0F;
							mclsLead.GetImageSize(ref imagew, ref imageh);
							// Only images whose width times height exceeds 891662 get a thumbnail:
							// 1000 × 900 = 900000 does, 900 × 900 = 810000 does not. The returned
							// name is stored on the figure.
							if (imagew * imageh > 891662.0F)
							{
								if (m_uc.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
									m_uc.cReportData.lstFigure[i].m_ThumbnailName = m_uc.CreateThumbnail(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName, imagew, imageh);
								else
									m_uc.cReportData.lstFigure[i].m_ThumbnailName = m_uc.CreateThumbnail(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName, imagew, imageh);
							}
						}
					}
					m_uc.BackImageMake();
					System.Windows.Forms.Cursor.Current = c;



				}
				//印刷キャンセル
				else
				{
					tglbtnPrint.IsChecked = false;
				}
			}
			else
			{
				tglbtnPrint.IsChecked = false;
			}

			tglbtnKakudai.IsChecked = false;
			tglbtnSyukusyo.IsChecked = false;
			tglbtnPrintSetup.IsChecked = false;
			tglbtnEnd.IsChecked = false;
			tglbtnZentai.IsChecked = false;
		}
		
		/// <summary>
		/// コンボセレクト
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbSelPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
						
			// Captured before the new layout is loaded, so the print path can later put the panel
			// back at this position.
			m_AutoScrollPos = new System.Drawing.PointF(m_uc.panel1.AutoScrollPosition.X, m_uc.panel1.AutoScrollPosition.Y);

			//ページ切り替え時はズームレートをゲット
			m_uc.GetAllShowZoomRatio(ref m_fltAllShowZoomRatio);
						
			// The combo index is also the index into lstPrintData, so each combo item must line up
			// with one print data entry.
			m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
			m_uc.pictureBox1.Refresh();
			lblCurPage.Content = cmbSelPage.SelectedIndex + 1 + "/" + cmbSelPage.Items.Count;
			
			m_CurPageIndex = cmbSelPage.SelectedIndex;
			// At index 0 the first and previous buttons are disabled; on any other page they are
			// enabled.
			if (cmbSelPage.SelectedIndex != 0)
			{
				btnHead.IsEnabled = true;
				btnPrevious.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == 0)
			{
				btnHead.IsEnabled = false;
				btnPrevious.IsEnabled = false;
			}
			
			// On the last item the next and last buttons are disabled. With a single page, all
			// four navigation buttons end up disabled.
			if (cmbSelPage.SelectedIndex != cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = true;
				btnLast.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = false;
				btnLast.IsEnabled = false;
			}
			
			//サムネイルを表示状態に戻す
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			float imagew = 0.0F;
			float imageh = 0.0F;
			// Rebuilds thumbnails for oversized images on the newly loaded page, using the same
			// folder rules and size limit as after printing, before BackImageMake runs.
			for (int i = 0; i < m_uc.cReportData.lstFigure.Count; i++)
			{
				if (m_uc.cReportData.lstFigure[i].m_ZukeiType == "画像")
				{
					if (m_uc.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
					{
						if (!System.IO.File.Exists(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName))
							continue;
						mclsLead.LoadImage(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName);
					}
					else
					{
						if (!System.IO.File.Exists(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName))
							continue;
						mclsLead.LoadImage(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName);
					}
					imagew = 0.0F;
					imageh = 0.0F;
					mclsLead.GetImageSize(ref imagew, ref imageh);
					if (imagew * imageh > 891662.0F)
					{
						if (m_uc.cReportData.lstFigure[i].m_ImageSelectmode == CallaRen.IMGSELECTMODE.hyousigazou)
							m_uc.cReportData.lstFigure[i].m_ThumbnailName = m_uc.CreateThumbnail(m_ProductFolder + "\\Temp\\" + m_uc.cReportData.lstFigure[i].m_FileName, imagew, imageh);
						else
							m_uc.cReportData.lstFigure[i].m_ThumbnailName = m_uc.CreateThumbnail(m_LayoutDataFolder + "\\" + m_uc.cReportData.lstFigure[i].m_FileName, imagew, imageh);
					}
				}
			}
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
						
		}

		/// <summary>
		/// 先頭ページボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHead_Click(object sender, RoutedEventArgs e)
		{
			// The handlers for the head, previous, next and last buttons differ only in the index
			// they set; each then reloads that page's layout, the page label and the button states
			// and remakes the back image.
			cmbSelPage.SelectedIndex = 0;
			m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
			lblCurPage.Content = cmbSelPage.SelectedIndex + 1 + "/" + cmbSelPage.Items.Count;
			
			m_CurPageIndex = cmbSelPage.SelectedIndex;
			if (cmbSelPage.SelectedIndex != 0)
			{
				btnHead.IsEnabled = true;
				btnPrevious.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == 0)
			{
				btnHead.IsEnabled = false;
				btnPrevious.IsEnabled = false;
			}
			
			if (cmbSelPage.SelectedIndex != cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = true;
				btnLast.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = false;
				btnLast.IsEnabled = false;
			}
			
			//サムネイルを表示状態に戻す
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
		}

		/// <summary>
		/// 前ページボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPrevious_Click(object sender, RoutedEventArgs e)
		{
			// The enable rules below disable this button at index 0, and the next button at the
			// last index.
			cmbSelPage.SelectedIndex = cmbSelPage.SelectedIndex - 1;
			m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
			lblCurPage.Content = cmbSelPage.SelectedIndex + 1 + "/" + cmbSelPage.Items.Count;
			
			m_CurPageIndex = cmbSelPage.SelectedIndex;
			if (cmbSelPage.SelectedIndex != 0)
			{
				btnHead.IsEnabled = true;
				btnPrevious.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == 0)
			{
				btnHead.IsEnabled = false;
				btnPrevious.IsEnabled = false;
			}
			
			if (cmbSelPage.SelectedIndex != cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = true;
				btnLast.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = false;
				btnLast.IsEnabled = false;
			}

			//サムネイルを表示状態に戻す
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
		}

		/// <summary>
		/// 次ページボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnNext_Click(object sender, RoutedEventArgs e)
		{
			cmbSelPage.SelectedIndex = cmbSelPage.SelectedIndex + 1;
			m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
			lblCurPage.Content = cmbSelPage.SelectedIndex + 1 + "/" + cmbSelPage.Items.Count;
			
			m_CurPageIndex = cmbSelPage.SelectedIndex;
			if (cmbSelPage.SelectedIndex != 0)
			{
				btnHead.IsEnabled = true;
				btnPrevious.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == 0)
			{
				btnHead.IsEnabled = false;
				btnPrevious.IsEnabled = false;
			}
			
			if (cmbSelPage.SelectedIndex != cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = true;
				btnLast.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = false;
				btnLast.IsEnabled = false;
			}

			//サムネイルを表示状態に戻す
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
		}

		/// <summary>
		/// 最終ページボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLast_Click(object sender, RoutedEventArgs e)
		{
			// The last index is the item count minus one, e.g. 4 pages gives index 3 and the label
			// "4/4".
			cmbSelPage.SelectedIndex = cmbSelPage.Items.Count - 1;
			m_uc.SetLayoutData(cSetPrintData.lstPrintData[cmbSelPage.SelectedIndex].m_FilePath);
			lblCurPage.Content = cmbSelPage.SelectedIndex + 1 + "/" + cmbSelPage.Items.Count;
			
			m_CurPageIndex = cmbSelPage.SelectedIndex;
			if (cmbSelPage.SelectedIndex != 0)
			{
				btnHead.IsEnabled = true;
				btnPrevious.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == 0)
			{
				btnHead.IsEnabled = false;
				btnPrevious.IsEnabled = false;
			}
			
			if (cmbSelPage.SelectedIndex != cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = true;
				btnLast.IsEnabled = true;
			}
			else if (cmbSelPage.SelectedIndex == cmbSelPage.Items.Count - 1)
			{
				btnNext.IsEnabled = false;
				btnLast.IsEnabled = false;
			}

			//サムネイルを表示状態に戻す
			System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_uc.BackImageMake();
			System.Windows.Forms.Cursor.Current = c;
		}

		/// <summary>
		/// 印刷セットアップボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tglbtnPrintSetup_Click(object sender, RoutedEventArgs e)
		{
			// Writes exit code 1 before closing, which sets this exit apart from the End button
			// (0).
			this.ExitCodeSet(1);
			
			tglbtnKakudai.IsChecked = false;
			tglbtnSyukusyo.IsChecked = false;
			tglbtnPrint.IsChecked = false;
			tglbtnEnd.IsChecked = false;
			this.Close();
		}
		
		/// <summary>
		/// 発注先変更ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnChangeHatyusaki_Click(object sender, RoutedEventArgs e)
		{
			//終了コードは２を返す
			this.ExitCodeSet(2);

			this.Close();
		}

		#region メソッド

		/// <summary>
		/// コマンドラインパラメータの解析
		/// </summary>
		private void ReadCmdLine()
		{
			// Element 0 is the program path, so the arguments start at 1. Too few arguments throw
			// IndexOutOfRangeException, and a non-numeric form kind or size makes int.Parse throw.
			String[] sCmdLine = Environment.GetCommandLineArgs();
			m_ProductMode = sCmdLine[1];
			
			// In "TEM" mode the arguments are: [2] form kind, [3] form size (0 = A4 landscape,
			// other = portrait), [4] layout subfolder, [5] form name, and [6] supplier name, which
			// is read only for kind 2.
			if (m_ProductMode == "TEM")
			{
				m_FormKind = int.Parse(sCmdLine[2]);
				m_FormSize = int.Parse(sCmdLine[3]);
				BribeRio.clsDirectory cDir = new BribeRio.clsDirectory();
                // The product folder (data) and program folder (install) are looked up separately;
                // the layout path below is built from the product folder.
                m_ProductFolder = cDir.GetAppDataInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
                m_ProgramFolder = cDir.GetAppInstallDirectory((int)BribeRio.clsDirectory.enAppCode.eTSAPP_EIGYOUM);
				// The form kind picks the layout subfolder: 0 Mitumorisyo, 1 Keiyakusyo, 2
				// Hacyusyo. For example, "TEM 2 1 X N S" gives ...\Layout\Hacyusyo\X in portrait,
				// with supplier S. Any other kind leaves the layout folder empty.
				if (m_FormKind == 0)
				{
					m_LayoutDataFolder = m_ProductFolder + "\\Layout\\Mitumorisyo\\" + sCmdLine[4];
				}
				else if (m_FormKind == 1)
				{
					m_LayoutDataFolder = m_ProductFolder + "\\Layout\\Keiyakusyo\\" + sCmdLine[4];
				}
				else if (m_FormKind == 2)
				{
					m_LayoutDataFolder = m_ProductFolder + "\\Layout\\Hacyusyo\\" + sCmdLine[4];
					m_strHacyusaki = sCmdLine[6];
				}
				m_FormName = sCmdLine[5];
			}
		}

		#endregion
	}
}
