/*
 * Wraps one enumerable of ProfileDTO items, which stays null until it is assigned.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.DTOs
{
    public class LandingDTO
    {
        public IEnumerable<ProfileDTO> PopularProfiles { get; set; }
    }
}
