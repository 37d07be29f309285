/*
 * Refit contract for the login server. POST /token exchanges a serialized TokenRequest, and POST
 * RequestOtp asks for a one-time password. A GET to LoginWithOtp verifies it, with otp sent as a
 * query parameter.
 */
using DorvoRix.Models.Users;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Login
{
    public interface ILoginAPI
    {
        [Post("/token")]
        Task<TokenResponse> TokenRequestAsync([Body(BodySerializationMethod.Serialized)] TokenRequest request);

        [Get("/api/login/LoginWithOtp")]
        Task<OtpLoginReturnModel> VerifyOtpRequestAsync(string otp);

        [Post("/api/login/RequestOtp")]
        Task<OtpLoginReturnModel> OtpRequestAsync([Body(BodySerializationMethod.Serialized)]RequestOtpModel request);
    }
}
