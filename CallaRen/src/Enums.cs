using System.Windows.Forms;


namespace CallaRen
{
    #region 列挙型

    /// <summary>
    /// 図形種類
    /// </summary>
    public enum ZUKEITYPE
    {
        /// <summary>
        /// The default value, meaning no shape is selected.
        /// </summary>
        nothing,
        line,
        rect,
        ellipse,
        arrychar,
        rendokomoku,            //連度線用の項目
        table,                   //旧式報告書印刷対応の為のテーブル
        picture                   //画像
    }

    /// <summary>
    /// ドラッグ位置
    /// </summary>
    public enum DRAGMODE
    {
        UpperLeft,
        LowerRight,
        UpperRight,
        LowerLeft,
        Up,
        Low,
        Left,
        Right,
        Move,
        nothing
    }

    /// <summary>
    /// 画像の描画モード
    /// </summary>
    public enum IMGPAINTMODE
    {
        regular,
        gridpaint,
        formpaint
    }

    /// <summary>
    /// 線スタイル　開始線
    /// </summary>
    public enum PENSTARTCAP
    {
        regular,
        circle,
        arrow,
        fillarrow
    }

    /// <summary>
    /// 線スタイル　修了線
    /// </summary>
    public enum PENENDCAP
    {
        regular,
        circle,
        arrow,
        fillarrow
    }

    /// <summary>
    /// 編集モード
    /// </summary>
    public enum EDITMODE
    {
        /// <summary>
        /// This is the current mouse action: add a shape, change one, or remove one.
        /// </summary>
        drawing,
        editing,
        deleting
    }

    /// <summary>
    /// 文字の書き方向モード
    /// </summary>
    public enum FONTDIRECTIONMODE
    {
        /// <summary>
        /// Hwrite is horizontal text, Vwrite is vertical, and rotation is text at an angle.
        /// </summary>
        Hwrite,
        Vwrite,
        rotation
    }

    /// <summary>
    /// 文字の配置位置モード
    /// </summary>
    public enum FONTPOSITIONMODE
    {
        near,
        center,
        far
    }

    /// <summary>
    /// 文字の字体モード
    /// </summary>
    public enum FONTSTYLEMODE
    {
        regular,
        italic,
        bold,
        italic_bold
    }

    #endregion

}
