using System.IO;
using System.Reflection;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Reads a text resource embedded in this assembly, such as the fake APIs' JSON.
    /// </summary>
    public static class EmbeddedResourceHelper
    {
        /// <summary>
        /// The name is the full manifest name, for example
        /// "DorvoRix.Features.Api.Login.FakeProfiles.json". A missing resource throws
        /// FileNotFoundException.
        /// </summary>
        public static string Load(string resourceName)
        {
            var assembly = typeof(EmbeddedResourceHelper).GetTypeInfo().Assembly;
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new FileNotFoundException($"Embedded resource '{resourceName}' not found.", resourceName);

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
