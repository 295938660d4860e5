/*
 * Both calls take customer data as an XML string and return a string.
 */
namespace valvivex.lib.Gdpr
{
    public interface IGdprZpracovatelskaSmlouvaKlient
    {
        bool FormatResult { get; set; }
        string IsAgreementSignedX(string sXMLCustomerData);
        string SignAgreement(string sXMLCustomerData);
    }
}
