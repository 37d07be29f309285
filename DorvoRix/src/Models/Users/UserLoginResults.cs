/*
 * Login outcome codes. Successful is 1, so the later members run 2 through 7 and zero matches none
 * of them.
 */
namespace DorvoRix.Models.Users
{
    public enum UserLoginResults
    {
        Successful = 1,
        UserNotExist,
        WrongPassword,
        NotActive,
        Deleted,
        NotRegistered,
        LockedOut,
    }
}
