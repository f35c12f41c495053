/*
 * Handles taps on the page's StackLayouts by showing and rotating the icon inside them, and keeps
 * only the most recently tapped icon visible.
 */
using System;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrewQualificationCardPage : BaseNotifyPage
    {
        /// <summary>
        /// Flips on every tap, whichever layout was tapped, and picks the rotation target: false
        /// rotates to 180 degrees, true rotates back to 0.
        /// </summary>
        private bool _ordered;
        private SvgImage _lastClicked;

        public CrewQualificationCardPage()
        {
            InitializeComponent();
            AssignDataTemplate();
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // The icon is taken as the second child of the tapped StackLayout.
            var iconImage = (sender as StackLayout)?.Children[1] as SvgImage;

            if (_lastClicked != null && _lastClicked != iconImage)
            {
                _lastClicked.IsVisible = false;
            }
            
            iconImage.IsVisible = true;
            iconImage.RotateTo(_ordered ? 0 : 180, 350, Easing.Linear);
            _lastClicked = iconImage;
            _ordered = !_ordered;

        }
    }
}
