// Stand-in for Xamarin.Essentials.Launcher and PhoneDialer: nothing can be launched or dialled on this
// device, so each prints one line on the console (the phone's screen): "[Launcher] <uri>",
// "[PhoneDialer] <number>".
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                throw new ArgumentNullException(nameof(uri));
            }

            Console.Out.WriteLine($"[Launcher] {new Uri(uri).OriginalString}");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }

            Console.Out.WriteLine($"[PhoneDialer] {number}");
        }
    }
}
