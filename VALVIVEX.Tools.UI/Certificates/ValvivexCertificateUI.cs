using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// Certificate choice for the libraries: from the personal store (CurrentUser\My) or from a server
    /// repository. The certificate the selector names is taken when it is among the listed ones;
    /// otherwise the user picks one in a dialog (null when cancelled or none is listed).
    /// </summary>
    public class ValvivexCertificateUI : IValvivexCertificateUI2
    {
        public ICertificateFormSettings CreateCertificateFormSettings() => new CertificateFormSettings();

        public ICertificateSelector CreateCertificateSelector() => new CertificateSelector();

        public ICertificateSelector LoadCertificateSelector(string serializedCertificateSelector)
        {
            if (string.IsNullOrWhiteSpace(serializedCertificateSelector))
                return new CertificateSelector();
            using (var reader = new StringReader(serializedCertificateSelector))
                return (CertificateSelector)new XmlSerializer(typeof(CertificateSelector)).Deserialize(reader);
        }

        public string SaveCertificateSelector(ICertificateSelector certificateSelector)
        {
            var copy = new CertificateSelector
            {
                Issuer = certificateSelector?.Issuer,
                SerialNumber = certificateSelector?.SerialNumber,
                Thumbprint = certificateSelector?.Thumbprint
            };
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(CertificateSelector)).Serialize(writer, copy);
                return writer.ToString();
            }
        }

        public ICertificateDescriptor2 SelectCertificateFromPersonalStore(IntPtr dlgOwner, ICertificateSelector initCertificate)
        {
            var settings = new CertificateFormSettings();
            var listed = PersonalCertificates().Where(c => Fits(c, settings)).Cast<ICertificateDescriptor>().ToList();
            return (ICertificateDescriptor2)Choose(dlgOwner, listed, initCertificate, null);
        }

        public ICertificateDescriptor SelectCertificateFromServerStore(IntPtr dlgOwner, ICertificateFormSettings certificateFormSettings, ICertificateSelector initCertificate, ICertificateRepository catalog)
        {
            return SelectCertificateFromRepository(dlgOwner, certificateFormSettings, initCertificate, catalog, null);
        }

        public ICertificateDescriptor SelectCertificateFromRepository(IntPtr dlgOwner, ICertificateFormSettings certificateFormSettings, ICertificateSelector initCertificate, ICertificateRepository catalog, string caption)
        {
            if (catalog == null)
                throw new ArgumentNullException(nameof(catalog));
            var settings = certificateFormSettings ?? new CertificateFormSettings();
            var filter = settings as ICertificateFilter ?? new CertificateFormSettings
            {
                ShowCertificatesWithoutPrivateKey = settings.ShowCertificatesWithoutPrivateKey,
                ShowExpiredCertificates = settings.ShowExpiredCertificates
            };
            var listed = (catalog.LoadServerCertificates(filter) ?? new ICertificateDescriptor[0]).Where(c => Fits(c, settings)).ToList();
            return Choose(dlgOwner, listed, initCertificate, caption);
        }

        internal static IEnumerable<Certificate> PersonalCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>().Select(c => new Certificate(c)).ToList();
            }
            finally
            {
                store.Close();
            }
        }

        private static bool Fits(ICertificateDescriptor certificate, ICertificateFormSettings settings)
        {
            if (!(settings.ShowCertificatesWithoutPrivateKey ?? false) && !certificate.HasPrivateKey)
                return false;
            if (!(settings.ShowExpiredCertificates ?? false) && certificate.NotAfter < DateTime.Now)
                return false;
            var authorities = settings.SupportedAuthorities;
            return authorities == null || authorities.Length == 0
                || authorities.Any(a => certificate.Issuer?.IndexOf(a, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static ICertificateDescriptor Choose(IntPtr dlgOwner, IList<ICertificateDescriptor> listed, ICertificateSelector preferred, string caption)
        {
            var named = listed.FirstOrDefault(c => CertificateSelector.Names(preferred, c));
            if (named != null || listed.Count == 0)
                return named;
            using (var form = new CertificateSelectForm(caption, listed, preferred))
            {
                var owner = dlgOwner == IntPtr.Zero ? null : Control.FromHandle(dlgOwner);
                var answer = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                return answer == DialogResult.OK ? form.Selected : null;
            }
        }
    }
}
