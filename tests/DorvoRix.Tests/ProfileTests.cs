/*
 * Tests the profile screens through an AppSession logged in as member 1001, checking both the
 * confirmation shown and what the session's State holds afterwards. OpenPersonalDetails reaches
 * the personal details page, where the dependant Lerato Mokoena is listed. FillDependantForm opens
 * the add-dependant form and fills every field, with the confirmation email as its one variable.
 * Tests that expect a refusal check that the stored member or dependant list is unchanged, and the
 * others check that the server's copy changed.
 */
using System;
using System.IO;
using DorvoRix.ViewModels.Profile;
using SkiaSharp;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void EditedPersonalDetailsReachTheServerAndShowOnTheProfilePage()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                app.Tap("My Details");
                app.See("Alternative Number");
                app.Tap("Thabo Mokoena");
                app.See("Edit Personal Details");
                // Only the first name changes; the page then reads Thabiso Mokoena, and stored
                // member 1001 gets the new first name.
                app.Type("NameEntry", "Thabiso");
                app.Tap("ProfileUpdateButton");
                app.See("Your personal details were updated.");
                app.Tap("Ok");
                app.See("Thabiso Mokoena");

                Assert.Equal("Thabiso", app.State.FindMember(1001).FirstName);
            }
        }

        [Fact]
        public void PersonalDetailsWithAnEmptyNameAreNotSent()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                app.Tap("My Details");
                app.See("Alternative Number");
                app.Tap("Thabo Mokoena");
                app.See("Edit Personal Details");
                // An empty name must fail validation on the phone, so the update is never sent.
                app.Type("NameEntry", "");
                app.Tap("ProfileUpdateButton");
                app.See("Please review required information.");
                app.See("Name Required");

                // The stored first name is still Thabo, which shows no request reached the server.
                Assert.Equal("Thabo", app.State.FindMember(1001).FirstName);
            }
        }

        [Fact]
        public void PhotoChosenFromTheGalleryIsUploadedAndShownAsTheProfilePhoto()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                app.Tap("My Details");
                app.See("Alternative Number");
                byte[] photo;
                // A 32×32 teal PNG gives known bytes to compare with what gets uploaded.
                using (var bitmap = new SKBitmap(32, 32))
                {
                    bitmap.Erase(SKColors.Teal);
                    using (var png = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                        photo = png.ToArray();
                }
                // The gallery takes its photos from this folder under the session's device
                // directory.
                File.WriteAllBytes(Path.Combine(app.Device, "photos", "me.png"), photo);

                app.Tap("picture");
                app.See("Select From Gallery");
                app.Tap("Select From Gallery");
                app.See("Your profile picture was updated.");

                var member = app.State.FindMember(1001);
                // The upload is stored under the tenant's folder at the member's new AvatarUrl and
                // must hold exactly the PNG bytes.
                Assert.Equal(photo, app.State.FindMedia($"Tenants/{app.State.Tenant.Id}/{member.AvatarUrl}").Bytes);
                // The page's view model holds the same picture as base64 text, so the photo shown
                // comes from the bytes just chosen.
                Assert.Equal(Convert.ToBase64String(photo), ((ProfileDetailsViewModel)Phone.CurrentPage.BindingContext).ProfileBase64Image);
            }
        }

        [Fact]
        public void DependantAddedThroughTheFormIsListed()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                FillDependantForm(app, "naledi.mokoena@example.co.za");
                app.Tap("AddDependantButton");
                app.See("Success");
                app.Tap("Ok");
                app.See("Naledi Mokoena");

                // The new dependant is checked on the server side by name and relationship.
                Assert.Contains(app.State.DependantsOf(1001), d => d.FirstName == "Naledi" && d.Relationship == "Daughter");
            }
        }

        [Fact]
        public void DependantTheServerRefusesCanBeCorrectedAndSentAgain()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                FillDependantForm(app, "naledi.mokoena@example.co.za");
                // This is Lerato's ID number, already held by dependant member 1101, so the server
                // refuses the form with a message naming it.
                app.Type("IdNumberEntry", "8706140129085");
                app.Tap("AddDependantButton");
                app.See("The ID number 8706140129085 is already registered to another member.");
                app.Tap("Ok");
                // The other fields keep their values after the alert, so changing only the ID
                // number and tapping again is enough to succeed.
                app.Type("IdNumberEntry", "1507150456081");
                app.Tap("AddDependantButton");
                app.See("Success");

                Assert.Contains(app.State.DependantsOf(1001), d => d.IdNumber == "1507150456081");
            }
        }

        [Fact]
        public void DependantFormWithMismatchedEmailsIsNotSent()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                FillDependantForm(app, "naledi@example.co.za");
                app.Tap("AddDependantButton");
                app.See("Please review required information");
                app.See("Email and confirm email don't match");

                // The member starts with two dependants, and a mismatched confirmation adds none.
                Assert.Equal(2, app.State.DependantsOf(1001).Count);
            }
        }

        [Fact]
        public void DependantShowsItsDetailsAndAnEditReachesTheServer()
        {
            using (var app = new AppSession())
            {
                OpenPersonalDetails(app);
                app.Tap("Lerato Mokoena");
                app.See("8706140129085");
                app.See("lerato.mokoena@example.co.za");
                app.Tap("DependantEditLabel");
                app.See("Edit Dependant");
                app.Type("RelationshipEntry", "Spouse");
                app.Type("SurnameEntry", "Dlamini");
                app.Type("AlternateNumberEntry", "0114567890");
                app.Type("ConfirmEmailAddressEntry", "lerato.mokoena@example.co.za");
                app.Tap("UpdateDependantButton");
                app.See("The details of Lerato Dlamini were updated.");
                app.Tap("Ok");
                app.See("Lerato Dlamini");

                // The saved alternate number is read from member 1101, the dependant's own record.
                Assert.Equal("0114567890", app.State.FindMember(1101).AlternateNumber);
            }
        }

        /// <summary>
        /// Ends on the personal details page, which counts as open once the dependant Lerato
        /// Mokoena is listed.
        /// </summary>
        static void OpenPersonalDetails(AppSession app)
        {
            app.LogIn();
            app.Tap("Profile");
            app.See("Vehicle Licenses");
            app.Tap("Personal Details");
            app.See("Lerato Mokoena");
        }

        static void FillDependantForm(AppSession app, string confirmEmail)
        {
            app.Tap("Add Dependant");
            // The form counts as open once the confirm-email entry can be found.
            app.See("ConfirmEmailAddressEntry");
            app.Type("RelationshipEntry", "Daughter");
            app.Type("NameEntry", "Naledi");
            app.Type("SurnameEntry", "Mokoena");
            app.Type("IdNumberEntry", "1507150456081");
            // The assert fails the test if Phone.Pick reports false for the gender picker.
            Assert.True(Phone.Pick("GenderEntry", "Female"));
            app.Type("CellphoneEntry", "0831112222");
            app.Type("AlternateNumberEntry", "0123456789");
            app.Type("EmailAddressEntry", "naledi.mokoena@example.co.za");
            app.Type("ConfirmEmailAddressEntry", confirmEmail);
        }
    }
}
