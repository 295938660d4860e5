/*
 * Deserializes the "data" node of an intro-screen request into IntroScreenData. The node is first
 * copied into a document of its own, then passed through XmlHelpers.TagNameToLower to meet the
 * DTO's lowercase element names.
 */
using valvivex.lib.Adel;
using VALVIVEX.Tools.ADEL.Advert.DTO;
using VALVIVEX.Tools.Helpers;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.Containers
{
    internal class IntroScreenDataContainer
    {

        #region "Protokolování rozhraní"

        /// <summary>
        /// Označení rozhraní.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IntroScreenDataContainer).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IntroScreenDataContainer)}", "1");

        #endregion

        public static IAdelIntroScreenData FromXml(XmlNode data)
        {
            IAdelIntroScreenData item = null;
            // A null or empty node yields null. Errors from loading or deserializing are not
            // caught here; they reach IntroScreenContainer.FromString, whose catch handles them.
            if ((data == null) || data.OuterXml.IsNullOrEmpty()) { return item; }

            XmlDocument document = new XmlDocument();
            document.LoadXml(data.OuterXml);
            using (StringReader stream = new StringReader(XmlHelpers.TagNameToLower(document).OuterXml))
            {
                var serializer = new XmlSerializer(typeof(IntroScreenData));
                item = (IAdelIntroScreenData)serializer.Deserialize(stream);
            }
            return item;
        }
    }
}
