/*
 * Contract that asynchronously returns a Xamarin.Essentials Location.
 */
using System.Threading.Tasks;

namespace DorvoRix.Features.Location
{
    public interface IGeolocationService
    {
        Task<Xamarin.Essentials.Location> GetLocation();
    }
}
