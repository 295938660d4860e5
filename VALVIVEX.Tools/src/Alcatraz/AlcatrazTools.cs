/*
 * Exposes random generation, password hashing (PBKDF2 and bcrypt), Windows DPAPI protection and
 * PEM-based public-key or password encryption to COM clients. The public methods form the
 * .NET-side API and the explicit IAlcatrazTools implementations are the COM entry points. Apart
 * from the two error queries, each interface method clears the recorded error and writes a '+'
 * trace line with passwords masked. It then turns any IStream argument into a byte array through
 * ReadData, calls the matching public method, returns the result through WriteData, a
 * ComReadOnlyStream or a plain value, and writes a '-' trace line. On any exception the entry
 * point stores it for GetLastException and GetLastErrorCode, traces it and rethrows.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Security.Cryptography;
using VALVIVEX.Tools.Helpers;
using System.ServiceModel.Security;
using VALVIVEX.Tools.ComTypes;
using System.Security;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM clients reach
    /// this object only through the interfaces it implements. The fixed Guid is the CLSID those
    /// clients create it by.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), Guid("DAFF8764-5E58-4450-BEEF-FE21B47294F2")]
    public class AlcatrazTools : IAlcatrazTools, valvivex.lib.Alcatraz.IAlcatrazTools2
    {
        /// <summary>
        /// The switch is named after the lower-cased class name, and its default value "1" turns it
        /// on unless configuration sets it otherwise. It gates only the '+' and '-' call trace
        /// lines, not the exception trace in ProcessException.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AlcatrazTools).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(AlcatrazTools).ToString(), "1");

        #region Helpers

        #region Exceptions

        /// <summary>
        /// Holds the exception from the most recent failed interface call, so a COM client that
        /// only sees an HRESULT can fetch the details afterwards. Each interface operation nulls it
        /// first, so a success after a failure reports S_OK again.
        /// </summary>
        [ThreadStatic]
        private Exception _lastException;

        /// <summary>
        /// Records the exception for the error-query methods and writes it to Trace without
        /// checking ssIntf, so failures are logged even when call tracing is off. Callers rethrow
        /// afterwards, so the exception still reaches the COM caller.
        /// </summary>
        private void ProcessException(Exception ex)
        {
            _lastException = ex;
            Trace.WriteLine(ex);
        }

        /// <summary>
        /// Called at the start of each interface operation so that a stale error from an earlier
        /// call is not reported for this one.
        /// </summary>
        private void ResetLastError()
        {
            _lastException = null;
        }
        #endregion

        /// <summary>
        /// Writes the whole array in one Write call through the COM stream wrapper. A zero-length
        /// array writes nothing, which leaves the caller's stream empty rather than failing.
        /// </summary>
        internal static void WriteData(byte[] data, IStream outputStream)
        {
            using (var stream = new DataStreamFromComStream(outputStream))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Sizes the buffer from the stream's reported Length, then loops because Read may return
        /// fewer bytes than asked for. The loop stops once the buffer is full or Read returns 0.
        /// Example: with Length 10, reads of 6 and then 4 bytes bring offset to 10 and the loop
        /// ends.
        /// </summary>
        internal static byte[] ReadData(IStream inputStream)
        {
            byte[] data;
            using (var stream = new DataStreamFromComStream(inputStream))
            {
                data = new byte[stream.Length];
                int i, offset = 0;
                while(offset < data.Length && (i = stream.Read(data, offset, data.Length - offset)) > 0)
                {
                    offset += i;
                }
            }
            return data;
        }

        /// <summary>
        /// Same loop as ReadData, but the buffer is capped at maxCount. Example: a stream of Length
        /// 100 with maxCount 16 gives a 16-byte buffer, and only the first 16 bytes are read.
        /// </summary>
        internal static byte[] ReadData(IStream inputStream, int maxCount)
        {
            byte[] data;
            using (var stream = new DataStreamFromComStream(inputStream))
            {
                data = new byte[Math.Min(stream.Length, maxCount)];
                int i, offset = 0;
                while (offset < data.Length && (i = stream.Read(data, offset, data.Length - offset)) > 0)
                {
                    offset += i;
                }
            }
            return data;
        }
        #endregion


        /// <summary>
        /// Only null is rejected here, so an empty password is accepted, unlike
        /// CreateCredentialPackage. The password is set before the manager is returned, so callers
        /// never receive a manager without one.
        /// </summary>
        public SecretManager CreateSecretManager(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            SecretManager manager = new SecretManager();
            manager.SetPassword(password);
            return manager;
        }

        /// <summary>
        /// Zero is a valid length and gives an empty array. Only negative values are rejected.
        /// </summary>
        public byte[] GenerateRandomData(int byteLength)
        {
            if (byteLength < 0)
            {
                throw new ArgumentOutOfRangeException("byteLength", byteLength, "must be >= 0");
            }

            return Helper.GenerateRandom(byteLength);
        }

        /// <summary>
        /// Uses DPAPI with CurrentUser scope, so only the same Windows user profile can unprotect
        /// the result. The same entropy, or null, must be passed to DecryptDataDPAPI.
        /// </summary>
        public byte[] EncryptDataDPAPI(byte[] userData, byte[] optionalEntropy)
        {
            if (userData == null)
            {
                throw new ArgumentNullException("userData");
            }

            return ProtectedData.Protect(userData, optionalEntropy, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// ProtectedData.Unprotect throws a CryptographicException when the data, entropy or user
        /// does not match the ones used by EncryptDataDPAPI.
        /// </summary>
        public byte[] DecryptDataDPAPI(byte[] encryptedData, byte[] optionalEntropy)
        {
            if (encryptedData == null)
            {
                throw new ArgumentNullException("encryptedData");
            }

            return ProtectedData.Unprotect(encryptedData, optionalEntropy, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// The checks run in order: password and salt must be non-null, salt at least 8 bytes,
        /// iterationCount at least 1 and cbOutput at least 0. So an 8-byte salt with 1 iteration
        /// passes, and cbOutput of 0 is allowed through to Helper.
        /// </summary>
        public byte[] HashPasswordPBKDF2(string password, byte[] salt, int iterationCount, int cbOutput)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            if (salt == null)
            {
                throw new ArgumentNullException("salt");
            }
            if (salt.Length < 8)
            {
                throw new ArgumentException("Salt must be at least 8 bytes long.", "salt");
            }

            if (iterationCount < 1)
            {
                throw new ArgumentOutOfRangeException("iterationCount", iterationCount, "must be > 0");
            }

            if (cbOutput < 0)
            {
                throw new ArgumentOutOfRangeException("cbOutput", cbOutput, "must be >= 0");
            }

            return Helper.HashPasswordPBKDF2(password, salt, iterationCount, cbOutput);
        }

        /// <summary>
        /// A fresh 16-byte random salt is generated on every call, so hashing the same password
        /// twice gives two different strings. Check a password against either string with
        /// VerifyPasswordBcryptOpenBSD rather than by comparing hashes.
        /// </summary>
        public string HashPasswordBcryptOpenBSD(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            return Helper.HashPasswordBcryptOpenBSD(password, Helper.GenerateRandom(16), 0);
        }

        /// <summary>
        /// An empty or whitespace-only bcryptString is rejected with ArgumentNullException, just
        /// like null, before Helper ever parses it.
        /// </summary>
        public bool VerifyPasswordBcryptOpenBSD(string bcryptString, string password)
        {

            if (string.IsNullOrWhiteSpace(bcryptString))
            {
                throw new ArgumentNullException("bcryptString");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            return Helper.VerifyPasswordBcryptOpenBSD(bcryptString, password);
        }

        /// <summary>
        /// Returns Helper's verdict on the stored bcrypt string alone, without a password. Blank
        /// input is rejected the same way as in VerifyPasswordBcryptOpenBSD.
        /// </summary>
        public bool VerifySecurityBcryptOpenBSD(string bcryptString)
        {
            if (string.IsNullOrWhiteSpace(bcryptString))
            {
                throw new ArgumentNullException("bcryptString");
            }

            return Helper.VerifySecurityBcryptOpenBSD(bcryptString);
        }

        /// <summary>
        /// The password must be non-empty. publicKey and encryptedPrivateKey are passed to
        /// Initialize without any check here.
        /// </summary>
        public CredentialPackage CreateCredentialPackage(string password, string publicKey, string encryptedPrivateKey)
        {
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }

            CredentialPackage package = new CredentialPackage();
            package.Initialize(password, publicKey, encryptedPrivateKey);
            return package;
        }

        /// <summary>
        /// UTF8Encoding(false, false) replaces invalid surrogates instead of throwing, so any .NET
        /// string can be encrypted. DecryptTextByPassword decodes the result as UTF-8 again.
        /// </summary>
        public string EncryptText(string publicKeys, string text)
        {
            if (string.IsNullOrWhiteSpace(publicKeys))
            {
                throw new ArgumentNullException("publicKeys");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            byte[] clearData = new UTF8Encoding(false, false).GetBytes(text);

            return EncryptData(publicKeys, clearData);
        }

        /// <summary>
        /// The PEM text is decoded into an array of public keys and no password is passed, so only
        /// holders of the matching private keys can decrypt. The remaining arguments to
        /// PemEncryptData are left null.
        /// </summary>
        public string EncryptData(string publicKeys, byte[] data)
        {
            if (string.IsNullOrWhiteSpace(publicKeys))
            {
                throw new ArgumentNullException("publicKeys");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            return Helper.PemEncryptData(Helper.PemDecodePublicKey(publicKeys), null, data, null, null, null, null);
        }

        /// <summary>
        /// Either publicKeys or password, or both, must be given. The text is turned into bytes the
        /// same way as in EncryptText before EncryptDataEx is called.
        /// </summary>
        public string EncryptTextEx(string publicKeys, string password, string text)
        {
            if (string.IsNullOrWhiteSpace(publicKeys) && string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Either publicKeys or password must be specified.");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            byte[] clearData = new UTF8Encoding(false, false).GetBytes(text);
            
            return EncryptDataEx(publicKeys, password, clearData);
        }

        /// <summary>
        /// The public keys are optional when a password is given, and the password is optional when
        /// keys are given. Both may be present, and each is passed on to PemEncryptData.
        /// </summary>
        public string EncryptDataEx(string publicKeys, string password, byte[] data)
        {
            if (string.IsNullOrWhiteSpace(publicKeys) && string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Either publicKeys or password must be specified.");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // keys stays null when publicKeys is empty, so PemEncryptData then receives only the
            // password.
            Org.BouncyCastle.Crypto.AsymmetricKeyParameter[] keys = null;
            if (!string.IsNullOrEmpty(publicKeys))
            {
                keys = Helper.PemDecodePublicKey(publicKeys);
            }
            return Helper.PemEncryptData(keys, password, data, null, null, null, null);
        }

        /// <summary>
        /// Runs the same checks that DecryptDataByPassword repeats. The bytes are decoded with
        /// Encoding.UTF8, which matches how EncryptText and EncryptTextEx encode text.
        /// </summary>
        public string DecryptTextByPassword(string password, string pemData)
        {
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }
            if (string.IsNullOrWhiteSpace(pemData))
            {
                throw new ArgumentNullException("pemData");
            }

            byte[] data = DecryptDataByPassword(password, pemData);

            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Decrypts only through a password recipient in the PEM data. IsEncryptedByPassword tells
        /// beforehand whether the data has one.
        /// </summary>
        public byte[] DecryptDataByPassword(string password, string pemData)
        {
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }
            if (string.IsNullOrWhiteSpace(pemData))
            {
                throw new ArgumentNullException("pemData");
            }

            return Helper.PemDecryptData(password, pemData);
        }

        /// <summary>
        /// Returns Helper's check for a password recipient without needing the password, so callers
        /// can choose between password and key decryption.
        /// </summary>
        public bool IsEncryptedByPassword(string pemData)
        {
            if (string.IsNullOrWhiteSpace(pemData))
            {
                throw new ArgumentNullException("pemData");
            }
            return Helper.PemContainsPasswordRecipient(pemData);
        }

        #region IAlcatrazTools

        /// <summary>
        /// Returns null after a successful call, because each operation clears the field at its
        /// start.
        /// </summary>
        Exception IAlcatrazTools.GetLastException()
        {
            return _lastException;
        }

        /// <summary>
        /// Maps the recorded exception to a code: no exception gives S_OK, an AlcatrazException
        /// gives its own ErrorCode, and any other exception gives UnknownError.
        /// </summary>
        ErrorCodes IAlcatrazTools.GetLastErrorCode()
        {
            if (_lastException == null)
            {
                return ErrorCodes.S_OK;
            }

            AlcatrazException cex = _lastException as AlcatrazException;
            if (cex != null)
            {
                return cex.ErrorCode;
            }

            return ErrorCodes.UnknownError;
        }


        /// <summary>
        /// The password is replaced by asterisks in the trace, and the concrete SecretManager is
        /// handed back through the ISecretManager interface.
        /// </summary>
        ISecretManager IAlcatrazTools.CreateSecretManager(string password)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+CreateSecretManager|{2}", ssIntf.DisplayName, DateTime.Now, "*****"));
                var answer = this.CreateSecretManager(password);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-CreateSecretManager", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The null check sits inside the try, so a missing stream is recorded in _lastException
        /// like any other failure. Bytes are written only after generation succeeds.
        /// </summary>
        void IAlcatrazTools.GenerateRandomData(int byteLength, IStream outputStream)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+GenerateRandomData|{2}|{3}", ssIntf.DisplayName, DateTime.Now, byteLength, outputStream));
                if (outputStream == null)
                {
                    throw new ArgumentNullException("outputStream");
                }

                WriteData(this.GenerateRandomData(byteLength), outputStream);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-GenerateRandomData", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The optional entropy stream maps to null entropy when absent. outputData is written only
        /// after encryption returns, so this method writes nothing to it on failure.
        /// </summary>
        void IAlcatrazTools.EncryptDataDPAPI(VALVIVEX.Tools.ComTypes.IStream userData, VALVIVEX.Tools.ComTypes.IStream optionalEntropy, VALVIVEX.Tools.ComTypes.IStream outputData)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+EncryptDataDPAPI|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now, userData, optionalEntropy, outputData));
                if (userData == null)
                {
                    throw new ArgumentNullException("userData");
                }
                if (outputData == null)
                {
                    throw new ArgumentNullException("outputData");
                }

                byte[] userDataB = ReadData(userData);
                byte[] entropy = (optionalEntropy == null) ? null : ReadData(optionalEntropy);

                WriteData(this.EncryptDataDPAPI(userDataB, entropy), outputData);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-EncryptDataDPAPI", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Mirrors EncryptDataDPAPI. The entropy stream must hold the same bytes that were used
        /// when encrypting.
        /// </summary>
        void IAlcatrazTools.DecryptDataDPAPI(VALVIVEX.Tools.ComTypes.IStream encryptedData, VALVIVEX.Tools.ComTypes.IStream optionalEntropy, VALVIVEX.Tools.ComTypes.IStream outputData)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+DecryptDataDPAPI|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now, encryptedData, optionalEntropy, outputData));
                if (encryptedData == null)
                {
                    throw new ArgumentNullException("encryptedData");
                }
                if (outputData == null)
                {
                    throw new ArgumentNullException("outputData");
                }

                byte[] encryptedDataB = (encryptedData == null) ? null : ReadData(encryptedData);
                byte[] entropy = (optionalEntropy == null) ? null : ReadData(optionalEntropy);

                WriteData(this.DecryptDataDPAPI(encryptedDataB, entropy), outputData);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-DecryptDataDPAPI", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The salt is read in full from its stream, and then the public overload enforces the
        /// 8-byte minimum and the other range checks.
        /// </summary>
        void IAlcatrazTools.HashPasswordPBKDF2(string password, VALVIVEX.Tools.ComTypes.IStream salt, int iterationCount, int cbOutput, VALVIVEX.Tools.ComTypes.IStream output)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+HashPasswordPBKDF2|{2}|{3}|{4}|{5}|{6}", ssIntf.DisplayName, DateTime.Now, "*****", salt, iterationCount, cbOutput, output));
                if (password == null)
                {
                    throw new ArgumentNullException("password");
                }
                if (salt == null)
                {
                    throw new ArgumentNullException("salt");
                }

                if (output == null)
                {
                    throw new ArgumentNullException("output");
                }

                byte[] saltB = (salt == null) ? null : ReadData(salt);

                WriteData(this.HashPasswordPBKDF2(password, saltB, iterationCount, cbOutput), output);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-HashPasswordPBKDF2", ssIntf.DisplayName, DateTime.Now));
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The password is masked in the trace. The returned bcrypt string already holds its own
        /// random salt.
        /// </summary>
        string IAlcatrazTools.HashPasswordBcryptOpenBSD(string password)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+HashPasswordBcryptOpenBSD|{2}", ssIntf.DisplayName, DateTime.Now, "*****"));

                var answer = this.HashPasswordBcryptOpenBSD(password);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-HashPasswordBcryptOpenBSD", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// bcryptString is written to the trace as it is, while the password is masked.
        /// </summary>
        bool IAlcatrazTools.VerifyPasswordBcryptOpenBSD(string bcryptString, string password)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+VerifyPasswordBcryptOpenBSD|{2}|{3}", ssIntf.DisplayName, DateTime.Now, bcryptString, "*****"));

                var answer = this.VerifyPasswordBcryptOpenBSD(bcryptString, password);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-VerifyPasswordBcryptOpenBSD", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// bcryptString is written to the trace and the boolean answer is returned unchanged.
        /// </summary>
        bool IAlcatrazTools.VerifySecurityBcryptOpenBSD(string bcryptString)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+VerifySecurityBcryptOpenBSD|{2}", ssIntf.DisplayName, DateTime.Now, bcryptString));

                var answer = this.VerifySecurityBcryptOpenBSD(bcryptString);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-VerifySecurityBcryptOpenBSD", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The password and encrypted private key are masked in the trace, while the public key is
        /// logged as it is.
        /// </summary>
        ICredentialPackage IAlcatrazTools.CreateCredentialPackage(string password, string publicKey, string encryptedPrivateKey)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+CreateCredentialPackage|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now, "*****", publicKey, "*****"));
                var answer = this.CreateCredentialPackage(password, publicKey, encryptedPrivateKey);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-CreateCredentialPackage", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }



        /// <summary>
        /// The exit trace logs the PEM ciphertext but never the plaintext, which the entry trace
        /// also masks.
        /// </summary>
        string IAlcatrazTools.EncryptText(string publicKeys, string text)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+EncryptText|{2}|*****", ssIntf.DisplayName, DateTime.Now, publicKeys));
                var answer= this.EncryptText(publicKeys, text);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-EncryptText|{2}", ssIntf.DisplayName, DateTime.Now, answer));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The whole input stream is read into memory before encryption, so memory use grows with
        /// the stream's size.
        /// </summary>
        string IAlcatrazTools.EncryptData(string publicKeys, VALVIVEX.Tools.ComTypes.IStream data)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+EncryptData|{2}|*****", ssIntf.DisplayName, DateTime.Now, publicKeys));

                byte[] dataB = ReadData(data);
                var answer = this.EncryptData(publicKeys, dataB);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-EncryptData|{2}", ssIntf.DisplayName, DateTime.Now, answer));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Both the password and the text are masked in the trace, and only publicKeys and the
        /// resulting ciphertext are logged.
        /// </summary>
        string IAlcatrazTools.EncryptTextEx(string publicKeys, string password, string text)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+EncryptTextEx|{2}|*****|*****", ssIntf.DisplayName, DateTime.Now, publicKeys));

                var answer = this.EncryptTextEx(publicKeys, password, text);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-EncryptTextEx|{2}", ssIntf.DisplayName, DateTime.Now, answer));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The stream is read fully into memory and then passed with the optional keys and password
        /// to EncryptDataEx.
        /// </summary>
        string IAlcatrazTools.EncryptDataEx(string publicKeys, string password, VALVIVEX.Tools.ComTypes.IStream data)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+EncryptDataEx|{2}|*****|*****", ssIntf.DisplayName, DateTime.Now, publicKeys));

                byte[] dataB = ReadData(data);
                var answer = this.EncryptDataEx(publicKeys, password, dataB);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-EncryptDataEx|{2}", ssIntf.DisplayName, DateTime.Now, answer));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The PEM input is traced, and the decrypted text is masked on exit.
        /// </summary>
        string IAlcatrazTools.DecryptTextByPassword(string password, string pemData)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+DecryptTextByPassword|*****|{2}", ssIntf.DisplayName, DateTime.Now, pemData));

                var answer = DecryptTextByPassword(password, pemData);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-DecryptTextByPassword|*****", ssIntf.DisplayName, DateTime.Now));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the stream-writing methods, this returns a new ComReadOnlyStream over the
        /// decrypted bytes instead of filling a stream supplied by the caller.
        /// </summary>
        IStream IAlcatrazTools.DecryptDataByPassword(string password, string pemData)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+DecryptDataByPassword|*****|{2}", ssIntf.DisplayName, DateTime.Now, pemData));

                var data = DecryptDataByPassword(password, pemData);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-DecryptDataByPassword|*****", ssIntf.DisplayName, DateTime.Now));

                return new ComReadOnlyStream(data);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The PEM data and the boolean result are both written to the trace.
        /// </summary>
        bool IAlcatrazTools.IsEncryptedByPassword(string pemData)
        {
            ResetLastError();
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|+IsEncryptedByPassword|{2}", ssIntf.DisplayName, DateTime.Now, pemData));

                var answer = IsEncryptedByPassword(pemData);

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1:o}|-IsEncryptedByPassword|{2}", ssIntf.DisplayName, DateTime.Now, answer));
                return answer;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }
        #endregion
    }
}
