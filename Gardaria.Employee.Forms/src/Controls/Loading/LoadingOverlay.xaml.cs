using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Loading
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingOverlay : ContentView
    {
        // One way: the overlay only shows the page's busy state. Bound two ways, each change it
        // took on the main thread was written back to the view model, so a busy state cleared on
        // another thread in between was set again, and the overlay stayed over the page.
        public static BindableProperty IsLoadingProperty = BindableProperty.Create("IsLoading", typeof(bool), typeof(LoadingOverlay), false, BindingMode.OneWay, null, IsLoadingValueChanged);
        public static BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(LoadingOverlay), string.Empty, BindingMode.TwoWay);

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public LoadingOverlay()
        {
            InitializeComponent();
        }

        private static void IsLoadingValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                var control = (LoadingOverlay)bindable;

                // Playback starts only on the false-to-true change. The callback runs only when
                // the value actually changes, so setting true again does not restart the
                // animation.
                if ((bool)oldValue == false && (bool)newValue == true)
                {
                    control.LottieView.PlayAnimation();
                }

                if ((bool)oldValue == true && (bool)newValue == false)
                {
                    control.LottieView.PauseAnimation();
                }

            }
            catch (Exception ex)
            {
                // Animation errors are only written to debug output, so they do not propagate to
                // the code or binding that set IsLoading.
                Debug.WriteLine(ex);
            }
        }
    }
}
