namespace DorvoRix.Features.Settings
{
    /// <summary>
    /// Typed view of the tenant's settings file, read through AppSettingsManager on every access
    /// under the property's own name. A missing or unreadable number gives 0, a missing or
    /// unreadable flag gives false, and a missing text gives "".
    /// </summary>
    public static class DefaultSettings
    {
        // Tenant, scheme and programme of the two back ends.
        public static int HaloNext_TenantId => ReadInt(nameof(HaloNext_TenantId));
        public static int HaloNext_SchemeId => ReadInt(nameof(HaloNext_SchemeId));
        public static int HaloNext_SchemeProgrammeId => ReadInt(nameof(HaloNext_SchemeProgrammeId));
        public static int GalvaVik_TenantId => ReadInt(nameof(GalvaVik_TenantId));
        public static int GalvaVik_SchemeId => ReadInt(nameof(GalvaVik_SchemeId));
        public static int GalvaVik_SchemeProgrammeId => ReadInt(nameof(GalvaVik_SchemeProgrammeId));
        public static string ClientCode => Read(nameof(ClientCode));

        // Authorization header values, sent exactly as configured.
        public static string AccessToken => Read(nameof(AccessToken));
        public static string BearerToken => Read(nameof(BearerToken));
        public static string ClaimsBearerToken => Read(nameof(ClaimsBearerToken));
        public static string HaloBearerToken => Read(nameof(HaloBearerToken));
        public static string LicenseScanBearerToken => Read(nameof(LicenseScanBearerToken));

        /// <summary>
        /// The service account that asks the token endpoint for a token when none is stored.
        /// </summary>
        public static string ApiUsername => Read(nameof(ApiUsername));
        public static string ApiPassword => Read(nameof(ApiPassword));

        /// <summary>
        /// Chat socket address; the member's id is appended to it.
        /// </summary>
        public static string WebsocketUri => Read(nameof(WebsocketUri));
        public static string EchoWebsocketUri => Read(nameof(EchoWebsocketUri));
        public static bool UseProductionWebsocketUri => ReadBool(nameof(UseProductionWebsocketUri));
        public static string ClientNameReplacement => Read(nameof(ClientNameReplacement));

        /// <summary>
        /// A base64 image shown until the user has a photo of their own. It has its own key,
        /// because the settings' "DefaultProfileImage" is an image file name.
        /// </summary>
        public static string DefaultProfileImage => Read("DefaultProfileImageBase64");

        // Phone numbers the home and assist pages dial.
        public static string TriggerNumber => Read(nameof(TriggerNumber));
        public static string PanicButton2Number => Read(nameof(PanicButton2Number));
        public static string PanicButton3Number => Read(nameof(PanicButton3Number));

        // Which parts of the app the tenant has.
        public static bool HasFastTrackClaims => ReadBool(nameof(HasFastTrackClaims));
        public static bool HasPolicyView => ReadBool(nameof(HasPolicyView));

        private static string Read(string key) => AppSettingsManager.Settings[key];

        private static int ReadInt(string key) => int.TryParse(Read(key), out var value) ? value : 0;

        private static bool ReadBool(string key) => bool.TryParse(Read(key), out var value) && value;
    }
}
