/*
 * Turns a config XML node into an IAdelConfig: the node goes through XmlHelpers.TagNameToLower,
 * and the result is deserialized as AdelConfig, whose element names are all lowercase.
 * IntroScreenContainer calls it for the "config" child.
 */
using VALVIVEX.Tools.ADEL.Advert.DTO;
using valvivex.lib.Adel;
using VALVIVEX.Tools.Helpers;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.Containers
{
    internal class AdelConfigContainer
    {
        public static IAdelConfig FromXml(XmlNode xmlConfig)
        {
            IAdelConfig config = null;
            // A missing node or empty outer XML returns null, not a default config.
            if ((xmlConfig == null) || xmlConfig.OuterXml.IsNullOrEmpty()) { return config; }

            using (StringReader stream = new StringReader(XmlHelpers.TagNameToLower(xmlConfig).OuterXml))
            {
                var serializer = new XmlSerializer(typeof(AdelConfig));
                config = (IAdelConfig)serializer.Deserialize(stream);
            }
            return config;
        }
    }
}
