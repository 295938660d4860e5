/*
 * Builds a JSON object holding a password and a Base64-encoded certificate, returned by getObject.
 */
using Newtonsoft.Json.Linq;
using System;

namespace VALVIVEX.Tools.cgmserver
{
    class ImportCertificateInputBuilder
    {
        JObject obj;

        public ImportCertificateInputBuilder()
        {
            obj = new JObject();
        }

        public JObject getObject()
        {
            return obj;
        }

        public void setPassword(string value)
        {
            // JObject.Add throws when the key already exists, so each setter works once per
            // builder.
            obj.Add("password", value);
        }

        public void setRawCertificate(byte[] value)
        {
            if (value != null)
            {
                obj.Add("rawCertificate", Convert.ToBase64String(value));
            }
            else
            {
                // A null certificate is stored as an empty string, not left out.
                obj.Add("rawCertificate", "");
            }
        }
    }
}
