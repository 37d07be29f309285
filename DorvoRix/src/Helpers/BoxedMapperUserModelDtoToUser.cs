using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Maps the user API's UserModelDto onto UserModel, for the profile kept in preferences. The
    /// avatar's file name goes to ImagePath, whose getter adds App.BaseImageUrl.
    /// </summary>
    public class BoxedMapperUserModelDtoToUser : IMapper<UserModelDto, UserModel>
    {
        /// <summary>
        /// Fields UserModelDto has no counterpart for keep the destination's values.
        /// </summary>
        public void Map(UserModelDto source, UserModel destination) => (destination.UserId, destination.Name, destination.Surname, destination.IdNumber, destination.EmailAddress,
                                                                        destination.Gender, destination.MobilePhoneNumber, destination.AlternateNumber, destination.ImagePath) =
                                                                        (source.Id, source.FirstName, source.LastName, source.IDPassportNumber, source.Email,
                                                                        source.Gender, source.Phone, source.AlternateNumber, source.AvatarUrl);
    }
}
