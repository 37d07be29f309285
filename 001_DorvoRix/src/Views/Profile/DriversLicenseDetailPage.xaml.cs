using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms.Shapes;
using DorvoRix.ViewModels.Profile;
using DorvoRix.Services.DTOs;
using DorvoRix.Models.DTOs;
using DorvoRix.ViewModels.DTOs;
using System.Net.Http;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriversLicenseDetailPage : ContentPage
    {
    }
}
