using System;
using System.Net;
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
    }
}
