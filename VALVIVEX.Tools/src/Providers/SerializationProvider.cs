/*
 * Selects a serializer by MIME type: ApplicationXml gives an XmlSerialization and ApplicationJson
 * gives a JsonSerialization. Each is created on first request and kept for later calls on the same
 * provider.
 */
using System;
using System.Diagnostics;
using VALVIVEX.Tools.Providers.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Serialization;

namespace VALVIVEX.Tools.Providers
{
    public class SerializationProvider : ISerializationProvider
    {
        #region Fields

        private JsonSerialization jsonSerialization;
        private XmlSerialization xmlSerialization;

        #endregion

        #region Implementations

        public TSerialization GetSerialization<TSerialization>(MimeType mimeType) where TSerialization : ISerialization
        {
            try
            {
                switch (mimeType)
                {
                    case MimeType.ApplicationXml:
                        // The double cast lets a concrete serializer reach the type parameter. If
                        // the serializer does not implement TSerialization, InvalidCastException
                        // is thrown and handled below.
                        return (TSerialization) (ISerialization) XmlSerialization;
                    case MimeType.ApplicationJson:
                        return (TSerialization) (ISerialization) JsonSerialization;
                    default:
                        throw new NotImplementedException(mimeType.ToString());
                }
            }
            catch (Exception e)
            {
                // Any other MIME type or a failed cast is traced, and default is returned, which
                // is null for reference types.
                Trace.WriteLine(e.Message);
                return default(TSerialization);
            }
        }

        #endregion

        #region Properties

        protected JsonSerialization JsonSerialization => jsonSerialization ?? (jsonSerialization = new JsonSerialization());
        protected XmlSerialization XmlSerialization => xmlSerialization ?? (xmlSerialization = new XmlSerialization());

        #endregion

    }
}
