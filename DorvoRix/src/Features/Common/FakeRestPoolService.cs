using System;
using DorvoRix.Features.Api.About;
using DorvoRix.Features.Api.ApiGateway;
using DorvoRix.Features.Api.Chat;
using DorvoRix.Features.Api.Claims;
using DorvoRix.Features.Api.Home;
using DorvoRix.Features.Api.Login;
using DorvoRix.Features.Api.Panic;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Features.Api.Product;
using DorvoRix.Features.Api.Tests;
using DorvoRix.Features.Api.Users;

namespace DorvoRix.Features.Common
{
    /// <summary>
    /// Offline pool: hands out the fake APIs that exist (home and profiles) and throws
    /// NotSupportedException for every API that has no fake.
    /// </summary>
    public class FakeRestPoolService : IRestPoolService
    {
        public IProfilesAPI ProfilesAPI { get; } = new FakeProfilesAPI();
        public IHomeAPI HomeAPI { get; } = new FakeHomeAPI();
        public ILoginAPI LoginAPI => throw NoFake(nameof(ILoginAPI));
        public IPanicAPI PanicAPI => throw NoFake(nameof(IPanicAPI));
        public IUserAPI UserAPI => throw NoFake(nameof(IUserAPI));

        public IProductAPI ProductAPI => throw NoFake(nameof(IProductAPI));
        public IChatAPI ChatAPI => throw NoFake(nameof(IChatAPI));
        public IChatAPI AdhocChatAPI => throw NoFake(nameof(IChatAPI));
        public IPolicyAPI PolicyAPI => throw NoFake(nameof(IPolicyAPI));
        public IClaimAPI ClaimAPI => throw NoFake(nameof(IClaimAPI));

        public ITestFtcAPI TestFtcAPI => throw NoFake(nameof(ITestFtcAPI));

        public IAboutUsAPI AboutUsAPI => throw NoFake(nameof(IAboutUsAPI));

        public IGatewayAPI GatewayAPI => throw NoFake(nameof(IGatewayAPI));

        /// <summary>
        /// The fakes make no network calls, so there is no address to change.
        /// </summary>
        public void UpdateApiUrl(string newApiUrl)
        {
        }

        private static NotSupportedException NoFake(string api) =>
            new NotSupportedException($"{api} has no fake implementation.");
    }
}
