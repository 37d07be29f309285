/*
 * Plain data carrier for a user update: a numeric Id plus first and last name, gender, ID or
 * passport number, phone, alternate number and email, all stored as strings without validation.
 */
namespace DorvoRix.Models.DTOs
{
    public class UserUpdateModelDto
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string IDPassportNumber { get; set; }
        public string Phone { get; set; }
        public string AlternateNumber { get; set; }
        public string Email { get; set; }
    }
}
