using System.Drawing;

namespace CallaRen
{
    /// <summary>
    /// 数値
    /// </summary>
    public class clsNumber
    {
        /// <summary>
        /// 数値
        /// </summary>
        public string m_Num;
        /// <summary>
        /// 横幅
        /// </summary>
        public float m_szw;
        /// <summary>
        /// 縦幅
        /// </summary>
        public float m_szh;
        /// <summary>
        /// 座標x
        /// </summary>
        public float m_posX;
        /// <summary>
        /// 座標y
        /// </summary>
        public float m_posY;
        /// <summary>
        /// 前景色
        /// </summary>
        public Color m_forecolor;
        /// <summary>
        /// 背景色
        /// </summary>
        public Color m_backcolor;
    }
}
