// Stand-in for Xamarin.Essentials.Geolocation / GeolocationRequest / GeolocationAccuracy: the device's
// position is the one DEVICE_LOCATION gives ("latitude,longitude"), read at each call.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }

    public class GeolocationRequest
    {
        public GeolocationRequest()
            : this(GeolocationAccuracy.Default)
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy)
            : this(accuracy, TimeSpan.Zero)
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// Never null here, unlike Xamarin.Essentials, which gives null when no position is cached.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(DeviceSettings.Position);

        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest(), CancellationToken.None);

        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync(request, CancellationToken.None);

        /// <summary>
        /// Accuracy and timeout are ignored, unlike Xamarin.Essentials, which uses them.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return Task.FromResult(DeviceSettings.Position);
        }
    }
}
