using System.Linq;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Timestamp client that takes a token only from the timestamp authority whose certificate has
    /// the expected subject serial number (the SERIALNUMBER of its subject name).
    /// </summary>
    internal class TsaClientWithSubjectSerialNumber : ITsaClient
    {
        private readonly TsaClientBouncyCastle inner;
        private readonly string subjectSerialNumber;

        public TsaClientWithSubjectSerialNumber(string url, string username, string password, string subjectSerialNumber)
        {
            this.inner = new TsaClientBouncyCastle(url, username, password);
            this.subjectSerialNumber = subjectSerialNumber;
        }

        public int GetTokenSizeEstimate()
        {
            return inner.GetTokenSizeEstimate();
        }

        public byte[] GetTimeStampToken(PdfPkcs7 caller, byte[] imprint)
        {
            byte[] token = inner.GetTimeStampToken(caller, imprint);
            if (!string.IsNullOrEmpty(subjectSerialNumber))
            {
                var timeStamp = new TimeStampToken(new CmsSignedData(token));
                var signer = timeStamp.GetCertificates().EnumerateMatches(timeStamp.SignerID).FirstOrDefault();
                if (signer == null || !signer.SubjectDN.GetValueList(X509Name.SerialNumber).Contains(subjectSerialNumber))
                    throw new TspValidationException("Časové razítko nevydala očekávaná autorita (" + subjectSerialNumber + ").");
            }
            return token;
        }
    }
}
