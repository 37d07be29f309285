// Stand-in for the insurer's member services: the routes DorvoRix's IUserAPI and IGatewayAPI's licence scans call
// (profile, dependants, avatar, licences), and the tenant's media files under BaseImageUrl.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SkiaSharp;

namespace DorvoRix.Server
{
    public static class MemberRoutes
    {
        private static readonly Lazy<byte[]> BlankPng = new(() =>
        {
            using var bitmap = new SKBitmap(64, 64);
            bitmap.Erase(SKColors.White);
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            return data.ToArray();
        });

        /// <summary>A person as the app's UserModelDto reads it.</summary>
        public static object UserDto(ServerState state, Member m)
        {
            var avatar = state.FindMedia($"Tenants/{state.Tenant.Id}/{m.AvatarUrl}");
            return new
            {
                Id = m.Id,
                FirstName = m.FirstName,
                LastName = m.LastName,
                IDPassportNumber = m.IdNumber,
                Gender = m.Gender,
                Phone = m.Mobile,
                AlternateNumber = m.AlternateNumber,
                Email = m.Email,
                AvatarUrl = m.AvatarUrl,
                IsDependant = m.IsDependant,
                MainMemberId = m.MainMemberId,
                Relationship = m.Relationship,
                HomeAddress = m.Address,
                PolicyNumber = m.PolicyNumber,
                ImageString = avatar != null ? Convert.ToBase64String(avatar.Bytes) : null,
            };
        }

        public static void Map(WebApplication app)
        {
            // UserUpdateModelDto {Id, FirstName, LastName, Gender, IDPassportNumber, Phone, AlternateNumber, Email} -> "Success" or a message
            app.MapPost("/api/users/EditUser", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var member = state.FindMember(body.Int("Id"));
                if (member == null) return ServerHost.Text("User not found.");
                var first = body.Str("FirstName");
                var last = body.Str("LastName");
                if (string.IsNullOrWhiteSpace(first) || string.IsNullOrWhiteSpace(last))
                    return ServerHost.Text("First name and surname are required.");
                var clash = state.Clash(member.Id, body.Str("Phone"), body.Str("Email"), body.Str("IDPassportNumber"));
                if (clash != null) return ServerHost.Text(clash);
                state.Update(member, m =>
                {
                    m.FirstName = first.Trim();
                    m.LastName = last.Trim();
                    m.Gender = Gender(body.Str("Gender")) ?? m.Gender;
                    m.IdNumber = body.Str("IDPassportNumber")?.Trim() ?? m.IdNumber;
                    m.Mobile = body.Str("Phone")?.Trim() ?? m.Mobile;
                    m.AlternateNumber = body.Str("AlternateNumber")?.Trim() ?? m.AlternateNumber;
                    m.Email = body.Str("Email")?.Trim() ?? m.Email;
                });
                return ServerHost.Text("Success");
            });

            // [Query] userId bound into the path -> UserModelDto
            app.MapPost("/api/users/GetUserById/{userId}", (HttpRequest request, int userId, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var member = state.FindMember(userId);
                return member == null ? Results.Text("User not found.", statusCode: 404) : Results.Json(UserDto(state, member));
            });

            // DependantRequest {userId, tenantId, tenantGuid, schemeId, programmeId} -> [UserModelDto]
            app.MapPost("/api/users/Dependants", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var tenantId = body.Int("tenantId");
                if (tenantId != 0 && tenantId != state.Tenant.Id) return Results.Json(new object[0]);
                return Results.Json(state.DependantsOf(body.Int("userId")).Select(d => UserDto(state, d)));
            });

            app.MapGet("/api/users/Dependants/{userId}", (HttpRequest request, int userId, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                return Results.Json(state.DependantsOf(userId).Select(d => UserDto(state, d)));
            });

