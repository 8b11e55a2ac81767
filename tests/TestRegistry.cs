using System;
using System.IO;
using Microsoft.Win32;

namespace Tests
{
    /// <summary>
    /// A registry of the tests' own: Mono keeps HKLM as files under MONO_REGISTRY_PATH, set here once,
    /// before the first registry call of the test process.
    /// </summary>
    public static class TestRegistry
    {
        public static readonly string Root;

        static TestRegistry()
        {
            Root = Path.Combine(Path.GetTempPath(), "tests-registry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Root);
        }

        /// <summary>Writes the values the product's installer writes under PLANNERPRO\code\FILES.</summary>
        public static void SeedFiles(int appCode, string installDirectory, string appDataDirectory)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANROVO\PLANNERPRO\" + appCode.ToString("00") + @"\FILES"))
            {
                key.SetValue("INSTALL_DIRECTORY", installDirectory);
                key.SetValue("APPDATA_DIRECTORY", appDataDirectory);
            }
        }
    }
}
