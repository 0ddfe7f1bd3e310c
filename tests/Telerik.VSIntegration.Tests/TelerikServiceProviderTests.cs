using System;
using System.Linq;
using Telerik.VSIntegration;
using Xunit;

namespace Telerik.VSIntegration.Tests
{
    public class TelerikServiceProviderTests
    {
        private class StateService : ITelerikStateService
        {
            public Guid ProductId { get; } = Guid.NewGuid();
            public Version ProductVersion { get; } = new Version(1, 0);
            public string DisplayName { get { return "state"; } }
            public string VersionString { get { return "1.0"; } }
            public bool Enabled { get; set; } = true;
        }

        private class OtherStateService : StateService { }

        [Fact]
        public void Broker_EnablingOneStateService_DisablesTheOthers()
        {
            var provider = TelerikServiceProvider.GetInstance();
            var broker = provider.GetService<TelerikStateServiceBroker>();
            var first = (StateService)provider.AddService(new StateService());
            var second = provider.AddService(new OtherStateService());
            try
            {
                Assert.True(broker.EnableService(second as ITelerikStateService));

                Assert.False(first.Enabled);
                Assert.True(((ITelerikStateService)second).Enabled);
            }
            finally
            {
                provider.RemoveService(first);
                provider.RemoveService(second);
            }
        }

        [Fact]
        public void AddService_KeepsTheFirstInstanceOfAType_AndLooksUpByExactType()
        {
            var provider = TelerikServiceProvider.GetInstance();
            var first = new StateService();
            Assert.Same(first, provider.AddService(first));
            try
            {
                Assert.Same(first, provider.AddService(new StateService()));
                Assert.Same(first, provider.GetService(typeof(StateService)));
                Assert.Null(provider.GetService<ITelerikStateService>());
                Assert.Throws<ArgumentNullException>(() => provider.GetService(null));
            }
            finally
            {
                provider.RemoveService(first);
            }
            Assert.DoesNotContain(provider, s => s is StateService);
            Assert.Single(provider.OfType<TelerikStateServiceBroker>());
        }
    }
}
