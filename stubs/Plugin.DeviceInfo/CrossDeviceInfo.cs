// Stand-in for Plugin.DeviceInfo.CrossDeviceInfo (Xam.Plugin.DeviceInfo, not served): this device's id,
// made once and kept in the device's data folder (Xamarin.Essentials.FileSystem.AppDataDirectory,
// file device-id), so it stays the same across starts of the app.
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new StoredDeviceInfo();

        private sealed class StoredDeviceInfo : IDeviceInfo
        {
            private static readonly object Gate = new object();

            public string Id
            {
                get
                {
                    lock (Gate)
                    {
                        var path = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "device-id");
                        if (!File.Exists(path))
                        {
                            File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                        }

                        return File.ReadAllText(path).Trim();
                    }
                }
            }
        }
    }
}
