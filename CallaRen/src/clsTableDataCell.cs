using System.Drawing;

namespace CallaRen
{
    /// <summary>
    /// 表データ
    /// </summary>
    public class clsTableDataCell
    {
        /// <summary>
        /// 行
        /// </summary>
        public int m_Row;
        /// <summary>
        /// 列
        /// </summary>
        public int m_Col;
        /// <summary>
        /// 属性
        /// </summary>
        public int m_Attr;
        /// <summary>
        /// 配置
        /// </summary>
        public FONTPOSITIONMODE m_Alignmet;
        /// <summary>
        /// フォントスタイル
        /// </summary>
        public System.Drawing.FontStyle m_FntStyle;
        /// <summary>
        /// 値
        /// </summary>
        public string m_Value;
        /// <summary>
        /// 一意キー
        /// </summary>
        public string m_strUniqueKey = "";
        /// <summary>
        /// セル背景色
        /// </summary>
        public Color m_ClrCellBackColor = System.Drawing.Color.White;
        /// <summary>
        /// アクティブセルを表示する
        /// </summary>
        public bool m_blnDispActiveCell;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsTableDataCell()
        { }
        /// <summary>
        /// Copyコンストラクタ
        /// </summary>
        /// <param name="d"></param>
        public clsTableDataCell(clsTableDataCell d)
        {
            // Every field is copied from d, so a null d throws NullReferenceException. Strings are
            // immutable and Color and the enums are value types, so the copy and d share no state
            // that either side can change.
            this.m_Row = d.m_Row;
            this.m_Col = d.m_Col;
            this.m_Attr = d.m_Attr;
            this.m_Alignmet = d.m_Alignmet;
            this.m_FntStyle = d.m_FntStyle;
            this.m_Value = d.m_Value;
            // The unique key is copied unchanged, so the copy and d hold the same key.
            this.m_strUniqueKey = d.m_strUniqueKey;
            this.m_ClrCellBackColor = d.m_ClrCellBackColor;
            this.m_blnDispActiveCell = d.m_blnDispActiveCell;
        }
    }
}
