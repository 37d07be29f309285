/*
 * Exposes a single flag telling whether internet access is available.
 */
namespace DorvoRix.Framework
{
    public interface IConnectivityService
    {
        bool IsThereInternet { get; }
    }
}
