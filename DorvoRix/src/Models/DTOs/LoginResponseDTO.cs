/*
 * Deserializes a login reply into a result text, member and dependant identifiers, a member token,
 * a nested access token and a list of clients. Each client carries its own contact details and a
 * product list. The nested classes only give that JSON tree its shape. Newtonsoft fills them by
 * their JsonProperty names, so a key that is missing from the reply leaves the matching property
 * at its default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class LoginResponseDTO
    {
        [JsonProperty(PropertyName = "result")]
        public string Result { get; set; }

        [JsonProperty(PropertyName = "memberID")]
        public string MemberID { get; set; }

        [JsonProperty(PropertyName = "memberToken")]
        public string MemberToken { get; set; }

        [JsonProperty(PropertyName = "dependantID")]
        public string DependantID { get; set; }

        /// <summary>
        /// Null when the reply has no clients key; each entry describes one client and its
        /// products.
        /// </summary>
        [JsonProperty(PropertyName = "clients")]
        public List<ClientDTO> Clients { get; set; }

        /// <summary>
        /// Read from the snake_case access_token key, unlike the camelCase keys around it.
        /// </summary>
        [JsonProperty(PropertyName = "access_token")]
        public AccessTokenDTO AccessToken { get; set; }


        public class ClientDTO
        {
            [JsonProperty(PropertyName = "clientID")]
            public string ClientID { get; set; }

            [JsonProperty(PropertyName = "clientName")]
            public string ClientName { get; set; }

            [JsonProperty(PropertyName = "clientCode")]
            public string ClientCode { get; set; }

            [JsonProperty(PropertyName = "clientEmergencyPhoneNumber")]
            public string ClientEmergencyPhoneNumber { get; set; }

            [JsonProperty(PropertyName = "clientEmailAddress")]
            public string ClientEmailAddress { get; set; }

            [JsonProperty(PropertyName = "banners")]
            public List<JsonArrayAttribute> Banners { get; set; }

            [JsonProperty(PropertyName = "products")]
            public List<ProductDTO> Products { get; set; }


            public class ProductDTO
            {
                [JsonProperty(PropertyName = "productID")]
                public string ProductID { get; set; }


                [JsonProperty(PropertyName = "productName")]
                public string ProductName { get; set; }


                [JsonProperty(PropertyName = "productIcon")]
                public string ProductIcon { get; set; }
            }
        }

        public class AccessTokenDTO
        {
            [JsonProperty(PropertyName = "token")]
            public string Token { get; set; }

            [JsonProperty(PropertyName = "token_type")]
            public string TokenType { get; set; }

            /// <summary>
            /// The lifetime as the server gives it; it stays 0 when expires_in is absent.
            /// </summary>
            [JsonProperty(PropertyName = "expires_in")]
            public int ExpiresIn { get; set; }
        }
    }
}
