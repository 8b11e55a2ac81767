/*
 * A three-component double vector that, unlike Vertex, has setters, so FaceUtility can fill
 * instances in place as scratch. The copy constructor copies the three values, and a null source,
 * like the parameterless constructor, gives (0, 0, 0).
 */
namespace DataFilter
{
    public class Vector
    {
        private double mX;
        private double mY;
        private double mZ;

        public Vector(Vector vector)
        {
            if (null == vector)
            {
                mX = 0.0;
                mY = 0.0;
                mZ = 0.0;
            }
            else
            {
                mX = vector.mX;
                mY = vector.mY;
                mZ = vector.mZ;
            }
        }

        public Vector(double x, double y, double z)
        {
            mX = x;
            mY = y;
            mZ = z;
        }

        public Vector()
        {
            mX = 0.0;
            mY = 0.0;
            mZ = 0.0;
        }

        public double X
        {
            get { return mX; }
            set { mX = value; }
        }

        public double Y
        {
            get { return mY; }
            set { mY = value; }
        }

        public double Z
        {
            get { return mZ; }
            set { mZ = value; }
        }
    }
}