            // DependantModel {MainMemberUserId, Dependant: UserModelDto, Relationship, TenantId, SchemeId, ProgrammeId, UserId, ...} -> "Success" or a message
            app.MapPost("/api/users/Dependants/Add", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var main = state.FindMember(body.Int("MainMemberUserId"));
                if (main == null || main.IsDependant) return ServerHost.Text("Main member not found.");
                var d = body.Obj("Dependant");
                if (string.IsNullOrWhiteSpace(d.Str("FirstName")) || string.IsNullOrWhiteSpace(d.Str("LastName")))
                    return ServerHost.Text("The dependant's name and surname are required.");
                if (string.IsNullOrWhiteSpace(d.Str("IDPassportNumber")))
                    return ServerHost.Text("The dependant's ID or passport number is required.");
                var clash = state.Clash(0, d.Str("Phone"), d.Str("Email"), d.Str("IDPassportNumber"));
                if (clash != null) return ServerHost.Text(clash);
                var added = state.AddDependant(main, new Member
                {
                    FirstName = d.Str("FirstName").Trim(),
                    LastName = d.Str("LastName").Trim(),
                    IdNumber = d.Str("IDPassportNumber").Trim(),
                    Gender = Gender(d.Str("Gender")),
                    Mobile = d.Str("Phone")?.Trim() ?? "",
                    AlternateNumber = d.Str("AlternateNumber")?.Trim() ?? "",
                    Email = d.Str("Email")?.Trim() ?? "",
                    Relationship = body.Str("Relationship"),
                });
                Console.WriteLine($"Dependant {added.Id} {added.FirstName} {added.LastName} added to member {main.Id}");
                return ServerHost.Text("Success");
            });

            // DependantModel -> a message
            app.MapPost("/api/users/Dependants/Update", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var d = body.Obj("Dependant");
                var id = d.Int("Id") != 0 ? d.Int("Id") : body.Int("UserId");
                var dependant = state.FindMember(id);
                var mainId = body.Int("MainMemberUserId");
                if (dependant == null || !dependant.IsDependant || (mainId != 0 && dependant.MainMemberId != mainId))
                    return ServerHost.Text("Dependant not found.");
                var clash = state.Clash(dependant.Id, d.Str("Phone"), d.Str("Email"), d.Str("IDPassportNumber"));
                if (clash != null) return ServerHost.Text(clash);
                state.Update(dependant, m =>
                {
                    m.FirstName = NonEmpty(d.Str("FirstName")) ?? m.FirstName;
                    m.LastName = NonEmpty(d.Str("LastName")) ?? m.LastName;
                    m.IdNumber = NonEmpty(d.Str("IDPassportNumber")) ?? m.IdNumber;
                    m.Gender = Gender(d.Str("Gender")) ?? m.Gender;
                    m.Mobile = d.Str("Phone")?.Trim() ?? m.Mobile;
                    m.AlternateNumber = d.Str("AlternateNumber")?.Trim() ?? m.AlternateNumber;
                    m.Email = d.Str("Email")?.Trim() ?? m.Email;
                    m.Relationship = NonEmpty(body.Str("Relationship")) ?? m.Relationship;
                });
                return ServerHost.Text($"The details of {dependant.FirstName} {dependant.LastName} were updated.");
            });

            // UpdateProfilePhotoRequest {memberID, dependantID, imageString (base64)} -> a message
            app.MapPost("/api/users/UpdateUserAvartar", async (HttpRequest request, ServerState state) =>
            {
                var body = await Body.ReadAsync(request);
                int.TryParse(body.Str("memberID"), out var memberId);
                int.TryParse(body.Str("dependantID"), out var dependantId);
                var person = state.FindMember(memberId != 0 ? memberId : dependantId);
                if (person == null) return ServerHost.Text("User not found.");
                var bytes = Base64(body.Str("imageString"));
                var kind = bytes == null ? null : PictureKind(bytes);
                if (kind == null) return ServerHost.Text("The picture could not be read.");
                var path = state.SaveAvatar(person.Id, bytes, kind.Value.ContentType, kind.Value.Extension);
                state.Update(person, m => m.AvatarUrl = path);
                return ServerHost.Text("Your profile picture was updated.");
            });

            // LicensesRequestModel {userId, licenseType 0|1} -> DriverLicensesList or VehicleLicensesList
            app.MapPost("/api/users/Licenses", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                return body.Int("licenseType") switch
                {
                    0 => Results.Json(DriversLicences(state, body.Int("userId"))),
                    1 => Results.Json(VehicleLicences(state, body.Int("userId"))),
                    _ => Results.Text("licenseType must be 0 (driver's licence) or 1 (vehicle licence).", statusCode: 400),
                };
            });

            app.MapPost("/api/HaloAPI/UserDriversLicenses", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                return Results.Json(DriversLicences(state, (await Body.ReadAsync(request)).Int("userId")));
            });

            app.MapPost("/api/users/UserVehicleLicenses", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                return Results.Json(VehicleLicences(state, (await Body.ReadAsync(request)).Int("userId")));
            });

            app.MapPost("/api/users/DeleteLicense/{id}", (HttpRequest request, int id, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                return Results.Json(state.DeleteLicence(id));
            });

            // DocumentScanDTO {userId, dependantId, imageType, imagebase64} (also base64Image or imageByteArray) -> CommonResponse
            app.MapPost("/api/DocumentScan/DriversLicense", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var (member, fields, failure) = Scan(state, body, LicenceScanner.DriversLicenceFields, "driver's licence");
                if (failure != null) return failure;
                var licence = LicenceScanner.DriversLicence(fields);
                licence.MemberId = member.Id;
                licence.DependantId = body.Int("dependantId");
                var added = state.SaveDriversLicence(licence);
                Console.WriteLine($"Driver's licence {licence.Id} ({licence.Initials} {licence.Surname}) {(added ? "added" : "updated")} for member {member.Id}");
                return Scanned(true, $"Driver's licence of {licence.Initials} {licence.Surname} {(added ? "saved" : "updated")}.");
            });

            app.MapPost("/api/DocumentScan/VehicleLicense", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var (member, fields, failure) = Scan(state, body, LicenceScanner.VehicleLicenceFields, "vehicle licence");
                if (failure != null) return failure;
                var licence = LicenceScanner.VehicleLicence(fields);
                licence.MemberId = member.Id;
                licence.DependantId = body.Int("dependantId");
                var added = state.SaveVehicleLicence(licence);
                Console.WriteLine($"Vehicle licence {licence.Id} ({licence.RegisterNumber}) {(added ? "added" : "updated")} for member {member.Id}");
                return Scanned(true, $"Vehicle licence of {licence.RegisterNumber} {(added ? "saved" : "updated")}.");
            });

            // The tenant's pictures: a stored upload, else a small blank PNG.
            app.MapGet("/media_files/{**path}", (string path, ServerState state) =>
            {
                var file = state.FindMedia(path);
                return file != null ? Results.Bytes(file.Bytes, file.ContentType) : Results.Bytes(BlankPng.Value, "image/png");
            });
        }

        private static object DriversLicences(ServerState state, int userId) => new
        {
            driverLcenses = state.DriversLicencesOf(userId).Select(l => new
            {
                haloDriversLicenceID = l.Id,
                haloMemberID = l.MemberId,
                haloDependantID = l.DependantId,
                iDNumber = l.IdNumber,
                surname = l.Surname,
                initials = l.Initials,
                gender = l.Gender,
                driverRestrictions1 = l.DriverRestrictions1,
                dateOfBirth = l.DateOfBirth,
                certificateNumber = l.CertificateNumber,
                countryOfIssue = l.CountryOfIssue,
                issueNumber = l.IssueNumber,
                validFrom = l.ValidFrom,
                validTo = l.ValidTo,
                pDPCategory = l.PdpCategory,
                pDPValidTo = l.PdpValidTo,
                class1VehicleCode = l.Class1VehicleCode,
                class1VehicleRestrictions = l.Class1VehicleRestrictions,
                class1FirstIssueDate = l.Class1FirstIssueDate,
                class2VehicleCode = l.Class2VehicleCode,
                class2VehicleRestrictions = l.Class2VehicleRestrictions,
                class2FirstIssueDate = l.Class2FirstIssueDate,
                class3VehicleCode = l.Class3VehicleCode,
                class3VehicleRestrictions = l.Class3VehicleRestrictions,
                class3FirstIssueDate = l.Class3FirstIssueDate,
                licencePhoto = (string)null,
            }),
        };

        private static object VehicleLicences(ServerState state, int userId) => new
        {
            vehicleLicenses = state.VehicleLicencesOf(userId).Select(l => new
            {
                HaloVehicleLicenceID = l.Id,
                haloMemberID = l.MemberId,
                haloDependantID = l.DependantId,
                controlNumber = l.ControlNumber,
                licenceNumber = l.LicenceNumber,
                registerNumber = l.RegisterNumber,
                vehicleDescription = l.VehicleDescription,
                vehicleMake = l.VehicleMake,
                seriesName = l.SeriesName,
                vehicleColour = l.VehicleColour,
                vinNumber = l.VinNumber,
                engineNumber = l.EngineNumber,
                expiryDate = l.ExpiryDate,
                vehicleYear = l.VehicleYear,
            }),
        };

        /// <summary>Reads the licence barcode in the uploaded picture: the member, the barcode's fields, or a failure answer.</summary>
        private static (Member, string[], IResult) Scan(ServerState state, Body body, int fieldCount, string what)
        {
            var member = state.FindMember(body.Int("userId"));
            if (member == null) return (null, null, Scanned(false, "Unknown member."));
            var bytes = Base64(body.Str("imagebase64", "base64Image", "imageByteArray"));
            if (bytes == null || bytes.Length == 0) return (member, null, Scanned(false, "No picture was received."));
            string barcode;
            try
            {
                barcode = LicenceScanner.ReadBarcode(bytes);
            }
            catch (ArgumentException)
            {
                return (member, null, Scanned(false, "The picture could not be read."));
            }
            if (barcode == null)
                return (member, null, Scanned(false, $"No {what} barcode was found in the picture. Please take a clear, close photo of the barcode."));
            var fields = LicenceScanner.Fields(barcode, fieldCount);
            if (fields == null)
                return (member, null, Scanned(false, $"The barcode in the picture is not a {what}."));
            return (member, fields, null);
        }

        private static IResult Scanned(bool ok, string message) => Results.Json(new { isSuccessful = ok, message });

        private static byte[] Base64(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var comma = text.IndexOf(',');
            if (text.StartsWith("data:") && comma > 0) text = text.Substring(comma + 1);
            try
            {
                return Convert.FromBase64String(text.Trim());
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static (string ContentType, string Extension)? PictureKind(byte[] b)
        {
            if (b.Length > 8 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47) return ("image/png", "png");
            if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF) return ("image/jpeg", "jpg");
            return null;
        }

        /// <summary>The app sends M/F/Other from the profile and Male/Female/Other from the dependant forms.</summary>
        private static string Gender(string value) => value?.Trim() switch
        {
            null or "" => null,
            "Male" or "male" or "M" => "M",
            "Female" or "female" or "F" => "F",
            var other => other,
        };

        private static string NonEmpty(string value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }
}
