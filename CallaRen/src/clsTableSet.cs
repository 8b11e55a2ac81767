/*
 * Holds a table's layout settings (row heights, counts, colours, column widths, font) with its
 * cell list and a list of proposal data entries. The copy constructor copies the settings field by
 * field and rebuilds the cell list from copies of each source cell.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CallaRen
{
    /// <summary>
    /// 表設定
    /// </summary>
    public class clsTableSet
    {
        /// <summary>
        /// タイトル行の高さ
        /// </summary>
        public float m_TitleRowheight;
        /// <summary>
        /// 行の高さ
        /// </summary>
        public float m_Rowheight;
        /// <summary>
        /// 行数
        /// </summary>
        public int m_RowCount;
        /// <summary>
        /// 列数
        /// </summary>
        public int m_ColumnCount;
        /// <summary>
        /// タイトル背景色
        /// </summary>
        public Color m_TitleBackColor;
        /// <summary>
        /// 名称背景色
        /// </summary>
        public Color m_MeisyoBackColor;
        /// <summary>
        /// その他の背景色
        /// </summary>
        public Color m_OtherBackColor;
        /// <summary>
        /// 線の色
        /// </summary>
        public Color m_PenColor;
        /// <summary>
        /// 列幅
        /// </summary>
        public float[] m_ColumnWidth;
        /// <summary>
        /// 平面設定の右の線の太さ
        /// </summary>
        public float m_HeimenWidth;
        /// <summary>
        /// フォント種別
        /// </summary>
        public string m_FontKind;
        /// <summary>
        /// フォント色
        /// </summary>
        public Color m_FontColor;

        /// <summary>
        /// Cells of the table; a copy made by the copy constructor gets its own cell objects in the
        /// source's order.
        /// </summary>
        public List<clsTableDataCell> lstCell = new List<clsTableDataCell>();
        /// <summary>
        /// The copy constructor leaves this out, so a copied table starts with this list empty.
        /// </summary>
        public List<clsTeianSiryouData> lstTeianData = new List<clsTeianSiryouData>();

        public clsTableSet()
        {
        }
        /// <summary>
        /// A null argument throws NullReferenceException at the first field read.
        /// </summary>
        public clsTableSet(clsTableSet cTableSet)
        {
            this.m_TitleRowheight = cTableSet.m_TitleRowheight;
            this.m_Rowheight = cTableSet.m_Rowheight;
            this.m_RowCount = cTableSet.m_RowCount;
            this.m_ColumnCount = cTableSet.m_ColumnCount;
            this.m_TitleBackColor = cTableSet.m_TitleBackColor;
            this.m_MeisyoBackColor = cTableSet.m_MeisyoBackColor;
            this.m_OtherBackColor = cTableSet.m_OtherBackColor;
            this.m_PenColor = cTableSet.m_PenColor;
            // Only the array reference is copied, so both tables share one column width array and
            // an element changed through either is seen by both.
            this.m_ColumnWidth = cTableSet.m_ColumnWidth;
            this.m_HeimenWidth = cTableSet.m_HeimenWidth;
            this.m_FontKind = cTableSet.m_FontKind;
            this.m_FontColor = cTableSet.m_FontColor;

            lstCell.Clear();
            for (int i = 0; i < cTableSet.lstCell.Count; i++)
            {
                // Copying through the cell's own copy constructor means later edits to these cells
                // leave the source's cells unchanged.
                clsTableDataCell cCell = new clsTableDataCell(cTableSet.lstCell[i]);
                this.lstCell.Add(cCell);
            }
        }
    }
}
