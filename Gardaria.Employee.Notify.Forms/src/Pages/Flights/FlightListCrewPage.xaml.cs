/*
 * A Xamarin.Forms page built from its XAML that exposes phone and email image resources as
 * properties and styles its navigation chrome: no shadow or border line, a light grey bar, and a
 * platform-dependent status bar colour.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.Controls;
using Gardaria.Employee.Notify.Resources;
using System.Dynamic;
using System.Runtime.CompilerServices;
using MvvmCross.ViewModels;
using Plugin.SharedTransitions;
using MvvmCross.Base;
using MvvmCross.Forms.Presenters;
using FFImageLoading.Svg.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    public partial class FlightListCrewPage : BaseNotifyPage
    {
        /// <summary>
        /// These are plain auto-properties, so assigning them later raises no change notification.
        /// </summary>
        public string ImagePhone { get; set; } = AppResources.Image_phone;
        public string ImageEmail { get; set; } = AppResources.Image_email;

        public FlightListCrewPage()
        {
            InitializeComponent();
            MvxBaseNavigationPage.SetHasShadow(this, false);
            MvxBaseNavigationPage.SetNavigationBarColor(this, Xamarin.Forms.Color.FromHex("#f3f3f3"));
            // Android gets a darker grey status bar; every other platform matches the navigation
            // bar's colour.
            MvxBaseNavigationPage.SetStatusBarColor(this, Xamarin.Forms.Color.FromHex(Device.RuntimePlatform == "Android" ? "#999999" : "#f3f3f3"));
            MvxBaseNavigationPage.SetHasBorderLine(this, false);
        }
    }
}
