using System.Windows;
using System.Windows.Controls;

namespace VelvaDex
{
    /// <summary>
    /// Interaction logic for wndSplashScreen.xaml
    /// </summary>
    public partial class wndSplashScreen : Window
    {
        public wndSplashScreen()
        {
            // InitializeComponent loads the XAML layout; named elements stay null until it runs.
            InitializeComponent();
        }

    }
}
