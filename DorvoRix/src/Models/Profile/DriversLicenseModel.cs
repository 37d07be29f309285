/*
 * Name, surname and icon shown for one user's driver's license entry, with all members kept by
 * Preserve.
 */
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Profile
{
    [Preserve(AllMembers = true)]
    public class DriversLicenseModel
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Icon { get; set; }
    }
}
