using System.Resources;

using DataFilter;

namespace TmpToSkpConverter {
    /// <summary>
    /// Reads data into a face tree, which it exposes as FaceGroup.
    /// </summary>
    internal class TmpReader : ReaderBase, I3dDataReader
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
