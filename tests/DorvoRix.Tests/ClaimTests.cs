/*
 * Tests filing FastTrack claims from the prefilled claim forms. Each test logs in, opens a claim
 * from the ClaimPage tab and waits for the policy number. It then fills or clears fields and
 * submits. The result is checked both on the screen and in the claims the server state has stored.
 * Failures come from an empty required field, a policy renamed on the server, or a stopped server.
 */
using System.Linq;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class ClaimTests
    {
        /// <summary>Logs in and opens a claim from the 24H Care tab that holds ClaimPage (the shell shows two tabs of that title).</summary>
        static void OpenClaim(AppSession app, string claim)
        {
            app.LogIn();
            app.Tap("ClaimPage");
            app.See(claim);
            app.Tap(claim);
            // The policy number on screen shows that the form has loaded its prefilled data.
            app.See("TIAL-MV-100234");
        }

        [Fact]
        public void WindscreenClaimFromThePrefilledFormReachesTheServerWithTheChosenVehicleAndShowsItsReference()
        {
            using (var app = new AppSession())
            {
                OpenClaim(app, "Windscreen Claim (FastTrack)");
                // The email comes prefilled from the member's data; nothing was typed.
                app.See("thabo.mokoena@example.co.za");
                // Pick returns false when the picker or the option is missing, so the assert fails
                // there rather than at submit.
                Assert.True(Phone.Pick("VehiclePicker", "Volkswagen Polo Vivo 1.4"));
                Assert.True(Phone.Pick("ClaimTypePicker", "Repair"));
                app.Tap("Submit Claim");

                // Waits for the reference prefix first, because the full number is known only from
                // the stored claim.
                app.See("Reference number: FTW");
                // Exactly one claim must have been stored, and it is the one that the screen
                // reference below must match.
                var claim = Assert.Single(app.State.Claims);
                app.See("Reference number: " + claim.ReferenceNumber);
                Assert.Equal("FastTrackWindscreenClaim", claim.Type);
                Assert.Equal("TIAL-MV-100234", claim.PolicyNumber);
                Assert.Equal("Thabo Mokoena", (string)claim.Details["ClientName"]);
                // The make, registration and VIN all come from the chosen vehicle, not from
                // typing.
                Assert.Equal("Volkswagen Polo Vivo 1.4", (string)claim.Details["MakeAndModel"]);
                Assert.Equal("FX 12 RT GP", (string)claim.Details["RegNumber"]);
                Assert.Equal("AAVZZZ6RZKU654321", (string)claim.Details["VinNumber"]);
                Assert.Equal("Repair", (string)claim.Details["RepairReplacement"]);
                // Dismissing the confirmation returns to the home page.
                app.Tap("Ok");
                app.See("Welcome Thabo");
            }
        }

        [Fact]
        public void ClaimWithAnEmptyRequiredFieldIsNotSentAndShowsTheErrorBesideTheField()
        {
            using (var app = new AppSession())
            {
                OpenClaim(app, "Windscreen Claim (FastTrack)");
                Assert.True(Phone.Pick("VehiclePicker", "Toyota Corolla Cross 1.8 XS"));
                // Clears the prefilled name, which is a required field.
                app.Type("NameEntryFTC", "");
                app.Tap("Submit Claim");

                app.See("Please review required information.");
                // Splits the screen text into trimmed lines so the line after the field can be
                // found.
                var lines = Phone.Text.Split('\n').Select(l => l.Trim()).ToList();
                // The error must sit on the line right after the Name entry, that is, beside the
                // field.
                Assert.Equal("A value is required.", lines[lines.IndexOf("Entry NameEntryFTC \"Name\":") + 1]);
                // Only the field's own error text is wanted, not a message in the "is Required"
                // form.
                Assert.DoesNotContain("is Required", Phone.Text);
                // A failed check must send nothing to the server.
                Assert.Empty(app.State.Claims);
            }
        }

        [Fact]
        public void GeyserClaimReachesTheServer()
        {
            using (var app = new AppSession())
            {
                OpenClaim(app, "Geyser Claim (FastTrack)");
                app.Type("IncidentDescriptionEntry", "Geyser burst in the ceiling");
                app.Tap("Submit Claim");

                // Unlike the windscreen claim, this one shows a plain confirmation with no
                // reference.
                app.See("Claim sent!");
                var claim = Assert.Single(app.State.Claims);
                Assert.Equal("FastTrackGeyserClaim", claim.Type);
                Assert.Equal("TIAL-MV-100234", claim.PolicyNumber);
                Assert.Equal("Geyser burst in the ceiling", (string)claim.Details["IncidentDescription"]);
                // The risk address is prefilled from the policy; only the description was typed.
                Assert.Equal("14 Jacaranda Street, Lynnwood, Pretoria, 0081", (string)claim.Details["RiskAddress"]);
            }
        }

        [Fact]
        public void WindscreenClaimThatTheInsurerRejectsShowsItsReasonAndNoReference()
        {
            using (var app = new AppSession())
            {
                OpenClaim(app, "Windscreen Claim (FastTrack)");
                Assert.True(Phone.Pick("VehiclePicker", "Volkswagen Polo Vivo 1.4"));
                Assert.True(Phone.Pick("ClaimTypePicker", "Repair"));
                // The insurer no longer holds the policy under the number the page shows.
                app.State.FindPolicy("TIAL-MV-100234").PolicyNo = "TIAL-MV-100999";
                app.Tap("Submit Claim");

                // The server's reason is shown, naming the number the page sent.
                app.See("Policy 'TIAL-MV-100234' was not found.");
                Assert.DoesNotContain("Reference number:", Phone.Text);
                // A rejected claim leaves nothing stored on the server.
                Assert.Empty(app.State.Claims);
            }
        }

        /// <summary>The server is stopped before the claim is submitted, so the claim service answers a failure.</summary>
        [Fact]
        public void GeyserClaimThatCannotBeSentShowsTheFailureAndNotClaimSent()
        {
            using (var app = new AppSession())
            {
                OpenClaim(app, "Geyser Claim (FastTrack)");
                app.Type("IncidentDescriptionEntry", "Geyser burst in the ceiling");
                // The server is stopped after the form is filled and before it is submitted.
                app.StopServer();
                app.Tap("Submit Claim");

                // The failure message pairs the claim's title with the connection error.
                app.See("Geyser Claim (FastTrack): Connection refused");
                Assert.DoesNotContain("Claim sent!", Phone.Text);
            }
        }
    }
}
