/*
 * Reads a main planner data file and, when a parts file name is given, appends that file's parts
 * marked as common parts, then builds one face tree named after the main file. The output settings
 * map is handed to the output setting before the tree is built, since building consults it for
 * each part.
 */
using System.Resources;

using DataFilter;

namespace TmpToSkpConverter {
    /// <summary>
    /// Reads data into a face tree, which it exposes as FaceGroup.
    /// </summary>
    internal class TmpReader : ReaderBase, I3dDataReader
    {
        // 部品ファイル(別ファイルの部品)の面は共通部品として読む
        public TmpReader(string fileName, string partsFileName,
                         System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> outputSettings,
                         PlannerFilterBuilder.FloorDivision floorDivision)
        {
            FaceOutputSetting = new FaceOutputSetting(outputSettings);
            PlantTextureFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName));
            PlannerData.PlannerDataFile data = PlannerData.PlannerDataFile.Read(fileName);
            if (null != partsFileName)
            {
                PlannerData.PlannerDataFile partsData = PlannerData.PlannerDataFile.Read(partsFileName);
                foreach (PlannerData.PlannerPart part in partsData.Parts)
                {
                    // The flag is set before CreateFaceTree, so output and visibility checks see
                    // these parts as common.
                    part.IsCommonParts = true;
                    data.Parts.Add(part);
                }
            }
            mpFaceGroup = CreateFaceTree(System.IO.Path.GetFileNameWithoutExtension(fileName), data.Parts, data.FloorLevels, floorDivision);
        }

        public virtual FaceGroup FaceGroup
        {
            get
            {
                return mpFaceGroup;
            }
        }

        private FaceGroup mpFaceGroup;
    }
}
