/*
 * Code-behind that hands this page's appearance and button clicks to a PlayerInfosViewModel taken
 * from BindingContext, then, after an upgrade, copies the shared Ads visibility onto the page's
 * own ad view.
 */
using IPTV_PLAYER.Models;
using IPTV_PLAYER.ViewModels;
using System;
using System.Security.Cryptography;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerInfosPage : ContentPage
    {
        public PlayerInfosPage()
        {
            InitializeComponent();
            backButton.Clicked += (sender, e) => ViewModel.Back();
        }

        /// <summary>
        /// The view model is cast on each access, so BindingContext must already hold a
        /// PlayerInfosViewModel before OnAppearing or any click runs; otherwise the call throws.
        /// </summary>
        PlayerInfosViewModel ViewModel => (PlayerInfosViewModel)BindingContext;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();
        }

        void OnSignOutBtnClicked(object sender, EventArgs e) => ViewModel.SignOut();

        void OnSignRefreshBtnClicked(object sender, EventArgs e) => ViewModel.LoadInfos();

        async void OnSubscribeButtonClicked(object sender, EventArgs e)
        {
            // Awaited first, so Ads.IsVisible is read only after Upgrade finishes.
            await ViewModel.Upgrade();
            // The ad view of this page hides at once; pages built later read Ads.IsVisible.
            myAds.IsVisible = Ads.IsVisible;
        }
    }
}
