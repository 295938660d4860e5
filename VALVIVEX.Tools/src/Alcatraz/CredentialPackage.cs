/*
 * Keeps an in-memory set of credentials keyed by target name, with passwords held only in
 * encrypted form, for both .NET and COM callers. The public methods do the work: a secret manager
 * is set up first, and then entries are loaded with SetCredential, changed through
 * IAlcatrazService, and exported as XML or enumerated. Each entry carries a CredentialState, so a
 * caller can tell which ones were added, modified or deleted since loading. The explicit
 * ICredentialPackage members wrap the public methods with tracing and record the last exception.
 * Through GetLastErrorCode, a COM client can then read a code instead of catching the exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Xml;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object only through the interfaces it implements.
    /// </summary>
    [ComVisible(true)]
    [Guid("AADAFE85-00B3-47AE-AE78-8F809464D2A0")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.Description("Predstavuje batoh s prístupovými údajmi (credentials)")]
    public class CredentialPackage : ICredentialPackage, IEnumerable<ICredentialDescriptor>, IEnumerable, IAlcatrazService
    {
        /// <summary>
        /// Plain result of LoadCredential that carries the decrypted password next to the login
        /// name.
        /// </summary>
        private class SimpleCredential : ISimpleCredential
        {
            public string LoginName { get; set; }
            public string Password { get; set; }
        }

        // credential descriptor class, not accessible from COM clients
        private class CredentialDescriptor : ICredentialDescriptor
        {
            #region ICredentialDecriptor Members

            /// <summary>
            /// Target is the dictionary key; the other properties are changed in place by
            /// SaveCredential and DeleteCredential.
            /// </summary>
            public string Target { get; set; }
            public string LoginName { get; set; }
            public string EncryptedPassword { get; set; }
            public CredentialState State { get; set; }
            public string Tag { get; set; }

            #endregion ICredentialDecriptor Members

            /// <summary>
            /// Writes the child elements of one Credential element; the caller opens and closes
            /// that element. LoginName and Tag are skipped when null, so a reader has to treat them
            /// as optional. State is written by its enum name, for example "Modified".
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                writer.WriteElementString("Target", Target);
                if (this.LoginName != null)
                {
                    writer.WriteElementString("LoginName", this.LoginName);
                }
                writer.WriteElementString("EncryptedPassword", this.EncryptedPassword);
                writer.WriteElementString("State", State.ToString());
                if (this.Tag != null)
                {
                    writer.WriteElementString("Tag", this.Tag);
                }
            }
        }

        /// <summary>
        /// Keys compare case-insensitively, so "Server" and "SERVER" name the same entry. Entries
        /// marked Deleted stay in here and are counted by Count.
        /// </summary>
        private Dictionary<string, CredentialDescriptor> _hashtable = new Dictionary<string, CredentialDescriptor>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Written by ProcessException, cleared by ResetLastError at the start of every
        /// ICredentialPackage wrapper, and read by GetLastException and GetLastErrorCode.
        /// </summary>
        [ThreadStatic]
        private Exception _lastException;

        /// <summary>
        /// Null until Initialize or InitializeBySecretManager succeeds; the key getters and any
        /// encryption or decryption throw InvalidOperationException while it is null.
        /// </summary>
        private ISecretManager _secretManager = null;

        /// <summary>
        /// The default value "1" turns interface tracing on unless configuration sets the switch,
        /// which is named after the lowercased class name, to something else.
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(CredentialPackage).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(CredentialPackage).ToString(), "1");

        #region Local methods

        // local methods

        public void Initialize(string password, string publicKey, string encryptedPrivateKey)
        {
            // Only the password is always required; the two key strings must be given together or
            // both left out, with whitespace-only counted as left out.
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }
            if (string.IsNullOrWhiteSpace(publicKey) && !string.IsNullOrWhiteSpace(encryptedPrivateKey))
            {
                throw new ArgumentNullException("publicKey");
            }
            if (string.IsNullOrWhiteSpace(encryptedPrivateKey) && !string.IsNullOrWhiteSpace(publicKey))
            {
                throw new ArgumentNullException("encryptedPrivateKey");
            }

            // The new manager is stored only after the password and keys are applied, so a failure
            // here leaves any earlier manager in place.
            SecretManager secretManager = new SecretManager();
            secretManager.SetPassword(password);
            // With no key pair given, a fresh pair is generated; a caller that needs it later must
            // read it back through GetPublicKey and GetEncryptedPrivateKey.
            if (string.IsNullOrWhiteSpace(encryptedPrivateKey))
            {
                secretManager.GenerateKeyPair();
            }
            else
            {
                secretManager.SetKeyPair(publicKey, encryptedPrivateKey);
            }
            this._secretManager = secretManager;
        }


        public void InitializeBySecretManager(ISecretManager secretManager)
        {
            if (secretManager == null)
            {
                throw new ArgumentNullException("secretManager");
            }
            this._secretManager = secretManager;
        }

        public string GetPublicKey()
        {
            if (_secretManager == null)
            {
                throw new InvalidOperationException("Object is not initialized");
            }

            return this._secretManager.GetPublicKey();
        }

        public string GetEncryptedPrivateKey()
        {
            if (_secretManager == null)
            {
                throw new InvalidOperationException("Object is not initialized");
            }

            return this._secretManager.GetEncryptedPrivateKey();
        }

        public int Count
        {
            get { return _hashtable.Count; }
        }

        public void SetCredential(string target, string loginName, string encryptedPassword, string tag)
        {
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentNullException("target");
            }

            // Replaces any entry with the same target, case-insensitively, and marks it Unchanged.
            // The password is stored exactly as passed and is not encrypted here.
            _hashtable[target] = new CredentialDescriptor() { Target = target, LoginName = loginName, EncryptedPassword = encryptedPassword, State = CredentialState.Unchanged, Tag = tag };
        }

        public ICredentialDescriptor GetCredential(int index)
        {
            // For example, with Count 3 the valid indexes are 0 to 2, and index 3 gives the
            // message "between 0 and 2". An empty package rejects every index.
            if (index < 0 || index >= this.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, string.Format("Argument index must be between 0 and {0}.", this.Count - 1));
            }

            int i = 0;
            // The index counts positions in the dictionary's current value enumeration, so finding
            // an entry takes time in proportion to its index. Entries marked Deleted count as
            // positions too.
            foreach (CredentialDescriptor cd in _hashtable.Values)
            {
                if (i == index)
                {
                    return cd;
                }
                i = checked(i + 1);
            }
            // Reached only if the enumeration yields fewer items than Count reported.
            throw new InvalidOperationException("Unexpected credential count");
        }

        public ICredentialDescriptor GetCredentialByTarget(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentNullException("target");
            }

            CredentialDescriptor cd;
            // Unlike LoadCredential, this also returns entries in the Deleted state, and it
            // returns null when the target is not present.
            if (this._hashtable.TryGetValue(target, out cd))
            {
                return cd;
            }

            return null;
        }

        public string GetCredentialsXml()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;

            // Every entry is exported, Deleted ones included, without an XML declaration. An empty
            // package yields just an empty Credentials element.
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter w = XmlWriter.Create(sw, settings))
                {
                    w.WriteStartElement("Credentials");
                    foreach (CredentialDescriptor cd in _hashtable.Values)
                    {
                        w.WriteStartElement("Credential");
                        cd.WriteXml(w);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                // Read only after the inner using block has disposed the XmlWriter, which flushes
                // the closing tags into the StringWriter.
                return sw.ToString();
            }
        }

        #endregion Local methods

        #region Error handling

        /// <summary>
        /// The exception is stored, not handled; every caller rethrows it afterwards.
        /// </summary>
        private void ProcessException(Exception ex)
        {
            this._lastException = ex;
            // log exception
            System.Diagnostics.Trace.WriteLine(ex);
        }

        private void ResetLastError()
        {
            this._lastException = null;
        }

        Exception ICredentialPackage.GetLastException()
        {
            return this._lastException;
        }

        /// <summary>
        /// Maps the last exception to a code: S_OK when none was recorded, the exception's own
        /// ErrorCode for an AlcatrazException, and UnknownError for any other type.
        /// </summary>
        ErrorCodes ICredentialPackage.GetLastErrorCode()
        {
            if (this._lastException == null)
            {
                return ErrorCodes.S_OK;
            }

            AlcatrazException ex = this._lastException as AlcatrazException;
            if (ex != null)
            {
                return ex.ErrorCode;
            }
            return ErrorCodes.UnknownError;
        }

        #endregion Error handling

        #region ICredentialPackage Members

        /// <summary>
        /// Every wrapper in this region follows the same pattern: clear the last error, trace the
        /// entry, call the public member, trace the exit, and on failure record the exception and
        /// rethrow it unchanged.
        /// </summary>
        void ICredentialPackage.Initialize(string password, string publicKey, string encryptedPrivateKey)
        {
            ResetLastError();
            try
            {
                // The password and the private key are masked in the trace; the public key is written as given.
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+Initialize|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now, "*****", publicKey, "*****"));

                this.Initialize(password, publicKey, encryptedPrivateKey);

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-Initialize", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        void ICredentialPackage.InitializeBySecretManager(ISecretManager secretManager)
        {
            ResetLastError();
            try
            {
                // The secret manager is formatted with its ToString result.
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+InitializeBySecretManager|{2}", ssIntf.DisplayName, DateTime.Now, secretManager));

                this.InitializeBySecretManager(secretManager);

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-InitializeBySecretManager", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        string ICredentialPackage.GetPublicKey()
        {
            ResetLastError();
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GetPublicKey", ssIntf.DisplayName, DateTime.Now));

                var result = this.GetPublicKey();

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GetPublicKey", ssIntf.DisplayName, DateTime.Now));
                return result;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        string ICredentialPackage.GetEncryptedPrivateKey()
        {
            ResetLastError();
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GetEncryptedPrivateKey", ssIntf.DisplayName, DateTime.Now));

                var result = this.GetEncryptedPrivateKey();

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GetEncryptedPrivateKey", ssIntf.DisplayName, DateTime.Now));
                return result;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }


        int ICredentialPackage.Count
        {
            get
            {
                ResetLastError();
                try
                {
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+get_Count", ssIntf.DisplayName, DateTime.Now));

                    var result = this.Count;

                    // Unlike most wrappers, this exit trace also includes the returned value.
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-get_Count|{2}", ssIntf.DisplayName, DateTime.Now, result));
                    return result;
                }
                catch (Exception ex)
                {
                    this.ProcessException(ex);
                    throw;
                }
            }
        }

        void ICredentialPackage.SetCredential(string target, string loginName, string encryptedPassword, string tag)
        {
            ResetLastError();
            try
            {
                // All four arguments are written to the trace as passed.
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+SetCredential|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now, target, loginName, encryptedPassword, tag));

                this.SetCredential(target, loginName, encryptedPassword, tag);

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-SetCredential", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        ICredentialDescriptor ICredentialPackage.GetCredential(int index)
        {
            ResetLastError();
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GetCredential|{2}", ssIntf.DisplayName, DateTime.Now, index));

                var result = this.GetCredential(index);

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GetCredential", ssIntf.DisplayName, DateTime.Now));
                return result;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        ICredentialDescriptor ICredentialPackage.GetCredentialByTarget(string target)
        {
            ResetLastError();
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GetCredentialByTarget|{2}", ssIntf.DisplayName, DateTime.Now, target));

                var result = this.GetCredentialByTarget(target);

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GetCredentialByTarget", ssIntf.DisplayName, DateTime.Now));
                return result;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }

        string ICredentialPackage.GetCredentialsXml()
        {
            ResetLastError();
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GetCredentialsXml", ssIntf.DisplayName, DateTime.Now));

                var result = this.GetCredentialsXml();

                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GetCredentialsXml", ssIntf.DisplayName, DateTime.Now));
                return result;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                throw;
            }
        }
        #endregion ICredentialPackage Members

        #region IAlcatrazService Members

        /// <summary>
        /// Unlike the ICredentialPackage members, the IAlcatrazService members do not trace or
        /// record the last exception; their exceptions reach the caller directly.
        /// </summary>
        void IAlcatrazService.SaveCredential(string target, string loginName, string password)
        {
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentNullException("target");
            }
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }
            // Checked before the lookup, so even a save to an existing target fails while no
            // secret manager is set.
            if (this._secretManager == null)
            {
                throw new InvalidOperationException("Object is not initialized");
            }

            CredentialDescriptor cd;
            if (this._hashtable.TryGetValue(target, out cd))
            {
                cd.LoginName = loginName;
                // Only the encrypted form of the new password is stored; the plain password is not
                // kept.
                cd.EncryptedPassword = _secretManager.EncryptText(password);
                // An entry still in the Added state stays Added, so it is still reported as new;
                // an Unchanged or Deleted entry becomes Modified. The Tag of an existing entry is
                // left as it was.
                if (cd.State != CredentialState.Added)
                {
                    cd.State = CredentialState.Modified;
                }
            }
            else
            {
                // A newly saved entry has no Tag and starts in the Added state.
                cd = new CredentialDescriptor();
                cd.Target = target;
                cd.LoginName = loginName;
                cd.EncryptedPassword = _secretManager.EncryptText(password);
                cd.State = CredentialState.Added;
                this._hashtable.Add(target, cd);
            }
        }

        ISimpleCredential IAlcatrazService.LoadCredential(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentNullException("target");
            }

            CredentialDescriptor cd;
            // An entry in the Deleted state is treated as missing and gives null, the same as an
            // unknown target.
            if (this._hashtable.TryGetValue(target, out cd) && cd.State != CredentialState.Deleted)
            {
                // Checked only once an entry is found, so a lookup of a missing target returns
                // null even before initialization.
                if (this._secretManager == null)
                {
                    throw new InvalidOperationException("Object is not initialized");
                }
                string password = _secretManager.DecryptText(cd.EncryptedPassword);
                return new SimpleCredential() { LoginName=cd.LoginName, Password = password };
            }
            else
            {
                return null;
            }
        }

        void IAlcatrazService.DeleteCredential(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentNullException("target");
            }

            CredentialDescriptor cd;
            if (this._hashtable.TryGetValue(target, out cd))
            {
                // An Added entry is removed outright, so Count drops by one. Any other entry is
                // only marked Deleted and still appears in Count, the enumeration and the XML
                // export.
                if (cd.State == CredentialState.Added)
                {
                    // A target that is not present is ignored without an error.
                    this._hashtable.Remove(target);
                }
                else
                {
                    cd.State = CredentialState.Deleted;
                }
            }
        }

        #endregion IAlcatrazService Members

        #region IEnumerable<CredentialDescriptor> Members

        public IEnumerator<ICredentialDescriptor> GetEnumerator()
        {
            // Yields every stored descriptor, Deleted ones included, in the dictionary's
            // enumeration order. Changing the dictionary with SetCredential, SaveCredential or
            // DeleteCredential during the loop can make the enumerator throw.
            return _hashtable.Values.GetEnumerator();
        }

        #endregion IEnumerable<CredentialDescriptor> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Calls the generic GetEnumerator, so both enumeration paths yield the same items.
            return GetEnumerator();
        }

        #endregion IEnumerable Members
    }
}
