/*
 * Profile of a dependant: it inherits id, name, image path and gender from ProfileModel and adds
 * the main member's id, relationship, tenant, scheme and programme ids.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Profile
{
    [Preserve(AllMembers = true)]
    public class DependantModel : ProfileModel
    {
        public DependantModel()
        {
            Dependant = new UserModelDto();
        }

        public int MainMemberUserId { get; set; }

        public UserModelDto Dependant { get; set; }
        public string Relationship { get; set; }
        public int TenantId { get; set; }
        public int SchemeId { get; set; }
        public int ProgrammeId { get; set; }
    }
}
