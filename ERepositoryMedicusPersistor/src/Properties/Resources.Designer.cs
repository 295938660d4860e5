namespace ERepositoryMedicusPersistor.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings (Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ERepositoryMedicusPersistor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soubor s ID {0} nebyl v úložišti {1} nalezen..
        /// </summary>
        internal static string FILE_ID_0_NOT_FOUND_IN_REPOSITORY_1 {
            get {
                return ResourceManager.GetString("FILE_ID_0_NOT_FOUND_IN_REPOSITORY_1", resourceCulture);
            }
        }
    }
}
