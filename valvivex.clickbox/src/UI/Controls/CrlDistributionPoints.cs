using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>The CRL addresses a certificate names (its CRL distribution points extension); the signing checks them.</summary>
    internal static class CrlDistributionPoints
    {
        public static string[] Urls(X509Certificate certificate)
        {
            var urls = new List<string>();
            Asn1OctetString value = certificate.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (value == null) return urls.ToArray();
            CrlDistPoint points = CrlDistPoint.GetInstance(Asn1Object.FromByteArray(value.GetOctets()));
            foreach (DistributionPoint point in points.GetDistributionPoints())
            {
                if (point.DistributionPointName?.PointType != DistributionPointName.FullName) continue;
                foreach (GeneralName name in GeneralNames.GetInstance(point.DistributionPointName.Name).GetNames())
                    if (name.TagNo == GeneralName.UniformResourceIdentifier)
                        urls.Add(DerIA5String.GetInstance(name.Name).GetString());
            }
            return urls.ToArray();
        }
    }
}
