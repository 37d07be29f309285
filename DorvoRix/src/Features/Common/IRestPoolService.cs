/*
 * Gathers one Refit client per backend area behind a single service, so callers reach UserAPI,
 * PolicyAPI and the others through one object. UpdateApiUrl takes a new API URL at runtime.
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
    public interface IRestPoolService
    {
        IProfilesAPI ProfilesAPI { get; }
        IHomeAPI HomeAPI { get; }
        ILoginAPI LoginAPI { get; }
        IPanicAPI PanicAPI { get; }
        IUserAPI UserAPI { get; }

        IProductAPI ProductAPI { get; }
        IChatAPI ChatAPI { get; }
        /// <summary>
        /// A second IChatAPI, separate from ChatAPI, so the same chat contract is reachable through
        /// two distinct client properties.
        /// </summary>
        IChatAPI AdhocChatAPI { get; }
        IPolicyAPI PolicyAPI { get; }
        IClaimAPI ClaimAPI { get; }

        ITestFtcAPI TestFtcAPI { get; }

        IAboutUsAPI AboutUsAPI { get; }

        IGatewayAPI GatewayAPI { get; }

        void UpdateApiUrl(string newApiUrl);
    }
}
