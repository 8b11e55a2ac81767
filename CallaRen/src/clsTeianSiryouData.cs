using System.Collections.Generic;


namespace CallaRen
{
    /// <summary>
    /// 提案資料データ
    /// </summary>
    public class clsTeianSiryouData
    {
        /// <summary>
        /// 行
        /// </summary>
        public int         m_Row;
        /// <summary>
        /// 列
        /// </summary>
        public int         m_Col;
        /// <summary>
        /// 値
        /// </summary>
        public string      m_Value;
        /// <summary>
        /// 頁
        /// </summary>
        public int         m_PageNum;
        /// <summary>
        /// 行数
        /// </summary>
        public int         m_RowMax;
        /// <summary>
        /// 列数
        /// </summary>
        public int         m_ColMax;
        /// <summary>
        /// 認印番号
        /// </summary>
        public int         m_NinniDataNum;
        /// <summary>
        /// タイトル行
        /// </summary>
        public string      m_Title;
        /// <summary>
        /// 文字列1
        /// </summary>
        public string      m_Substr_1;
        /// <summary>
        /// 文字列2
        /// </summary>
        public string      m_Substr_2;
        /// <summary>
        /// 文字列3
        /// </summary>
        public string      m_Substr_3;
        /// <summary>
        /// 認印文字列
        /// </summary>
        public string      m_NinniText = "";
        /// <summary>
        /// 認印画像
        /// </summary>
        public string      m_NinniImage;
        /// <summary>
        /// 認印にブランクを含む
        /// </summary>
        public bool        m_Ninniiblank;
        /// <summary>
        /// 認印タイトル
        /// </summary>
        public string      m_NinniTitle;
        /// <summary>
        /// 工事名
        /// </summary>
        public string      m_KoujiName;
        /// <summary>
        /// 会社名
        /// </summary>
        public string      m_CompanyName;
        /// <summary>
        /// 提案資料モード
        /// </summary>
        public int         m_TeianDataMode;
        /// <summary>
        /// 頁数
        /// </summary>
        public int         m_PageCount;
        /// <summary>
        /// フォルダパス
        /// </summary>
        public string      m_FolderPath;
        /// <summary>
        /// 行
        /// </summary>
        public string      m_LineData;
        /// <summary>
        /// 数字リスト
        /// </summary>
        public List<clsNumber> lstNum = new List<clsNumber>();
        /// <summary>
        /// 付属画像
        /// </summary>
        public List<string> lstFuzokuImage = new List<string>();
        /// <summary>
        /// 積算対象
        /// </summary>
        public bool        m_Sekisantaisyou;
        /// <summary>
        /// 位置
        /// </summary>
        public FONTPOSITIONMODE m_Alignmet;
        /// <summary>
        /// 部材画像スタイル
        /// </summary>
        public int m_intBuzaiImgStyle;
        /// <summary>
        /// 部材画像サイズ
        /// </summary>
        public float m_fltBuzaiImgScale;
    }
}
