/*
 * A modal picker for registering files or a folder into a chosen tab. The caller must set mclsMPL
 * before showing the window, because Loaded fills the combo box from its mlstRelateTab list. The
 * radio buttons set RelateType to 0 for files or 1 for a folder, and button1 opens the matching
 * browse dialog. It appends the choice to mlstSelect and shows the names in textBox1. OK refuses
 * an empty selection; otherwise it stores the combo index as RelateTabIndex and returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace VelvaDex
{
    public partial class wndRelateSelect : Window
    {
        /// <summary>
        /// Provides the list of target tabs; it must be assigned before the window loads.
        /// </summary>
        public clsMyplanList mclsMPL;

        private string mstrTitle = "";
        public string WindowTitle
        {
            get
            {
                return mstrTitle;
            }
            set
            {
                mstrTitle = value;
            }
        }

        private int mintRelateType = 0;
        public int RelateType
        {
            get
            {
                return mintRelateType;
            }
            set
            {
                mintRelateType = value;
            }
        }

        private int mintRelateTabIndex = 0;
        public int RelateTabIndex
        {
            get
            {
                return mintRelateTabIndex;
            }
            set
            {
                mintRelateTabIndex = value;
            }
        }

        /// <summary>
        /// Paths picked so far. It is read by the caller after OK. Browsing again appends rather
        /// than replaces, and switching the radio buttons leaves it untouched.
        /// </summary>
        public List<String> mlstSelect = new List<string>();

        public wndRelateSelect()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.lblTitle.Content = mstrTitle;

            //----- 同時選択して設置する場合、初期状態はFileを選択 -----
            radioButton1.IsChecked = true;//Fileを選択

            for (int i = 0; i < mclsMPL.mlstRelateTab.Count; i++)
            {
                comboBox1.Items.Add(mclsMPL.mlstRelateTab[i]);
            }
            // Preselects the first tab, so the combo index matches the position in mlstRelateTab.
            comboBox1.SelectedIndex = 0;
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Shows a warning and returns without setting DialogResult, so the window stays open.
            if (mlstSelect.Count == 0)
            {
                System.Windows.MessageBox.Show("選択して下さい。", "Link-FileBoxへの登録", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            mintRelateTabIndex = comboBox1.SelectedIndex;
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Any state other than radioButton1 being checked counts as folder mode (1).
            if (radioButton1.IsChecked == true)
            {
                mintRelateType = 0;
            }
            else
            {
                mintRelateType = 1;
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (mintRelateType == 0)
            {//file

                System.Windows.Forms.OpenFileDialog ofdlg = new System.Windows.Forms.OpenFileDialog();
                ofdlg.FileName = "";
                ofdlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                ofdlg.Filter = "すべてのファイル(*.*)|*.*";
                ofdlg.FilterIndex = 0;
                ofdlg.Title = "開くファイルを選択してください";
                ofdlg.RestoreDirectory = true;
                ofdlg.CheckFileExists = true;
                ofdlg.CheckPathExists = true;
                // Multiselect lets FileNames return every chosen file at once.
                ofdlg.Multiselect = true;

                //ダイアログを表示する
                if(ofdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //ファイル名を設定する
                    mlstSelect.AddRange(ofdlg.FileNames);

                    string strbuf = "";
                    // Joins the file names of every entry in mlstSelect, including earlier picks.
                    // For example, x\a.txt and y\b.doc give "a.txt, b.doc".
                    for (int i = 0; i < mlstSelect.Count; i++)
                    {
                        //テキストボックスに表示する
                        if (i > 0)
                        {
                            strbuf += ", ";
                        }
                        strbuf += System.IO.Path.GetFileName(mlstSelect[i]);
                    }
                    textBox1.Text = strbuf;
                }
            }
            else
            {//folder

                // Folder mode adds a single path per browse, starting at the desktop, with no
                // option to create folders.
                System.Windows.Forms.FolderBrowserDialog ofdlg = new System.Windows.Forms.FolderBrowserDialog();
                ofdlg.Description = "フォルダを指定してください。";
                ofdlg.RootFolder = System.Environment.SpecialFolder.Desktop;
                ofdlg.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                ofdlg.ShowNewFolderButton = false;

                //ダイアログを表示する
                if (ofdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //フォルダ名を設定する
                    mlstSelect.Add(ofdlg.SelectedPath);

                    //テキストボックスに表示する
                    textBox1.Text = System.IO.Path.GetFileName(mlstSelect[0]);
                }
            }
        }
    }
}
