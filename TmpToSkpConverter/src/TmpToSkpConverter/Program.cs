/*
 * Converts a .TMP or .PLA plan file into a .skp file from the command line. Main runs Run and
 * turns any exception into its message on standard error and exit code 1. Run splits the arguments
 * into file names and switch groups, and requires two or three files. It lets each switch write
 * into one shared OptionData, then picks a reader by the input's extension and passes the reader's
 * face group to the writer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TmpToSkpConverter
{
    /// <summary>
    /// TmpToSkpConverter input.TMP output.skp [parts-file] [switches]
    /// TmpToSkpConverter input.PLA output.skp [switches]
    /// The files come first; each switch takes the tokens after it up to the next switch.
    /// </summary>
    internal static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                Run(args);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        static void Run(string[] args)
        {
            List<IOptionSwitch> optionSwitches = new List<IOptionSwitch>();
            optionSwitches.Add(new FloorDivisionOptionSwitch());
            optionSwitches.Add(new OutputFileVersionOptionSwitch());
            optionSwitches.Add(new OutputSettingOptionSwitch());

            List<string> files = new List<string>();
            List<KeyValuePair<IOptionSwitch, List<string>>> groups = new List<KeyValuePair<IOptionSwitch, List<string>>>();
            foreach (string arg in args)
            {
                // Matching ignores case, and the first registered switch that lists the token
                // wins.
                IOptionSwitch optionSwitch = optionSwitches.Find(s => s.OptionStrings.Exists(o => string.Equals(o, arg, StringComparison.OrdinalIgnoreCase)));
                if (null != optionSwitch)
                {
                    // The switch token itself is the first element of its group.
                    groups.Add(new KeyValuePair<IOptionSwitch, List<string>>(optionSwitch, new List<string> { arg }));
                }
                else if (groups.Count > 0)
                {
                    // Once a switch has appeared, every later non-switch token belongs to it,
                    // file-like or not: "a.TMP b.skp X c" gives files a.TMP and b.skp and the
                    // group [X, c].
                    groups[groups.Count - 1].Value.Add(arg);
                }
                else
                {
                    files.Add(arg);
                }
            }
            // The optional parts file is the third file, so fewer than two or more than three
            // files is a usage error.
            if (files.Count < 2 || files.Count > 3)
            {
                throw new ArgumentException("使い方: TmpToSkpConverter 入力ファイル(.TMP|.PLA) 出力ファイル(.skp) [部品ファイル] [オプションスイッチ]");
            }

            OptionData optionData = new OptionData();
            foreach (KeyValuePair<IOptionSwitch, List<string>> group in groups)
            {
                // Groups are applied in command-line order.
                group.Key.SetValue(group.Value, optionData);
            }

            DataFilter.I3dDataReader reader;
            // Any other extension, or none, goes to the TMP reader.
            if (string.Equals(Path.GetExtension(files[0]), ".PLA", StringComparison.OrdinalIgnoreCase))
            {
                reader = new PlannerFilterBuilder().CreatePlaReader(files[0], PlannerFilterBuilder.KindOfData.ALL, 0, optionData.FloorDivision);
            }
            else
            {
                // A parts file is passed only when three files were given, otherwise null.
                reader = new PlannerFilterBuilder().CreateTmpReader(files[0], files.Count > 2 ? files[2] : null, optionData.OutputSettings, optionData.FloorDivision);
            }
            SkpDataFilter.SkpFilterBuilder.CreateWriter(files[1], optionData.OutputFileVersion).Write(reader.FaceGroup);
        }
    }
}
