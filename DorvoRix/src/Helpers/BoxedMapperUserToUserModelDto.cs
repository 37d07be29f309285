using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Reverse of BoxedMapperUserModelDtoToUser for the editable fields. AvatarUrl and IsDependant
    /// are not mapped: ImagePath reads back with App.BaseImageUrl in front, and UserModel has no
    /// dependant flag.
    /// </summary>
    public class BoxedMapperUserToUserModelDto : IMapper<UserModel, UserModelDto>
    {
        public void Map(UserModel source, UserModelDto destination) => (destination.Id, destination.FirstName, destination.LastName, destination.IDPassportNumber, destination.Email,
                                                                        destination.Gender, destination.Phone, destination.AlternateNumber) =
                                                                        (source.UserId, source.Name, source.Surname, source.IdNumber, source.EmailAddress,
                                                                        source.Gender, source.MobilePhoneNumber, source.AlternateNumber);
    }
}
