/*
 * Drives the app through the More tab to check the About page and the Settings page. The About
 * tests set the server's about HTML before logging in and then read the screen text. The Settings
 * test flips the keep-logged-in switch, checks that the choice survives leaving and reopening
 * Settings, and then restarts the app to see where it opens.
 */
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class AboutAndSettingsTests
    {
        [Fact]
        public void AboutShowsTheServersTextWithoutItsHtml()
        {
            using (var app = new AppSession())
            {
                // The heading and the paragraph are separate elements, and the paragraph holds an
                // entity, so the screen must show decoded text with no tags.
                app.State.Tenant.AboutHtml = "<h2>About us</h2><p>Cover since <b>1998</b> &amp; more.</p>";
                app.LogIn();
                app.Tap("More");
                app.Tap("About us");
                app.See("Cover since 1998 & more.");
                Assert.DoesNotContain("<", Phone.Text);
                // The heading and the paragraph must not be run together into one word.
                Assert.DoesNotContain("About usCover", Phone.Text);
            }
        }

        [Fact]
        public void AboutWithNoTextFromTheServerShowsTheFallback()
        {
            using (var app = new AppSession())
            {
                // An empty string stands for the server sending no about text.
                app.State.Tenant.AboutHtml = "";
                app.LogIn();
                app.Tap("More");
                app.Tap("About us");
                app.See("Information unavailable. Please contact your broker.");
            }
        }

        [Fact]
        public void SettingsShowsTheVersionAndTheKeepMeLoggedInSwitchKeepsTheChoice()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                app.Tap("More");
                app.Tap("Settings");
                app.See("1.0.0");
                app.See("Switch KeepLoggedIn: on");
                app.Tap("KeepLoggedIn");
                app.See("Switch KeepLoggedIn: off");
                app.Tap("More");
                app.See("All you need to know about your app.");
                app.Tap("Settings");
                app.See("Switch KeepLoggedIn: off");

                // With the switch off, a restart lands on the walkthrough instead of the home
                // page.
                app.Start();
                app.See("Customised for you");
                Assert.Contains("//WalkThroughPage", Phone.Text);
            }
        }
    }
}
