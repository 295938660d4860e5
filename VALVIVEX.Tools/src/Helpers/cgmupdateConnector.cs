/*
 * Turns a product name into a product code and reads deploy.xml from the directory of the running
 * process's executable. From the file it collects the hn and rv attributes of the s elements under
 * the product with that code. The pairs are sorted by hn and joined into one display line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using valvivex.lib;
using System.Xml;

namespace VALVIVEX.Tools.Helpers
{
    public class cgmupdateConnector : IValvivexUpdateConnector
    {
        public static string TryFindProductInfos(string productName)
        {
            string productcode = GetProductCodeByProductName2(productName);
            if (productcode == null)
                productcode = GetProductCodeByProductName2("PCDOKTOR");
            // The directory comes from the process's main module, not from this assembly's
            // location.
            string path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "deploy.xml");
            return getInfoFromDeployxml(productcode, path);
        }
        public string GetProductCodeByProductName(string productName)
        {
            return GetProductCodeByProductName2(productName);
        }

        #region Helper functions

        private static string formatOutput(SortedDictionary<string, string> infos)
        {
            string result = null;
            Int32 cnt = 0;
            foreach (var item in infos)
            {
                cnt++;
                if (string.IsNullOrEmpty(item.Key))
                {
                    // An empty hn sorts first and is shown with a fixed label instead of the key.
                    result += $"plná instalace - {item.Value} | ";
                }
                else
                {
                    // Example: entries "", "a" and "b" with values 5, 1 and 2 give "plná instalace
                    // - 5 | a - 1 | b - 2  "; the last item gets no separator. An empty dictionary
                    // yields null.
                    result += $"{item.Key} - {item.Value} {(infos.Count == cnt ? "" : "|")} ";
                }

            }
            return result;

        }

        private static string getInfoFromDeployxml(string productcode, string deployxmlpath)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, external resources referenced from the file are not fetched.
            xml.XmlResolver = null;
            xml.Load(deployxmlpath);
            // The predicate [@hn] limits the matches to s elements that have an hn attribute.
            var xpath = $"/deploy/product[@productCode=\"{productcode}\"]/s[@hn]";

            var nodes = xml.SelectNodes(xpath);

            SortedDictionary<string, string> infos = new SortedDictionary<string, string>();

            foreach (XmlElement item in nodes)
            {
                // A repeated hn value makes Add throw; an absent rv attribute reads as "".
                infos.Add(item.GetAttribute("hn"), item.GetAttribute("rv"));
            }
            return formatOutput(infos);

        }


        /// <summary>
        /// Metoda vrati productcode podle jmena produktu
        /// </summary>
        /// <param name="productName">AMICUS|DENTIST|CLINICOM|S4M|ADAM|PCDoktor|GPW</param>
        /// <returns></returns>
        private static string GetProductCodeByProductName2(string productName)
        {
            string result = null;

            // Matching ignores case; a null or unlisted name falls through to the default code.
            switch (productName?.ToUpperInvariant())
            {
                case "AMICUS":
                    result = "{F449DCDA-0C08-4356-A091-A20C6CB3672E}";// amicus
                    break;
                case "DENTIST+":
                case "DENTIST":
                    result = "{600362F4-875E-4F3C-80E4-134C8DEE4A4C}";//dentista
                    break;
                case "CLINICOM":
                case "S4M":
                    result = "{3ED5E236-8C33-44A9-8A5E-64780464A80E}";// acclinica
                    break;
                case "ADAM":
                    result = "{49420DC4-2353-4644-A9A3-B3FAA48BD8AC}";//adam
                    break;
                default:
                    result = "{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}";//deploy
                    break;
            }

            return result;
        }

        #endregion


    }
}
