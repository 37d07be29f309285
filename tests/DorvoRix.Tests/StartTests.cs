/*
 * Starts the app without a server through AppSession and checks the text on screen. It then looks
 * at the Android renderers behind Xamarin.Forms elements, confirming that the login entry has no
 * background or padding and that a modal navigation page fills the screen beneath its toolbar.
 */
using Android.Views;
using DorvoRix.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void AppStartsOnTheWalkthroughAndSkipShowsTheLogInPageWithBorderlessEntries()
        {
            using (var app = new AppSession(withServer: false))
            {
                app.See("Customised for you");
                app.Tap("SKIP");
                app.See("Request OTP");

                // With exactMatch false, Find may return Entry or any subclass of it.
                var username = Assert.IsType<Entry>(AppSession.Find("Username"), exactMatch: false);
                var renderer = Assert.IsType<BorderlessEntryRenderer>(Platform.GetRenderer(username));
                Assert.Null(renderer.Control.Background);
                Assert.Equal(GravityFlags.Start | GravityFlags.CenterVertical, renderer.Control.Gravity);
                Assert.Equal(0, renderer.Control.PaddingLeft + renderer.Control.PaddingTop + renderer.Control.PaddingRight + renderer.Control.PaddingBottom);
            }
        }

        [Fact]
        public void NavigationPageRendererLaysItsPageOverTheWholeScreen()
        {
            using (var app = new AppSession(withServer: false))
            {
                app.See("SKIP");
                var page = new ContentPage { Content = new Label { Text = "Inside" } };
                Phone.CurrentPage.Navigation.PushModalAsync(new NavigationPage(page));
                app.See("Inside");

                // The renderer is looked up for the wrapping NavigationPage, reached through the
                // content page's Parent, not for the content page itself.
                var renderer = Assert.IsType<TransparentNavigationRenderer>(Platform.GetRenderer(page.Parent as NavigationPage));
                var toolbar = renderer.GetChildAt(0);
                Assert.IsType<AndroidX.AppCompat.Widget.Toolbar>(toolbar);
                // The toolbar spans the renderer's width and is 56 dp tall; at density 3 that is
                // 168 pixels.
                Assert.Equal((renderer.Width, (int)renderer.Context.ToPixels(56)), (toolbar.Width, toolbar.Height));
                // Y of zero plus full screen height means the page sits under the toolbar rather
                // than below it.
                Assert.Equal(0, page.Bounds.Y);
                Assert.Equal(Phone.CurrentPage.Bounds.Height, page.Bounds.Height);
            }
        }
    }
}
