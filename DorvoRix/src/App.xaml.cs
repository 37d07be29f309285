/*
 * Starts the app and holds app-wide helpers. The constructor registers the component license,
 * loads the XAML resources, registers the services, builds the mapper, applies the culture and the
 * theme colours from settings, and then sets an AppShell as the main page. The static helpers
 * navigate through that shell, so they depend on MainPage being an AppShell. Base URLs are built
 * once from settings by putting the tenant id in place of a placeholder token.
 */
using DorvoRix.Features.Api.Chat;
using DorvoRix.Features.Api.ApiGateway;
using DorvoRix.Features.Api.Claims;
using DorvoRix.Features.Api.Login;
using DorvoRix.Features.Api.Panic;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Features.Api.Product;
using DorvoRix.Features.Api.Tests;
using DorvoRix.Features.Api.Users;
using DorvoRix.Features.Common;
using DorvoRix.Framework;
using DorvoRix.Services;
using DorvoRix.Views;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            // The license is registered before InitializeComponent, so it is in place before the
            // XAML builds any controls.
            string applicationKey = AppSettingsManager.Settings["SyncfusionLicense"];
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(applicationKey);
            InitializeComponent();

            DependencyService.Register<MockDataStore>();

            // Services are registered before the mapper is created and before the shell page is
            // built.
            RegisterAllServicesAndProviders();
            AppBootstrapper.CreateMapper();

            Device.SetFlags(new[] { "Brush_Experimental" });

            SetCultureToBritishEnglish();
            SetAppColors();

            // Runs just before MainPage is assigned, so the first page is built after this
            // configuration is initialised.
            WhiteLabelingConfig.Instance.Init();
            MainPage = new AppShell();
        }

        /// <summary>
        /// Overwrites colour resource keys with hex values read from settings. It runs after
        /// InitializeComponent, so the values go into the dictionary loaded from XAML.
        /// Color.FromHex turns a value such as "#FF0000" into red.
        /// </summary>
        private void SetAppColors()
        {
            Application.Current.Resources["Primary"] = Color.FromHex(AppSettingsManager.Settings["Primary"]);
            Application.Current.Resources["PrimaryColor"] = Color.FromHex(AppSettingsManager.Settings["PrimaryColor"]);
            Application.Current.Resources["PrimaryDarkColor"] = Color.FromHex(AppSettingsManager.Settings["PrimaryDarkColor"]);
            Application.Current.Resources["PrimaryDarkenColor"] = Color.FromHex(AppSettingsManager.Settings["PrimaryDarkenColor"]);
            Application.Current.Resources["PrimaryLighterColor"] = Color.FromHex(AppSettingsManager.Settings["PrimaryLighterColor"]);
            Application.Current.Resources["PrimaryGradientStart"] = Color.FromHex(AppSettingsManager.Settings["PrimaryGradientStart"]);
            Application.Current.Resources["PrimaryGradientStop"] = Color.FromHex(AppSettingsManager.Settings["PrimaryGradientStop"]);
            Application.Current.Resources["PrimaryGradient"] = Color.FromHex(AppSettingsManager.Settings["PrimaryGradient"]);

            Application.Current.Resources["SecondaryColor"] = Color.FromHex(AppSettingsManager.Settings["SecondaryColor"]);
            Application.Current.Resources["SecondaryDarkColor"] = Color.FromHex(AppSettingsManager.Settings["SecondaryDarkColor"]);
        }

        /// <summary>
        /// Returns null when MainPage is not an AppShell. The navigation helpers below then throw
        /// when they use it.
        /// </summary>
        public static AppShell Shell =>
            Application.Current.MainPage as AppShell;

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        /// <summary>
        /// Sets only the resuming thread's culture. Any exception is written to the console and not
        /// rethrown.
        /// </summary>
        protected override void OnResume()
        {
            try
            {
                CultureInfo info = new CultureInfo("en-GB");
                Thread.CurrentThread.CurrentCulture = info;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private void SetCultureToBritishEnglish()
        {
            CultureInfo current = new CultureInfo("en-GB");
            // Sets the default culture for threads in the app domain, so number and date
            // formatting follow British English.
            CultureInfo.DefaultThreadCurrentCulture = current;
        }

        private void RegisterAllServicesAndProviders()
        {
            // registering common services
            DependencyService.Register<RestPoolService>();

            // registering api services
            DependencyService.Register<AuthenticationService>();
            DependencyService.Register<PanicService>();
            DependencyService.Register<UserService>();
            DependencyService.Register<ProductService>();
            DependencyService.Register<ChatService>();

            // registering api services
            DependencyService.Register<IMessageService, MessageService>();
            DependencyService.Register<PolicyService>();
            DependencyService.Register<TestService>();
            DependencyService.Register<ApiGatewayService>();
            DependencyService.Register<ClaimService>();
            DependencyService.Register<UserService>();
            DependencyService.Register<Features.Logging.ILoggingService, Features.Logging.LoggingService>();
            DependencyService.Register<Features.Location.IGeolocationService, Features.Location.GeolocationService>();
        }

        /// <summary>
        /// Walks up the Parent chain until it reaches a ShellSection. It returns null if it reaches
        /// the root first or if the element is null.
        /// </summary>
        internal static ShellSection GetShellSection(Element element)
        {
            if (element == null)
            {
                return null;
            }
            while (element != null && !(element is ShellSection))
            {
                element = element.Parent;
            }

            return element as ShellSection;
        }

        internal static async Task NavigateBackAsync()
        {
            await Shell.Navigation.PopAsync();
        }


        internal static async Task NavigateModallyBackAsync()
        {
            await Shell.Navigation.PopModalAsync();
        }

        internal static async Task NavigateToAsync(Page page, bool closeFlyout = false)
        {
            await Shell.Navigation.PushAsync(page).ConfigureAwait(false);
        }

        internal static async Task NavigateGoToAsync(Page page, bool closeFlyout = false)
        {
            // Builds an absolute route from the page's type name, so a LoginPage instance becomes
            // "//LoginPage". That route must be registered in the shell, and only the page's type
            // is used, not the instance.
            await Shell.GoToAsync($"//{page.GetType().Name}");
        }

        internal static async Task NavigateModallyToAsync(Page page, bool animated = true)
        {
            await Shell.Navigation.PushModalAsync(page, animated).ConfigureAwait(false);
        }

        /// <summary>
        /// A static initializer evaluated once. For example, "x/##tanantid##/img" with tenant "t1"
        /// gives "x/t1/img".
        /// </summary>
        public static string BaseImageUrl { get; } = AppSettingsManager.Settings["BaseImageUrl"].Replace("##tanantid##", AppSettingsManager.Settings["HaloNext_TenantId"]);
        public static string BaseUrl { get; } = AppSettingsManager.Settings["BaseUrl"].Replace("##tanantid##", AppSettingsManager.Settings["HaloNext_TenantId"]);

    }
}
