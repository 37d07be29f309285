// Stand-in for Plugin.DeviceInfo.Abstractions.IDeviceInfo (Xam.Plugin.DeviceInfo, not served): only the
// device id DorvoRix reads.
namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }
    }
}
