namespace CallaRen
{
    /// <summary>
    /// 印刷設定
    /// </summary>
    public class clsPrintSet
    {
        public int a;
    }
}
