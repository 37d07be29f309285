// Stand-in for the insurer's products, policy admin systems (Tial, Nimbus, Cardinal360 behind one gateway),
// fast-track claims, panic and tenant services: the routes DorvoRix's IProductAPI, IGatewayAPI, IClaimAPI,
// IPanicAPI and IAboutUsAPI call.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace DorvoRix.Server
{
    public static class InsuranceRoutes
    {
        public static void Map(WebApplication app)
        {
            // SchemeProgrammeProductsRequestModel {UserId, TenantId, IsDependant}, sent as a GET's body (or POSTed)
            // -> SchemeProgrammeProductsReturnModel {ProgrammeProducts: [...]}
            app.MapMethods("/api/SchemeProgrammes/Products", new[] { "GET", "POST" }, async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var userId = body.IsEmpty ? Query(request, "UserId") : body.Int("UserId");
                var tenantId = body.IsEmpty ? Query(request, "TenantId") : body.Int("TenantId");
                var holder = state.PolicyHolderOf(userId);
                var products = tenantId == state.Tenant.Id && holder != null ? state.ProductsFor(holder) : new();
                return Results.Json(new
                {
                    ProgrammeProducts = products.Select(p => new
                    {
                        ProgrammeId = p.ProgrammeId,
                        ProgrammeProducId = p.ProgrammeProductId,
                        ProductID = p.ProductId.ToString(CultureInfo.InvariantCulture),
                        ProductName = p.Name,
                        ProductIcon = p.Icon,
                        ProductInfoHtml = p.InfoHtml,
                        ProductTermsHtml = p.TermsHtml,
                        ProductDescriptionHtml = p.DescriptionHtml,
                        ProductShortDescriptionHtml = p.ShortDescriptionHtml,
                    }),
                });
            });

            MapPolicySystem(app, "Tial", "/api/TialAPI/GetClientPolicyView", "/api/TialAPI/GetFastTrackPolicyView");
            MapPolicySystem(app, "Nimbus", "/api/Nimbis/ClientPolicyView", "/api/Nimbis/FastTrackPolicyView");
            MapPolicySystem(app, "Cardinal360", "/api/Cardinal/ClientPolicyView", "/api/Cardinal/FastTrackPolicyView");

            // FastTrackClaim as a JSON string literal holding its JSON, its ClaimRequest again a string of JSON
            // -> FastTrackClaimStatusResponse (read case-sensitively by the app: camelCase names)
            app.MapPost("/api/ClaimsAPI/FastTrack", async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var claim = await Body.ReadAsync(request);
                if (claim.IsEmpty) return Results.Text("The claim could not be read.", statusCode: 400);
                var details = claim.Obj("ClaimRequest");
                var type = claim.Str("Type");
                string prefix = type switch { "FastTrackWindscreenClaim" => "FTW", "FastTrackGeyserClaim" => "FTG", _ => null };
                string error = null;
                var policy = state.FindPolicy(details.Str("PolicyNumber"));
                if (prefix == null) error = $"Unknown claim type '{type}'.";
                else if (claim.Int("TenantId") != state.Tenant.Id) error = "Unknown tenant.";
                else if (details.IsEmpty) error = "The claim details are missing.";
                else if (policy == null) error = $"Policy '{details.Str("PolicyNumber")}' was not found.";
                if (error != null)
                    return Results.Json(new { fastTrackClaimId = 0, referenceNumber = (string)null, errorDescription = error, claimStatus = (object)null });

                var record = state.AddClaim(new ClaimRecord
                {
                    Type = type,
                    LossType = claim.Int("LossType"),
                    ClientCode = claim.Str("ClientCode"),
                    TenantId = claim.Int("TenantId"),
                    SchemeId = claim.Int("SchemeId"),
                    SchemeProgrammeId = claim.Int("SchemeProgrammeId"),
                    MemberId = policy.MemberId,
                    PolicyNumber = policy.PolicyNo,
                    Details = details.Json,
                }, prefix);
                return Results.Json(new
                {
                    fastTrackClaimId = record.Id,
                    referenceNumber = record.ReferenceNumber,
                    errorDescription = (string)null,
                    claimStatus = new
                    {
                        id = record.Id,
                        caseNumber = $"CASE-{record.Id}",
                        createdOnUtc = record.ReceivedAt,
                        schemeId = record.SchemeId,
                        schemeProgrammeId = record.SchemeProgrammeId,
                        userId = record.MemberId,
                        status = "Submitted",
                        caseStatusId = 1,
                        auditId = 0,
                        escalated = false,
                        referenceNumber = record.ReferenceNumber,
                        caseNotes = new object[0],
                    },
                });
            });

            // PanicRequest {userId, idNumber, mobileNumber, productId, lat, lng, tenantId} -> a text (any text = sent)
            app.MapPost("/panic", async (HttpRequest request, ServerState state) =>
            {
                var body = await Body.ReadAsync(request);
                var userId = body.Int("userId");
                var mobile = body.Str("mobileNumber");
                var member = state.FindMember(userId) ?? state.FindByKeyword(ServerState.NormalisePhone(mobile));
                var product = state.FindProduct(body.Int("productId"));
                var panic = state.AddPanic(new PanicRecord
                {
                    UserId = userId,
                    MemberId = member?.Id ?? 0,
                    MobileNumber = mobile,
                    ProductId = body.Int("productId"),
                    ProductName = product?.Name ?? "General emergency",
                    Lat = body.Str("lat"),
                    Lng = body.Str("lng"),
                    Latitude = Coordinate(body.Str("lat")),
                    Longitude = Coordinate(body.Str("lng")),
                    TenantId = body.Str("tenantId"),
                });
                var who = member != null ? $"{member.FirstName} {member.LastName}" : $"caller {mobile}";
                var where = panic.Latitude != null && panic.Longitude != null
                    ? $"at {panic.Latitude.Value.ToString("0.#####", CultureInfo.InvariantCulture)}, {panic.Longitude.Value.ToString("0.#####", CultureInfo.InvariantCulture)}"
                    : "at an unknown position";
                Console.WriteLine($"PANIC #{panic.Id}: {panic.ProductName} for {who} {where}");
                return ServerHost.Text($"Panic {panic.Id} received: {panic.ProductName} for {who} {where}. Help is on the way.");
            });

            // The tenant's About text (HTML) as the bare answer.
            app.MapGet("/api/tenants/About/{tenantId}", (HttpRequest request, int tenantId, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                if (tenantId != state.Tenant.Id) return Results.Text($"Tenant {tenantId} not found.", statusCode: 404);
                return Results.Text(state.Tenant.AboutHtml, "text/html; charset=utf-8");
            });
        }

        /// <summary>The client policy view and the fast-track policy view of one policy admin system.</summary>
        private static void MapPolicySystem(WebApplication app, string system, string clientViewRoute, string fastTrackRoute)
        {
            // PolicyViewRequestModel {memberId, dependantId, appId, policyAdminSystem, policyNumber} -> PolicyViewResultModel
            app.MapPost(clientViewRoute, async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var asked = body.Str("policyAdminSystem");
                if (!string.IsNullOrEmpty(asked) && asked != system)
                    return PolicyFailure($"This gateway route serves {system}, not {asked}.");
                var holder = Holder(state, body);
                if (holder == null) return PolicyFailure("Member not found.");
                var policies = state.PoliciesOf(holder.Id, system);
                return Results.Json(new
                {
                    PolicyView = new
                    {
                        PolicyInformation = policies.Select(p => new
                        {
                            p.InsurerName,
                            p.ProductName,
                            p.PolicyType,
                            p.PolicyNo,
                            p.OriginalInceptionDate,
                            p.AnualRenewalDate,
                            p.PolicyStatus,
                            p.TotalPayment,
                            p.PolicyMasterGuid,
                            p.Frequency,
                            PolicyItems = p.PolicyItems.Select(i => new
                            {
                                i.CoverType,
                                CoverTypeCount = i.Items.Count,
                                PolicyCoverTypeItemDetails = i.Items.Select(d => new
                                {
                                    d.RiskPayment,
                                    d.ItemDescription1,
                                    d.ItemDescription2,
                                    d.ItemDescription3,
                                    d.ItemDescription4,
                                    d.ItemDescription5,
                                    d.SumInsured,
                                    i.CoverType,
                                }),
                            }),
                        }),
                        DataExtracted = true,
                    },
                    Success = true,
                    ResultDescription = $"{policies.Count} {system} polic{(policies.Count == 1 ? "y" : "ies")} found.",
                });
            });

            // PolicyViewRequestModel -> PolicyInformationDTO (the named policy, else the holder's first in this system)
            app.MapPost(fastTrackRoute, async (HttpRequest request, ServerState state) =>
            {
                if (!ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                var holder = Holder(state, body);
                if (holder == null) return Results.Text("Member not found.", statusCode: 404);
                var policies = state.PoliciesOf(holder.Id, system);
                var number = body.Str("policyNumber");
                var policy = string.IsNullOrWhiteSpace(number)
                    ? policies.FirstOrDefault(p => p.PolicyNo == holder.PolicyNumber) ?? policies.FirstOrDefault()
                    : policies.FirstOrDefault(p => string.Equals(p.PolicyNo, number.Trim(), StringComparison.OrdinalIgnoreCase));
                if (policy == null) return Results.Text($"No {system} policy found for this member.", statusCode: 404);
                return Results.Json(new
                {
                    clientName = $"{holder.FirstName} {holder.LastName}",
                    clientIDNumber = holder.IdNumber,
                    cellNumber = holder.Mobile,
                    clientAddress = holder.Address,
                    riskAddress = policy.RiskAddress,
                    policyNumber = policy.PolicyNo,
                    excess = policy.Excess,
                    vehicles = policy.Vehicles.Select(v => new { makeAndModel = v.MakeAndModel, regNumber = v.RegNumber, vinNumber = v.VinNumber }),
                    email = holder.Email,
                });
            });
        }

        /// <summary>The policy holder the request names: memberId, else the dependant's main member.</summary>
        private static Member Holder(ServerState state, Body body)
        {
            var memberId = body.Int("memberId");
            return state.PolicyHolderOf(memberId != 0 ? memberId : body.Int("dependantId"));
        }

        private static IResult PolicyFailure(string description) =>
            Results.Json(new { PolicyView = new { PolicyInformation = new object[0], DataExtracted = false }, Success = false, ResultDescription = description });

        private static int Query(HttpRequest request, string name) =>
            int.TryParse(request.Query[name].ToString(), out var value) ? value : 0;

        /// <summary>A coordinate as the phone wrote it (its culture's decimal separator).</summary>
        private static double? Coordinate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;
        }
    }
}
