using System;
using valvivex.lib;
using Xunit;

namespace Tools.Tests
{
    // J7: error reports: the exception writer the container creates (JSON and XML forms).
    public class ErrorReportTests
    {
        [Fact]
        public void ExceptionWriterGivesJsonAndXmlReports()
        {
            using (var factory = new ValvivexContainer().Resolve<IExceptionWriterFactory>())
            {
                var writer = factory.ExceptionWriter(new TimeoutException("Server neodpověděl", new Exception("<detail><kod>7</kod></detail>")));
                var json = writer.ToJson();
                Assert.Equal("Server neodpověděl", (string)json["message"]);
                Assert.Equal("408", (string)json["code"]);
                Assert.Equal("7", (string)json["detail"]["detail"]["kod"]);

                var xml = writer.ToXml();
                Assert.Equal("Server neodpověděl", xml.SelectSingleNode("/result/message").InnerText);
            }
        }
    }
}
