using Xunit;

namespace DorvoRix.Tests
{
    public class PolicyTests
    {
        [Fact]
        public void MembersPoliciesFromTheServerShowAndACoverTypeOpensItsItemsDetails()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                app.Tap("Profile");
                app.See("My Policies");
                app.Tap("My Policies");
                app.See("MELTEDOR Motor and Home");
                app.See("TIAL-MV-100234");
                app.See("1,845.50");

                app.Tap("MELTEDOR Motor and Home");
                app.See("Buildings");
                app.Tap("Buildings");
                app.See("Main dwelling");
                app.See("1,950,000.00");
                app.See("385.50");
            }
        }

        /// <summary>
        /// PolicyAdminSystem is embedded in the app, so the test reaches the same branch (the policy service answering
        /// Success false) by stopping the server before the policies are asked for.
        /// </summary>
        [Fact]
        public void PolicyDataThatCannotBeHadShowsTheAlertAndReturnsToTheProfileMenu()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                app.Tap("Profile");
                app.See("My Policies");
                app.StopServer();
                app.Tap("My Policies");
                app.See("Unable to retrieve policy data");
                app.Tap("Ok");
                app.See("View your profile, policies and licenses.");
            }
        }
    }
}
