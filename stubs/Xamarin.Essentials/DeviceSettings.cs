// Stand-in for the phone behind Xamarin.Essentials: its settings, read from the environment at each call.
//   DEVICE_DATA_DIR   the app's data folder (default ~/.dorvorix-device/data)
//   DEVICE_PHOTO_DIR  the device's photo folder (default ~/.dorvorix-device/photos)
//   DEVICE_LOCATION   "latitude,longitude" (default "-26.2041,28.0473")
using System;
using System.Globalization;
using System.IO;

namespace Xamarin.Essentials
{
    internal static class DeviceSettings
    {
        private static string DeviceRoot =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dorvorix-device");

        public static string DataDirectory => Setting("DEVICE_DATA_DIR", Path.Combine(DeviceRoot, "data"));

        public static string PhotoDirectory => Setting("DEVICE_PHOTO_DIR", Path.Combine(DeviceRoot, "photos"));

        public static Location Position
        {
            get
            {
                var parts = Setting("DEVICE_LOCATION", "-26.2041,28.0473").Split(',');
                if (parts.Length != 2)
                {
                    throw new FormatException("DEVICE_LOCATION must be \"latitude,longitude\".");
                }

                return new Location(
                    double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                    double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture),
                    DateTimeOffset.UtcNow);
            }
        }

        private static string Setting(string name, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
