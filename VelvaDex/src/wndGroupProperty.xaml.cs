/*
 * A modal WPF dialog for editing a group's sort row and creation date. The caller sets
 * WindowTitle, GroupName, SortIndex and DtMakeFile before ShowDialog, and Window_Loaded copies
 * them into the controls. The ten toggle buttons act as a single-choice selector for the sort
 * index. OK stores the picked date and returns true. The close and cancel buttons return false,
 * after which the caller reads the properties back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace VelvaDex
{
    /// <summary>
    /// wndGroupProperty.xaml の相互作用ロジック
    /// </summary>
    public partial class wndGroupProperty : Window
    {
        public clsMyplanList mclsMPL;
        private String mstrTitle = "";
        private String mstrGroupName = "";
        private String mstrSortIndex = "";
        private DateTime mdtmMakeFile = DateTime.Now;

        /// <summary>
        /// The constructor replaces this placeholder array with the real buttons from the XAML.
        /// </summary>
        private ToggleButton[] tglButtons = new ToggleButton[10];
        /// <summary>
        /// Index i here pairs with tglButtons[i]. The round trip depends on each button's Content
        /// text matching its string, because the check handler stores Content while loading
        /// compares against this list.
        /// </summary>
        private String[] strSortIndexs = { "あ", "か", "さ", "た", "な", "は", "ま", "や", "ら", "わ" };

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
        public string GroupName
        {
            get
            {
                return mstrGroupName;
            }
            set
            {
                mstrGroupName = value;
            }
        }
        public string SortIndex
        {
            get
            {
                return mstrSortIndex;
            }
            set
            {
                mstrSortIndex = value;
            }
        }
        public DateTime DtMakeFile
        {
            get
            {
                return mdtmMakeFile;
            }
            set
            {
                mdtmMakeFile = value;
            }
        }


        public wndGroupProperty()
        {
            InitializeComponent();
            tglButtons = new ToggleButton[] { toggleButton1, toggleButton2, toggleButton3, toggleButton4, toggleButton5, toggleButton6, toggleButton7, toggleButton8, toggleButton9, toggleButton10 };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblTitle.Content = mstrTitle;
            lblGroupName.Content = mstrGroupName;
            datePicker1.SelectedDate = mdtmMakeFile;



            // With no match, for example an empty SortIndex, every button stays unchecked.
            for (int i = 0; i < strSortIndexs.Length; i++)
            {
                if (strSortIndexs[i].Equals(mstrSortIndex))
                {
                    // Setting IsChecked raises the Checked event, so toggleButton_Checked also
                    // runs here and clears the other buttons.
                    tglButtons[i].IsChecked = true;
                    break;
                }
            }
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // If the picker was cleared, the earlier date is kept: the caller's value, or
            // DateTime.Now when none was given.
            if (datePicker1.SelectedDate.HasValue)
            {
                mdtmMakeFile = (DateTime)datePicker1.SelectedDate;
            }

            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton tgl = (ToggleButton)sender;
            // SortIndex changes as soon as a button is checked, not on OK. A cancelled dialog
            // therefore still leaves the new value in the property.
            mstrSortIndex = tgl.Content.ToString();

            for (int i = 0; i < tglButtons.Length; i++)
            {
                if (!tgl.Equals(tglButtons[i]))
                {
                    // Unchecking every other button keeps at most one selected.
                    tglButtons[i].IsChecked = false;
                }
            }
        }

    }
}
