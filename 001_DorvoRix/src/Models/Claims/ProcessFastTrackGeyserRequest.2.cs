namespace DorvoRix.Models.Claims
{
    /// <summary>
    /// Starts at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum ClaimRepairReplacementType
    {
        Repair = 1,
        Replacement = 2
    }

    /// <summary>
    /// Starts at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum ClaimOemAlternativeType
    {
        Oem = 1,
        Alternative = 2
    }
}
