using DataFilter;

namespace TmpToSkpConverter
{
  /// <summary>
  /// Exposes the face tree it built as FaceGroup.
  /// </summary>
  internal class PlaReader : ReaderBase, I3dDataReader
  {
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
