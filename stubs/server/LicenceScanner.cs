// Stand-in for the insurer's licence-scan service: finds the PDF417 barcode in an uploaded picture (pixels decoded
// with SkiaSharp, read by ZXing.Net) and turns its '%'-separated fields into a licence record.
//
// Barcode contents, fields in the order of the app's licence DTOs (Models/DTOs/DriverLicensesList.cs and
// VehicleLicenseDTO.cs) without their ids and photo; a leading and a trailing '%' are allowed:
//   driver's licence (22 fields): iDNumber % surname % initials % gender % driverRestrictions1 % dateOfBirth %
//     certificateNumber % countryOfIssue % issueNumber % validFrom % validTo % pDPCategory % pDPValidTo %
//     class1VehicleCode % class1VehicleRestrictions % class1FirstIssueDate % class2VehicleCode %
//     class2VehicleRestrictions % class2FirstIssueDate % class3VehicleCode % class3VehicleRestrictions % class3FirstIssueDate
//   vehicle licence (11 fields): controlNumber % licenceNumber % registerNumber % vehicleDescription % vehicleMake %
//     seriesName % vehicleColour % vinNumber % engineNumber % expiryDate % vehicleYear
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using ZXing;
using ZXing.Common;

namespace DorvoRix.Server
{
    public static class LicenceScanner
    {
        public const int DriversLicenceFields = 22;
        public const int VehicleLicenceFields = 11;

        /// <summary>The text of the PDF417 barcode in the picture; null if the picture has none that can be read.</summary>
        /// <exception cref="System.ArgumentException">The bytes are not a picture.</exception>
        public static string ReadBarcode(byte[] picture)
        {
            using var decoded = SKBitmap.Decode(picture) ?? throw new System.ArgumentException("not a picture");
            using var rgba = decoded.ColorType == SKColorType.Rgba8888 && decoded.RowBytes == decoded.Width * 4
                ? decoded.Copy()
                : decoded.Copy(SKColorType.Rgba8888);
            var source = new RGBLuminanceSource(rgba.Bytes, rgba.Width, rgba.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
            var reader = new BarcodeReaderGeneric
            {
                AutoRotate = true,
                Options = new DecodingOptions
                {
                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 },
                    TryHarder = true,
                },
            };
            return reader.Decode(source)?.Text;
        }

        /// <summary>The barcode's fields, or null if it does not have the expected number of them.</summary>
        public static string[] Fields(string barcode, int expected)
        {
            var text = barcode.Trim();
            if (text.StartsWith("%")) text = text.Substring(1);
            if (text.EndsWith("%")) text = text.Substring(0, text.Length - 1);
            var fields = text.Split('%').Select(f => f.Trim()).ToArray();
            return fields.Length == expected ? fields : null;
        }

        public static DriversLicence DriversLicence(string[] f) => new DriversLicence
        {
            IdNumber = f[0], Surname = f[1], Initials = f[2], Gender = f[3], DriverRestrictions1 = f[4], DateOfBirth = f[5],
            CertificateNumber = f[6], CountryOfIssue = f[7], IssueNumber = f[8], ValidFrom = f[9], ValidTo = f[10],
            PdpCategory = f[11], PdpValidTo = f[12],
            Class1VehicleCode = f[13], Class1VehicleRestrictions = f[14], Class1FirstIssueDate = f[15],
            Class2VehicleCode = f[16], Class2VehicleRestrictions = f[17], Class2FirstIssueDate = f[18],
            Class3VehicleCode = f[19], Class3VehicleRestrictions = f[20], Class3FirstIssueDate = f[21],
        };

        public static VehicleLicence VehicleLicence(string[] f) => new VehicleLicence
        {
            ControlNumber = f[0], LicenceNumber = f[1], RegisterNumber = f[2], VehicleDescription = f[3], VehicleMake = f[4],
            SeriesName = f[5], VehicleColour = f[6], VinNumber = f[7], EngineNumber = f[8], ExpiryDate = f[9], VehicleYear = f[10],
        };
    }
}
