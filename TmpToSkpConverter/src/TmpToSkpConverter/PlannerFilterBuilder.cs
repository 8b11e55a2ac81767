/*
 * Creates the two data readers and parses command-line option switches into an OptionData. Each
 * IOptionSwitch exposes the switch names it answers to and a SetValue that receives the tokens of
 * one occurrence, switch first, and writes into a shared OptionData. Switch matching ignores case.
 * OptionData starts with an empty settings table, file version 7 and floor division DEFAULT, and
 * the nested settings dictionary it collects has the shape that CreateTmpReader and
 * FaceOutputSetting take.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TmpToSkpConverter
{
    public class PlannerFilterBuilder
    {
        public enum KindOfData
        {
            ALL,
            FLOOR,
            STRUCTURAL
        }

        public enum FloorDivision
        {
            DEFAULT,
            DIVIDED,
            NOT_DIVIDED
        };

        /// <summary>
        /// Hands its arguments straight to a new PlaReader, so each call returns a separate reader.
        /// </summary>
        public DataFilter.I3dDataReader CreatePlaReader(string fileName,
                  PlannerFilterBuilder.KindOfData dataKind,
                  uint floor,
                  PlannerFilterBuilder.FloorDivision floorDivision)
        {
            return new PlaReader(fileName, dataKind, floor, floorDivision);
        }

        /// <summary>
        /// outputSettings is expected in the shape OutputSettingOptionSwitch builds: outer key 0 or
        /// 1 for the kind, inner item number mapped to false.
        /// </summary>
        public DataFilter.I3dDataReader CreateTmpReader(string fileName, 
                                                        string partsFileName, 
                                                        System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> outputSettings, 
                                                        PlannerFilterBuilder.FloorDivision floorDivision)
        {
            return new TmpReader(fileName, partsFileName, outputSettings, floorDivision);
        }
    }

    /// <summary>
    /// Mutable target that the switches fill in turn; its setters do no validation.
    /// </summary>
    internal class OptionData
    {
        public OptionData()
        {
            this.mOutputSettings = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>>();
            // Version 7 stays in effect when /OutputFileVersion is never given.
            this.mOutputFileVersion = 7;
            // DEFAULT doubles as "not yet set", which FloorDivisionOptionSwitch relies on to
            // reject a second floor-division switch.
            this.mFloorDivision = PlannerFilterBuilder.FloorDivision.DEFAULT;
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> OutputSettings
        {
            get { return this.mOutputSettings; }
            set { this.mOutputSettings = value; }
        }

        public int OutputFileVersion
        {
            get { return this.mOutputFileVersion; }
            set { this.mOutputFileVersion = value; }
        }

        public PlannerFilterBuilder.FloorDivision FloorDivision
        {
            get { return this.mFloorDivision; }
            set { this.mFloorDivision = value; }
        }

        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> mOutputSettings;
        private int mOutputFileVersion;
        private PlannerFilterBuilder.FloorDivision mFloorDivision;
    }

    internal class FloorDivisionOptionSwitch : IOptionSwitch
    {
        public FloorDivisionOptionSwitch()
        {
            this.mpOptionStrings = new System.Collections.Generic.List<string>();
            this.mpOptionStrings.Add(FloorDivisionOptionSwitch.FLOOR_DIVIDED_OPTION_SWITCH);
            this.mpOptionStrings.Add(FloorDivisionOptionSwitch.FLOOR_NOT_DIVIDED_OPTION_SWITCH);
        }

        public virtual System.Collections.Generic.List<string> OptionStrings
        {
            get { return this.mpOptionStrings; }
        }

        /// <summary>
        /// values[0] is the switch as typed and must exist; any further token is an error.
        /// </summary>
        public virtual void SetValue(System.Collections.Generic.List<string> values, OptionData optionData)
        {
            // Checked before the values are looked at, so /FloorDivided followed by
            // /FloorNotDivided, or the same switch twice, throws on the second call with a message
            // that floor division was given more than once.
            if (PlannerFilterBuilder.FloorDivision.DEFAULT != optionData.FloorDivision)
            {
                throw new ArgumentException(
                            FloorDivisionOptionSwitch.FLOOR_DIVIDED_OPTION_SWITCH + ", " + FloorDivisionOptionSwitch.FLOOR_NOT_DIVIDED_OPTION_SWITCH + " :" + System.Environment.NewLine +
                            "階分割の設定が複数回指定されています。");
            }

            // Lower-casing both sides lets /floordivided and /FLOORDIVIDED match the declared
            // spelling.
            string tempOptionSwitch = values[0].ToLower();

            if (1 < values.Count)
            {
                throw new ArgumentException(
                            FloorDivisionOptionSwitch.FLOOR_DIVIDED_OPTION_SWITCH + ", " + FloorDivisionOptionSwitch.FLOOR_NOT_DIVIDED_OPTION_SWITCH + " :" + System.Environment.NewLine +
                            "不正な値\"" + values[1] + "\"が指定されました。");
            }

            if (FloorDivisionOptionSwitch.FLOOR_DIVIDED_OPTION_SWITCH.ToLower() == tempOptionSwitch)
            {
                optionData.FloorDivision = PlannerFilterBuilder.FloorDivision.DIVIDED;
            }
            else if (FloorDivisionOptionSwitch.FLOOR_NOT_DIVIDED_OPTION_SWITCH.ToLower() == tempOptionSwitch)
            {
                optionData.FloorDivision = PlannerFilterBuilder.FloorDivision.NOT_DIVIDED;
            }
            else
            {
                // Reached only when SetValue is called with a switch that is not in OptionStrings.
                throw new ArgumentException("不正なオプションスイッチ\"" + tempOptionSwitch + "\"が指定されました。");
            }
        }

        private System.Collections.Generic.List<string> mpOptionStrings;

        private static string FLOOR_DIVIDED_OPTION_SWITCH = "/FloorDivided";
        private static string FLOOR_NOT_DIVIDED_OPTION_SWITCH = "/FloorNotDivided";

    }

    internal class OutputFileVersionOptionSwitch : IOptionSwitch
    {
        public OutputFileVersionOptionSwitch()
        {
            this.mpOptionStrings = new System.Collections.Generic.List<string>();
            this.mpOptionStrings.Add(OPTION_SWITCH);
        }

        public virtual System.Collections.Generic.List<string> OptionStrings
        {
            get { return this.mpOptionStrings; }
        }

        /// <summary>
        /// Expects exactly the switch and one integer token: "/OutputFileVersion 8" sets version 8,
        /// while "/OutputFileVersion x" and a bare "/OutputFileVersion" throw. Unlike floor
        /// division, repeating the switch just overwrites the earlier version.
        /// </summary>
        public virtual void SetValue(System.Collections.Generic.List<string> values, OptionData optionData)
        {
            string outputFileVersion;

            string tempOptionSwitch = values[0].ToLower();

            if (OPTION_SWITCH.ToLower() == tempOptionSwitch)
            {

                if (2 <= values.Count)
                {
                    outputFileVersion = values[1];
                    int version = 0;
                    if (int.TryParse(outputFileVersion, out version))
                    {
                        // The extra-token check runs only after the number parses, so "x 9"
                        // reports the bad version x rather than the surplus 9.
                        if (2 < values.Count)
                        {
                            throw new ArgumentException(
                                        OPTION_SWITCH + " :" + System.Environment.NewLine +
                                        "不正な値\"" + values[2] + "\"が指定されました。");
                        }

                        optionData.OutputFileVersion = version;
                    }
                    else
                    {
                        throw new ArgumentException(
                                    OPTION_SWITCH + " :" + System.Environment.NewLine +
                                    "不正なファイルバージョン\"" + outputFileVersion + "\"が指定されました。");
                    }
                }
                else
                {
                    throw new ArgumentException(
                                OPTION_SWITCH + " :" + System.Environment.NewLine +
                                "ファイルバージョンを指定してください。");
                }
            }
            else
            {
                throw new ArgumentException("不正なオプションスイッチ\"" + tempOptionSwitch + "\"が指定されました。");
            }
        }

        private System.Collections.Generic.List<string> mpOptionStrings;

        private static string OPTION_SWITCH = "/OutputFileVersion";
    }

    internal class OutputSettingOptionSwitch : IOptionSwitch
    {
        /// <summary>
        /// The item-name tables map words to the numbers in OutputSettingEnumerators. They use the
        /// default string comparer, so item words are case-sensitive even though the switches are
        /// not.
        /// </summary>
        public OutputSettingOptionSwitch()
        {
            this.mpOptionStrings = new System.Collections.Generic.List<string>();
            this.mpOptionStrings.Add(INVISIBLE_OPTION_SWITCH);
            this.mpOptionStrings.Add(NOT_OUTPUT_OPTION_SWITCH);

            this.mpVisualityItems = new System.Collections.Generic.Dictionary<string, int>();
            this.mpOutputItems = new System.Collections.Generic.Dictionary<string, int>();

            this.mpVisualityItems.Add("building", 0);
            this.mpVisualityItems.Add("site", 1);
            this.mpVisualityItems.Add("outer_object", 2);
            this.mpVisualityItems.Add("dirt_floor", 3);
            this.mpVisualityItems.Add("parts", 4);
            this.mpVisualityItems.Add("parts_in_other_file", 5);
            this.mpVisualityItems.Add("plant", 6);
            this.mpVisualityItems.Add("inner_parts", 7);
            this.mpVisualityItems.Add("inner_window_and_door", 8);
            this.mpVisualityItems.Add("cage", 9);
            this.mpVisualityItems.Add("trough", 10);

            this.mpOutputItems.Add("site", 0);
            this.mpOutputItems.Add("outer_object", 1);
            this.mpOutputItems.Add("dirt_floor", 2);
            this.mpOutputItems.Add("parts", 3);
            this.mpOutputItems.Add("parts_in_other_file", 4);
            this.mpOutputItems.Add("inner_parts", 5);
            this.mpOutputItems.Add("cage", 6);
            this.mpOutputItems.Add("trough", 7);
       }

        public virtual System.Collections.Generic.List<string> OptionStrings
        {
            get { return this.mpOptionStrings; }
        }

        /// <summary>
        /// Records one item as false in the table chosen by the switch: "/Invisible parts" stores
        /// key 4 = false under OutputSettings[0], and "/NotOutput parts" stores key 3 = false under
        /// OutputSettings[1]. Tokens after the item are ignored.
        /// </summary>
        public virtual void SetValue(System.Collections.Generic.List<string> values, OptionData optionData)
        {
            string tempOptionSwitch = values[0].ToLower();
            int settingKind;

            if (INVISIBLE_OPTION_SWITCH.ToLower() == tempOptionSwitch)
            {
                // Replaced with the declared spelling so that error messages show it rather than
                // the lower-cased input.
                tempOptionSwitch = INVISIBLE_OPTION_SWITCH;
                settingKind = (int)OutputSettingEnumerators.SettingKinds.VISUALITY;
            }
            else if(NOT_OUTPUT_OPTION_SWITCH.ToLower() == tempOptionSwitch)
            {
                tempOptionSwitch = NOT_OUTPUT_OPTION_SWITCH;
                settingKind = (int)OutputSettingEnumerators.SettingKinds.OUTPUT;
            }
            else
            {
                throw new ArgumentException("不正なオプションスイッチ\"" + tempOptionSwitch + "\"が指定されました。");
            }

            if (2 > values.Count)
            {
                throw new ArgumentException(
                            tempOptionSwitch + " :" + System.Environment.NewLine +
                            "部位が指定されていません。");
            }

            string item = values[1];
            int itemValue;

            if ((int)OutputSettingEnumerators.SettingKinds.VISUALITY == settingKind)
            {
                // Unknown item words, including wrong case such as "Parts", are skipped silently
                // rather than rejected.
                if (!this.mpVisualityItems.ContainsKey(item))
                {
                    return;
                }

                itemValue = this.mpVisualityItems[item];
            }
            else
            {
                if (!this.mpOutputItems.ContainsKey(item))
                {
                    return;
                }

                itemValue = this.mpOutputItems[item];
            }

            System.Collections.Generic.Dictionary<int, bool> tempSettings;

            if (optionData.OutputSettings.ContainsKey(settingKind))
            {
                tempSettings = optionData.OutputSettings[settingKind];

                // A repeated item is ignored; since only false is ever stored, the table ends up
                // the same.
                if (tempSettings.ContainsKey(itemValue))
                {
                    return;
                }
            }
            else
            {
                // Created on first use, so a kind appears in OutputSettings only after one of its
                // items is given; FaceOutputSetting treats a missing kind as a null table.
                tempSettings = new System.Collections.Generic.Dictionary<int, bool>();

                optionData.OutputSettings.Add(settingKind, tempSettings);
            }

            tempSettings.Add(itemValue, false);
        }

        private System.Collections.Generic.List<string> mpOptionStrings;
        private System.Collections.Generic.Dictionary<string, int> mpVisualityItems;
        private System.Collections.Generic.Dictionary<string, int> mpOutputItems;

        private static string INVISIBLE_OPTION_SWITCH = "/Invisible";
        private static string NOT_OUTPUT_OPTION_SWITCH = "/NotOutput";
    }
}
