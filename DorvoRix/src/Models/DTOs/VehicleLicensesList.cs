/*
 * Wraps the vehicleLicenses array. The constructor starts the list empty, so a new object never
 * has a null list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class VehicleLicensesList
    {
        public VehicleLicensesList()
        {
            VehicleLicenses = new List<VehicleLicenseDTO>();
        }

        [AliasAs("vehicleLicenses")]
        [JsonProperty(PropertyName = "vehicleLicenses")]
        public List<VehicleLicenseDTO> VehicleLicenses { get; set; }
    }

}
