/*
 * Copies a member's personal-info DTO onto an existing user profile model in place, through the
 * Boxed.Mapping IMapper contract. Every property name is the same on both sides. Unlike the
 * dependant mapping, this one also carries VatNumber.
 */
using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// BoxedMapperUserToMember maps the reverse direction.
    /// </summary>
    public class BoxedMapperMemberToUser : IMapper<PersonalInfoDTO, UserModel>
    {
        /// <summary>
        /// Thirty-one values are paired by position between the two tuples. The right side is
        /// evaluated completely before any destination setter runs, so a setter cannot change a
        /// value that is read later in the same call. Keep both lists in the same order when adding
        /// a field: a misplaced entry of matching type still compiles and silently lands in the
        /// wrong property. Null arguments throw NullReferenceException.
        /// </summary>
        public void Map(PersonalInfoDTO source, UserModel destination) => (destination.ServerID, destination.Name, destination.Surname, destination.FullName, destination.IdNumber,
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
