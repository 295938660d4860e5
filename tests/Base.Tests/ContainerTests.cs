using valvivex.lib;
using Xunit;

namespace Base.Tests
{
    public class ContainerTests
    {
        [Fact]
        public void ResolvesServerConfigToIxberenByName()
        {
            var config = new ValvivexContainer().Resolve<IValvivexServerConfig>();

            Assert.Equal("ixberen.ValvivexServerConfig", config.GetType().FullName);
            Assert.Equal("12379", config.ResolvePostgressPort());
        }

        [Fact]
        public void ResolvesServerConfig2WithTheSuperUser()
        {
            var config = new ValvivexContainer().Resolve<IValvivexServerConfig2>();

            Assert.Equal("valvivex", config.GetPostgresSuperUserName());
            Assert.Equal("12379", ((IValvivexServerConfig)config).ResolvePostgressPort());
        }

        [Fact]
        public void UnmappedTypeGivesNull()
        {
            Assert.Null(new ValvivexContainer().Resolve<System.IDisposable>());
        }

        [Fact]
        public void MissingAssemblyThrows()
        {
            Assert.ThrowsAny<System.IO.IOException>(() => new ValvivexContainer().Resolve<valvivex.lib.cgmbrowser.IValvivexBrowser2>());
        }
    }
}
