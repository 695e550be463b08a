namespace PadConnect.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PadConnect.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Button_First {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Button_First", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Button_Back {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Button_Back", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Button_Next {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Button_Next", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Button_Last {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Button_Last", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Zoom_in {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Zoom_in", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Zoom_out {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Zoom_out", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap actual {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("actual", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap fitpage {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fitpage", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap fitwidth {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fitwidth", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Edit {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Edit", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Wide_brush {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Wide_brush", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap print {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("print", resourceCulture))); }
        }

        internal static global::System.Drawing.Icon green {
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("green", resourceCulture))); }
        }

        internal static global::System.Drawing.Icon red {
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("red", resourceCulture))); }
        }
    }
}
