namespace valvivex.isin.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("valvivex.isin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Icon adam
        {
            get
            {
                object obj = ResourceManager.GetObject("adam", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Amicus
        {
            get
            {
                object obj = ResourceManager.GetObject("Amicus", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon VALVIVEX
        {
            get
            {
                object obj = ResourceManager.GetObject("VALVIVEX", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Dentist
        {
            get
            {
                object obj = ResourceManager.GetObject("Dentist", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Medicus
        {
            get
            {
                object obj = ResourceManager.GetObject("Medicus", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Pcdent
        {
            get
            {
                object obj = ResourceManager.GetObject("Pcdent", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Pcdoktor
        {
            get
            {
                object obj = ResourceManager.GetObject("Pcdoktor", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string PRODUCT_NAME_FOR_ADAM
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_ADAM", resourceCulture);
            }
        }

        internal static string PRODUCT_NAME_FOR_AMICUS
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_AMICUS", resourceCulture);
            }
        }

        internal static string PRODUCT_NAME_FOR_DENTIST
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_DENTIST", resourceCulture);
            }
        }

        internal static string PRODUCT_NAME_FOR_MEDICUS
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_MEDICUS", resourceCulture);
            }
        }

        internal static string PRODUCT_NAME_FOR_PCDENT
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDENT", resourceCulture);
            }
        }

        internal static string PRODUCT_NAME_FOR_PCDOKTOR
        {
            get
            {
                return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDOKTOR", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap waiting
        {
            get
            {
                object obj = ResourceManager.GetObject("waiting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
