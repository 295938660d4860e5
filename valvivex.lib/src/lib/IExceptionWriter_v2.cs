/*
 * Adds a ToXml overload whose caller chooses the root name.
 */
using System;
using System.Xml;

namespace valvivex.lib
{
    public interface IExceptionWriter_v2 : IExceptionWriter, IDisposable
    {
        XmlDocument ToXml(string rootname);
    }
}
