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
            TestRegistry.SeedFiles(0, "/opt/planner/", "/srv/planner/");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANROVO\PLANNERPRO\00\Settings"))
            {
                key.SetValue("NEW_MODULE", 910);
            }

            clsDirectory dir = new clsDirectory();
            Assert.Equal("/opt/planner/", dir.GetAppInstallDirectory(0));
            Assert.Equal("/srv/planner/", dir.GetAppDataInstallDirectory(0));
            Assert.Equal(910, (int)dir.GetRegData(0, "Settings", "NEW_MODULE"));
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
