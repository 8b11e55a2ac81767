/*
 * An immutable U, V pair: both constructors set the values once and there are no setters.
 */
namespace DataFilter
{
    public class TextureCoordinate
    {
        private double mU;
        private double mV;
        /// <summary>
        /// Copies another coordinate's values; a null source gives (0, 0) instead of throwing.
        /// </summary>
        public TextureCoordinate(TextureCoordinate coordinate)
        {
            if (null == coordinate)
            {
                mU = 0;
                mV = 0;
            }
            else
            {
                mU = coordinate.mU;
                mV = coordinate.mV;
            }
        }
        public TextureCoordinate(double u, double v)
        {
            mU = u;
            mV = v;
        }
        public double U
        {
            get { return mU; }
        }
        public double V
        {
            get { return mV; }
        }
    }
}
