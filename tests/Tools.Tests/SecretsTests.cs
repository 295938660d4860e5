using System;
using valvivex.lib;
using valvivex.lib.Alcatraz;
using VALVIVEX.Tools.Alcatraz;
using Xunit;

namespace Tools.Tests
{
    // Secrets through the classes the container creates (SecretManager, AlcatrazTools) and CredentialPackage.
    public class SecretsTests
    {
        [Fact]
        public void SecretManagerRoundTripsThroughExportedKeys()
        {
            var manager = (SecretManager)new ValvivexContainer().Resolve<ISecretManager2>();
            manager.SetPassword("heslo-1");
            manager.GenerateKeyPair();
            string cipher = manager.EncryptText("tajné údaje");

            // A second manager that only knows the exported public key and the password-encrypted private key.
            var other = new SecretManager();
            other.SetPassword("heslo-1");
            other.SetKeyPair(manager.GetPublicKey(), manager.GetEncryptedPrivateKey());
            Assert.Equal("tajné údaje", other.DecryptText(cipher));

            var wrong = new SecretManager();
            wrong.SetPassword("jine-heslo");
            Assert.ThrowsAny<Exception>(() => wrong.SetKeyPair(manager.GetPublicKey(), manager.GetEncryptedPrivateKey()));
        }

        [Fact]
        public void AlcatrazToolsEncryptsForKeysAndPasswordAndHashes()
        {
            var tools = (AlcatrazTools)new ValvivexContainer().Resolve<IAlcatrazTools2>();
            var package = tools.CreateCredentialPackage("heslo-2", null, null);
            string publicKey = package.GetPublicKey();

            string both = tools.EncryptTextEx(publicKey, "sdilene", "zpráva");
            Assert.True(tools.IsEncryptedByPassword(both));
            Assert.Equal("zpráva", tools.DecryptTextByPassword("sdilene", both));
            Assert.ThrowsAny<Exception>(() => tools.DecryptTextByPassword("spatne", both));

            string keyOnly = tools.EncryptText(publicKey, "jen klic");
            Assert.False(tools.IsEncryptedByPassword(keyOnly));
            var reader = new SecretManager();
            reader.SetPassword("heslo-2");
            reader.SetKeyPair(publicKey, package.GetEncryptedPrivateKey());
            Assert.Equal("jen klic", reader.DecryptText(keyOnly));

            string bcrypt = tools.HashPasswordBcryptOpenBSD("pw");
            Assert.True(tools.VerifyPasswordBcryptOpenBSD(bcrypt, "pw"));
            Assert.False(tools.VerifyPasswordBcryptOpenBSD(bcrypt, "px"));
            Assert.True(tools.VerifySecurityBcryptOpenBSD(bcrypt));
            Assert.False(tools.VerifySecurityBcryptOpenBSD("$2a$04$" + bcrypt.Substring(7)));
            // RFC 6070 PBKDF2-HMAC-SHA1 vector.
            Assert.Equal("3d2eec4fe41c849b80c8d83662c0e44a8b291a964cf2f07038",
                BitConverter.ToString(tools.HashPasswordPBKDF2("passwordPASSWORDpassword",
                    System.Text.Encoding.ASCII.GetBytes("saltSALTsaltSALTsaltSALTsaltSALTsalt"), 4096, 25)).Replace("-", "").ToLowerInvariant());
            Assert.Throws<ArgumentException>(() => tools.HashPasswordPBKDF2("password", new byte[4], 4096, 20));
            Assert.Equal(32, tools.GenerateRandomData(32).Length);
        }
    }
}
