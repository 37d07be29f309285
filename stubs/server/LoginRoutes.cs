// Stand-in for the insurer's log-in service (ILoginAPI): service-account tokens and log-in by one-time code,
// the code going out as an SMS that this stand-in prints on its console.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace DorvoRix.Server
{
    public static class LoginRoutes
    {
        public static void Map(WebApplication app)
        {
            // TokenRequest {username, password} -> TokenResponse
            app.MapPost("/token", async (HttpRequest request, ServerState state) =>
            {
                var body = await Body.ReadAsync(request);
                var username = body.Str("username");
                if (!state.IsServiceAccount(username, body.Str("password")))
                    return Results.Json(new { token_type = "Bearer", access_token = (string)null, expires_in = 0, error_description = "The user name or password is incorrect." }, statusCode: 400);
                return Results.Json(TokenResponse(state, state.IssueToken(username, 0)));
            });

            // RequestOtpModel {keyword, userRole, tenantId, tenantGuid, ...} -> OtpLoginReturnModel
            app.MapPost("/api/login/RequestOtp", async (HttpRequest request, ServerState state) =>
            {
                var body = await Body.ReadAsync(request);
                var keyword = body.Str("keyword");
                if (string.IsNullOrWhiteSpace(keyword))
                    return Fail(400, "Please enter your mobile number, e-mail address or ID number.");
                Guid.TryParse(body.Str("tenantGuid"), out var tenantGuid);
                if (body.Int("tenantId") != state.Tenant.Id || tenantGuid != state.Tenant.Guid)
                    return Fail(400, "This app is not registered for the tenant it names.");
                var member = state.FindByKeyword(keyword);
                if (member == null)
                    return Fail(404, "We could not find a member with those details. Please check them or contact the call centre.");
                if (string.IsNullOrWhiteSpace(member.Mobile))
                    return Fail(409, "No mobile number is registered for this member. Please contact the call centre.");
                var sms = state.SendOtp(member);
                Console.WriteLine($"SMS to {sms.To}: {sms.Text}");
                return Results.Json(new { Successful = true, StatusCode = 200, Message = $"A one-time code was sent to {Masked(member.Mobile)}.", User = (object)null, TokenResponse = (object)null });
            });

            // ?otp=123456 -> OtpLoginReturnModel with User and TokenResponse
            app.MapGet("/api/login/LoginWithOtp", (string otp, ServerState state) =>
            {
                var member = state.RedeemOtp(otp);
                if (member == null)
                    return Fail(401, "The one-time code is incorrect or has expired. Please request a new one.");
                var token = state.IssueToken(member.Id.ToString(), member.Id);
                return Results.Json(new { Successful = true, StatusCode = 200, Message = $"Welcome, {member.FirstName}.", User = MemberRoutes.UserDto(state, member), TokenResponse = TokenResponse(state, token) });
            });
        }

        private static object TokenResponse(ServerState state, IssuedToken token) => new
        {
            token_type = "Bearer",
            access_token = token.AccessToken,
            expires_in = (long)state.TokenLifetime.TotalSeconds,
            error_description = (string)null,
        };

        /// <summary>A logical failure: HTTP 200 with Successful false, the status code and a message the app shows.</summary>
        private static IResult Fail(int statusCode, string message) =>
            Results.Json(new { Successful = false, StatusCode = statusCode, Message = message, User = (object)null, TokenResponse = (object)null });

        private static string Masked(string mobile)
        {
            var m = mobile.Trim();
            return m.Length > 7 ? m.Substring(0, 3) + new string('*', m.Length - 7) + m.Substring(m.Length - 4) : m;
        }
    }
}
