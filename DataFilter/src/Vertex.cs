/*
 * An immutable 3D point: with only getters, moving a point means building a new Vertex, which is
 * how FaceUtility.FlattenFace rewrites list entries. Copying from a null source gives the origin
 * (0, 0, 0).
 */
namespace DataFilter
{
    public class Vertex
    {
        private double mX;
        private double mY;
        private double mZ;

        public Vertex(Vertex vertex)
        {
            if (null == vertex)
            {
                mX = 0.0;
                mY = 0.0;
                mZ = 0.0;
            }
            else
            {
                mX = vertex.mX;
                mY = vertex.mY;
                mZ = vertex.mZ;
            }
        }

        public Vertex(double x, double y, double z)
        {
            mX = x;
            mY = y;
            mZ = z;
        }

        public double X
        {
            get { return mX; }
        }

        public double Y
        {
            get { return mY; }
        }

        public double Z
        {
            get { return mZ; }
        }   
    }
}
