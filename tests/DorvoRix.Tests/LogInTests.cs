/*
 * Tests the sign-in flow as a user sees it: the walkthrough slides, requesting and entering the
 * one-time code, the server's refusals, restarting after log-in and log-out, and the links to the
 * sign-up and forgotten-password pages. Tests built with withServer: false only visit screens that
 * need no server replies. Page routes such as //LoginPage are checked through the text the session
 * shows, alongside the visible labels.
 */
using System;
using System.Linq;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class LogInTests
    {
        [Fact]
        public void MemberLogsInWithTheOneTimeCodeAndHomeWelcomesThem()
        {
            // No assertion of its own: the test passes when LogIn with this email and expected
            // first name completes without throwing.
            using (var app = new AppSession())
                app.LogIn("thabo.mokoena@example.co.za", "Thabo");
        }

        [Fact]
        public void NextShowsTheSecondSlideThenTheLogInPageWhoseWalkthroughLinkGoesBack()
        {
            using (var app = new AppSession(withServer: false))
            {
                app.See("Customised for you");
                // Single throws unless the first slide holds exactly one SfGradientView, the view
                // whose restyling is checked.
                var gradient = ((IElementController)Phone.CurrentPage).Descendants().OfType<SfGradientView>().Single();
                var styledOffTheMainThread = (bool?)null;
                // ??= keeps only the first Style change: other properties give null, which leaves
                // the value unset, so the recorded answer is whether that first restyle ran off
                // the main thread.
                gradient.PropertyChanged += (sender, e) => styledOffTheMainThread ??= e.PropertyName == "Style" ? Device.IsInvokeRequired : null;
                app.Tap("NEXT");
                app.See("Track what matters most");
                Assert.True(Phone.RunUntil(() => styledOffTheMainThread != null, TimeSpan.FromSeconds(10)), "the gradient did not change");
                // A null here would mean no Style change, which the wait above already ruled out,
                // so only false passes.
                Assert.False(styledOffTheMainThread, "the gradient changed off the main thread");
                app.Tap("NEXT");
                app.See("Request OTP");
                app.Tap("Walkthrough");
                app.See("//WalkThroughPage");
            }
        }

        [Fact]
        public void AWrongCodeShowsTheAlertAndReturnsToALogInPageThatCanAskAgain()
        {
            using (var app = new AppSession())
            {
                app.Tap("SKIP");
                app.Type("Username", "0821234567");
                app.Tap("Request OTP");
                app.See("Enter OTP");
                // The server refuses this code, which leads to the alert below.
                app.Type("OtpControlName", "000000");
                app.Tap("Login");
                app.See("Login unsuccessful!");
                app.Tap("Ok");
                app.See("//LoginPage - Log in");
                // The bracketed button label shows that the log-in page can request a code again,
                // which the last steps then do.
                app.See("[ Request OTP ]");
                app.Tap("Request OTP");
                app.See("Enter OTP");
            }
        }

        [Fact]
        public void AnUnknownKeywordShowsTheServersMessage()
        {
            using (var app = new AppSession())
            {
                app.Tap("SKIP");
                app.Type("Username", "nobody@example.co.za");
                app.Tap("Request OTP");
                app.See("We could not find a member with those details.");
            }
        }

        [Fact]
        public void ARestartAfterLogInLandsOnHomeAndAfterLogOutOnTheWalkthrough()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // A second Start while the member is still logged in must reach HomePage within
                // twenty seconds.
                app.Start();
                Assert.True(Phone.RunUntil(AppSession.ArrivesHome(), TimeSpan.FromSeconds(20)), "the restart did not land on HomePage");
                app.See("Welcome Thabo");

                app.Tap("More");
                app.Tap("Logout");
                app.See("To use the panic you will be required to log in again!");
                app.Tap("Ok");
                app.See("//LoginPage - Log in");

                // After logout the same restart begins at the walkthrough's first slide instead.
                app.Start();
                app.See("Customised for you");
                Assert.Contains("//WalkThroughPage", Phone.Text);
            }
        }

        [Fact]
        public void SignUpAndForgotPasswordOpenTheirPagesAndCancelReturnsToLogIn()
        {
            using (var app = new AppSession(withServer: false))
            {
                app.Tap("SKIP");
                app.Tap("Sign Up");
                app.See("//LoginPage/ActivateAccountPage");
                app.Tap("Cancel");
                app.See("//LoginPage - Log in");
                app.Tap("Forgot Password?");
                app.See("Forgot Your Password?");
                app.Tap("Cancel");
                app.See("//LoginPage - Log in");
            }
        }
    }
}
