/*
 * Base profile fields shared by the member and dependant models.
 */
using DorvoRix.Models.Common;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Profile
{
    [Preserve(AllMembers = true)]

    public class ProfileModel
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        private string imagePath;
        /// <summary>
        /// The getter puts App.BaseImageUrl in front of the stored value, so assigning back a value
        /// read here doubles the prefix; an unset path reads as the base URL alone.
        /// </summary>
        public string ImagePath
        {
            
            get
            {
                return App.BaseImageUrl + imagePath;
            }
            set
            {
                imagePath = value;
            }
        }
        public GenderModel GenderSelection { get; set; }
    }
}
