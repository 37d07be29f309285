// Stand-in for Xamarin.Essentials.FileSystem: the app's data and cache folders on this device
// (DEVICE_DATA_DIR and <data>/cache), created when asked for, as they always exist on a phone.
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(DeviceSettings.DataDirectory).FullName;

        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(DeviceSettings.DataDirectory, "cache")).FullName;
    }
}
