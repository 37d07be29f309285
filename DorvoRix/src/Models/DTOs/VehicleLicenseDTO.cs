/*
 * A vehicle licence record: three integer identifiers, plus the licence, register, description,
 * make, series, colour, VIN, engine number, expiry and year as strings. Refit uses the AliasAs
 * names and Newtonsoft uses the JsonProperty names.
 */
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class VehicleLicenseDTO
    {
        /// <summary>
        /// An empty parameterless constructor, so properties keep their defaults: 0 for the ids and
        /// null for the strings.
        /// </summary>
        public VehicleLicenseDTO()
        {

        }


        [AliasAs("haloDriversLicenceID")]
        [JsonProperty(PropertyName = "HaloVehicleLicenceID")]
        public int HaloVehicleLicenceID { get; set; }


        /// <summary>
        /// The integer ids stay 0 when their key is missing from the JSON, and that 0 cannot be
        /// told apart from a real 0.
        /// </summary>
        [AliasAs("haloMemberID")]
        [JsonProperty(PropertyName = "haloMemberID")]
        public int HaloMemberID { get; set; }


        [AliasAs("haloDependantID")]
        [JsonProperty(PropertyName = "haloDependantID")]
        public int HaloDependantID { get; set; }


        /// <summary>
        /// The control, licence and register numbers are separate string fields, and none of them
        /// is checked or formatted here.
        /// </summary>
        [AliasAs("controlNumber")]
        [JsonProperty(PropertyName = "controlNumber")]
        public string ControlNumber { get; set; }


        [AliasAs("licenceNumber")]
        [JsonProperty(PropertyName = "licenceNumber")]
        public string LicenceNumber { get; set; }


        [AliasAs("registerNumber")]
        [JsonProperty(PropertyName = "registerNumber")]
        public string RegisterNumber { get; set; }


        [AliasAs("vehicleDescription")]
        [JsonProperty(PropertyName = "vehicleDescription")]
        public string VehicleDescription { get; set; }


        [AliasAs("vehicleMake")]
        [JsonProperty(PropertyName = "vehicleMake")]
        public string VehicleMake { get; set; }


        [AliasAs("seriesName")]
        [JsonProperty(PropertyName = "seriesName")]
        public string SeriesName { get; set; }


        [AliasAs("vehicleColour")]
        [JsonProperty(PropertyName = "vehicleColour")]
        public string VehicleColour { get; set; }


        [AliasAs("vinNumber")]
        [JsonProperty(PropertyName = "vinNumber")]
        public string VinNumber { get; set; }


        [AliasAs("engineNumber")]
        [JsonProperty(PropertyName = "engineNumber")]
        public string EngineNumber { get; set; }


        /// <summary>
        /// The expiry date and vehicle year are kept as text, so no date or number parsing happens
        /// during deserialization.
        /// </summary>
        [AliasAs("expiryDate")]
        [JsonProperty(PropertyName = "expiryDate")]
        public string ExpiryDate { get; set; }


        [AliasAs("vehicleYear")]
        [JsonProperty(PropertyName = "vehicleYear")]
        public string VehicleYear { get; set; }
    }
}
