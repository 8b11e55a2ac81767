/*
 * Reads a table-layout settings XML file into the settings dictionary of the table type that
 * cTable selects, and handles two view events for the main window. ReadTableData keeps only the
 * first TableType element whose Type attribute equals cTable.m_TableType, turning each of its
 * TableMode children into a clsTableSet. The two event handlers share the m_uc field, calling its
 * AllShow, SetCenter, pictureBox1.Refresh and BackImageMake in a fixed order. m_loadFlag is state
 * shared with the rest of the partial class; it limits the full redraw on resize to the first size
 * change.
 */
using System;


using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using System.Windows.Forms;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using CallaRen;
using TSCreatePrintData;

namespace ZentaTra {
  /// <summary>
  /// MainWindow.xaml の相互作用ロジック
  /// </summary>
  public partial class MainWindow {

        /// <summary>
        /// XMLテーブル設定ファイルを読み込んでテーブルの構成を決める
        /// </summary>
        /// <param name="path">XMLテーブル設定ファイルのパス</param>
        /// <param name="cTable">帳票テーブルクラス</param>
        public void ReadTableData(string path, ref clsTable cTable) {
            XmlDocument _XmlDocument = new XmlDocument();
            // With the resolver set to null, external references such as a DTD are not fetched
            // while the file loads.
            _XmlDocument.XmlResolver = null;

            try {
                // Load sits inside the try, so a malformed file or a missing path reaches the
                // message box below.
                _XmlDocument.Load(path);  // XMLの取り込み

                // ドキュメントエレメントの取得
                XmlElement _XmlElement = _XmlDocument.DocumentElement;

                // ドキュメントエレメント以下のタグ取得
                XmlNodeList _XmlNodeList_Type = _XmlElement.GetElementsByTagName("TableType");

                // テーブルデータ設定用辞書の初期化
                if (cTable.m_TableDic != null)
                {
                  // Add throws on a duplicate key, and keys restart at 0 on every call, so entries
                  // left from an earlier call would collide. A load failure happens before this
                  // point, so a malformed or missing file leaves the previous entries in place.
                  cTable.m_TableDic.Clear();
                }

                // Typeの数だけ処理が回る
                for (int i=0; i<_XmlNodeList_Type.Count; i++)
                {
                  XmlNode _XmlNode_Type;
                  _XmlNode_Type = _XmlNodeList_Type[i];

                  XmlAttribute _XmlAttribute;
                  // 属性の取得
                  _XmlAttribute = _XmlNode_Type.Attributes["mode"];
                  // Only the Type attribute decides the match; a TableType without it gives null
                  // here, and the following .Value throws a NullReferenceException, which the
                  // catches below do not handle.
                  _XmlAttribute = _XmlNode_Type.Attributes["Type"];

                  // Typeが同じだったら読み込む
                  if (_XmlAttribute.Value == cTable.m_TableType)
                  {
                    XmlNodeList _XmlNodeList_Mode;
                    // The relative XPath selects only direct TableMode children of the matched
                    // TableType.
                    _XmlNodeList_Mode = _XmlNode_Type.SelectNodes("TableMode");

                    for (int j=0; j<_XmlNodeList_Mode.Count; j++)
                    {
                      XmlNode _XmlNode_Mode;
                      _XmlNode_Mode = _XmlNodeList_Mode[j];
                      // Each TableMode gets a fresh settings object, stored under j, its 0-based
                      // position among the TableMode children; the second TableMode becomes key 1.
                      // Fields whose element is absent keep the object's own defaults.
                      clsTableSet _cTableSet = new clsTableSet();

                      // 帳票テーブル設定用クラスにデータを格納していく
                      for(int i2=0;i2<_XmlNode_Mode.ChildNodes.Count;i2++)
                      {
                        // ChildNodes also returns comment and text nodes; their names, such as
                        // "#comment", and any unknown element name match no case and are skipped.
                        // A repeated element overwrites the earlier value.
                        XmlNode _XmlNode_Use = _XmlNode_Mode.ChildNodes[i2];

                        switch( _XmlNode_Use.Name )
                        {
                          case "TitleRowHeight":
                            // float.Parse and int.Parse use the current culture, so "12.5" fails
                            // where the decimal separator is a comma; the resulting
                            // FormatException is not caught here and reaches the caller.
                            _cTableSet.m_TitleRowheight = float.Parse(_XmlNode_Use.InnerText);
                            break;

                          case "RowHeight":
                            _cTableSet.m_Rowheight = float.Parse(_XmlNode_Use.InnerText);
                            break;

                          case "Column":
                            _cTableSet.m_ColumnCount = int.Parse(_XmlNode_Use.InnerText);
                            break;

                          case "Row":
                            _cTableSet.m_RowCount = int.Parse(_XmlNode_Use.InnerText);
                            break;

                          case "ColumnWidth":
                            XmlNodeList _XmlNodeList_ColumnWidth;
                            // 子ノードの取得
                            _XmlNodeList_ColumnWidth = _XmlNode_Use.SelectNodes("Col");

                            // The array size is the column count read so far, so Column must come
                            // before ColumnWidth in the TableMode. With Column 3 and two Col
                            // entries the widths are [w0, w1, 0]; four Col entries throw
                            // IndexOutOfRangeException.
                            _cTableSet.m_ColumnWidth = new float[_cTableSet.m_ColumnCount];

                            // 列幅の計算
                            for (int i3 = 0; i3 < _XmlNodeList_ColumnWidth.Count; i3++)
                            {
                              // 列幅の設定
                              _cTableSet.m_ColumnWidth[i3] = float.Parse(_XmlNodeList_ColumnWidth[i3].InnerText);
                            }
                            break;

                          case "HeimenWidth":
                            _cTableSet.m_HeimenWidth = float.Parse(_XmlNode_Use.InnerText);
                            break;

                          case "TitleBackColor":
                            XmlAttribute _XmlNeadR = _XmlNode_Use.Attributes["R"];
                            XmlAttribute _XmlNeadG = _XmlNode_Use.Attributes["G"];
                            XmlAttribute _XmlNeadB = _XmlNode_Use.Attributes["B"];
                            int xR = int.Parse(_XmlNeadR.Value);
                            int xG = int.Parse(_XmlNeadG.Value);
                            int xB = int.Parse(_XmlNeadB.Value);
                            // FromArgb with three components gives a fully opaque colour; a
                            // component outside 0 to 255 throws ArgumentException, and a missing
                            // R, G or B attribute throws at .Value. The same applies to the four
                            // colour cases below.
                            _cTableSet.m_TitleBackColor = System.Drawing.Color.FromArgb(xR, xG, xB);
                            break;

                          case "MeisyoBackColor":
                            XmlAttribute _XmlMeisyoR = _XmlNode_Use.Attributes["R"];
                            XmlAttribute _XmlMeisyoG = _XmlNode_Use.Attributes["G"];
                            XmlAttribute _XmlMeisyoB = _XmlNode_Use.Attributes["B"];
                            int xMR = int.Parse(_XmlMeisyoR.Value);
                            int xMG = int.Parse(_XmlMeisyoG.Value);
                            int xMB = int.Parse(_XmlMeisyoB.Value);
                            _cTableSet.m_MeisyoBackColor = System.Drawing.Color.FromArgb(xMR, xMG, xMB);
                            break;

                          case "OtherBackColor":
                            XmlAttribute _XmlOtherR = _XmlNode_Use.Attributes["R"];
                            XmlAttribute _XmlOtherG = _XmlNode_Use.Attributes["G"];
                            XmlAttribute _XmlOtherB = _XmlNode_Use.Attributes["B"];
                            int xOR = int.Parse(_XmlOtherR.Value);
                            int xOG = int.Parse(_XmlOtherG.Value);
                            int xOB = int.Parse(_XmlOtherB.Value);
                            _cTableSet.m_OtherBackColor = System.Drawing.Color.FromArgb( xOR, xOG, xOB );
                            break;

                          case "PenColor":
                            XmlAttribute _XmlPenR = _XmlNode_Use.Attributes["R"];
                            XmlAttribute _XmlPenG = _XmlNode_Use.Attributes["G"];
                            XmlAttribute _XmlPenB = _XmlNode_Use.Attributes["B"];
                            int xPR = int.Parse(_XmlPenR.Value);
                            int xPG = int.Parse(_XmlPenG.Value);
                            int xPB = int.Parse(_XmlPenB.Value);
                            _cTableSet.m_PenColor = System.Drawing.Color.FromArgb(xPR, xPG, xPB);
                            break;

                          case "FontColor":
                            XmlAttribute _XmlFontR = _XmlNode_Use.Attributes["R"];
                            XmlAttribute _XmlFontG = _XmlNode_Use.Attributes["G"];
                            XmlAttribute _XmlFontB = _XmlNode_Use.Attributes["B"];
                            int xFR = int.Parse(_XmlFontR.Value);
                            int xFG = int.Parse(_XmlFontG.Value);
                            int xFB = int.Parse(_XmlFontB.Value);
                            _cTableSet.m_FontColor = System.Drawing.Color.FromArgb(xFR, xFG, xFB);
                            break;

                          case "FontKind":
                            _cTableSet.m_FontKind = _XmlNode_Use.InnerText;
                            break;
                        }
                      }
                      // 辞書に設定された内容を追加
                      cTable.m_TableDic.Add(j, _cTableSet);
                    }
                    // Only the first matching TableType is read; later ones with the same Type are
                    // ignored. If none matches, the dictionary stays as cleared above.
                    break;
                  }
                }

              }
              catch ( XmlException e )
              {
                // Only XML parse errors and I/O errors, such as a missing file or folder, are
                // shown to the user and swallowed; other exceptions propagate to the caller.
                System.Windows.Forms.MessageBox.Show( e.Message );
              }
              catch ( System.IO.IOException e )
              {
                System.Windows.Forms.MessageBox.Show( e.Message );
              }
        }


