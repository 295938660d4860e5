/*
 * Contract for one vaccination service call: user and data XML go to a named service with a chosen
 * HTTP method and response handling, and the result wrapper and any exception are then exposed.
 */
using valvivex.Tools;
using System;
using System.Runtime.InteropServices;
using valvivex.isin.Tools.XmlAdaptor;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.ockovani.modules;

namespace valvivex.isin.ocko
{
    [ComVisible(false)]
    [Guid("27D59829-1606-43C1-9B64-B6DACD752884")]
    interface IOckoServices : IDisposable
    {
        Xml xmlUser { get; }
        Xml xmlData { get; }

        Exception Exception { get; }


        IOckoDataWrapper Vysledek { get; }

        int ToIStream(IStream xmlOutput);

        string ToString();

        int Send(string services, RequestMethod reqMethod, ResponseType reqType);
    }

}
