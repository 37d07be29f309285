/*
 * Contract for launching another app from a URI, returning a bool result.
 */
using System.Threading.Tasks;

namespace DorvoRix
{
    public interface IAppHandler
    {
        Task<bool> LaunchApp(string uri);
    }
}
