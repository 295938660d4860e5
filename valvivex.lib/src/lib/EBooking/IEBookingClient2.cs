/*
 * Declares ImportDataFromAIS2, which takes an XmlElement, and Open2, which takes an IOpenStruct.
 */
using System.Xml;

namespace valvivex.lib.EBooking
{
    public interface IEBookingClient2
    {
        void ImportDataFromAIS2(XmlElement element);
        void Open2(IOpenStruct spenStruct);
    }
}
