/*
 * Copies a dependant DTO's personal, contact, medical-aid, emergency-contact, blood and
 * home-location fields onto an existing user profile model. It implements the Boxed.Mapping
 * IMapper contract with a single tuple assignment. The mapper creates no object: the caller
 * supplies both instances, and the destination is changed in place.
 */
using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    public class BoxedMapperDependantToUser : IMapper<DependantDTO, UserModel>
    {
        /// <summary>
        /// The two tuples pair up by position. All 30 source values are read before any destination
        /// setter runs, and each one lands in the destination member at the same position.
        /// Inserting a field on only one side therefore shifts every later pairing, or fails to
        /// compile on a type mismatch. Several names differ across a pair, e.g. Cellphone to
        /// MobilePhoneNumber, Medaidname to MedicalAidName and Donornumber to BloodDonorNumber.
        /// VatNumber is not in the tuple, so the destination keeps whatever value it already had. A
        /// null source or destination throws NullReferenceException.
        /// </summary>
        public void Map(DependantDTO source, UserModel destination) => (destination.ServerID, destination.Name, destination.Surname, destination.FullName, destination.IdNumber,
                                                                            destination.EmailAddress, destination.Language, destination.Gender, destination.IdType, destination.DateOfBirth,
                                                                            destination.MobilePhoneNumber, destination.HomePhoneNumber, destination.WorkPhoneNumber, destination.MedicalAidName, destination.MedicalAidNumber,
                                                                            destination.MedicalAidScheme, destination.HomeAddress, destination.WorkAddress, destination.EmergencyContactName1, destination.EmergencyContactNumber1,
                                                                            destination.EmergencyContactName2, destination.EmergencyContactNumber2, destination.Occupation, destination.BusinessName,
                                                                            destination.BloodType, destination.BloodDonorNumber, destination.Allergies, destination.HomeLatitude, destination.HomeLongitude, destination.ImageString) =
                                                                            (source.ServerID, source.Name, source.Surname, source.FullName, source.IdNumber,
                                                                            source.EmailAddress, source.Language, source.Gender, source.Idtype, source.Dateofbirth,
                                                                            source.Cellphone, source.Homephone, source.Workphone, source.Medaidname, source.Medaidnumber,
                                                                            source.Medaidscheme, source.Homeaddress, source.Workaddress, source.Contactname1, source.Contactnumber1,
                                                                            source.Contactname2, source.Contactnumber2, source.Occupation, source.Businessname,
                                                                            source.Bloodtype, source.Donornumber, source.Allergies, source.Homelatitude, source.HomelLongitude, source.ImageString);
    }
}
