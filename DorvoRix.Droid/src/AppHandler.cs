using System;
using System.Threading.Tasks;
using DorvoRix.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(AppHandler))]
namespace DorvoRix.Droid
{
    /// <summary>
    /// Opens a uri (the home page's dial buttons give "tel:" ones) in the app that handles it.
    /// </summary>
    public class AppHandler : IAppHandler
    {
        public async Task<bool> LaunchApp(string uri)
        {
            try
            {
                await Launcher.OpenAsync(uri);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
