/*
 * Checks that the provider answers with false, null, zero or DateTime.MinValue when it cannot
 * register a feature. Asked about a named feature, it also reports an error message containing
 * "refused"; asked about a null feature name, it still returns those defaults and the test expects
 * no exception.
 */
using System;
using CheckRegistration;
using Xunit;

namespace Tests.CheckRegistration
{
    public class RegistrationInfoProviderTests
    {
        private readonly RegistrationInfoProvider provider = new RegistrationInfoProvider();

        [Fact]
        public void RefusedCheckOutLeavesTheFeatureUnregisteredAndSaysWhy()
        {
            Assert.False(provider.IsRegistered("Sobek", "1.0"));
            Assert.Null(provider.GetVendor("Sobek"));
            Assert.Null(provider.GetFirmName("Sobek"));
            Assert.Null(provider.GetUserName("Sobek"));
            Assert.Null(provider.GetCurrentUsers());
            Assert.Equal(0, provider.GetNumberOfAvailableLicenses());
            Assert.Contains(provider.GetErrorMessages(), message => message.Contains("refused"));
        }

        [Fact]
        public void ClientThatThrowsGivesTheDefaultValue()
        {
            // A null feature name must come back as false, null and DateTime.MinValue; a thrown
            // exception would fail the test.
            Assert.False(provider.IsRegistered(null, "1.0"));
            Assert.Null(provider.GetVendor(null));
            Assert.Equal(DateTime.MinValue, provider.GetExpirationDate(null));
        }
    }
}
