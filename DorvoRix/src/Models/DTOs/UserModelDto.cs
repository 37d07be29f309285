namespace DorvoRix.Models.DTOs
{
    /// <summary>
    /// A member or dependant as the user API returns them: the editable fields of
    /// UserUpdateModelDto plus whether the user is a dependant and the avatar's file name.
    /// </summary>
    public class UserModelDto : UserUpdateModelDto
    {
        public bool IsDependant { get; set; }
        /// <summary>
        /// Relative to App.BaseImageUrl, like the other image names the server sends.
        /// </summary>
        public string AvatarUrl { get; set; }
    }
}
