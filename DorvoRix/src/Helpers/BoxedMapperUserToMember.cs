/*
 * Copies a user profile model onto an existing personal-info DTO in place, through the
 * Boxed.Mapping IMapper contract; it is the mirror of BoxedMapperMemberToUser.
 */
using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    public class BoxedMapperUserToMember : IMapper<UserModel, PersonalInfoDTO>
    {
        /// <summary>
        /// Thirty-one properties, VatNumber included, are copied by position with identical names
        /// on both sides. Those fields therefore survive a round trip through this mapper and
        /// BoxedMapperMemberToUser unchanged. The right tuple is fully evaluated before assignment
        /// starts. When adding a field, put it at the same position in both lists: types are
        /// checked per position, but two swapped string fields would still compile. Null arguments
        /// throw NullReferenceException.
        /// </summary>
        public void Map(UserModel source, PersonalInfoDTO destination) => (destination.ServerID, destination.Name, destination.Surname, destination.FullName, destination.IdNumber,
                                                                            destination.EmailAddress, destination.Language, destination.Gender, destination.IdType, destination.DateOfBirth,
                                                                            destination.MobilePhoneNumber, destination.HomePhoneNumber, destination.WorkPhoneNumber, destination.MedicalAidName, destination.MedicalAidNumber,
                                                                            destination.MedicalAidScheme, destination.HomeAddress, destination.WorkAddress, destination.EmergencyContactName1, destination.EmergencyContactNumber1,
                                                                            destination.EmergencyContactName2, destination.EmergencyContactNumber2, destination.Occupation, destination.BusinessName, destination.VatNumber,
                                                                            destination.BloodType, destination.BloodDonorNumber, destination.Allergies, destination.HomeLatitude, destination.HomeLongitude, destination.ImageString) =
                                                                            (source.ServerID, source.Name, source.Surname, source.FullName, source.IdNumber,
                                                                            source.EmailAddress, source.Language, source.Gender, source.IdType, source.DateOfBirth,
                                                                            source.MobilePhoneNumber, source.HomePhoneNumber, source.WorkPhoneNumber, source.MedicalAidName, source.MedicalAidNumber,
                                                                            source.MedicalAidScheme, source.HomeAddress, source.WorkAddress, source.EmergencyContactName1, source.EmergencyContactNumber1,
                                                                            source.EmergencyContactName2, source.EmergencyContactNumber2, source.Occupation, source.BusinessName, source.VatNumber,
                                                                            source.BloodType, source.BloodDonorNumber, source.Allergies, source.HomeLatitude, source.HomeLongitude, source.ImageString);
    }
}
