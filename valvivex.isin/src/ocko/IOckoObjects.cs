/*
 * Declares a disposable contract for objects holding an ID and a result that are saved to and
 * loaded from XML.
 */
using System;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ocko
{
    internal interface IOckoObjects : IDisposable
    {
        string ID { get; set; }

        OckoCommonProperty Result { get; set; }

        Xml SaveToXml(string root = "result");

        bool LoadFromXml(Xml xml);

        bool LoadFromString(string xml);

        void Clear();
    }
}
