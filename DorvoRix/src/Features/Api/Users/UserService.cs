/*
 * Manages the signed-in user's profile, dependants, profile photo and licence scans through the
 * rest pool's user and gateway APIs. Most calls first get a bearer token from
 * IAuthenticationService.GetAuthToken. Licence scans use DefaultSettings.LicenseScanBearerToken
 * instead, and profile photo updates send no token. The user's identity comes from the Preferences
 * keys written at login ("UserId", "DependantId", "isDependant"). A successful personal-info
 * update writes profile fields back into Preferences, where PanicService later reads
 * "UserMobileNumber". Failures are mostly returned as messages, empty lists or null instead of
 * being thrown.
 */
namespace DorvoRix.Features.Api.Users
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Boxed.Mapping;
    using DorvoRix.Features.Api.Login;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Features.Settings;
    using DorvoRix.Helpers;
    using DorvoRix.Models.DTOs;
    using DorvoRix.Models.Profile;
    using DorvoRix.Models.Users;
    using Newtonsoft.Json;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class UserService : IUserService
    {
        private readonly IMapper<PersonalInfoDTO, UserModel> mapToUser = new BoxedMapperMemberToUser();
        /// <summary>
        /// Boxed.Mapping mapper that turns the edited UserModelDto into the UserModel cached by
        /// SetPersonalInfoPreferences.
        /// </summary>
        private readonly IMapper<UserModelDto, UserModel> mapToUserModel = new BoxedMapperUserModelDtoToUser();

        public IRestPoolService RestPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new RestPoolService();

        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        public IAuthenticationService AuthenticationService => DependencyService.Get<IAuthenticationService>();

        /// <summary>
        /// Copies the editable fields onto an update DTO whose Id comes from the stored "UserId",
        /// which is 0 when nobody has signed in. Only the exact reply "Success" refreshes the
        /// cached profile and returns the confirmation; any other reply is returned as is, and an
        /// exception returns its message.
        /// </summary>
        public async Task<string> UpdatePersonalInfo(
            UserModelDto userModelDto)
        {
            try
            {
                if (userModelDto == null) return "Please fill in all the details";
                var userUpdateModelDto = new UserUpdateModelDto();
                userUpdateModelDto.Id = Preferences.Get("UserId", 0);
                userUpdateModelDto.FirstName = userModelDto.FirstName;
                userUpdateModelDto.LastName = userModelDto.LastName;
                userUpdateModelDto.IDPassportNumber = userModelDto.IDPassportNumber;
                userUpdateModelDto.Gender = userModelDto.Gender;
                userUpdateModelDto.Phone = userModelDto.Phone;
                userUpdateModelDto.Email = userModelDto.Email;
                userUpdateModelDto.AlternateNumber = userModelDto.AlternateNumber;
                var bearerToken = await AuthenticationService.GetAuthToken();
                var response = await RestPoolService.UserAPI.UpdateUserInfoAsync(
                    bearerToken,
                    userUpdateModelDto
                );

                if (response == "Success")
                {
                    var userModel = mapToUserModel.Map(userModelDto);
                    await SetPersonalInfoPreferences(userModel);
                    return "Your personal details were updated.";
                }

                return response.ToString();
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Stores each profile field under its own key and also the whole model as JSON under
        /// "UserInfo"; a null model writes nothing. Nothing is awaited, so the task finishes
        /// synchronously.
        /// </summary>
        public async Task SetPersonalInfoPreferences(UserModel model)
        {
            if (model != null)
            {
                Preferences.Set("UserName", model.Name);
                Preferences.Set("UserSurname", model.Surname);
                Preferences.Set("UserIdNumber", model.IdNumber);
                Preferences.Set("UserGender", model.Gender);
                Preferences.Set("UserEmail", model.EmailAddress);
                Preferences.Set("UserMobileNumber", model.MobilePhoneNumber);
                Preferences.Set("UserResidentialAddress", model.HomeAddress);
                Preferences.Set("ImageString", model.ImageString);

                var strserialize = JsonConvert.SerializeObject(model);
                Preferences.Set("UserInfo", strserialize);
            }
        }

        /// <summary>
        /// Swallows any exception and returns an empty list, so an empty result can mean either no
        /// dependants or a failed call.
        /// </summary>
        public async Task<List<UserModelDto>> GetDependantInfoList(int userId)
        {
            try
            {
                var bearerToken = await AuthenticationService.GetAuthToken();
                return await RestPoolService.UserAPI.GetDependantInfoListAsync(bearerToken, userId);
            }
            catch (System.Exception)
            {
            }

            return new List<UserModelDto>();
        }

        /// <summary>
        /// Same behaviour as the overload above, with the query described by a DependantRequest
        /// instead of a user id.
        /// </summary>
        public async Task<List<UserModelDto>> GetDependantInfoList(
            DependantRequest dependantRequest)
        {
            try
            {
                var bearerToken = await AuthenticationService.GetAuthToken();
                return await RestPoolService.UserAPI.GetDependantInfoListAsync(bearerToken, dependantRequest);
            }
            catch (System.Exception)
            {
            }

            return new List<UserModelDto>();
        }

        /// <summary>
        /// Returns the API's reply text, or the exception message if the token fetch or the call
        /// throws.
        /// </summary>
        public async Task<string> UpdatetDependantInfo(DependantModel dependantModel)
        {
            try
            {
                var bearerToken = await AuthenticationService.GetAuthToken();
                return await RestPoolService.UserAPI.UpdateDependantInfoAsync(
                    bearerToken,
                    dependantModel
                );
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same pattern as UpdatetDependantInfo, sent to the add endpoint.
        /// </summary>
        public async Task<string> AddDependantInfo(DependantModel dependantModel)
        {
            try
            {
                var bearerToken = await AuthenticationService.GetAuthToken();
                return await RestPoolService.UserAPI.AddDependantInfoAsync(
                    bearerToken,
                    dependantModel
                );
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The stored "isDependant" flag picks the endpoint. A main user sends MemberID from
        /// "UserId" with an empty DependantID to the user endpoint. A dependant sends DependantID
        /// from "DependantId" with an empty MemberID to the dependant endpoint. Ids are sent as
        /// text, so an unset id is sent as "0".
        /// </summary>
        public async Task<string> UpdateLoggedInUserProfilePhoto(string img)
        {
            try
            {
                var request = new UpdateProfilePhotoRequest
                {
                    ImageString = img
                };

                var isdependant = Xamarin.Essentials.Preferences.Get("isDependant", false);
                if (!isdependant)
                {
                    request.DependantID = "";
                    request.MemberID = Xamarin.Essentials.Preferences.Get("UserId", 0).ToString();

                    return await RestPoolService.UserAPI.UpdateUserProfileImageAsync(request);
                }

                request.DependantID = Xamarin.Essentials.Preferences.Get("DependantId", 0).ToString();
                request.MemberID = "";

                {
                    return await RestPoolService.UserAPI.UpdateDependantProfileImageAsync(request);
                }
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Uploads a base64 driver's licence image with DependantId fixed at 0, using the dedicated
        /// licence-scan token. An exception becomes a CommonResponse with IsSuccessful false that
        /// carries the exception message.
        /// </summary>
        public async Task<CommonResponse> AddDriversLicenseScan(int userId, int imageType, string imagebase64)
        {
            try
            {
                var request = new DocumentScanDTO
                {
                    ImageBase64 = imagebase64,
                    ImageType = imageType,
                    UserID = userId,
                    DependantId = 0
                };

                var authorizationHeaderToken = DefaultSettings.LicenseScanBearerToken;

                return await RestPoolService.GatewayAPI.AddDriversLicenseScanAsync(authorizationHeaderToken,
                    request);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                CommonResponse errorResponse = new()
                {
                    Message = ex.Message,
                    IsSuccessful = false
                };
                return errorResponse;
            }
        }

        /// <summary>
        /// Same as AddDriversLicenseScan, sent to the vehicle-licence endpoint.
        /// </summary>
        public async Task<CommonResponse> AddVehicleLicenseScan(int userId, int imageType, string imagebase64)
        {
            try
            {
                var request = new DocumentScanDTO
                {
                    ImageBase64 = imagebase64,
                    ImageType = imageType,
                    UserID = userId,
                    DependantId = 0
                };

                var authorizationHeaderToken = DefaultSettings.LicenseScanBearerToken;

                CommonResponse response = await RestPoolService.GatewayAPI.AddVehicleLicenseScanAsync(
                    authorizationHeaderToken, request);
                return response;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                CommonResponse errorResponse = new()
                {
                    Message = ex.Message,
                    IsSuccessful = false
                };
                return errorResponse;
            }
        }

        /// <summary>
        /// Requests LicenseType 0, where GetVehicleLicenses requests 1. The reply is turned into a
        /// string with ToString and deserialized as JSON. A null reply returns the empty list
        /// created above, and an exception returns null.
        /// </summary>
        public async Task<DriverLicensesList> GetDriverLicenses(int userId, int dependantId = 0)
        {
            DriverLicensesList licenseList = new();
            try
            {
                var request = new LicensesRequestModel
                {
                    UserId = userId,
                    DependantId = dependantId,
                    LicenseType = 0
                };
                var bearerToken = await AuthenticationService.GetAuthToken();
                var response = await RestPoolService.UserAPI.GetLicensesAsync(bearerToken, request);
                if (response != null)
                {
                    licenseList = JsonConvert.DeserializeObject<DriverLicensesList>(response.ToString());
                }

                return licenseList;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Mirrors GetDriverLicenses with LicenseType 1 and a required dependantId. A null reply
        /// returns an empty list object, and an exception returns null.
        /// </summary>
        public async Task<VehicleLicensesList> GetVehicleLicenses(int userId, int dependantId)
        {
            VehicleLicensesList licenseList = new();

            try
            {
                var request = new LicensesRequestModel
                {
                    UserId = userId,
                    DependantId = dependantId,
                    LicenseType = 1
                };

                var bearerToken = await AuthenticationService.GetAuthToken();
                var response = await RestPoolService.UserAPI.GetLicensesAsync(bearerToken, request);
                if (response != null)
                {
                    licenseList = JsonConvert.DeserializeObject<VehicleLicensesList>(response.ToString());
                }

                return licenseList;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
