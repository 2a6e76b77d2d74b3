namespace TelmeRel.Properties {
    
    
    /// <summary>
    /// Strongly typed access to the toolbar images in Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TelmeRel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap I_tips {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("I_tips", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap PLCState {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PLCState", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap P_tips {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("P_tips", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap attribute {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("attribute", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap begin_monitor {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("begin_monitor", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap calculator {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("calculator", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap close {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("close", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap compile {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("compile", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap copy {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("copy", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap cut {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cut", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap exit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("exit", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap force {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("force", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap newproject {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("newproject", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap note {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("note", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap open {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("open", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap paste {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("paste", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap redo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("redo", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap save {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap saveas {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveas", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap stop_monitor {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("stop_monitor", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap undo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("undo", resourceCulture)));
            }
        }
    }
}
