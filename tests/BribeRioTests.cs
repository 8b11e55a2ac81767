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
            TestRegistry.SeedFiles(10, "/opt/eigyou/", "/srv/eigyou/");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANROVO\PLANNERPRO\10\Settings"))
            {
                key.SetValue("NEW_MODULE", 910);
            }

            clsDirectory dir = new clsDirectory();
            Assert.Equal("/opt/eigyou/", dir.GetAppInstallDirectory(10));
            Assert.Equal("/srv/eigyou/", dir.GetAppDataInstallDirectory(10));
            Assert.Equal(910, (int)dir.GetRegData(10, "Settings", "NEW_MODULE"));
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
