using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using valvivex.clickbox;
using valvivex.clickbox.dto;
using Xunit;

namespace Clickbox.Tests
{
    /// <summary>Logout, the alive reply's version and the error codes of exceptions.</summary>
    public class LogoutAliveErrorCodeTests
    {
        [Fact]
        public void LogoutForgetsThePreviousUsersAuthId()
        {
            var core = new ModulCore("1.0");
            core.Login("7|DOMAIN\\novak");
            Assert.Equal("DOMAIN\\novak", core.AisAuthUserId);
            core.Login("");
            Assert.Equal("-1", core.AisAuthUserId);
        }

        [Fact]
        public void AliveVersionWithADotIsReadInACommaLocale()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
            try
            {
                Assert.Equal(1.5m, new Alive("<result><version>1.5</version></result>").WarVersion);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SpecificExceptionsKeepTheirOwnErrorCodes()
        {
            Assert.Equal(-1004, new ExceptionWriter(new ArgumentNullException("ico")).ErrorCode);
            Assert.Equal(-1018, new ExceptionWriter(new TaskCanceledException()).ErrorCode);
            Assert.Equal(-1019, new ExceptionWriter(new TimeoutException()).ErrorCode);
            Assert.Equal(-1038, new ExceptionWriter(new FileNotFoundException()).ErrorCode);
        }

        [Fact]
        public void ArgumentAndSchemaSubtypesKeepTheirOwnErrorCodes()
        {
            // Not ArgumentException's -1003 nor XmlSchemaException's -1032, their bases.
            Assert.Equal(-1027, new ExceptionWriter(new CultureNotFoundException()).ErrorCode);
            Assert.Equal(-1051, new ExceptionWriter(new System.ComponentModel.InvalidAsynchronousStateException()).ErrorCode);
            Assert.Equal(-1034, new ExceptionWriter(new System.Xml.Schema.XmlSchemaInferenceException()).ErrorCode);
        }
    }
}
