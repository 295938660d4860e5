/*
 * Wraps the small XML record <aisDb> that holds an AIS type, a URL and PEM certificate text.
 * Create builds that record as a string, and the constructor parses one back. The properties read
 * its three child elements. The Compare methods match a stored record against given values: URLs
 * ignoring trailing slashes, types ignoring case, and certificates by the RSA public key parsed
 * from PEM.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using valvivex.servermanager;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;

namespace valvivex.servercore {
  public class AisDbWrapper {
    public readonly XmlDocument Doc;

    public AisDbWrapper(string xml) {
      Doc = new XmlDocument();
      // Leaving XmlResolver null keeps LoadXml from fetching DTDs or external entities named in
      // the text.
      Doc.XmlResolver = null;
      Doc.LoadXml(xml);
    }

    /// <summary>
    /// Returns null when the element is absent and trims surrounding whitespace, unlike
    /// Certificate, whose PEM text is returned as stored.
    /// </summary>
    public string AisType {
      get {
        string value = null;
        XmlElement aisTypeElement = Doc.SelectSingleNode("/aisDb/aisType") as XmlElement;
        if (aisTypeElement != null) {
          value = aisTypeElement.InnerText.Trim();
        }
        return value;
      }
    }

    public string AisUrl {
      get {
        string value = null;
        XmlElement aisAddressElement = Doc.SelectSingleNode("/aisDb/aisUrl") as XmlElement;
        if (aisAddressElement != null) {
          value = aisAddressElement.InnerText.Trim();
        }
        return value;
      }
    }

    public string Certificate {
      get {
        string value = null;
        XmlElement certificateElement = Doc.SelectSingleNode("/aisDb/certificate") as XmlElement;
        if (certificateElement != null) {
          value = certificateElement.InnerText;
        }
        return value;
      }
    }

    public static string Create(
      string aisType,
      string aisUrl,
      string certificate
    ) {
      StringBuilder sb = new StringBuilder();
      XmlWriterSettings settings = new XmlWriterSettings {
        OmitXmlDeclaration = true,
        Encoding = new UTF8Encoding(false)
      };
      // Values are written as element text, so the writer escapes characters such as < and &; no
      // XML declaration is emitted.
      using (XmlWriter writer = XmlWriter.Create(sb, settings)) {
        writer.WriteStartDocument();
        writer.WriteStartElement("aisDb");
        {
          writer.WriteElementString("aisType", aisType);
          writer.WriteElementString("aisUrl", aisUrl);
          writer.WriteElementString("certificate", certificate);
        }
        writer.WriteEndElement();
        writer.WriteEndDocument();
      }
      return sb.ToString();
    }

    public bool CompareAisUrl(string AisUrl) {
      string thisAddress = AisUrl ?? string.Empty;
      string thatAddress = this.AisUrl ?? string.Empty;
      return string.Compare(thisAddress.TrimEnd('/'), thatAddress.TrimEnd('/')) == 0;
    }

    public bool CompareCertificate(string certificate) {
      // Returns false when either PEM text is null, empty or does not read as an RSA key;
      // otherwise the parsed keys are compared, not the PEM strings.
      bool result = false;
      RsaKeyParameters givenKey = loadKeyFromPem(certificate);
      RsaKeyParameters ownKey = this.GetPublicKey();
      if ((givenKey != null) && (ownKey != null)) {
        result = ownKey.Equals(givenKey);
      }
      return result;
    }

    public RsaKeyParameters GetPublicKey() {
      return loadKeyFromPem(this.Certificate);
    }

    internal bool CompareAisType(String AisType) {
      return string.Compare(AisType, this.AisType, ignoreCase: true) == 0;
    }
    private static RsaKeyParameters loadKeyFromPem(string certificate) {
      RsaKeyParameters key = null;
      if (!string.IsNullOrEmpty(certificate)) {
        StringReader sr = new StringReader(certificate);
        PemReader pr = new PemReader(sr);
        key = pr.ReadObject() as RsaKeyParameters;
      }
      return key;
    }
  }
}
