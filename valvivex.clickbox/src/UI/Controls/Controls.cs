/*
 * Provides two WinForms containers that paint a linear gradient behind their children, and a
 * certificate preparer for signing. CertText takes a user configuration and a certificate in its
 * constructor and checks it at once. It checks access to the private key, the signature algorithm
 * and the key usage, then builds the certificate path and checks every path certificate against
 * its revocation lists, with those lists cached in a folder. It then resolves the key material
 * that signing will use. The results are left in fields that callers read through properties.
 * CrlInfo, CspInfo, RevokedException and ExtendedWebClient are small helpers for that work.
 */
using Cert = valvivex.clickbox.Tools.Certifikaty;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Fills the whole client area with a gradient from FromColor to BackColor before the normal
    /// painting runs.
    /// </summary>
    public class GradientPanel : Panel
    {
        public Color FromColor { get; set; } = Color.Empty;

        /// <summary>
        /// Angle is in degrees, measured clockwise from the x-axis by the GDI+ brush, so the
        /// default of 90 blends from top to bottom.
        /// </summary>
        public float Angle { get; set; } = 90F;

        protected override void OnPaint(PaintEventArgs e)
        {
            // The brush spans ClientRectangle, so FromColor sits at one edge and BackColor at the
            // opposite edge along Angle.
            System.Drawing.Drawing2D.LinearGradientBrush lbr = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, FromColor, BackColor, Angle);
            e.Graphics.FillRectangle(lbr, ClientRectangle);

            // The base call comes after the fill, so the base control and any Paint handlers draw
            // on top of the gradient.
            base.OnPaint(e);
        }
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Does the same gradient fill as GradientPanel, for a GroupBox; the frame and caption are
    /// drawn afterwards by the base painting.
    /// </summary>
    public class GroupBoxGradient : GroupBox
    {
        public Color FromColor { get; set; } = Color.Empty;

        /// <summary>
        /// Angle has no initializer here, so it starts at 0 and the gradient runs left to right,
        /// unlike GradientPanel.
        /// </summary>
        public float Angle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush lbr = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, FromColor, BackColor, Angle);
            e.Graphics.FillRectangle(lbr, ClientRectangle);

            base.OnPaint(e);
        }
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Holds the user settings that CertText reads during validation.
    /// </summary>
    internal class ConfigurationUser
    {
        /// <summary>
        /// CacheInterval is in seconds; a cached revocation list older than this is downloaded
        /// again (3600 is one hour).
        /// </summary>
        public int CacheInterval { get; set; } = 3600;

        public bool Ocsp = false;

        public string PinToken = "";

        /// <summary>
        /// RequestTimeout is in seconds and is multiplied by 1000 for the web client, which then
        /// raises any value under 10000 ms to 10000.
        /// </summary>
        public int RequestTimeout = 10;
    }

    /// <summary>
    /// Checks a signing certificate and prepares what a signer needs: the path as BouncyCastle
    /// certificates, the revocation lists used, and either a BouncyCastle private key (Akp) or a
    /// CSP-backed RSA provider (Provider).
    /// </summary>
    internal class CertText
    {

        #region privateMembers

        private ConfigurationUser configurationUser = null;
        private string path = null, password = "";
        private Cert.Certificate certificate = null;
        /// <summary>
        /// When this is empty, processCert switches to the system temp folder and sets deleteCRLs,
        /// so downloaded lists are removed after use.
        /// </summary>
        private string pathCRLDisk = null;
        private bool deleteCRLs = false, oscpAdd = true;
        /// <summary>
        /// Gets one entry for each path certificate whose revocation list was checked, in path
        /// order.
        /// </summary>
        private List<CrlInfo> crls = new List<CrlInfo>();
        private byte[] ocsp = null;
        private AsymmetricKeyParameter akp = null;
        private RSACryptoServiceProvider provider = null;
        private string signatureAlgorithm = "";
        private X509Certificate[] chain = null;
        private iTextSharp.text.pdf.ITsaClient tsc = null;


        /// <summary>
        /// Enumerates installed cryptographic providers by index; processCert calls it twice per
        /// index, first to get the name length and then to fill the name.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptEnumProviders", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool CryptEnumProviders([MarshalAs(UnmanagedType.U4)] int dwIndex,
            [MarshalAs(UnmanagedType.U4)] int pdwReserved,
            [MarshalAs(UnmanagedType.U4)] int dwFlags,
            [MarshalAs(UnmanagedType.U4)] ref int pdwProvType,
            StringBuilder pszProvName,
            [MarshalAs(UnmanagedType.U4)] ref int pcbProvName);


        #endregion privateMembers



        #region publicMethods

        /// <summary>
        /// All checks run in the constructor, so a certificate that fails any of them throws
        /// ApplicationException here and no instance is returned.
        /// </summary>
        internal CertText(ConfigurationUser configurationUser, X509Certificate2 certificate)
        {
            this.configurationUser = configurationUser;
            this.certificate = new Cert.Certificate(certificate);
            processCert();

        }




        internal iTextSharp.text.pdf.ITsaClient Tsc
        {
            get { return tsc; }
            set { tsc = value; }
        }

        /// <summary>
        /// processCert fills this from the certificate when it is empty; later it is compared with
        /// "SHA1" and "MD5" when choosing a provider.
        /// </summary>
        internal string SignatureAlgorithm
        {
            get { return signatureAlgorithm; }
            set { signatureAlgorithm = value; }
        }

        internal X509Certificate[] Chain
        {
            get { return chain; }
        }
        internal AsymmetricKeyParameter Akp
        {
            get { return akp; }
        }
        /// <summary>
        /// This is set only when the key is reached through a named CSP; in that case Akp stays
        /// null.
        /// </summary>
        internal RSACryptoServiceProvider Provider
        {
            get { return provider; }
        }
        internal List<CrlInfo> CRLs
        {
            get { return crls; }
        }
        internal byte[] Ocsp
        {
            get { return ocsp; }
        }

        #endregion publicMethods


        #region privateMethods

        /// <summary>
        /// The steps run in a fixed order: key access, hash algorithm, key usage, path building,
        /// revocation per path certificate, then key material.
        /// </summary>
        private void processCert()
        {
            string alias = null;

            // An empty PIN leaves password as an empty string, so a PKCS#12 store is opened with
            // no password and no KeyPassword is set later.
            if (string.IsNullOrEmpty(configurationUser.PinToken))
            {
                password = "";
            }
            else
            {
                password = configurationUser.PinToken;
            }
            oscpAdd = configurationUser.Ocsp;


            // The choice of folder also decides how getNameCRLFile names the list files.
            if (string.IsNullOrEmpty(pathCRLDisk))
            {
                pathCRLDisk = System.IO.Path.GetTempPath();
                deleteCRLs = true;
            }

            // With a PKCS#12 file path, the key and certificate come from the store and replace
            // the certificate passed to the constructor.
            if (path != null)
            {
                var pk12File = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                Pkcs12Store pk12 = new Pkcs12StoreBuilder().Build();
                pk12.Load(pk12File, password.ToCharArray());
                pk12File.Close();
                // The first alias that holds a private key entry is taken; the loop stops at the
                // first match.
                foreach (string aliasTemp in pk12.Aliases)
                {
                    if (pk12.IsKeyEntry(aliasTemp))
                    {
                        if (pk12.GetKey(aliasTemp).Key.IsPrivate)
                        {
                            alias = aliasTemp;
                            break;
                        }
                    }
                }
                akp = pk12.GetKey(alias).Key;

                if (akp == null)
                {
                    throw new ApplicationException("Uložiště neobsahuje privátní klíč.");
                }

                // The certificate is rebuilt from its DER encoding so the later checks work on the
                // store's certificate.
                var certBouncy = pk12.GetCertificate(alias);
                certificate = new Cert.Certificate(new X509Certificate2(certBouncy.Certificate.GetEncoded()));
            }
            else
            {
                // For a certificate from a Windows store, the key must be both flagged and
                // readable; a read that throws means the token or store cannot be reached.
                if (!certificate.InnerCertificate.HasPrivateKey)
                {
                    throw new System.ApplicationException("Certifikát neobsahuje odkaz na privátní klíč.");
                }
                else
                {
                    bool keyOK = true;
                    try
                    {
                        if (certificate.InnerCertificate.PrivateKey == null)
                        {
                            keyOK = false;
                        }
                    }
                    catch
                    {
                        throw new System.ApplicationException("Certifikát nemá přístup k privátnímu klíči.\r\nProveďte kontrolu čipové karty (tokenu) nebo externího uložiště.");
                    }
                    if (!keyOK)
                    {
                        throw new System.ApplicationException("Certifikát neobsahuje odkaz na privátní klíč.");
                    }
                }
            }

            // The hash name comes from the certificate's own signature OID; for example
            // "1.2.840.113549.1.1.11" gives "SHA256".
            if (string.IsNullOrEmpty(SignatureAlgorithm))
            {
                SignatureAlgorithm = getAlgorithmRSA(certificate.InnerCertificate.SignatureAlgorithm.Value);
            }

            if (string.IsNullOrEmpty(SignatureAlgorithm))
            {
                throw new ApplicationException("Certifikát obsahuje nepodporovaný algoritmus podpisu.");
            }

            // KeyUsage is compared by enum name, so the certificate passes if its text contains
            // "NonRepudiation" or "DigitalSignature"; an empty value is rejected.
            if (!string.IsNullOrEmpty(certificate.KeyUsage))
            {
                if (certificate.KeyUsage.Contains(X509KeyUsageFlags.NonRepudiation.ToString()))
                {
                    //ok
                }
                else
                {
                    if (certificate.KeyUsage.Contains(X509KeyUsageFlags.DigitalSignature.ToString()))
                    {
                        //ok
                    }
                    else
                    {
                        throw new ApplicationException("Certifikát - 'použití klíče' - neobsahuje možnost digitální podpis.");
                    }
                }
            }
            else
            {
                throw new ApplicationException("Certifikát - 'použití klíče' - neobsahuje možnost digitální podpis.");
            }

            // The platform builds and checks the path at the current time; revocation is not
            // checked here but in the loop below.
            X509Chain chainVerifa = new X509Chain();
            chainVerifa.ChainPolicy.RevocationFlag = X509RevocationFlag.EndCertificateOnly;
            chainVerifa.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chainVerifa.ChainPolicy.VerificationTime = DateTime.Now;
            chainVerifa.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;

            // Any chain status entry fails the certificate, even when Build returns true, and the
            // message uses the first entry.
            if (!chainVerifa.Build(certificate.InnerCertificate) || chainVerifa.ChainStatus.Length != 0)
            {
                throw new ApplicationException("Certifikát - '" + chainVerifa.ChainStatus[0].Status + "' - " + chainVerifa.ChainStatus[0].StatusInformation);
            }


            // Chain holds one element per path certificate, starting with the end certificate, the
            // same order the CRL loop walks.
            if (chainVerifa.ChainElements.Count > 0)
            {
                chain = new X509Certificate[chainVerifa.ChainElements.Count];
            }
            else
            {
                throw new ApplicationException("Nepodařilo se načíst kompletní certifikáční cestu.");
            }

            int index = 0;
            X509CertificateParser certParser = new X509CertificateParser();
            // For each path element, its distribution point URLs are tried in order until one list
            // is loaded, verified and checked.
            foreach (X509ChainElement element in chainVerifa.ChainElements)
            {
                chain[index] = certParser.ReadCertificate(element.Certificate.RawData);
                string[] crlAddresses;
                try
                {
                    crlAddresses = CrlDistributionPoints.Urls(chain[index]);
                }
                catch
                {
                    throw new ApplicationException("Certifikát nelze zkontrolovat.");
                }

                // A certificate with no distribution points gets no revocation check and no
                // CrlInfo entry.
                if (crlAddresses != null)
                {
                    // Counts the URLs tried so the error handler can tell whether the failing URL
                    // was the last one.
                    int indexUrlAdress = 0;

                    foreach (string crlAddress in crlAddresses)
                    {
                        indexUrlAdress++;
                        try
                        {
                            // An empty URL skips the break below, so the next URL is tried; if
                            // every URL is empty, nothing is checked or recorded.
                            if (string.IsNullOrEmpty(crlAddress))
                                continue;

                            string nameFile = getNameCRLFile(crlAddress);
                            X509Crl crl = null;
                            int longCrl = 0;

                            // A cached file is reused only while it is younger than CacheInterval
                            // and the list inside is current.
                            if (System.IO.File.Exists(System.IO.Path.Combine(pathCRLDisk, nameFile)))
                            {
                                // For example, a file written at 10:00 with an interval of 3600 s
                                // expires at 11:00, so at 11:30 it is deleted and downloaded
                                // again.
                                if (System.IO.File.GetLastWriteTime(System.IO.Path.Combine(pathCRLDisk, nameFile)).AddSeconds(configurationUser.CacheInterval) < DateTime.Now)
                                {
                                    System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                                }
                                else
                                {
                                    longCrl = 0;
                                    crl = loadCRL(System.IO.Path.Combine(pathCRLDisk, nameFile), out longCrl);
                                    // A list whose ThisUpdate is still in the future, or whose
                                    // NextUpdate has already passed, is thrown away with its file.
                                    if (crl.ThisUpdate > DateTime.UtcNow || crl.NextUpdate.Value < DateTime.UtcNow)
                                    {
                                        crl = null;
                                        System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                                    }
                                }
                            }

                            // This is reached with no usable cached list, so the list is
                            // downloaded to the same file name.
                            if (crl == null)
                            {

                                try
                                {
                                    ExtendedWebClient myWebClient = new ExtendedWebClient();
                                    // With the default of 10 s this gives 10000 ms.
                                    myWebClient.Timeout = configurationUser.RequestTimeout * 1000;
                                    myWebClient.DownloadFile(crlAddress, System.IO.Path.Combine(pathCRLDisk, nameFile));
                                }
                                catch (Exception ex)
                                {
                                    // Removes any partial file so a later run does not take it for
                                    // a cached list.
                                    System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                                    throw new ApplicationException(string.Format("Seznam odvolaných certifikátu se nepodařilo stahnout.\r\n{0}", ex.Message));
                                }

                                longCrl = 0;
                                crl = loadCRL(System.IO.Path.Combine(pathCRLDisk, nameFile), out longCrl);
                                // A freshly downloaded list that is not current fails this URL;
                                // the generic handler below then tries the next URL.
                                if (crl.ThisUpdate > DateTime.UtcNow || crl.NextUpdate.Value < DateTime.UtcNow)
                                {
                                    crl = null;
                                    if (deleteCRLs)
                                    {
                                        System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                                    }

                                    throw new ApplicationException("Platnost seznamu odvolaných certifikátů vypršela nebo ještě nenastala.");
                                }
                            }

                            // The list must be signed by the issuer of the checked certificate, which is
                            // the next chain element, or the certificate itself for the root.
                            X509Certificate issuerCrl = index + 1 < chainVerifa.ChainElements.Count
                                ? certParser.ReadCertificate(chainVerifa.ChainElements[index + 1].Certificate.RawData)
                                : chain[index];
                            // A list whose signature does not match the issuer key is deleted, so
                            // it is never reused from the cache.
                            try
                            {
                                crl.Verify(issuerCrl.GetPublicKey());
                            }
                            catch
                            {
                                System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                                throw;
                            }

                            // In the temp folder the file is removed right away; the parsed list
                            // stays in memory in CrlInfo.
                            if (deleteCRLs)
                            {
                                System.IO.File.Delete(System.IO.Path.Combine(pathCRLDisk, nameFile));
                            }

                            // Revocation is checked only after the list has been found to be
                            // current and correctly signed.
                            if (crl.IsRevoked(chain[index]))
                            {
                                throw new RevokedException("Certifikát byl odvolán.");
                            }

                            CrlInfo crlInfo = new CrlInfo();
                            crlInfo.X509Crl = crl;
                            crlInfo.LongCrl = longCrl;
                            crlInfo.Url = crlAddress;
                            crlInfo.PathNameFile = System.IO.Path.Combine(pathCRLDisk, nameFile);
                            crlInfo.ThumbprintCert = element.Certificate.Thumbprint;
                            // An entry is added only for the URL that got this far; the break
                            // below then skips the remaining URLs.
                            CRLs.Add(crlInfo);
                        }
                        catch (RevokedException ex)
                        {
                            // Revocation gets its own handler, which comes first, so it ends
                            // validation at once instead of falling back to the next URL.
                            throw new ApplicationException(ex.Message);
                        }
                        catch (Exception ex)
                        {
                            // With three URLs, failures at the first and second continue to the
                            // next one; a failure at the third (3 >= 3) throws.
                            if (indexUrlAdress >= crlAddresses.Length)
                            {
                                throw new ApplicationException(string.Format("Chyba při stahování seznamu odvolaných certifikátů (CRL).\r\n{0}", ex.Message));
                            }
                            else
                            {
                                continue;
                            }
                        }
                        // Leaves the URL loop after the first URL that got through all the checks.
                        break;
                    }
                }
                index++;
            }

            // Reached only when the key was not loaded from a PKCS#12 store, so it belongs to the
            // certificate from the certificate store.
            if (akp == null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)certificate.InnerCertificate.PrivateKey;
                if (csp == null)
                {
                    throw new ApplicationException("Načtení bližších informací o privátním klíči se nezdařilo.");
                }
                // A key held under no CSP name (a runtime without Windows providers, e.g. Mono) is
                // taken as the certificate carries it and signs in code, as a PKCS#12 key does.
                if (string.IsNullOrEmpty(csp.CspKeyContainerInfo.ProviderName))
                {
                    // In this case Provider stays null and signing uses Akp.
                    akp = Org.BouncyCastle.Security.DotNetUtilities.GetRsaKeyPair(csp).Private;
                    return;
                }
                // The parameters point at the same key container, so the new provider opens the
                // existing key instead of creating one.
                CspParameters cspparams = new CspParameters();
                cspparams.ProviderName = csp.CspKeyContainerInfo.ProviderName;
                cspparams.ProviderType = csp.CspKeyContainerInfo.ProviderType;
                cspparams.KeyContainerName = csp.CspKeyContainerInfo.KeyContainerName;
                cspparams.KeyNumber = (int)csp.CspKeyContainerInfo.KeyNumber;
                cspparams.Flags = CspProviderFlags.UseUserProtectedKey;

                // A provider switch is tried only for a software key whose hash is neither SHA1
                // nor MD5.
                if (SignatureAlgorithm != "SHA1" && SignatureAlgorithm != "MD5" && !csp.CspKeyContainerInfo.HardwareDevice)
                {
                    // Only these two providers with ProviderType 1 trigger the switch; any other
                    // provider keeps its own name and type.
                    if (((cspparams.ProviderName.ToUpper().Trim() == "Microsoft Strong Cryptographic Provider".ToUpper()) && cspparams.ProviderType == 1) ||
                    ((cspparams.ProviderName.ToUpper().Trim() == "Microsoft Enhanced Cryptographic Provider v1.0".ToUpper()) && (cspparams.ProviderType == 1)))
                    {
                        // The provider name depends on the operating system major version; its
                        // type must be 24.
                        int cspType = 24;
                        string cspName = "";
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5)
                        {
                            //Windows XP
                            cspName = "Microsoft Enhanced RSA and AES Cryptographic Provider (Prototype)";
                        }
                        else
                        {
                            //Windows upper
                            cspName = "Microsoft Enhanced RSA and AES Cryptographic Provider";
                        }

                        List<CspInfo> csps = new List<CspInfo>();
                        int nIndex = 0, dwReserved = 0, dwFlags = 0, provType = 0, cbProvName = 0;
                        StringBuilder szProvName = new StringBuilder();
                        // The first call passes a null buffer to get the name length in
                        // cbProvName; the loop ends when no provider exists at nIndex.
                        while (CryptEnumProviders(nIndex, dwReserved, dwFlags, ref provType, null, ref cbProvName))
                        {
                            // The buffer is at least 200 characters, and larger when the reported
                            // length plus a terminator needs more.
                            szProvName.Capacity = 200;
                            if (szProvName.Capacity < cbProvName + 1)
                            {
                                szProvName.Capacity = cbProvName + 1;
                            }
                            if (CryptEnumProviders(nIndex, dwReserved, dwFlags, ref provType, szProvName, ref cbProvName))
                            {
                                CspInfo cspInf = new CspInfo();
                                cspInf.ProvName = szProvName.ToString();
                                cspInf.ProvType = provType;
                                csps.Add(cspInf);
                                // nIndex advances only after the name has been read, so each
                                // listed provider is stored once.
                                nIndex++;
                            }
                        }

                        // Clearing the name lets the check after the search tell whether a
                        // matching provider was found.
                        cspparams.ProviderName = null;

                        // Names are compared without regard to case or outer spaces, and the type
                        // must match as well.
                        foreach (CspInfo cspInf in csps)
                        {
                            if (cspInf.ProvName.ToUpper().Trim() == cspName.ToUpper().Trim() && cspInf.ProvType == cspType)
                            {
                                cspparams.ProviderName = cspInf.ProvName;
                                cspparams.ProviderType = cspInf.ProvType;
                                break;
                            }
                        }

                        if (string.IsNullOrEmpty(cspparams.ProviderName))
                        {
                            throw new ApplicationException(string.Format("Není nainstalovaný CSP '{0}'.", cspName));
                        }
                    }
                }

                // The PIN is passed to the provider as a SecureString only for hardware keys.
                if (!string.IsNullOrEmpty(password) && csp.CspKeyContainerInfo.HardwareDevice)
                {
                    SecureString secPass = new SecureString();

                    foreach (char cPass in password.ToCharArray())
                        secPass.AppendChar(cPass);

                    cspparams.KeyPassword = secPass;
                }

                // The provider opens the existing key container, possibly under the substituted
                // provider name, and callers reach it through Provider.
                provider = new RSACryptoServiceProvider(cspparams);
            }

        }


        /// <summary>
        /// Maps RSA signature OIDs to hash names; two OIDs both give "SHA1". Any other OID gives
        /// "", which processCert rejects.
        /// </summary>
        private string getAlgorithmRSA(string oid)
        {
            string algorithm = "";
            switch (oid)
            {
                case "1.2.840.113549.1.1.4":
                    algorithm = "MD5";
                    break;
                case "1.2.840.113549.1.1.5":
                    algorithm = "SHA1";
                    break;
                case "1.3.14.3.2.29":
                    algorithm = "SHA1";
                    break;
                case "1.2.840.113549.1.1.11":
                    algorithm = "SHA256";
                    break;
                case "1.2.840.113549.1.1.12":
                    algorithm = "SHA384";
                    break;
                case "1.2.840.113549.1.1.13":
                    algorithm = "SHA512";
                    break;
            }
            return algorithm;
        }
        /// <summary>
        /// Builds the file name that a revocation list is cached under in pathCRLDisk.
        /// </summary>
        private string getNameCRLFile(string url)
        {
            StringBuilder sb = new StringBuilder();
            // In the temp folder each call gets a new random name, so nothing is reused between
            // calls.
            if (deleteCRLs)
            {
                sb.Append(Guid.NewGuid().ToString() + ".crl");
            }
            else
            {
                // Otherwise the name is the machine name and the URL, with each character that is
                // invalid in a file name, such as '/', replaced by '_'. The same URL then maps to
                // the same file.
                sb.Append(Environment.MachineName + "_");
                foreach (char c in url.ToCharArray())
                {
                    bool ok = true;

                    foreach (char cInvalid in System.IO.Path.GetInvalidFileNameChars())
                    {
                        if (cInvalid == c)
                        {
                            ok = false;
                            break;
                        }
                    }

                    if (!ok)
                    {
                        sb.Append('_');
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the file as a DER CertificateList and returns its byte length in longCrl.
        /// </summary>
        private X509Crl loadCRL(string crlPath, out int longCrl)
        {
            X509Crl crl;
            try
            {
                byte[] crlBytes = System.IO.File.ReadAllBytes(crlPath);
                longCrl = crlBytes.Length;
                CertificateList obj = CertificateList.GetInstance(Asn1Object.FromByteArray(crlBytes));
                crl = new X509Crl(obj);
            }
            catch (Exception ex)
            {
                // A file that cannot be read or parsed is deleted before the exception is passed
                // on, so it is not reused from the cache.
                System.IO.File.Delete(crlPath);
                throw ex;
            }
            return crl;
        }


        /// <summary>
        /// An empty URL clears the time-stamp client; otherwise a client is made with the given
        /// URL, login and password.
        /// </summary>
        internal void AddTsa(string tsaURL, string tsaLogin, string tsaPwd)
        {
            if (string.IsNullOrEmpty(tsaURL))
            {
                tsc = null;
            }
            else
            {
                tsc = new iTextSharp.text.pdf.TsaClientBouncyCastle(tsaURL, tsaLogin, tsaPwd);
            }
        }

        /// <summary>
        /// Works like the three-argument overload but builds a TsaClientWithSubjectSerialNumber,
        /// which also receives the subject serial number.
        /// </summary>
        internal void AddTsa(string tsaURL, string tsaLogin, string tsaPwd, string tsaSubjectSerialNumber)
        {
            if (string.IsNullOrEmpty(tsaURL))
            {
                tsc = null;
            }
            else
            {
                tsc = new TsaClientWithSubjectSerialNumber(tsaURL, tsaLogin, tsaPwd, tsaSubjectSerialNumber);
            }
        }

        #endregion privateMethods
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Marks a revoked certificate so processCert can tell it apart from download or parsing
    /// errors.
    /// </summary>
    internal class RevokedException : ApplicationException
    {
        internal RevokedException(String message)
          : base(message)
        {
        }
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Records one checked revocation list and the thumbprint of the certificate it was checked
    /// against.
    /// </summary>
    internal class CrlInfo
    {
        internal string Url;
        internal string PathNameFile;
        internal X509Crl X509Crl;
        /// <summary>
        /// LongCrl is the list's size in bytes, taken from the file as loadCRL read it.
        /// </summary>
        internal int LongCrl;
        internal string ThumbprintCert;
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// Holds one entry from the provider enumeration: its name and its type number.
    /// </summary>
    internal class CspInfo
    {
        internal string ProvName;
        internal int ProvType;
    }
}

namespace valvivex.clickbox.UI.Controls
{
    /// <summary>
    /// A WebClient whose requests use a configurable timeout in milliseconds, with a floor of
    /// 10000.
    /// </summary>
    internal class ExtendedWebClient : WebClient
    {
        private int timeout = 100000;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                // Values under 10000 ms become 10000, so 5000 gives 10000 while 15000 is kept.
                if (value < 10000)
                {
                    timeout = 10000;
                    return;
                }
                timeout = value;
            }
        }
        /// <summary>
        /// Sets the timeout on each request as it is created, so a changed Timeout applies to the
        /// next download.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest req = base.GetWebRequest(address);
            if (req != null)
            {
                req.Timeout = Timeout;
            }
            return req;
        }
    }
}
