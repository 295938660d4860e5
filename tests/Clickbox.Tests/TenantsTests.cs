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

        [Fact]
        public void TenantWithAnInstitutionWithoutTariffGivesItsHighestTariffAndLastChange()
        {
            Assembly library = typeof(ComStarter).Assembly;
            Type type = library.GetType("valvivex.clickbox.TenantsReader");
            object reader = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { ClickboxServer.User }, null);
            SpinWait.SpinUntil(() => (bool)type.GetProperty("IsLoaded").GetValue(reader), 20000);

            // A tenant as GetTenantsList fills it from an answer whose one institution has a tarif element and the other none.
            object tenant = Activator.CreateInstance(library.GetType("valvivex.clickbox.dto.Tenant"));
            tenant.GetType().GetProperty("SapId").SetValue(tenant, "10025596");
            object withTarif = Activator.CreateInstance(library.GetType("valvivex.clickbox.dto.LifeInstitution"));
            object tarif = Activator.CreateInstance(library.GetType("valvivex.clickbox.dto.ClickBoxTarif"));
            tarif.GetType().GetProperty("TarifId").SetValue(tarif, 11);
            tarif.GetType().GetProperty("LastModifiedAt").SetValue(tarif, new DateTime(2024, 5, 2));
            withTarif.GetType().GetProperty("Tarif").SetValue(withTarif, tarif);
            object withoutTarif = Activator.CreateInstance(library.GetType("valvivex.clickbox.dto.LifeInstitution"));
            var institutions = (System.Collections.IList)tenant.GetType().GetProperty("LifeInstitutions").GetValue(tenant);
            institutions.Add(withTarif);
            institutions.Add(withoutTarif);
            ((System.Collections.IList)type.GetProperty("Tenants").GetValue(reader)).Add(tenant);

            Assert.Equal(11, type.GetMethod("TarifInstitutionOf").Invoke(reader, new object[] { "10025596" }));
            Assert.Equal(new DateTime(2024, 5, 2), type.GetMethod("LastChangeInstitutionOf").Invoke(reader, new object[] { "10025596" }));
        }
    }
}
