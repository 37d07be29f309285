/*
 * Refit contract for user, dependant and license endpoints. Most methods take the Authorization
 * header value first and then a serialized body or an id. The two avatar methods take only a body.
 * Task<string> methods receive the raw response text, and the others get the body deserialized
 * into the declared type.
 */
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using DorvoRix.Models.Users;
using Refit;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Users
{
    public interface IUserAPI
    {
        /// <summary>
        /// The driver-license path is under HaloAPI while the vehicle-license path below is under
        /// users, yet both take the same LicensesRequestModel.
        /// </summary>
        [Post("/api/HaloAPI/UserDriversLicenses")]
        Task<DriverLicensesList> GetDriversLicensesAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] LicensesRequestModel request);

        [Post("/api/users/UserVehicleLicenses")]
        Task<VehicleLicensesList> GetVehicleLicensesAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] LicensesRequestModel request);

        /// <summary>
        /// Declared as Object, so callers receive no typed result and must inspect what comes back
        /// themselves.
        /// </summary>
        [Post("/api/users/Licenses")]
        Task<Object> GetLicensesAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] LicensesRequestModel request);

        [Post("/api/users/DeleteLicense/{id}")]
        Task<Boolean> DeleteLicensesAsync([Header("Authorization")] string authToken, [Query] int id);

        [Post("/api/users/UpdateUserAvartar")]         
        Task<string> UpdateUserProfileImageAsync( [Body(BodySerializationMethod.Serialized)] UpdateProfilePhotoRequest request);

        [Post("/api/users/GetUserById/{userId}")]
        Task<UserModelDto> GetUserInfoAsync([Header("Authorization")] string authToken, [Query] int userId);

        [Post("/api/users/EditUser")]
        Task<string> UpdateUserInfoAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] UserUpdateModelDto request );

        /// <summary>
        /// Overloaded by parameter list: this GET form identifies the user by userId, and the POST
        /// form below sends a DependantRequest body. Both return the same list type.
        /// </summary>
        [Get("/api/users/Dependants/{userId}")]
        Task<List<UserModelDto>> GetDependantInfoListAsync([Header("Authorization")] string authToken, [Query] int userId);

        [Post("/api/users/Dependants")]
        Task<List<UserModelDto>> GetDependantInfoListAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] DependantRequest request);

        [Post("/api/users/Dependants/Add")]
        Task<string> AddDependantInfoAsync([Header("Authorization")] string authToken,  [Body(BodySerializationMethod.Serialized)] DependantModel request);

        [Post("/api/users/Dependants/Update")]
        Task<string> UpdateDependantInfoAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] DependantModel request);

        /// <summary>
        /// Same path and request type as UpdateUserProfileImageAsync; only the method name differs.
        /// </summary>
        [Post("/api/users/UpdateUserAvartar")]
        Task<string> UpdateDependantProfileImageAsync([Body(BodySerializationMethod.Serialized)] UpdateProfilePhotoRequest request);

    }

   
}
