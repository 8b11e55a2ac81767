/*
 * A window with no code-behind logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace VelvaDex {
    /// <summary>
    /// wndWaitDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class wndWaitDialog : Window {
        public wndWaitDialog() {
            InitializeComponent();
        }
    }
}
