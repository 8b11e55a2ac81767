/*
 * Holds the public collections carried by each clsCreatePrintData instance; each is created empty
 * with the object, so callers can add to it straight away without a null check.
 */
using System.Collections.Generic;

namespace TSCreatePrintData
{
    public partial class clsCreatePrintData
    {
        public List<CallaRen.clsFigure> lstFigure = new List<CallaRen.clsFigure>();       //防災サインラベルライブラリ
        public List<CallaRen.clsTableDataCell> lstTableData = new List<CallaRen.clsTableDataCell>(); //帳票セル情報
        public List<CallaRen.clsTeianSiryouData> lstTeianData = new List<CallaRen.clsTeianSiryouData>(); //提案書セル情報
        /// <summary>
        /// Keys and values are strings; calling Add with a key already present throws, while
        /// assigning through the indexer replaces the value.
        /// </summary>
        public Dictionary<string, string> dicMasterRendo = new Dictionary<string, string>();       //マスタ連動項目

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsCreatePrintData()
        {
        }
    }
}
