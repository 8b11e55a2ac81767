/*
 * Names the integer keys used by the option tables. SettingKinds selects the outer table
 * (visibility or output), and the other two enums number the items inside each table, matching the
 * numbers that OutputSettingOptionSwitch stores and FaceOutputSetting reads.
 */
using System.Windows.Forms;

namespace TmpToSkpConverter
{
    public class OutputSettingEnumerators
    {
        public enum SettingKinds
        {
            VISUALITY = 0,
            OUTPUT = 1,
        }

        public enum VisualitySettingItems
        {
            BUILDING_VISUALITY = 0,
            SITE_VISUALITY = 1,
            OUTER_OBJECT_VISUALITY = 2,
            DIRT_FLOOR_VISUALITY = 3,
            PARTS_VISUALITY = 4,
            PARTS_IN_OTHER_FILE_VISUALITY = 5,
            PLANT_VISUALITY = 6,
            INNER_PARTS_VISUALITY = 7,
            INNER_WINDOW_AND_DOOR_VISUALITY = 8,
            CAGE_VISUALITY = 9,
            TROUGH_VISUALITY = 10
        }

        /// <summary>
        /// Output numbering is separate from visibility numbering; building, plant and inner
        /// window-and-door have no output item.
        /// </summary>
        public enum OutputSettingItems
        {
            SITE_OUTPUT = 0,
            OUTER_OBJECT_OUTPUT = 1,
            DIRT_FLOOR_OUTPUT = 2,
            PARTS_OUTPUT = 3,
            PARTS_IN_OTHER_FILE_OUTPUT = 4,
            INNER_PARTS_OUTPUT = 5,
            CAGE_OUTPUT = 6,
            TROUGH_OUTPUT = 7
        }
    }
}
