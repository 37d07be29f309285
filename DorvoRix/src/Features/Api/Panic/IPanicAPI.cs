/*
 * Refit contract that POSTs a serialized PanicRequest to /panic and returns the raw response text.
 */
using DorvoRix.Models.DTOs;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Panic
{
    public interface IPanicAPI
    {
        [Post("/panic")]
        Task<string> SendPanicAsync([Body(BodySerializationMethod.Serialized)] PanicRequest panicRequest);
    }
}
