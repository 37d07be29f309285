// The host's part of the phone stand-in, as Android starts an app: it creates the activity that the app marks as
// its launcher (MainLauncher), calls its OnCreate (Activity.PerformCreate), and runs the main thread's loop. Each
// line typed on stdin is a touch on the screen (Phone.Touch). It does nothing else.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

static class Program
{
    static void Main()
    {
        var activity = (Activity)Activator.CreateInstance(FindLauncherActivity());
        activity.PerformCreate(null);

        var input = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Lines from a file or a pipe come at a person's pace, not all at once.
                if (Console.IsInputRedirected)
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                Phone.Touch(line);
            }
            // No more input: the loop ends once the app has settled.
            Phone.Quit(TimeSpan.FromSeconds(2));
        }) { IsBackground = true };
        // Touches are taken once the main thread runs its loop.
        Device.BeginInvokeOnMainThread(input.Start);

        Phone.Run();
    }

    // As Android finds it from the manifest: the activity marked MainLauncher among the app's assemblies.
    static Type FindLauncherActivity()
    {
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom(file);
            }
            catch (BadImageFormatException)
            {
                continue;
            }
            if (!assembly.GetReferencedAssemblies().Any(a => a.Name == typeof(Activity).Assembly.GetName().Name))
                continue;
            var type = assembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (type != null)
                return type;
        }
        throw new InvalidOperationException("No activity is marked MainLauncher.");
    }
}
