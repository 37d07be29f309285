using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Panic
{
    /// <summary>
    /// Declares no Authorization header; the caller reads the raw string response.
    /// </summary>
    public interface IPanicAPI
    {
        //Gateway/Panic/SendPanic
        [Post("/Panic/SendPanic")]
        Task<string> SendPanicAsync(PanicRequest panicRequest);
    }
}
