using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using valvivex.bradelix.ServerClient;
using Xunit;
using Logger = valvivex.bradelix.logger.Logger;

namespace Bradelix.Tests
{
    [Collection("registries")]
    public class FailureResultTests
    {
        [Fact]
        public void FailedCallWithoutResponse_KeepsAnErrorCode()
        {
            var result = new ResponseData();
            result.ExceptionToResult(new TimeoutException("Server neodpověděl."));
            Assert.NotEqual(0, result.ErrorCode);
            Assert.DoesNotContain("\"code\": 0", result.Content);
        }

        [Fact]
        public void RequestWithoutBody_IsLogged()
        {
            var request = WebRequest.Create("http://127.0.0.1:12491/ciselnik");
            request.Method = "GET";
            Logger.HttpRequest(request, null);
        }

        [Fact]
        public void ErrorJson_CarriesAMessageWithAWindowsPath()
        {
            const string message = @"Soubor C:\Data\zprava.xml nebyl nalezen.";
            var type = typeof(ResponseData).Assembly.GetType("valvivex.bradelix.InnerExceptionInfo");
            var info = Activator.CreateInstance(type, new FileNotFoundException(message), 600, message, null);
            var json = (JObject)type.GetMethod("ToJson").Invoke(info, null);
            Assert.NotNull(json);
            Assert.Equal(message, (string)json["errors"]["message"]);
        }
    }
}
