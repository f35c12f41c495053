/*
 * Loading overlay whose two bindable properties drive its XAML parts. Setting Text copies the
 * string into the loading label. Switching IsLoading from false to true plays the Lottie
 * animation, and switching it back pauses it.
 */
using Lottie.Forms;
using System.Runtime.CompilerServices;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Loading
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewLoadingOverlay
    {
        /// <summary>
        /// The default is false, so the first assignment of true counts as a start transition in
        /// IsLoadingValueChanged.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create(
                propertyName: nameof(IsLoading),
                returnType: typeof(bool),
                declaringType: typeof(NewLoadingOverlay),
                defaultValue: false,
                propertyChanged: IsLoadingValueChanged);

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: nameof(Text),
                returnType: typeof(string),
                declaringType: typeof(NewLoadingOverlay),
                defaultValue: string.Empty,
                propertyChanged: OnTextPropertyChanged);

        /// <summary>
        /// Writes the new value straight to the label, so the label always shows the last Text that
        /// was set.
        /// </summary>
        private static void OnTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (NewLoadingOverlay)bindable;
            control.TextLoadingLabel.Text = (string)newvalue;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public NewLoadingOverlay()
        {
            InitializeComponent();
        }

        static void IsLoadingValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var loader = bindable as NewLoadingOverlay;
            // A change from false to true starts playback.
            if (!(bool)oldValue && (bool)newValue)
            {
                loader.LottieView.PlayAnimation();
            }
            // A change from true to false pauses playback. Any other pair of values leaves the
            // animation as it is.
            if ((bool)oldValue && !(bool)newValue)
            {
                loader.LottieView.PauseAnimation();
            }
        }
    }
}
