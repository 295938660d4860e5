/*
 * Read-only name–value marketing attributes and product, code and count modules exposed by token
 * readers.
 */
using System.Xml.Serialization;

namespace raldezo.Tokeny
{
    public interface ITokenMarketingAttr
    {
        string Name { get; }
        string Value { get; }
    }

    public interface ITokenModule
    {
        string Product { get; }
        string Code { get; }
        int Count { get; }
    }
}
