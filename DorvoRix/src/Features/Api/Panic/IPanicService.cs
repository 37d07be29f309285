/*
 * Contract for sending a panic with a Xamarin.Essentials location and a product; the token allows
 * cancellation, and the result is a bool.
 */
using DorvoRix.Models.Products;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DorvoRix.Features.Api.Panic
{
    public interface IPanicService
    {
        Task<bool> TrySendPanicAsync(Xamarin.Essentials.Location location, ProductModel productModel, CancellationToken ct);
    }
}
