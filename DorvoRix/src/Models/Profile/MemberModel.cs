/*
 * Profile of a main member, whose Member details start as an empty PersonalInfoDTO rather than
 * null.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Profile
{
    [Preserve(AllMembers = true)]

    public class MemberModel : ProfileModel
    {
        public MemberModel()
        {
            Member = new PersonalInfoDTO();
        }
        public PersonalInfoDTO Member { get; set; }
    }
}
