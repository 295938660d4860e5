/*
 * Authenticates a local caller of a WCF service and fills an AuthResult. Login accepts only
 * loopback callers and decrypts the CMS-enveloped password with a certificate embedded in the
 * assembly, then strips an optional 16-byte salt. It checks one fixed user name against a
 * day-count password and every other name against Active Directory through adCheck. adCheck
 * validates through a PrincipalContext, re-checks empty passwords with the raw LDAP bind in
 * adCheckRaw, and copies the account's GUID, names and e-mail into AuthInfo. A session id is put
 * into the shared result only on success.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Web;
using valvivex.lib;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using System.Security.Principal;
using System.DirectoryServices;

namespace valvivex.servercore {
  public class AuthResultWrapper {
    /// <summary>
    /// Length in bytes of the salt prefix that Login strips from the decrypted password.
    /// </summary>
    private const int GUIDLENGTH = 16;
    private AuthResult result;

    public AuthResultWrapper() {
      result = new AuthResult();
    }
    private AuthResultWrapper(AuthResult result) {
      this.result = result;
    }

    public AuthResult Result { get { return result; } }

    public static bool adCheckRaw(string accountName, string password, string domain) {
      bool foundUser = false;
      using (DirectoryEntry de = new DirectoryEntry("LDAP://" + domain, accountName, password))
      using (DirectorySearcher ds = new DirectorySearcher(de)) {
        string strFilter = string.Format("(&(objectCategory=user)(sAMAccountName={0}))", accountName);
        ds.Filter = strFilter;
        try {
          SearchResult result = ds.FindOne();
          foundUser = result != null;
        } catch (DirectoryServicesCOMException exception) {
          if (exception.ExtendedError == -2146893044) { // SEC_E_LOGON_DENIED
            foundUser = false;
          } else {
            throw;
          }
        }
      }
      return foundUser;
    }

    public void Login(string username, string passwordEnc, out AuthInfo authInfo, AdConfig adConfig) {
      OperationContext opContext = OperationContext.Current;
      MessageProperties messageProperties = opContext.IncomingMessageProperties;
      RemoteEndpointMessageProperty endpointProperty = messageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
      string callerIpAddress = endpointProperty.Address;
      // Only callers whose remote address text equals the IPv4 loopback string are accepted; every
      // other address throws before the password is touched.
      if (!System.Net.IPAddress.Loopback.ToString().Equals(callerIpAddress)) {
        throw new InvalidOperationException("Vzdalena volani nejsou podporovana");
      }

      Trace.WriteLine(string.Format("+Login|{0}|{1}", DateTime.Now.ToString("s"), username));
      Assembly assembly = Assembly.GetExecutingAssembly();
      byte[] data;
      string password;
      // The embedded PFX supplies the private key that EnvelopedCms.Decrypt needs, so passwordEnc
      // must be Base64 of an enveloped CMS message addressed to that certificate.
      using (Stream stream = assembly.GetManifestResourceStream("valvivex.servercorelib.certificate.pfx")) {
        byte[] bytes = new byte[stream.Length];
        stream.Read(bytes, 0, bytes.Length);
        X509Certificate2 cert = new X509Certificate2(bytes, "PFX_PASSWORD_PLACEHOLDER");
        X509Certificate2Collection certificates = new X509Certificate2Collection(cert);
        EnvelopedCms cms = new EnvelopedCms();
        cms.Decode(Convert.FromBase64String(passwordEnc));
        cms.Decrypt(certificates);
        data = cms.ContentInfo.Content;
      }
      // Payloads of up to 16 bytes are the password itself, and longer ones start with a 16-byte
      // salt; for example, a 20-byte payload yields a password decoded from bytes 16 to 19.
      if (data.Length <= GUIDLENGTH) {
        Trace.WriteLine(string.Format("No salt password"));
        password = new UTF8Encoding(false).GetString(data);
      } else {
        Trace.WriteLine(string.Format("Salted password"));
        password = new UTF8Encoding(false).GetString(data, GUIDLENGTH, data.Length - GUIDLENGTH);
      }
      if ("valvivex".Equals(username)) {
        // For this one user name the password must be the invariant-culture count of days from the
        // fixed date in the code to today's local date, so the accepted value changes at local
        // midnight.
        int tod = DateTime.Today.Subtract(new DateTime(1840, 12, 31)).Days;
        if (password.Equals(tod.ToString(CultureInfo.InvariantCulture))) {
          authInfo = new AuthInfo();
          authInfo.FullName = "VALVIVEX user";
          authInfo.Guid = new Guid("D443BB3A-6F64-454C-915D-7D12BF203694");
          authInfo.FirstName = string.Empty;
          authInfo.LastName = string.Empty;
          authInfo.Email = string.Empty;
          result.IsValid = true;
        } else {
          authInfo = null;
          result.IsValid = false;
        }
      } else {
        result.IsValid = adCheck(username, password, out authInfo, adConfig);
      }
      // SessionId is set only when validation succeeds; on failure the result keeps whatever
      // SessionId it held before.
      if (result.IsValid) {
        SessionIdGenerator idGenerator = new SessionIdGenerator();
        result.SessionId = idGenerator.GenerateSessionId();
      }
    }

    private static bool adCheck(string username, string password, out AuthInfo authInfo, AdConfig adConfig) {
      Trace.WriteLine(string.Format("username: {0}", username));
      bool validCredentials;
      // Major versions below 5, or 5.0 and 5.1, take this branch: 5.1 does, while 5.2 and 6.x do
      // not. In it, a bare user name gets "@" plus the detected domain appended, while names
      // containing \ or @ are left alone.
      if ((Environment.OSVersion.Version.Major < 5) || ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor <= 1))) { // test if windows version is xp or older
        Trace.WriteLine(string.Format("windows xp, starting automated domain suggestion"));
        if (!username.Contains("\\") && !username.Contains("@")) {
          Trace.WriteLine(string.Format("domain not supplied in username"));
          string suggestedDomain = AdConfig.GetDomain();
          Trace.WriteLine(string.Format("domain:{0}", suggestedDomain));
          username += "@" + suggestedDomain;
          Trace.WriteLine(string.Format("username-normalized: {0}", username));
        }
      }
      Trace.WriteLine(string.Format("adConfig:{0}", adConfig));
      PrincipalContext context;
      // The context uses explicit service credentials when adConfig.UserName is set, else the
      // named domain, else the machine's default domain.
      if (!string.IsNullOrEmpty(adConfig.UserName)) {
        Trace.WriteLine("Creating context with domain, username");
        context = new PrincipalContext(ContextType.Domain, adConfig.DomainName, adConfig.UserName, adConfig.Password);
      } else if (!string.IsNullOrEmpty(adConfig.DomainName)) {
        Trace.WriteLine("Creating context with domain");
        context = new PrincipalContext(ContextType.Domain, adConfig.DomainName);
      } else {
        Trace.WriteLine("Creating default context");
        context = new PrincipalContext(ContextType.Domain);
      }
      using (context) {
        Trace.WriteLine(string.Format("ConnectedServer: {0}", context.ConnectedServer));
        Trace.WriteLine(string.Format("Container: {0}", context.Container));
        Trace.WriteLine(string.Format("ContextType: {0}", context.ContextType));
        Trace.WriteLine(string.Format("Name: {0}", context.Name));
        Trace.WriteLine(string.Format("Options: {0}", context.Options));
        Trace.WriteLine(string.Format("UserName: {0}", context.UserName));
        Trace.WriteLine(string.Format("validating credentials"));
        validCredentials = context.ValidateCredentials(username, password);
        // Both conditions must hold even with the non-short-circuit &: only an empty password that
        // ValidateCredentials accepted is re-checked, and adCheckRaw's answer replaces the first
        // result.
        if ((password.Length == 0) & validCredentials) {
          //Protože u exhange účtů může dojít k výhozu na přihlášení k AD doménou od no service user.
          Trace.WriteLine(string.Format("performing double check|{0}|{1}|{2}", context.ContextType, context.Name, username));
          validCredentials = adCheckRaw(username, password, context.Name);
        }
        Trace.WriteLine(string.Format("Validation result|{0}", validCredentials));
        if (validCredentials) {
          // The account is looked up again by the same name through the same context; a missing
          // account or one without a GUID throws rather than returning partial AuthInfo.
          using (UserPrincipal foundAccount = UserPrincipal.FindByIdentity(context, username)) {
            Trace.WriteLine(string.Format("finding user|{0}", foundAccount));
            if (foundAccount == null) {
              throw new InvalidOperationException(string.Format("Nepodařilo se získat AD coktext uživatele."
              ));
            }
            SecurityIdentifier sid = foundAccount.Sid;
            Trace.WriteLine(string.Format("sid|{0}", sid));
            string sidString = sid.ToString();
            Trace.WriteLine(string.Format("sidString|{0}", sidString));
            Trace.WriteLine(string.Format("username|{0}", username));
            string userSamAccountName = foundAccount.SamAccountName;
            Trace.WriteLine(string.Format("userSamAccountName|{0}", userSamAccountName));
            if (!foundAccount.Guid.HasValue) {
              throw new InvalidOperationException(string.Format("Užiatel nemá v AD přidělený guid"));
            }
            authInfo = new AuthInfo();
            authInfo.Guid = foundAccount.Guid.Value;
            authInfo.FullName = foundAccount.DisplayName;
            authInfo.FirstName = foundAccount.GivenName;
            authInfo.LastName = foundAccount.Surname;
            authInfo.Email = foundAccount.EmailAddress;
          }
        } else {
          authInfo = null;
        }
      }
      return validCredentials;
    }
  }
}
