using System;
using System.Reflection;
using System.Threading;
using valvivex.clickbox;
using Xunit;

namespace Clickbox.Tests
{
    /// <summary>The tenants of the account as the library reads them in the background.</summary>
    [Collection("clickbox")]
    public class TenantsTests
    {
        public TenantsTests(ClickboxServer server)
        {
        }

        [Fact]
        public void TenantsReaderFinishesItsLoad()
        {
            Type type = typeof(ComStarter).Assembly.GetType("valvivex.clickbox.TenantsReader");
            object reader = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { ClickboxServer.User }, null);
            Assert.True(SpinWait.SpinUntil(() => (bool)type.GetProperty("IsLoaded").GetValue(reader), 20000));
        }
    }
}
