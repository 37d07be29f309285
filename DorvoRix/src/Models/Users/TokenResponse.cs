/*
 * Token reply whose snake_case names match the JSON keys directly; token_type stays Bearer when
 * the reply omits it.
 */
namespace DorvoRix.Models.Users
{
    public class TokenResponse
    {
        public string token_type { get; set; } = "Bearer";
        public string access_token { get; set; }
        public long expires_in { get; set; }
        public string error_description { get; set; }
    }
}
