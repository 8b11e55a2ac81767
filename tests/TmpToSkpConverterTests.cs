/*
 * Tests of the TmpToSkpConverter command line. The program's entry point is invoked in the test
 * process with stderr captured. Each test checks the exit code, the lines of the .skp text it
 * writes, or the error message. Coordinates in the output are inches, converted from millimetres:
 * 2800 mm / 25.4 = 110.2362.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class TmpToSkpConverterTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TmpToSkpConverter");

        /// <summary>Runs the converter's Main as the exe runs it; gives its exit code and what it wrote to stderr.</summary>
        static int Run(out string errors, params string[] args)
        {
            // The entry point is found through Assembly.Load by name, so no separate process is
            // started.
            MethodInfo main = Assembly.Load("TmpToSkpConverter").EntryPoint;
            TextWriter saved = Console.Error;
            StringWriter error = new StringWriter();
            // stderr is redirected for the run, and the finally block puts it back even if Main
            // throws. It also sets errors there, so the out value is filled before the return
            // completes.
            Console.SetError(error);
            try
            {
                // Main must return an int here, because the boxed result is unboxed with a cast.
                return (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetError(saved);
                errors = error.ToString();
            }
        }

        static string Output()
        {
            // Only a unique path is made here; the file itself is created by the converter.
            return Path.Combine(Path.GetTempPath(), "skp-" + Guid.NewGuid().ToString("N") + ".skp");
        }

        [Fact]
        public void TmpWithPartsFileIsConvertedWithTheSwitches()
        {
            string skp = Output();
            string errors;
            // The house file comes with a parts file, floor dividing, output version 8, a hidden
            // site and the inner parts left out.
            int code = Run(out errors, Path.Combine(Data, "house.TMP"), skp, Path.Combine(Data, "parts.TMP"),
                "/FloorDivided", "/OutputFileVersion", "8", "/Invisible", "site", "/NotOutput", "inner_parts");

            Assert.Equal(0, code);
            string[] lines = File.ReadAllLines(skp);
            string text = string.Join("\n", lines);
            // The first line carries the version requested with /OutputFileVersion.
            Assert.Equal("SKP version=8", lines[0]);
            // The wall reaching through both storeys is cut at 2800 mm (110.2362 in): its window stays below.
            Assert.Contains("  GROUP \"2階\" shown\n    GROUP \"外壁\" shown\n      GROUP \"外壁-1\" shown\n        FACE color=#FFE6DCC8 holes=0\n          OUTER (236.2205 0 196.8504) (0 0 196.8504) (0 0 110.2362) (236.2205 0 110.2362)", text);
            // The window's corners are x 1000–2000 mm and z 900–1800 mm: 39.3701–78.7402 and
            // 35.4331–70.8661 inches.
            Assert.Contains("INNER (39.3701 0 35.4331) (78.7402 0 35.4331) (78.7402 0 70.8661) (39.3701 0 70.8661)", text);
            // Glass material 10 gets the glass colour.
            Assert.Contains("GROUP \"窓-1\" shown\n        FACE color=#1E000000", text);
            Assert.Contains("GROUP \"特殊壁-1\" shown", text);
            // The /Invisible site switch marks the site group hidden, not omitted.
            Assert.Contains("GROUP \"敷地-1\" hidden", text);
            Assert.Contains("faces-camera", text);
            // /NotOutput inner_parts leaves out the table upstairs; the counter from the parts file is a common part.
            Assert.DoesNotContain("137.7953", text);
            // These are 3000, 100 and 900 mm in inches.
            Assert.Contains("(118.1102 3.937 35.4331)", text);
        }

        [Fact]
        public void PlaIsConverted()
        {
            string skp = Output();
            string errors;
            // With no switches, the output falls back to version 7, and every line of the file is
            // compared.
            Assert.Equal(0, Run(out errors, Path.Combine(Data, "house.PLA"), skp));
            Assert.Equal(new[]
            {
                "SKP version=7",
                "GROUP \"house\" shown",
                "  GROUP \"1階\" shown",
                "    GROUP \"床\" shown",
                "      GROUP \"床-1\" shown",
                "        FACE color=#FFC8B496 holes=0",
                "          OUTER (0 0 0) (157.4803 0 0) (157.4803 118.1102 0) (0 118.1102 0)",
                "    GROUP \"外壁\" shown",
                "      GROUP \"外壁-1\" shown",
                "        FACE color=#FFF0F0F0 holes=0",
                "          OUTER (0 0 0) (157.4803 0 0) (157.4803 0 94.4882) (0 0 94.4882)",
            }, File.ReadAllLines(skp));
        }

        [Theory]
        [InlineData("階分割の設定が複数回指定されています。", "/FloorDivided", "/FloorNotDivided")]
        [InlineData("不正なファイルバージョン\"x\"が指定されました。", "/OutputFileVersion", "x")]
        [InlineData("部位が指定されていません。", "/NotOutput")]
        [InlineData("不正な値\"extra\"が指定されました。", "/FloorDivided", "extra")]
        public void BadCommandLineIsRefused(string message, params string[] switches)
        {
            string skp = Output();
            // The input and output paths always come first, and the switches under test follow.
            string[] args = new string[switches.Length + 2];
            args[0] = Path.Combine(Data, "house.TMP");
            args[1] = skp;
            switches.CopyTo(args, 2);
            string errors;
            Assert.Equal(1, Run(out errors, args));
            Assert.Contains(message, errors);
            // A refused command line exits with 1, writes its reason to stderr and creates no
            // output file.
            Assert.False(File.Exists(skp));
        }

        [Fact]
        public void MissingInputFileIsRefused()
        {
            string errors;
            Assert.Equal(1, Run(out errors, Path.Combine(Data, "none.TMP"), Output()));
            // The error message names the missing input file.
            Assert.Contains("none.TMP", errors);
        }
    }
}
