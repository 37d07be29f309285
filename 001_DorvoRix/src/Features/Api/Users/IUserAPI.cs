using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using DorvoRix.Models.Users;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Users
{
    /// <summary>
    /// Most calls send the token unchanged as the Authorization header. The two image uploads
    /// declare none.
    /// </summary>
    public interface IUserAPI
    {
        [Post("/Users/GetDriversLicenses")]
        Task<DriverLicensesList> GetDriversLicensesAsync([Header("Authorization")] string authToken,
                                                         [Body] LicensesRequestModel request);

        [Post("/Users/GetVehicleLicenses")]
        Task<VehicleLicensesList> GetVehicleLicensesAsync([Header("Authorization")] string authToken,
                                                          [Body] LicensesRequestModel request);

        /// <summary>
        /// Typed as object, so Newtonsoft gives back a JToken that the caller has to inspect.
        /// </summary>
        [Post("/Users/GetLicenses")]
        Task<object> GetLicensesAsync([Header("Authorization")] string authToken,
                                      [Body] LicensesRequestModel request);


        /// <summary>
        /// The id is a route segment. This is a POST, not a DELETE.
        /// </summary>
        [Post("/Users/DeleteLicense/{id}")]
        Task<bool> DeleteLicensesAsync([Header("Authorization")] string authToken,
                                       int id);

        /// <summary>
        /// Marked as multipart, but the body is declared URL-encoded. Check how Refit sends this
        /// before changing the model.
        /// </summary>
        [Multipart]
        [Post("/Users/UpdateUserProfileImage")]
        Task<string> UpdateUserProfileImageAsync([Body(BodySerializationMethod.UrlEncoded)] UpdateProfilePhotoRequest request);

        [Get("/Users/GetUserInfo/{userId}")]
        Task<DorvoRix.Models.DTOs.UserModelDto> GetUserInfoAsync([Header("Authorization")] string authToken, int userId);

        [Post("/Users/UpdateUserInfo")]
        Task<string> UpdateUserInfoAsync([Header("Authorization")] string authToken, [Body] UserUpdateModelDto request);

        /// <summary>
        /// Overloaded with the POST below; the arguments chosen decide between a GET by route id
        /// and a POST with a request body.
        /// </summary>
        [Get("/Users/GetDependantInfoList/{userId}")]
        Task<List<UserModelDto>> GetDependantInfoListAsync([Header("Authorization")] string authToken, int userId);

        [Post("/Users/GetDependantInfoList")]
        Task<List<UserModelDto>> GetDependantInfoListAsync([Header("Authorization")] string authToken, [Body] DependantRequest request);

        /// <summary>
        /// Add and Update both send DependantModel; which one is used depends on which endpoint is
        /// called.
        /// </summary>
        [Post("/Users/AddDependantInfo")]
        Task<string> AddDependantInfoAsync([Header("Authorization")] string authToken, [Body] DependantModel request);

        [Post("/Users/UpdateDependantInfo")]
        Task<string> UpdateDependantInfoAsync([Header("Authorization")] string authToken, [Body] DependantModel request);

        [Multipart]
        [Post("/Users/UpdateDependantProfileImage")]
        Task<string> UpdateDependantProfileImageAsync([Body(BodySerializationMethod.UrlEncoded)] UpdateProfilePhotoRequest request);
    }
}
