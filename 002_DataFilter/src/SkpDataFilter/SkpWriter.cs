using System.IO;
using DataFilter;

namespace SkpDataFilter
{
    partial class SkpWriter : I3dDataWriter
    {
        /// <summary>
        /// 25.4 mm per inch.
        /// </summary>
        static double MILIMETER_PER_INCH = 25.4;
        string mpFileName;
        int mFileVersion;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SkpWriter(string fileName, int version)
        {
            this.mpFileName = Path.GetFullPath(fileName);
            this.mFileVersion = version;
        }

        /// <summary>
        /// With no version given, the file version is 7.
        /// </summary>
        public SkpWriter(string fileName)
        {
            this.mpFileName = Path.GetFullPath(fileName);
            this.mFileVersion = 7;
        }
    }

    /// <summary>
    /// Factory that hides the internal SkpWriter behind I3dDataWriter.
    /// </summary>
    public class SkpFilterBuilder
    {
        public static I3dDataWriter CreateWriter(string fileName, int version)
        {
            return new SkpWriter(fileName, version);
        }

        public static I3dDataWriter CreateWriter(string fileName)
        {
            return new SkpWriter(fileName);
        }
    }
}
