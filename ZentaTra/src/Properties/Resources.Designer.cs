namespace ZentaTra.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスが使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZentaTra.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティを
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   cur00008 に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] cur00008 {
            get {
                object obj = ResourceManager.GetObject("cur00008", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   cur00009 に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] cur00009 {
            get {
                object obj = ResourceManager.GetObject("cur00009", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   cur00010 に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] cur00010 {
            get {
                object obj = ResourceManager.GetObject("cur00010", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   cur00011 に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] cur00011 {
            get {
                object obj = ResourceManager.GetObject("cur00011", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   dmouse_sh に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] dmouse_sh {
            get {
                object obj = ResourceManager.GetObject("dmouse_sh", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Movesel に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] Movesel {
            get {
                object obj = ResourceManager.GetObject("Movesel", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap 全ページ印刷アイコン {
            get {
                object obj = ResourceManager.GetObject("全ページ印刷アイコン", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap 現ページ印刷アイコン {
            get {
                object obj = ResourceManager.GetObject("現ページ印刷アイコン", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
