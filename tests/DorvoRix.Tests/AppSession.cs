using System;
using System.IO;
using DorvoRix.Droid;
using DorvoRix.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    /// <summary>
    /// One phone with the app on it, started as the launcher starts it (MainActivity on the phone stand-in), and the
    /// server stand-in it talks to. The test thread is the phone's main thread.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);

        public readonly string Device = Path.Combine(Path.GetTempPath(), "dorvorix-test-" + Guid.NewGuid().ToString("N"));
        public WebApplication Server { get; private set; }
        public ServerState State => Server.Services.GetRequiredService<ServerState>();

        public AppSession(bool withServer = true)
        {
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", Path.Combine(Device, "data"));
            Environment.SetEnvironmentVariable("DEVICE_PHOTO_DIR", Path.Combine(Device, "photos"));
            Directory.CreateDirectory(Path.Combine(Device, "photos"));
            Phone.Out = TextWriter.Null;
            if (withServer)
                StartServer();
            Start();
        }

        public void StartServer()
        {
            Server = ServerHost.Build(new[] { "--urls", ServerHost.DefaultUrl });
            Server.StartAsync().GetAwaiter().GetResult();
        }

        public void StopServer()
        {
            Server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)Server).Dispose();
            Server = null;
        }

        /// <summary>Starts the app again, as a person does after closing it.</summary>
        public void Start() => new MainActivity().PerformCreate(null);

        public void See(string text) => Assert.True(Phone.WaitFor(text, Patience), $"'{text}' is not on the screen:\n{Phone.Text}");

        public void Tap(string textOrName) => Assert.True(Phone.Tap(textOrName), $"nothing to tap for '{textOrName}':\n{Phone.Text}");

        public void Type(string name, string text) => Assert.True(Phone.Type(name, text), $"no field '{name}':\n{Phone.Text}");

        /// <summary>Logs the member in from the walkthrough, as a member does, and waits for the home page.</summary>
        public void LogIn(string keyword = "0821234567", string name = "Thabo")
        {
            See("SKIP");
            Tap("SKIP");
            See("Request OTP");
            Type("Username", keyword);
            Tap("Request OTP");
            See("Enter OTP");
            var member = State.FindByKeyword(keyword);
            Type("OtpControlName", State.LastOtpFor(member.Id));
            var home = ArrivesHome();
            Tap("Login");
            See("Welcome " + name);
            // The welcome shows a moment before the shell has finished its way to HomePage; a touch in between
            // would be lost to that navigation.
            Assert.True(Phone.RunUntil(home, Patience), "the shell did not arrive on HomePage");
        }

        /// <summary>Tells from now on whether the shell has arrived on HomePage.</summary>
        public static Func<bool> ArrivesHome()
        {
            var arrived = false;
            Shell.Current.Navigated += (sender, e) => arrived |= e.Current.Location.OriginalString == "//HomePage";
            return () => arrived;
        }

        /// <summary>The element shown on the current page whose x:Name is the name given.</summary>
        public static Element Find(string name) => Find(Phone.CurrentPage, name);

        static Element Find(Element element, string name)
        {
            if (element.StyleId == name)
                return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                var found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            if (Server != null)
                StopServer();
            try { Directory.Delete(Device, true); } catch (IOException) { }
        }
    }
}
