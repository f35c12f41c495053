/*
 * A popup page that hosts a header, a body and a footer, each placed in a matching container
 * declared in XAML, plus a command run when the background is tapped. Each content property's
 * change callback moves the new view into its container. Body content is wrapped in a vertically
 * centred ScrollView unless ComponentHelper reports a WebView child. The body's top margin depends
 * on whether a label body has text. The constructor sizes Container according to the device idiom.
 */
using Rg.Plugins.Popup.Pages;
using System.ComponentModel;
using System.Windows.Input;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class BaseModal : PopupPage
	{
        #region BindableProperties
        /// <summary>
        /// Registered under the name "Header", matching the CLR property rather than this field's
        /// name; Body and Footer follow the same pattern.
        /// </summary>
        public static BindableProperty HeaderContentProperty = BindableProperty.Create(
            propertyName : "Header",
            returnType: typeof(View),
            declaringType: typeof(BaseModal),
            defaultValue: default(View),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnHeaderChanged);

        public static BindableProperty BodyContentProperty = BindableProperty.Create(
            propertyName: "Body",
            returnType: typeof(View),
            declaringType: typeof(BaseModal),
            defaultValue: default(View),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnBodyChanged);

        public static BindableProperty FooterContentProperty = BindableProperty.Create(
            propertyName: "Footer",
            returnType: typeof(View),
            declaringType: typeof(BaseModal),
            defaultValue: default(View),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnFooterChanged);

        /// <summary>
        /// Has no change callback; the value is only read when the background is tapped.
        /// </summary>
        public static BindableProperty backgroundClickedCommandProperty = BindableProperty.Create(
            propertyName: "BackgroundClickedCommand",
            returnType: typeof(ICommand),
            declaringType: typeof(BaseModal),
            defaultValue: default(ICommand),
            defaultBindingMode: BindingMode.OneWay);
        #endregion

        #region Public Properties
        public View Header
        {
            get { return (View)GetValue(HeaderContentProperty); }
            set { SetValue(HeaderContentProperty, value); }
        }

        public View Body
        {
            get { return (View)GetValue(BodyContentProperty); }
            set { SetValue(BodyContentProperty, value); }
        }

        public View Footer
        {
            get { return (View)GetValue(FooterContentProperty); }
            set { SetValue(FooterContentProperty, value); }
        }

        public ICommand BackgroundClickedCommand
        {
            get { return (ICommand)GetValue(backgroundClickedCommandProperty); }
            set { SetValue(backgroundClickedCommandProperty, value); }
        }
        #endregion

        /// <summary>
        /// Runs the bound command with a null parameter, then returns the base result so the
        /// popup's default background-tap handling still applies.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            BackgroundClickedCommand?.Execute(null);

            return base.OnBackgroundClicked();
        }

        private static void OnHeaderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as BaseModal;
            // Assigning null here empties the header container.
            control.HeaderContainer.Content = (View)newValue;
        }

        private static void OnBodyChanged(BindableObject bindable, object oldValue, object newValue)
		{
            var control = bindable as BaseModal;

            View contentViewNewValue = (View)newValue;
            // A view that has a WebView child goes into the container directly; any other view is
            // wrapped in a ScrollView centred vertically.
            control.BodyContainer.Content = ComponentHelper.HasWebViewChild(contentViewNewValue) ? contentViewNewValue : new ScrollView { Content = contentViewNewValue, VerticalOptions = LayoutOptions.Center };

            // For a label body, the top margin is 0 when its text is null or empty and 16
            // otherwise. All other bodies get 16. The side margins are 5 and the bottom margin is
            // 36.
            if (contentViewNewValue is Label label)
            {
                control.BodyContainer.Margin = new Thickness(5, string.IsNullOrEmpty(label.Text) ? 0 : 16, 5, 36);
            }
            else
            {
                control.BodyContainer.Margin = new Thickness(5, 16, 5, 36);
            }

            // The handler is attached to the container's content, which is the wrapping ScrollView
            // unless the body has a WebView child.
            control.BodyContainer.Content.PropertyChanged -= (sender, e) => { BodyPropertyChanged(control, sender, e); };
            control.BodyContainer.Content.PropertyChanged += (sender, e) => { BodyPropertyChanged(control, sender, e); };
        }

        /// <summary>
        /// Recomputes the top margin when the sender's Text changes, using the same empty-text rule
        /// as OnBodyChanged, so the margin follows label text set after the body is assigned.
        /// </summary>
        private static void BodyPropertyChanged(BaseModal control, object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Label.Text))
            {
                bool isEmpty = string.IsNullOrEmpty(((Label)sender).Text);
                control.BodyContainer.Margin = new Thickness(5, isEmpty ? 0 : 16, 5, 36);
            }
        }

        private static void OnFooterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as BaseModal;
            control.FooterContainer.Content = (View)newValue;
        }

        public BaseModal()
        {
            // Must run first, because the containers and Container used below and in the change
            // callbacks are created by the XAML.
            InitializeComponent();

            // Phones give Container a size of 0.83 in both dimensions; other idioms use 0.5. Both
            // place it at 0.5, 0.5.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                AbsoluteLayout.SetLayoutBounds(Container, new Rectangle(0.5, 0.5, 0.83, 0.83));
            }
            else
            {
                AbsoluteLayout.SetLayoutBounds(Container, new Rectangle(0.5, 0.5, 0.5, 0.5));
            }
        }
    }
}
