/*
 * Higher-level user contract covering profile photo and personal info updates, dependant lookup,
 * adding and editing, and driver or vehicle license scans and lists. Scans and license lookups
 * take plain ids and base64 image strings rather than request models.
 */
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using DorvoRix.Models.Users;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Users
{
    public interface IUserService
    {
        //update profile image
        Task<string> UpdateLoggedInUserProfilePhoto(string img);


        //user personal info
        Task<string> UpdatePersonalInfo(UserModelDto userModelDto);

        //user preferences for personal info
        Task SetPersonalInfoPreferences(UserModel model);

        //get dependants
        Task<List<UserModelDto>> GetDependantInfoList(int memberId);

        /// <summary>
        /// Overload of the memberId form above that takes a full DependantRequest instead.
        /// </summary>
        Task<List<UserModelDto>> GetDependantInfoList(DependantRequest dependantRequest);

        Task<string> UpdatetDependantInfo(DependantModel dependantModel);

        Task<string> AddDependantInfo(DependantModel dependantModel);

        /// <summary>
        /// imagebase64 carries the scanned image as base64 text; imageType is an integer whose
        /// values this contract does not define.
        /// </summary>
        Task<CommonResponse> AddDriversLicenseScan(int userId, int imageType, string imagebase64);

        Task<CommonResponse> AddVehicleLicenseScan(int userId, int imageType, string imagebase64);

        //--Get Licenses
       Task<DriverLicensesList> GetDriverLicenses(int userId, int dependantId);

        /// <summary>
        /// Takes both a userId and a dependantId, like the driver-license lookup above.
        /// </summary>
        Task<VehicleLicensesList> GetVehicleLicenses(int userId, int dependantId);

    }
}
