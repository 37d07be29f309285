/*
 * Holds one Refit client per back-end API, all on the same base address and serializer settings.
 * The constructor builds them from App.BaseUrl, so every property is set from construction on.
 * UpdateApiUrl is the only place they are replaced, because the setters are private.
 */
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
using Refit;

namespace DorvoRix.Features.Common
{
    /// <summary>
    /// Builds one Refit client per API on App.BaseUrl. The DTOs carry Newtonsoft JsonProperty
    /// names, so every client serializes with Newtonsoft.
    /// </summary>
    public class RestPoolService : IRestPoolService
    {
        public RestPoolService()
        {
            // App.BaseUrl is read once here; a later change to it takes effect only through
            // UpdateApiUrl.
            UpdateApiUrl(App.BaseUrl);
        }

        public IProfilesAPI ProfilesAPI { get; private set; }
        public IHomeAPI HomeAPI { get; private set; }
        public ILoginAPI LoginAPI { get; private set; }
        public IPanicAPI PanicAPI { get; private set; }
        public IUserAPI UserAPI { get; private set; }

        public IProductAPI ProductAPI { get; private set; }
        public IChatAPI ChatAPI { get; private set; }
        public IChatAPI AdhocChatAPI { get; private set; }
        public IPolicyAPI PolicyAPI { get; private set; }
        public IClaimAPI ClaimAPI { get; private set; }

        public ITestFtcAPI TestFtcAPI { get; private set; }

        public IAboutUsAPI AboutUsAPI { get; private set; }

        public IGatewayAPI GatewayAPI { get; private set; }

        /// <summary>
        /// Rebuilds every client on the new address; clients handed out before keep the old one.
        /// </summary>
        public void UpdateApiUrl(string newApiUrl)
        {
            // One settings instance is shared by all thirteen clients built below.
            var settings = new RefitSettings(new NewtonsoftJsonContentSerializer());

            // The clients are replaced one at a time, so a property read while this method runs
            // may still return a client on the previous address.
            ProfilesAPI = RestService.For<IProfilesAPI>(newApiUrl, settings);
            HomeAPI = RestService.For<IHomeAPI>(newApiUrl, settings);
            LoginAPI = RestService.For<ILoginAPI>(newApiUrl, settings);
            PanicAPI = RestService.For<IPanicAPI>(newApiUrl, settings);
            UserAPI = RestService.For<IUserAPI>(newApiUrl, settings);

            ProductAPI = RestService.For<IProductAPI>(newApiUrl, settings);
            ChatAPI = RestService.For<IChatAPI>(newApiUrl, settings);
            // This is a second, separate client for the same IChatAPI interface and address, so
            // AdhocChatAPI and ChatAPI are different objects.
            AdhocChatAPI = RestService.For<IChatAPI>(newApiUrl, settings);
            PolicyAPI = RestService.For<IPolicyAPI>(newApiUrl, settings);
            ClaimAPI = RestService.For<IClaimAPI>(newApiUrl, settings);

            TestFtcAPI = RestService.For<ITestFtcAPI>(newApiUrl, settings);

            AboutUsAPI = RestService.For<IAboutUsAPI>(newApiUrl, settings);

            GatewayAPI = RestService.For<IGatewayAPI>(newApiUrl, settings);
        }
    }
}
