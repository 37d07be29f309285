/*
 * Holds application settings as one JSON object, first read from a resource embedded in the
 * assembly. Settings hands out a single shared instance, built on first access. The string indexer
 * walks colon-separated keys into that JSON. RefreshAppSettingsAsync can later replace the whole
 * object with downloaded JSON.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace DorvoRix
{
    public class AppSettingsManager
    {
        static AppSettingsManager _instance;
        private JObject _secrets;        
        private const string Namespace = nameof(DorvoRix);
        private const string FileName = "appsettingsMELTEDOR.json";

        AppSettingsManager()
        {
            try
            {
                Assembly assembly = typeof(AppSettingsManager).GetTypeInfo().Assembly;

                // The resource name is the namespace and file name joined by a dot. If reading or
                // parsing fails, the exception is swallowed and _secrets stays null, so every
                // lookup returns an empty string.
                Stream stream = assembly.GetManifestResourceStream($"{Namespace}.{FileName}");
                using (var reader = new System.IO.StreamReader(stream))
                {
                    var json = reader.ReadToEnd();
                    _secrets = JObject.Parse(json);
                }
            }
            catch (Exception ex)
            {
            }
          
        }        

        public static AppSettingsManager Settings 
        {
            get 
            {
                if (_instance == null)
                    _instance = new AppSettingsManager();

                return _instance;
            }
        } 

        public string this[string name]
        {
            get
            {
                try
                {
                    string[] hierarchy = name.Split(':');
                    // For example "A:B" reads _secrets["A"]["B"]; a missing key or a null _secrets
                    // throws inside the try and yields an empty string.
                    JToken jSecret = _secrets[hierarchy[0]];
                    for (int i = 1; i < hierarchy.Length; i++)
                    {
                        jSecret = jSecret[hierarchy[i]];
                    }

                    return jSecret.ToString();
                }
                catch (Exception ex)
                {
                    return string.Empty;
                }
            }
        }    

        public async Task RefreshAppSettingsAsync()
        {
            string settingsFile = "https://settings.example/media_files/Tenants/161/appsettingsMELTEDOR.json";
            var uri = new System.Uri(settingsFile);
            HttpClient myClient = new HttpClient();
            var response = await myClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // Replaces the settings wholesale rather than merging them, and only after a
                // success status, so a failed request keeps the earlier values.
                _secrets = JObject.Parse(content);
            }
        }
    }
}
