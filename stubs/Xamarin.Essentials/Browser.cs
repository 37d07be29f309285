// Stand-in for Xamarin.Essentials.Browser / BrowserLaunchOptions: there is no browser on this device, so
// opening a page prints one line, "[Browser] <uri>", on the console (the phone's screen).
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    public enum BrowserTitleMode
    {
        Default = 0,
        Show = 1,
        Hide = 2
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), new BrowserLaunchOptions());

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            Console.Out.WriteLine($"[Browser] {uri.AbsoluteUri}");
            return Task.FromResult(true);
        }
    }
}
