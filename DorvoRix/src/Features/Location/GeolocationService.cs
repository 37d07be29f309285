using System;
using System.Threading.Tasks;
using DorvoRix.Features.Logging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.Features.Location
{
    /// <summary>
    /// The device's position through Xamarin.Essentials: a fresh fix, or the last known one when
    /// no fix comes. Returns null when the position cannot be had (no permission, no GPS).
    /// </summary>
    public class GeolocationService : IGeolocationService
    {
        private static readonly TimeSpan FixTimeout = TimeSpan.FromSeconds(10);

        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Does not resume on the caller's thread, because callers block on the result.
        /// </summary>
        public async Task<Xamarin.Essentials.Location> GetLocation()
        {
            try
            {
                var request = new GeolocationRequest(GeolocationAccuracy.Medium, FixTimeout);
                var location = await Geolocation.GetLocationAsync(request).ConfigureAwait(false);
                return location ?? await Geolocation.GetLastKnownLocationAsync().ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                LoggingService?.Error(exception);
                return null;
            }
        }
    }
}
