namespace DorvoRix.Models.DTOs
{
    /// <summary>
    /// A profile as the profiles API lists it; only the e-mail address is read.
    /// </summary>
    public class ProfileDTO
    {
        public string Email { get; set; }
    }
}
