/*
 * Modal dialog that collects the settings for a new plan: its name, a new or existing group from
 * mclsMPL, a module size and a display area. The caller sets WindowTitle, DataDir and mclsMPL
 * before showing it. On load, the dialog lists the groups, sets a planner mode from license
 * probes, and then hides or fills the module controls. btnOK_Click validates the input in a fixed
 * order and copies the results into fields that the properties expose once DialogResult is true.
 * textBox1's focus handlers switch between a bare number while editing and a clamped,
 * comma-grouped number on display.
 */
using System;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace VelvaDex
{
    /// <summary>
    /// wndPlanMake.xaml の相互作用ロジック
    /// </summary>
    public partial class wndPlanMake : System.Windows.Window
    {
        private string mstrTitle = "";
        private string mstrDataDir = "";
        private string mstrPlanName = "";
        private string mstrGroupName = "";
        /// <summary>
        /// 0, 1 or 2 from the license probes in Window_Loaded; it stays 0 if no probe succeeds.
        /// </summary>
        private int mintPlannerMode;
        public clsMyplanList mclsMPL;
        /// <summary>
        /// 0 means a new group name is typed in txtGroupNew; 1 means an existing group is picked in
        /// cmbSelectGroup.
        /// </summary>
        private int mintGroupMode = 0;
        /// <summary>
        /// Module size in millimetres, parsed from textBox1 on OK.
        /// </summary>
        private long mlngModuleSize = 0;
        /// <summary>
        /// Index into comboBox1: 0 is 25m, 1 is 50m, 2 is 100m (the last only when the planner mode
        /// is above 0).
        /// </summary>
        private int mintDispArea = 0;

        public string WindowTitle
        {
            set { this.mstrTitle = value; }
            get { return this.mstrTitle; }
        }

        /// <summary>
        /// Folder that btnOK_Click searches for an existing .PLA file of the same name.
        /// </summary>
        public string DataDir
        {
            set { this.mstrDataDir = value; }
            get { return this.mstrDataDir; }
        }

        public string PlanName
        {
            set { this.mstrPlanName = value; }
            get { return this.mstrPlanName; }
        }

        /// <summary>
        /// Window_Loaded resets this to 0, so a value set before showing has no effect; read it
        /// after OK to know which group input was used.
        /// </summary>
        public int GroupMode
        {
            set { this.mintGroupMode = value; }
            get { return this.mintGroupMode; }
        }

        public string GroupName
        {
            set { this.mstrGroupName = value; }
            get { return this.mstrGroupName; }
        }

        /// <summary>
        /// Output only: valid after DialogResult is true, and 0 in planner mode 2.
        /// </summary>
        public long ModuleSize
        {
            set { this.mlngModuleSize = value; }
            get { return this.mlngModuleSize; }
        }

        public int DispArea
        {
            set { this.mintDispArea = value; }
            get { return this.mintDispArea; }
        }

        public wndPlanMake()
        {
            InitializeComponent();
        }

        //****************************************************************************
        //* About window load
        //* Window_Loaded
        //*
        //* Function Detail
        //* Window Load EventProcess
        //****************************************************************************
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // New-group mode is always the starting state, whatever the caller passed in.
            this.lblTitle.Content = mstrTitle;
            this.radioButton1.IsChecked = true;
            mintGroupMode = 0;
            // Groups are added in list order, so combo index i corresponds to mlstMplGroup[i].
            for (int intLoop = 0; intLoop < mclsMPL.mlstMplGroup.Count; intLoop++)
            {
                this.cmbSelectGroup.Items.Add(mclsMPL.mlstMplGroup[intLoop].mstrGroupName);
            }
            this.cmbSelectGroup.SelectedIndex = -1;

            TSLMCL10.CPasswordInterfaceCL cpici = null;
            // If the license object cannot be created, the message is shown and the rest of the
            // load is skipped. The mode then stays 0 and the module controls stay empty.
            try
            {
                cpici = new TSLMCL10.CPasswordInterfaceCL();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            bool blnCheckLisence;
            // Levels 0, 1 and 2 are probed in turn and the first success fixes the mode. For
            // example, if level 0 fails and level 1 passes, the mode is 1. If all three fail, the
            // mode keeps its default of 0.
            blnCheckLisence = cpici.CheckLisence(0, 2016);
            if (blnCheckLisence == false)
            {
                blnCheckLisence = cpici.CheckLisence(1, 2016);
                if (blnCheckLisence == false)
                {
                    blnCheckLisence = cpici.CheckLisence(2, 2016);
                    if (blnCheckLisence == true)
                    {
                        this.mintPlannerMode = 2;
                    }
                }
                else
                {
                    this.mintPlannerMode = 1;
                }
            }
            else
            {
                this.mintPlannerMode = 0;
            }
            // Released once the mode is known; it is not used afterwards.
            cpici.Dispose();

            // Mode 2 has no module settings, so those controls are hidden and btnOK_Click stores 0
            // for both values.
            if (this.mintPlannerMode == 2)
            {
                this.textBox1.Visibility = Visibility.Hidden;
                this.comboBox1.Visibility = Visibility.Hidden;
                this.label3.Visibility = Visibility.Hidden;
                this.label4.Visibility = Visibility.Hidden;
                this.label5.Visibility = Visibility.Hidden;
            }
            else
            {
                BribeRio.clsDirectory clsDir = new BribeRio.clsDirectory();
                int intSize = 1;
                int intMod = 910;
                System.Object objTemp;
                // Saved defaults are read from the registry: NEW_AREA is a combo index and
                // NEW_MODULE is a size in mm, with fallbacks of 1 (50m) and 910. Each stored value
                // is unboxed as int, so it must be held as a 32-bit integer.
                objTemp = clsDir.GetRegData((int)BribeRio.clsDirectory.enAppCode.eTSAPP_PLANNER, "Settings", "NEW_AREA");
                if (objTemp != null)
                {
                    intSize = (int)objTemp;
                }
                objTemp = clsDir.GetRegData((int)BribeRio.clsDirectory.enAppCode.eTSAPP_PLANNER, "Settings", "NEW_MODULE");
                if (objTemp != null)
                {
                    intMod = (int)objTemp;
                }
                this.textBox1.Text = intMod.ToString();
                this.comboBox1.Items.Add("25ｍ×25ｍ");
                this.comboBox1.Items.Add("50ｍ×50ｍ");
                // Above mode 0 the 100m area is offered and always preselected, ignoring the saved
                // NEW_AREA index.
                if (this.mintPlannerMode > 0)//premium
                {
                    this.comboBox1.Items.Add("100ｍ×100ｍ");
                    this.comboBox1.SelectedIndex = 2;
                }
                else
                {
                    this.comboBox1.SelectedIndex = intSize;
                }
            }
            this.txtPlanName.Focus();
        }

        //****************************************************************************
        //* About click close button
        //* Button_Close
        //*
        //* Function Detail
        //* Close Button Click EventProcess
        //****************************************************************************
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        //****************************************************************************
        //* 新規プランの入力内容を確認
        //* btnOK_Click
        //*
        //* Function Detail
        //* プラン名・グループ・モジュール設定を確認して確定する
        //*
        //* Arg
        //* sender    (I/O)
        //* e         (I/O)
        //****************************************************************************
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in this order: empty name, invalid characters, existing file, group, then
            // module. Each failure warns, focuses the offending control and returns without
            // setting DialogResult, so the window stays open.
            this.mstrPlanName = this.txtPlanName.Text;
            char[] chaInvalidFile = System.IO.Path.GetInvalidFileNameChars();
            if (this.mstrPlanName.Length == 0)
            {
                System.Windows.MessageBox.Show("プランナーファイル名を入力して下さい。", "新規プラン",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                this.txtPlanName.Focus();
                return;
            }
            //2017-11-07
            bool blnGood;
            blnGood = true;
            // Any character that is invalid in a file name rejects the name; for example, "A/B"
            // fails on '/'.
            foreach (char chaInvalid in chaInvalidFile)
            {
                if (this.mstrPlanName.IndexOf(chaInvalid) >= 0)
                {
                    blnGood = false;
                    break;
                }
            }
            if (blnGood == false)
            {
                System.Windows.MessageBox.Show("不正な文字が使用されています。", "新規プラン",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                this.txtPlanName.Focus();
                return;
            }
            //2017-11-07E
            if (File.Exists(mstrDataDir + "\\" + mstrPlanName + ".PLA") == true)
            {
                System.Windows.MessageBox.Show("入力されたプランは存在します。変更して下さい。", "新規プラン",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                this.txtPlanName.Focus();
                return;
            }
            // A new group name must be non-empty and must not match a group that mclsMPL already
            // reports.
            if (this.mintGroupMode == 0)
            {
                this.mstrGroupName = this.txtGroupNew.Text;
                if (this.mstrGroupName.Length == 0)
                {
                    System.Windows.MessageBox.Show("グループ名を入力して下さい。", "新規プラン",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.txtGroupNew.Focus();
                    return;
                }
                if (mclsMPL.IsGroupExist(this.mstrGroupName) == true)
                {
                    System.Windows.MessageBox.Show("同一名のグループが存在します。", "新規プラン",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.txtGroupNew.Focus();
                    return;
                }
            }
            else
            {
                // In existing-group mode, a group must be selected, and its displayed text becomes
                // the group name.
                if (this.cmbSelectGroup.SelectedIndex < 0)
                {

                    System.Windows.MessageBox.Show("グループを選択して下さい。", "新規プラン",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.cmbSelectGroup.Focus();
                    return;
                }
                this.mstrGroupName = this.cmbSelectGroup.Text;
            }
            string strTemp;
            if (this.mintPlannerMode == 2)
            {
                this.mlngModuleSize = 0;
                this.mintDispArea = 0;
            }
            else
            {
                strTemp = this.textBox1.Text;
                // Thousands separators from the LostFocus formatting are removed before parsing;
                // for example, "1,000" becomes 1000.
                this.mlngModuleSize = System.Convert.ToInt64(strTemp.Replace(",", ""));
                this.mintDispArea = this.comboBox1.SelectedIndex;
            }

            // Setting DialogResult closes the modal dialog and returns true from ShowDialog.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Switches between the two group inputs, clearing the combo selection in both cases.
            // New-group mode pre-fills the group name from the plan name; existing-group mode
            // empties it.
            if (this.radioButton1.IsChecked == true)
            {
                this.txtGroupNew.IsEnabled = true;
                this.txtGroupNew.Focus();
                this.cmbSelectGroup.IsEnabled = false;
                this.cmbSelectGroup.SelectedIndex = -1;
                this.mintGroupMode = 0;
                this.txtGroupNew.Text = this.txtPlanName.Text;
            }
            else
            {
                this.txtGroupNew.IsEnabled = false;
                this.cmbSelectGroup.IsEnabled = true;
                this.cmbSelectGroup.Focus();
                this.cmbSelectGroup.SelectedIndex = -1;
                this.mintGroupMode = 1;
                this.txtGroupNew.Text = "";
            }
        }

        private void txtPlanName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While a new group is being made, the group name follows the plan name as the user
            // types.
            if (this.mintGroupMode == 0)
            {
                this.txtGroupNew.Text = this.txtPlanName.Text;
            }
        }

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Kept in step with the combo, although btnOK_Click reads the index again anyway.
            this.mintDispArea = this.comboBox1.SelectedIndex;
        }

        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Limits are in millimetres. Unparsable text counts as 0, which is raised to the
            // minimum with a warning. For example, "12000" gives a warning and the text "10,000";
            // "abc" becomes "6". Fractions are rounded away by the format.
            const double dbmAreaMin = 6; //area 6mm
            const double dbmAreaMax = 10000; //area 10m
            string strTemp;
            double tempValue;

            strTemp = this.textBox1.Text;
            if (double.TryParse(strTemp, out tempValue) == false)
            {
                tempValue = 0;
            }
            if (tempValue < dbmAreaMin)
            {
                System.Windows.MessageBox.Show("モジュールは6mm以上を入力して下さい。", "モジュール設定",
                  MessageBoxButton.OK, MessageBoxImage.Warning);
                tempValue = dbmAreaMin;
            }
            if (tempValue > dbmAreaMax)
            {
                System.Windows.MessageBox.Show("モジュールは10000mm以下を入力して下さい。", "モジュール設定",
                  MessageBoxButton.OK, MessageBoxImage.Warning);
                tempValue = dbmAreaMax;
            }
            this.textBox1.Text = string.Format("{0:#,0}", tempValue);
        }

        private void textBox1_GotFocus(object sender, RoutedEventArgs e)
        {
            string strTemp;
            strTemp = this.textBox1.Text;
            // Commas are removed so the user edits a bare number; selecting all lets typing
            // replace it at once.
            if (strTemp.Length > 0)
            {
                this.textBox1.Text = strTemp.Replace(",", "");
                this.textBox1.SelectAll();
            }
        }

        private void textBox1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter moves focus to the area combo, which also runs the LostFocus clamping.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.comboBox1.Focus();
            }
        }

        // 2017-07-30
        private void textBox1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void textBox1_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Without marking the click handled, the mouse press would place the caret and undo
            // the select-all done in textBox1_GotFocus; the click only focuses an unfocused box.
            if (!tb.IsFocused)
            {
                tb.Focus();
                e.Handled = true;  // ここで、Handled を true に設定することがポイントです。
            }
        }
    }
}
