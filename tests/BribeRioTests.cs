/*
 * Checks that clsDirectory reads an app's install folder, data folder and a named setting from
 * registry keys. It covers three cases: under the machine key, under the per-user key when no
 * machine key exists, and as empty strings and null when an app code has no key at all.
 */
using BribeRio;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class BribeRioTests
    {
        [Fact]
        public void FindsInstallAndDataFoldersAndSettingOfAnApp()
        {
            TestRegistry.SeedFiles((int)clsDirectory.enAppCode.eTSAPP_PLANNER, "/opt/planner/", "/srv/planner/");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANROVO\PLANNERPRO\00\Settings"))
            {
                // GetRegData is expected to reach this value from the app code, the section name
                // Settings and the value name alone, so the lookup must add the 00 level between
                // them itself.
                key.SetValue("NEW_MODULE", 910);
            }

            clsDirectory dir = new clsDirectory();
            Assert.Equal("/opt/planner/", dir.GetAppInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_PLANNER));
            Assert.Equal("/srv/planner/", dir.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_PLANNER));
            Assert.Equal(910, (int)dir.GetRegData((int)clsDirectory.enAppCode.eTSAPP_PLANNER, "Settings", "NEW_MODULE"));
        }

        [Fact]
        public void PerUserInstallIsFoundWhenTheMachineKeyIsMissing()
        {
            // The value is thrown away; the read is kept only for what getting TestRegistry.Root
            // does before any key is touched.
            string unused = TestRegistry.Root;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\LANROVO\ザ・提案ボード\FILES"))
                {
                    key.SetValue("INSTALL_DIRECTORY", "/home/user/teian/");
                    key.SetValue("APPDATA_DIRECTORY", "/home/user/teian-data/");
                }

                clsDirectory dir = new clsDirectory();
                Assert.Equal("/home/user/teian/", dir.GetAppInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_TEIAN));
                Assert.Equal("/home/user/teian-data/", dir.GetAppDataInstallDirectory((int)clsDirectory.enAppCode.eTSAPP_TEIAN));
            }
            finally
            {
                // Removes the whole per-user tree so this install does not carry over into other
                // tests.
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\LANROVO");
            }
        }

        [Fact]
        public void MissingKeyGivesEmptyFolderAndNoSetting()
        {
            string unused = TestRegistry.Root;
            clsDirectory dir = new clsDirectory();
            Assert.Equal("", dir.GetAppInstallDirectory(42));
            Assert.Equal("", dir.GetAppDataInstallDirectory(42));
            Assert.Null(dir.GetRegData(42, "Settings", "NEW_AREA"));
        }
    }
}
