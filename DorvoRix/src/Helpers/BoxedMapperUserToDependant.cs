/*
 * Copies a user profile model back onto an existing dependant DTO in place, via the Boxed.Mapping
 * IMapper contract. It mirrors BoxedMapperDependantToUser with source and destination swapped.
 */
using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    public class BoxedMapperUserToDependant : IMapper<UserModel, DependantDTO>
    {
        /// <summary>
        /// The 30 pairs are matched by position, so the two lists must keep the same order, and all
        /// right-hand values are read before any assignment happens. Profile names are translated
        /// to the DTO's own spellings, e.g. MobilePhoneNumber to Cellphone, MedicalAidScheme to
        /// Medaidscheme and HomeLongitude to HomelLongitude. The user's VatNumber has no slot in
        /// this tuple, so it is not carried in this direction. Null arguments throw
        /// NullReferenceException.
        /// </summary>
        public void Map(UserModel source, DependantDTO destination) => (destination.ServerID, destination.Name, destination.Surname, destination.FullName, destination.IdNumber,
                                                                            destination.EmailAddress, destination.Language, destination.Gender, destination.Idtype, destination.Dateofbirth,
                                                                            destination.Cellphone, destination.Homephone, destination.Workphone, destination.Medaidname, destination.Medaidnumber,
                                                                            destination.Medaidscheme, destination.Homeaddress, destination.Workaddress, destination.Contactname1, destination.Contactnumber1,
                                                                            destination.Contactname2, destination.Contactnumber2, destination.Occupation, destination.Businessname,
                                                                            destination.Bloodtype, destination.Donornumber, destination.Allergies, destination.Homelatitude, destination.HomelLongitude, destination.ImageString) =
                                                                            (source.ServerID, source.Name, source.Surname, source.FullName, source.IdNumber,
                                                                            source.EmailAddress, source.Language, source.Gender, source.IdType, source.DateOfBirth,
                                                                            source.MobilePhoneNumber, source.HomePhoneNumber, source.WorkPhoneNumber, source.MedicalAidName, source.MedicalAidNumber,
                                                                            source.MedicalAidScheme, source.HomeAddress, source.WorkAddress, source.EmergencyContactName1, source.EmergencyContactNumber1,
                                                                            source.EmergencyContactName2, source.EmergencyContactNumber2, source.Occupation, source.BusinessName,
                                                                            source.BloodType, source.BloodDonorNumber, source.Allergies, source.HomeLatitude, source.HomeLongitude, source.ImageString);
    }
}
