/*
 * Holds fixed GUID strings as public static fields, with GetProductCode mapping a name to one of
 * them. Callers pass a name, and the switch upper-cases it before matching, so case does not
 * matter. Fields the switch does not name are reached only by direct reference.
 */
namespace valvivex.constants
{

    using System;

    public class Constants
    {

        public static readonly string AMCLIENT_PRODUCTCODE = "{58F33F03-A35F-4CE4-A9C8-89DD6273A32E}";

        public static readonly string AMCLIENT_UPGRADECODE = "{334E9E1E-BEF1-4DC2-8F6F-1341B8A6E04A}";

        public static readonly string AMICUS_PRODUCTCODE = "{F449DCDA-0C08-4356-A091-A20C6CB3672E}";

        public static readonly string AMICUS_UPGRADECODE = "{003EBA39-5018-4ADF-9830-297329E48AA6}";

        public static readonly string CGMCLIENT_PRODUCTCODE = "{3ED5E236-8C33-44A9-8A5E-64780464A80E}";

        public static readonly string CGMSERVER_PRODUCTCODE = "{8FE2C676-72E8-4024-9066-710FE32112E8}";

        public static readonly string CGMSERVER_UPGRADECODE = "{8A2E510B-CF05-40BD-B886-D14222ED8F81}";

        public static readonly string DENTIST_PRODUCTCODE = "{600362F4-875E-4F3C-80E4-134C8DEE4A4C}";

        public static readonly string DENTIST_UPGRADECODE = "{0A981058-751E-42EB-AE12-A01A5A45077A}";

        public static readonly string EBOOKING_PRODUCTCODE = "{CF314AF7-682B-4C77-B164-6FB0080D2726}";

        public static readonly string EBOOKING_UPGRADECODE = "{7A5EECF5-F226-4EDA-924E-C3322690E272}";

        public static readonly string ECOMMUNICATIONSERVER_PRODUCTCODE = "{3850A53F-8A0E-45E1-9F11-D801237D3694}";

        public static readonly string MEDICALNET_UPGRADECODE = "{FAE7BB61-CEBC-4D46-9D01-8A7572DA173C}";

        public static readonly string MEDICAL_PRODUCTCODE = "{0726B7A2-A8F4-4BE1-A086-A93E9A5BA5BC}";

        public static readonly string NIS_PRODUCTCODE = "{DAE0BCBC-03F9-4D57-B35D-3EB401D9C551}";

        public static readonly string NIS_UPGRADECODE = "{144990AA-7E4F-471D-BD24-D97824196814}";

        public static readonly string PCDOKTOR_PRODUCTCODE = "{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}";

        public static readonly string PCDOKTOR_UPGRADECODE = "{45211A73-AB14-4065-9DC7-9A70BAC599BA}";

        public static readonly string SETUP_COMPONENT_GUID = "{19D6CD19-7273-4CD4-9ABD-F98FC9334287}";
        /// <summary>
        /// Returns one of the PRODUCTCODE strings for eight recognised names. For example, "amicus"
        /// or "Amicus" both give AMICUS_PRODUCTCODE, and "dentist+" gives DENTIST_PRODUCTCODE. Any
        /// other name throws ArgumentException. A null name throws NullReferenceException from
        /// ToUpper before the switch is reached.
        /// </summary>
        public static string GetProductCode(string aisname)
        {
            string productCode = null;

            // ToUpper uses the current culture, so the case labels must be written in upper case
            // as they are here.
            switch (aisname.ToUpper())
            {
                case "PCDOKTOR":
                    productCode = Constants.PCDOKTOR_PRODUCTCODE;
                    break;
                case "AMICUS":
                    productCode = Constants.AMICUS_PRODUCTCODE;
                    break;
                case "DENTIST+":
                    productCode = Constants.DENTIST_PRODUCTCODE;
                    break;
                case "CGMSERVER":
                    productCode = Constants.CGMSERVER_PRODUCTCODE;
                    break;
                case "NIS":
                    productCode = Constants.NIS_PRODUCTCODE;
                    break;
                case "MEDICALNET":
                    productCode = Constants.MEDICAL_PRODUCTCODE;
                    break;
                case "EBOOKING":
                    productCode = Constants.EBOOKING_PRODUCTCODE;
                    break;
                case "AMCLIENT":
                    productCode = Constants.AMCLIENT_PRODUCTCODE;
                    break;
                // Unrecognised names throw instead of returning null, so callers always receive a
                // non-null code or an exception.
                default:
                    throw new ArgumentException("Neznamý typ aisu");
            }
            return productCode;
        }
    }
}
