/*
 * Reads one planner data file, drops the parts the requested data kind leaves out, and builds a
 * face tree from the rest through the base class. The output setting and texture folder are set
 * first because tree building reads both.
 */
using DataFilter;

namespace TmpToSkpConverter
{
  /// <summary>
  /// Exposes the face tree it built as FaceGroup.
  /// </summary>
  internal class PlaReader : ReaderBase, I3dDataReader
  {
    // FLOOR は指定階の部品、STRUCTURAL は建物の部品(表示フラグ 1|8|64|32768)だけを読む
    public PlaReader(string fileName, PlannerFilterBuilder.KindOfData dataKind, uint floor, PlannerFilterBuilder.FloorDivision floorDivision)
    {
      FaceOutputSetting = new FaceOutputSetting(null);
      PlantTextureFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName));
      PlannerData.PlannerDataFile data = PlannerData.PlannerDataFile.Read(fileName);
      if (PlannerFilterBuilder.KindOfData.FLOOR == dataKind)
      {
        // FLOOR keeps only parts on the given floor; data kinds other than FLOOR and STRUCTURAL
        // keep every part.
        data.Parts.RemoveAll(part => part.Floor != floor);
      }
      else if (PlannerFilterBuilder.KindOfData.STRUCTURAL == dataKind)
      {
        data.Parts.RemoveAll(part => 0 == (part.DisplayFlag & 32841));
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
