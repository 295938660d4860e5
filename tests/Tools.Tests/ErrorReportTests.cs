using System;
using System.Linq;
using valvivex.lib;
using Xunit;

namespace Tools.Tests
{
    // Error reports: the exception writer the container creates (JSON and XML forms), and the
    // report that the container's logger sends to the recipient the settings name (DialogMisUrl).
    [Collection("vendor")]
    public class ErrorReportTests
    {
        private readonly VendorFixture vendor;

        public ErrorReportTests(VendorFixture vendor)
        {
            this.vendor = vendor;
        }

        [Fact]
        public void BlackBoxKeepsTheLastTraceLines()
        {
            var factory = new ValvivexContainer().Resolve<IBlackBoxTraceListenerFactory>();
            factory.RegisterTraceListener();
            factory.RegisterTraceListener();
            System.Diagnostics.Trace.WriteLine("cerna skrinka " + Guid.NewGuid());
            Assert.Contains(factory.GetLastMessages(), l => l.Contains("cerna skrinka"));
            Assert.Single(System.Diagnostics.Trace.Listeners.Cast<System.Diagnostics.TraceListener>(), l => l.Name == "blacklist");
        }

        [Fact]
        public void LoggedExceptionIsReportedToTheRecipient()
        {
            string reports = System.IO.Path.Combine(vendor.Data, "dialogmis", "reports.jsonl");
            int before = System.IO.File.Exists(reports) ? System.IO.File.ReadAllLines(reports).Length : 0;
            ValvivexContainer.LogException(new InvalidOperationException("Chyba při zpracování"), "test", null, null);
            var lines = System.IO.File.ReadAllLines(reports);
            Assert.Equal(before + 1, lines.Length);
            var report = Newtonsoft.Json.Linq.JObject.Parse(lines[lines.Length - 1]);
            Assert.NotNull(report["KeyForSending"]);
            Assert.Equal(21, (int)report["MimeType"]);
        }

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
