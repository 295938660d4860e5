using System;
using System.Threading;
using BradelixExample;
using Newtonsoft.Json.Linq;
using NtpStandIn = EHealthApi.NtpStandIn;
using valvivex.bradelix;
using valvivex.bradelix.Helpers;
using Xunit;

namespace Bradelix.Tests
{
    /// <summary>
    /// Starters and the clock check in application domains of their own, as their state is static;
    /// the domains are left to the end of the run (see ClockProbe).
    /// </summary>
    [Collection("registries")]
    public class StarterAndClockTests
    {
        private static Probe InDomain(string name)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = typeof(Probe).Assembly.Location + ".config" };
            return (Probe)AppDomain.CreateDomain(name, null, setup).CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
        }

        [Fact]
        public void ClockCheck_KeepsRefusingAClockOutOfRangeOnLaterCalls()
        {
            using (new NtpStandIn(ClockProbe.NtpPort, 3600))
                Assert.Equal(new[] { false, false, false, false, false }, InDomain("clock-repeated").CheckTimes(5));
        }

        [Fact]
        public void AsyncCall_IsPickedUpAfterAnOlderStarterIsDisposed()
        {
            Assert.Contains("service=\"KRP_HLEDAT_RID\"", InDomain("two-starters").PickupAfterOlderDisposed(12491));
        }

        [Fact]
        public void JsonTextNormalize_KeepsAOneNumberArray()
        {
            Assert.Equal(5, (int)JObject.Parse("{\"ids\":[5],\"a[0]\":1}".JsonTextNormalize())["ids"][0]);
        }

        public class Probe : MarshalByRefObject
        {
            public bool[] CheckTimes(int times)
            {
                var s = new ComStarter();
                var results = new bool[times];
                for (int i = 0; i < times; i++) results[i] = s.CheckDateTimeStr(Program.Custom, out _);
                return results;
            }

            public string PickupAfterOlderDisposed(int port)
            {
                var core = new HostServerCore { ServerName = "127.0.0.1", ServerPort = port.ToString() };
                var older = Program.Start(core);
                using (var newer = Program.Start(core))
                {
                    older.Dispose();
                    string uuid = newer.Pacient.Async.HledatRIDStr(Program.Relay, "<data><rid>1234567890</rid></data>");
                    string picked = null;
                    for (int i = 0; i < 100 && !newer.PickupMessageStr(uuid, out picked); i++) Thread.Sleep(100);
                    return picked;
                }
            }
        }
    }
}
