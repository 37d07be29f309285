/*
 * Drives the app through an AppSession to test the panic feature end to end: choosing a product
 * and letting the countdown run, cancelling during the countdown, failing when the server is
 * stopped, and dialling the second call line. Each test logs in first, then checks what the screen
 * shows and what the session's State recorded. Tests that change process-wide settings (the
 * location variable, the current culture, console output) put them back in a finally block so
 * later tests do not inherit them.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class HomeAndPanicTests
    {
        [Fact]
        public void PanicForAChosenProductIsSentAfterTheCountdownWithTheMembersIdAndPosition()
        {
            // The previous value, possibly null, is kept for the finally block; setting a variable
            // back to null removes it.
            var position = Environment.GetEnvironmentVariable("DEVICE_LOCATION");
            Environment.SetEnvironmentVariable("DEVICE_LOCATION", "-33.9249,18.4241");
            // A South African phone writes numbers with a decimal comma.
            var culture = CultureInfo.CurrentCulture;
            // DefaultThreadCurrentCulture applies the same culture to threads that have not set
            // their own, not only to this one.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-ZA");
            try
            {
                using (var app = new AppSession())
                {
                    app.LogIn();
                    // The panic list is the product list that the 24-hour assist list keeps on the phone.
                    app.Tap("24H Care");
                    app.See("24H Assistant Services");
                    app.Tap("24H Assistant Services");
                    app.See("Medical Emergency");
                    app.Tap("Home");
                    app.See("Choose emergency product");
                    app.Tap("Choose emergency product");
                    app.See("Medical Emergency");
                    app.Tap("Medical Emergency");
                    app.See("CANCEL");
                    // Nothing may be recorded while the CANCEL countdown shows; the panic is only
                    // expected once SENT appears.
                    Assert.Empty(app.State.Panics);

                    app.See("SENT");
                    app.See("Your request has been sent");
                    var panic = Assert.Single(app.State.Panics);
                    Assert.Equal(1001, panic.UserId);
                    Assert.Equal(1001, panic.MemberId);
                    Assert.Equal(103, panic.ProductId);
                    // Compared to four decimal places, so the parsed numbers must match the
                    // location variable's values despite the en-ZA culture.
                    Assert.Equal(-33.9249, panic.Latitude.Value, 4);
                    Assert.Equal(18.4241, panic.Longitude.Value, 4);
                    // The string forms must keep the decimal point from the location variable, not
                    // the comma that en-ZA would write.
                    Assert.Equal(("-33.9249", "18.4241"), (panic.Lat, panic.Lng));
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                // Null clears the default instead of leaving en-ZA for threads started by later
                // tests.
                CultureInfo.DefaultThreadCurrentCulture = null;
                Environment.SetEnvironmentVariable("DEVICE_LOCATION", position);
            }
        }

        [Fact]
        public void ATapDuringTheCountdownCancelsThePanicAndSendsNothing()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                app.Tap("PANIC");
                app.See("CANCEL");
                // Tapping the button while CANCEL shows stops the countdown, so no panic may be
                // stored.
                app.Tap("PanicButton");
                app.See("Your request has been cancelled");
                app.Tap("Ok");
                app.See("CANCELLED");
                app.See("Welcome Thabo");
                Assert.Empty(app.State.Panics);
            }
        }

        [Fact]
        public void APanicThatCannotReachTheServerShowsFailedToSend()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // With the server stopped before the tap, the countdown ends in the failure state
                // instead of SENT.
                app.StopServer();
                app.Tap("PANIC");
                app.See("FAILED TO SEND!");
                app.See("Request failed, please try again.");
            }
        }

        [Fact]
        public void TheSecondPanicButtonDialsItsNumber()
        {
            var console = Console.Out;
            var opened = new StringWriter();
            // Output may come from other threads, so the StringWriter is wrapped in a synchronized
            // writer before it captures the console.
            Console.SetOut(TextWriter.Synchronized(opened));
            try
            {
                using (var app = new AppSession())
                {
                    app.LogIn();
                    app.Tap("Call line 2");
                    // The launcher's console line is the only evidence of the dial; on failure the
                    // message includes everything captured.
                    Assert.True(Phone.RunUntil(() => opened.ToString().Contains("[Launcher] tel:+27100000000"), TimeSpan.FromSeconds(10)),
                        "nothing dialled:\n" + opened);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
