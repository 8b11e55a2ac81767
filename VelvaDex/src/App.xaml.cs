using System.Collections.Generic;
using System.Windows;

namespace VelvaDex
{
    /// <summary>
    /// The plan manager. Its statics are what the controls read: the licence's premium membership, the proposal and
    /// pack modes, the command line that is handed on to the planner, and the planner's program name.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>Premium-only actions (opening files with other applications) need this.</summary>
        public static bool IsPremiumMember = false;
        /// <summary>1: started for the proposal board; plans, images and links are dragged out.</summary>
        public static int TeianMode = 0;
        /// <summary>0 once the planner has been started from here.</summary>
        public static int PackMode = 1;
        /// <summary>The command line, handed on to the planner after /MYPLAN_MODE.</summary>
        public static List<string> mlstParameter = new List<string>();
        /// <summary>The planner's program, in its program folder.</summary>
        public static string mstrPlannerExe = "Planner.exe";

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            mlstParameter = new List<string>(e.Args);

            // The licence check stays in force: without the licence the premium-only actions stay off.
            using (TSLMCL10.CPasswordInterfaceCL objPassword = new TSLMCL10.CPasswordInterfaceCL())
            {
                IsPremiumMember = objPassword.IsPremiumMember();
            }

            wndSplashScreen splash = new wndSplashScreen();
            splash.Show();
            MainWindow main = new MainWindow();
            MainWindow = main;
            main.Show();
            splash.Close();
        }
    }
}
