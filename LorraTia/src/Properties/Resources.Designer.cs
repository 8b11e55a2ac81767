namespace LorraTia.Properties {
    
    
    /// <summary>
    /// The images of the progress marks: 矢印 while an item is being made, check when it is done.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LorraTia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap check {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("check")));
            }
        }
        
        internal static global::System.Drawing.Bitmap 矢印 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("矢印")));
            }
        }
    }
}
