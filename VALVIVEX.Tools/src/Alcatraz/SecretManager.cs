/*
 * Keeps one password and one asymmetric key pair per instance, and uses them to encrypt and
 * decrypt text and byte data to and from strings built by Helper, for COM callers. The public
 * methods enforce a call order. SetPassword must come before SetKeyPair or GetEncryptedPrivateKey,
 * and SetKeyPair or GenerateKeyPair must come before any key export, encryption or decryption.
 * Each explicit ISecretManager member first clears the last error and traces its entry and exit
 * when the switch is enabled, masking secrets. It then delegates to the matching public method
 * and, on failure, records the exception before rethrowing it, so GetLastErrorCode can report what
 * went wrong.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using valvivex.lib.Alcatraz;
using VALVIVEX.Tools.ComTypes;
using Org.BouncyCastle.Crypto;

namespace VALVIVEX.Tools.Alcatraz
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EF230005-D176-4DB1-B742-3CCE3DD148EF")]
    public class SecretManager : ISecretManager, ISecretManager2
    {
        #region Implementace ISecretManager2

        /// <summary>
        /// Holds the exception recorded by ProcessException until the next ISecretManager call
        /// clears it; GetLastErrorCode and both GetLastException members read it.
        /// </summary>
        [ThreadStatic]
        private Exception _lastException;

        /// <summary>
        /// Used in both directions: to decrypt the incoming private key in SetKeyPair and to
        /// encrypt the outgoing one in GetEncryptedPrivateKey, so setting a new password in between
        /// exports the same key under the new password.
        /// </summary>
        private string _password;

        /// <summary>
        /// Null until SetKeyPair or GenerateKeyPair runs; each of them replaces the whole pair.
        /// </summary>
        private AsymmetricCipherKeyPair _keys;

        public void SetPassword(string password)
        {
            // Both null and "" raise ArgumentNullException, while a whitespace-only password is
            // accepted as it is.
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException(nameof(password));
            _password = password;
        }

        public void SetKeyPair(string publicKey, string encryptedPrivateKey)
        {
            if (string.IsNullOrWhiteSpace(publicKey)) throw new ArgumentNullException(nameof(publicKey));
            if (string.IsNullOrWhiteSpace(encryptedPrivateKey)) throw new ArgumentNullException(nameof(encryptedPrivateKey));
            // The private key arrives encrypted, so the password has to be known before it can be
            // read.
            if (_password == null) throw new InvalidOperationException("No password specified. Call SetPassword first.");

            // Only the first decoded public key is used; any further keys in the same text are
            // ignored.
            var pbKey = Helper.PemDecodePublicKey(publicKey)[0];
            var prKey = Helper.PemDecryptPrivateKey(encryptedPrivateKey, _password);
            // The field is assigned only after both decoding steps succeed, so a bad key or a
            // wrong password leaves the previous pair in place.
            _keys = Helper.MakeKeyPair(pbKey, prKey);
        }

        public void GenerateKeyPair()
        {
            // Needs no password and discards whatever pair was set or generated before.
            _keys = Helper.GenerateKeyPair(false);
        }

        public string GetPublicKey()
        {
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");
            return Helper.PemEncodePublicKey(_keys.Public);
        }

        public string GetEncryptedPrivateKey()
        {
            if (_password == null) throw new InvalidOperationException("No password specified. Call SetPassword first.");
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");
            // The output is encrypted under whatever password is current at the moment of the
            // call.
            return Helper.PemEncryptPrivateKey(_keys.Private, _password, null, null);
        }

        public string EncryptText(string text)
        {
            // Empty text is rejected here, although EncryptData itself accepts an empty byte
            // array.
            if (string.IsNullOrEmpty(text)) throw new ArgumentNullException(nameof(text));
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");
            // No byte order mark is emitted, and the second false makes invalid characters get
            // replaced instead of raising an exception.
            var utf8 = new System.Text.UTF8Encoding(false, false);
            var bytes = utf8.GetBytes(text);

            return EncryptData(bytes);
        }

        public string DecryptText(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText)) throw new ArgumentNullException(nameof(encryptedText));
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");

            var bytes = DecryptData(encryptedText);
            // Encoding.UTF8 replaces invalid byte sequences with substitute characters rather than
            // throwing.
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        public string EncryptData(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");
            // Encryption needs only the public key, so a pair whose private key is unusable can
            // still encrypt.
            return Helper.PemEncryptData(_keys.Public, data, null, null);
        }

        public byte[] DecryptData(string encryptedData)
        {
            // This check is stricter than DecryptText's: for example, DecryptText("  ") passes its
            // own empty check and then fails here, reporting the parameter as encryptedData.
            if (string.IsNullOrWhiteSpace(encryptedData)) throw new ArgumentNullException(nameof(encryptedData));
            if (_keys == null) throw new InvalidOperationException("No keys were set nor generated. Call SetKeyPair or GenerateKeyPair first.");
            // Decryption is given the whole pair because it needs the private key.
            return Helper.PemDecryptData(_keys, encryptedData);
        }

        /// <summary>
        /// Traces the exception unconditionally, independent of the ssIntf switch that gates the
        /// entry and exit lines.
        /// </summary>
        private void ProcessException(Exception ex)
        {
            _lastException = ex;
            Trace.WriteLine(ex);
        }

        private void ResetLastError()
        {
            _lastException = null;
        }

        #endregion

        /// <summary>
        /// The switch is named after the lower-cased class name and defaults to "1", so interface
        /// tracing is on unless configuration turns it off.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(SecretManager).Name.ToLowerInvariant(), $"Protokoluje rozhrani {typeof(SecretManager)}", "1");

        Exception ISecretManager.GetLastException() => _lastException;
        /// <summary>
        /// Example: after SetPassword(null), the recorded ArgumentNullException is not an
        /// AlcatrazException, so UnknownError is returned; after a successful call the field is
        /// null and S_OK results.
        /// </summary>
        ErrorCodes ISecretManager.GetLastErrorCode()
        {
            if (_lastException == null) return ErrorCodes.S_OK;
            var alcatrazException = _lastException as AlcatrazException;
            if (alcatrazException != null) return alcatrazException.ErrorCode;
            return ErrorCodes.UnknownError;
        }

        void ISecretManager.SetPassword(string password)
        {
            // Clearing first makes the error code describe only this call, never an earlier
            // failure.
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+SetPassword|{"*****"}");
                SetPassword(password);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-SetPassword");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                // The exception still propagates after being recorded, so the caller sees the
                // failure and can also query the mapped error code.
                throw;
            }
        }

        void ISecretManager.SetKeyPair(string publicKey, string encryptedPrivateKey)
        {
            ResetLastError();
            try
            {
                // The public key is written to the trace unmasked when the switch is enabled; the private key is masked.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+SetKeyPair|{publicKey}|{"*****"}");
                // The public key is validated inside the call, after the entry trace, so an empty
                // key is still traced before failing.
                SetKeyPair(publicKey, encryptedPrivateKey);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-SetKeyPair");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        void ISecretManager.GenerateKeyPair()
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+GenerateKeyPair");
                // Any existing pair is replaced, so keys exported earlier no longer match this
                // instance.
                GenerateKeyPair();
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-GenerateKeyPair");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string ISecretManager.GetPublicKey()
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+GetPublicKey");
                var result = GetPublicKey();
                // The public key is traced in plain text on exit.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-GetPublicKey|{result}");
                return result;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string ISecretManager.GetEncryptedPrivateKey()
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+GetEncryptedPrivateKey");
                var result = GetEncryptedPrivateKey();
                // The encrypted private key is masked in the trace, just as the password is.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-GetEncryptedPrivateKey|{"*****"}");
                return result;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string ISecretManager.EncryptText(string text)
        {
            ResetLastError();
            try
            {
                // Plain text is masked on entry, while the resulting cipher text is traced on
                // exit.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+EncryptText|{"*****"}");
                var result = EncryptText(text);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-EncryptText|{result}");
                return result;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string ISecretManager.DecryptText(string encryptedText)
        {
            ResetLastError();
            try
            {
                // The reverse of EncryptText: cipher text is traced on entry and the decrypted
                // text is masked on exit.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+DecryptText|{encryptedText}");
                var result = DecryptText(encryptedText);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-DecryptText|{"*****"}");
                return result;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string ISecretManager.EncryptData(IStream inputStream)
        {
            ResetLastError();
            try
            {
                // The stream is traced through its ToString before the null check, so a null
                // stream still leaves an entry line.
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+EncryptData|{inputStream}");
                if (inputStream == null) throw new ArgumentNullException(nameof(inputStream));
                // The stream's content is collected into a byte array first, and then goes through
                // the same path as byte input.
                var inputData = AlcatrazTools.ReadData(inputStream);
                var result = EncryptData(inputData);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-EncryptData|{result}");
                return result;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        void ISecretManager.DecryptData(string encryptedData, IStream outputStream)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+DecryptData|{encryptedData}|{outputStream}");
                // Both arguments are checked before decryption starts, so nothing is written when
                // either is invalid.
                if (string.IsNullOrWhiteSpace(encryptedData)) throw new ArgumentNullException(nameof(encryptedData));
                if (outputStream == null) throw new ArgumentNullException(nameof(outputStream));
                var decryptedData = DecryptData(encryptedData);
                // Output is written only after decryption has fully succeeded, so a failed
                // decryption leaves the output stream untouched.
                AlcatrazTools.WriteData(decryptedData, outputStream);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-DecryptData");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Exposes the same recorded exception through the second interface.
        /// </summary>
        Exception ISecretManager2.GetLastException() => _lastException;
    }
}