        /// <summary>
        /// ツールバー「全体表示」ボタンのクリックイベントハンドラ
        /// </summary>
        private void tglbtnZentai_Click(object sender, System.Windows.RoutedEventArgs e) {
            // The view is set up by AllShow and SetCenter before anything is redrawn.
            m_uc.AllShow();
            m_uc.SetCenter();
            // The previous cursor is saved so that whatever it was before is restored once the
            // redraw finishes.
            System.Windows.Forms.Cursor _Cursor_before = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_uc.pictureBox1.Refresh();
            m_uc.BackImageMake();
            System.Windows.Forms.Cursor.Current = _Cursor_before;
            // ツールバーのボタンをすべてオフにする
            tglbtnKakudai.IsChecked = false;
            tglbtnSyukusyo.IsChecked = false;
            tglbtnPrintSetup.IsChecked = false;
            // The toggle that raised this click is not changed here.
            tglbtnEnd.IsChecked = false;
        }

        // WindowsFormsHostのサイズ変更時に実行
        private void windowsFormsHost1_SizeChanged(object sender, SizeChangedEventArgs e) {
            // The full AllShow, Refresh and BackImageMake sequence runs only on the first size
            // change; nothing here resets the flag, so later resizes skip it.
            if (!m_loadFlag) {
                m_loadFlag = true;
                m_uc.AllShow();
                m_uc.pictureBox1.Refresh();
                m_uc.BackImageMake();
            }
            // Re-centring runs on every size change, including the first, after the one-time
            // redraw.
            m_uc.SetCenter();
        }
    }
}
