/*
 * Parses the whole intro-screen request text into an AdelIntroScreen. The "config" child goes to
 * AdelConfigContainer and the "data" child to IntroScreenDataContainer. Any parse or
 * deserialization failure is logged and turned into a null result.
 */
using VALVIVEX.Tools.ADEL.Advert.DTO;
using valvivex.lib.Adel;
using VALVIVEX.Tools.Helpers;
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.Containers
{
    internal class IntroScreenContainer
    {
        #region "Protokolování rozhraní"

        /// <summary>
        /// Označení rozhraní.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IntroScreenContainer).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IntroScreenContainer)}", "1");

        #endregion

        #region "Zpracovani rozhraní"

        public static IAdelIntroScreen FromString(string value)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"+FromString()"}|{value}");
            IAdelIntroScreen item = new AdelIntroScreen();
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading never fetches external DTDs or entities.
            xmlDocument.XmlResolver = null;
            // Errors are traced whether or not the switch is on, and the method then returns null
            // rather than a partly filled item.
            try
            {
                xmlDocument.LoadXml(value);
                // SelectSingleNode finds only direct children of the root. A missing child makes
                // FromXml return null, and that null replaces the default part AdelIntroScreen
                // created.
                item.Config = AdelConfigContainer.FromXml(xmlDocument.DocumentElement.SelectSingleNode("config"));
                item.Data = IntroScreenDataContainer.FromXml(xmlDocument.DocumentElement.SelectSingleNode("data"));
            }
            catch (Exception ex) { Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"*FromString()"}|{ex}"); return null; }
            finally
            {
                xmlDocument?.RemoveAll();
                xmlDocument = null;
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"-FromString()"}|{value}");
            return item;
        }

        #endregion
    }
}
