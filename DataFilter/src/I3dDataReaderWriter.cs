/*
 * Declares a reader that exposes one FaceGroup and a writer that takes one.
 */
namespace DataFilter
{
    public interface I3dDataReader
    {
        FaceGroup FaceGroup
        {
            get;
        }
    }

    public interface I3dDataWriter
    {
        void Write(FaceGroup faceGroup);
    }
}
