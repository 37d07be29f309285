/*
 * Shows a windscreen claim form whose entries are bound in code to view-model paths, and offers
 * static factories for a keyboard-aware template and for bindings to the claim view model. The
 * constructor builds the controls, attaches the bindings and hides the loading section; each
 * appearance asks the bound view model to load.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.ViewModels.Claims;
using System;
using System.Collections.Generic;
using System.Globalization;
using DorvoRix.Constants;
using DorvoRix.Framework.Constants;
using DorvoRix.Controls;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FastTrackWindscreenClaimPage : ContentPage
    {
        public FastTrackWindscreenClaimPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the named entries are created there; the
            // paths resolve against whatever BindingContext is set later.
            ApplyFieldBindings();
            LoadingSection.IsVisible = false;
        }

        #region - Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();

            FastTrackWindscreenClaimDetailsViewModel detailsViewModel = BindingContext as FastTrackWindscreenClaimDetailsViewModel;

            // The null-conditional call skips loading when BindingContext is null or of another
            // type.
            detailsViewModel?.LoadAsync();
        }

        private void ApplyFieldBindings()
        {
            ServerIDEntryFTC.SetBinding(Entry.TextProperty, "UserProfile.ServerID");
            NameEntryFTC.SetBinding(Entry.TextProperty, "Name.Value");
            IdNumberEntryFTC.SetBinding(Entry.TextProperty, "IdNumber.Value");
            MobilePhoneNumberEntryFTC.SetBinding(Entry.TextProperty, "Cellphone.Value");
            AddressEntryFTC.SetBinding(Entry.TextProperty, "Address.Value");
            // The path passes through the Item1 member of EmailAddress before reading Value.
            EmailAddressEntryFTC.SetBinding(Entry.TextProperty, "EmailAddress.Item1.Value");
        }

        #endregion

        /// <summary>
        /// Template that wraps the page content in a keyboard-aware view so that inputs stay visible.
        /// </summary>
        internal static ControlTemplate CreateKeyboardTemplate()
        {
            // The factory runs for each control using the template, so each gets its own controls;
            // page content appears at the ContentPresenter, nested in the stack and then the
            // keyboard view.
            return new ControlTemplate(() =>
            {
                var presenter = new ContentPresenter();

                var stack = new NoResizeStackLayout { Spacing = 0 };
                stack.Children.Add(presenter);

                var keyboardView = new KeyboardView();
                keyboardView.Children.Add(stack);

                return keyboardView;
            });
        }

        internal static BindingBase CreateSelectedReplacementTypeBinding()
        {
            // TwoWay lets a selection made in the UI write back to the view model.
            return new Binding(
                nameof(FastTrackWindscreenClaimDetailsViewModel.SelectedReplacementType),
                BindingMode.TwoWay);
        }

        internal static BindingBase CreateSubmitClaimCommandBinding()
        {
            return new Binding(nameof(FastTrackWindscreenClaimDetailsViewModel.SubmitClaimCommand));
        }

        internal static BindingBase CreateViewModelBinding()
        {
            // The "." path binds to the binding context object itself, not one of its properties.
            return new Binding(".");
        }
    }
}
