/*
 * Sends a panic alert for the current user at a location for a chosen product. TrySendPanicAsync
 * checks for cancellation once and then calls SendPanicAsync. SendPanicAsync builds a PanicRequest
 * from the user or dependant id and mobile number stored in Preferences, together with the tenant
 * id and coordinates, and posts it through the panic API. Any failure, including an empty server
 * reply, is reported as false instead of being thrown.
 */
namespace DorvoRix.Features.Api.Panic
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Features.Settings;
    using DorvoRix.Models.DTOs;
    using DorvoRix.Models.Products;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class PanicService : IPanicService
    {
        public PanicService()
        {
        }

        public IRestPoolService restPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new RestPoolService();

        public ILoggingService loggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Cancellation is checked only before the send starts; the token is not passed to the API
        /// call, so cancelling during the send has no effect.
        /// </summary>
        public async Task<bool> TrySendPanicAsync(
            Location location,
            ProductModel productModel,
            CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                var response = await SendPanicAsync(location, productModel);

                // SendPanicAsync turns API errors into "", so an empty string is the only failure
                // signal this method sees.
                if (string.IsNullOrEmpty(response))
                    return false;

                return true;
            }
            catch (OperationCanceledException e)
            {
                System.Console.WriteLine("Cancel panic ex {0}", e.Message);
            }
            catch (Exception exception)
            {
                loggingService?.Debug($"{exception}");
            }

            return false;
        }

        private async Task<string> SendPanicAsync(
            Location location,
            ProductModel productModel)
        {
            var request = new PanicRequest();
            // A dependant session sends DependantId in place of UserId, and both default to 0 when
            // unset.
            var isdependant = Xamarin.Essentials.Preferences.Get("isDependant", false);
            if (!isdependant)
                request.UserId = Xamarin.Essentials.Preferences.Get("UserId", 0);
            else
                request.UserId = Xamarin.Essentials.Preferences.Get("DependantId", 0);
            // Falls back to a fixed placeholder text when UserService has not yet stored a mobile
            // number.
            request.MobileNumber = Xamarin.Essentials.Preferences.Get("UserMobileNumber", "+27 (-)-- ----");
            // The invariant culture keeps the decimal point whatever the phone's settings.
            request.Lat = location.Latitude.ToString(CultureInfo.InvariantCulture);
            request.Lng = location.Longitude.ToString(CultureInfo.InvariantCulture);
            request.ProductId = productModel.ProductId;
            request.TenantId = DefaultSettings.GalvaVik_TenantId.ToString();

            try
            {
                var response = await restPoolService.PanicAPI.SendPanicAsync(request);
                if (!string.IsNullOrEmpty(response))
                    return response;
                return "";
            }
            catch (Exception exception)
            {
                loggingService?.Debug($"{exception}");
                return "";
            }
        }
    }
}
