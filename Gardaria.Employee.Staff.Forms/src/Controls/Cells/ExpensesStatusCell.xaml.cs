/*
 * A Xamarin.Forms view that shows an expense item's status as formatted text, an SVG icon and an
 * optional error message. Each of the three content properties has a static change callback that
 * copies the new value into a named child element. IsDashedLineVisible defaults to true and has no
 * change callback, so this code only stores its value.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
    public partial class ExpensesStatusCell : ContentView
    {
        /// <summary>
        /// Changes are forwarded to lblItemStatus by StatusTextValueChanged. The default is null,
        /// so the callback runs only once a different value is set.
        /// </summary>
        public static readonly BindableProperty StatusTextProperty = BindableProperty.Create(
            "StatusText",
            typeof(FormattedString),
            typeof(ExpensesStatusCell),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: StatusTextValueChanged);

        /// <summary>
        /// Changes are forwarded to the SvgImageStatus element's Source.
        /// </summary>
        public static readonly BindableProperty StatusImageProperty = BindableProperty.Create(
            "StatusImage",
            typeof(SvgImageSource),
            typeof(ExpensesStatusCell),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: StatusImageItemValueChanged);

        /// <summary>
        /// Changes also decide whether lblErrorMessage is shown, in ErrorMessageTextValueChanged.
        /// </summary>
        public static readonly BindableProperty ErrorMessageTextProperty = BindableProperty.Create(
            "ErrorMessageText",
            typeof(string),
            typeof(ExpensesStatusCell),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ErrorMessageTextValueChanged);

        public FormattedString StatusText
        {
            get => (FormattedString)GetValue(StatusTextProperty);
            set => SetValue(StatusTextProperty, value);
        }

        public SvgImageSource StatusImage
        {
            get => (SvgImageSource)GetValue(StatusImageProperty);
            set => SetValue(StatusImageProperty, value);
        }

        public string ErrorMessageText
        {
            get => (string)GetValue(ErrorMessageTextProperty);
            set => SetValue(ErrorMessageTextProperty, value);
        }

        public static readonly BindableProperty IsDashedLineVisibleProperty =
            BindableProperty.Create(
                nameof(IsDashedLineVisible),
                typeof(bool),
                typeof(ExpensesStatusCell),
                defaultValue: true,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        public bool IsDashedLineVisible
        {
            get => (bool)GetValue(IsDashedLineVisibleProperty);
            set => SetValue(IsDashedLineVisibleProperty, value);
        }

        /// <summary>
        /// Replaces the label's FormattedText with the new value as is, including null.
        /// </summary>
        static void StatusTextValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ExpensesStatusCell;
            control.lblItemStatus.FormattedText = (FormattedString)newValue;
        }

        static void StatusImageItemValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ExpensesStatusCell;
            control.SvgImageStatus.Source = (SvgImageSource)newValue;
        }

        /// <summary>
        /// The label is visible only for text that has a non-whitespace character. For example,
        /// "Missing receipt" shows the label, while null, "" or "   " hide it.
        /// </summary>
        static void ErrorMessageTextValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ExpensesStatusCell;

            var lblItem = control.lblErrorMessage;

            if (!string.IsNullOrWhiteSpace((string)newValue))
            {
                lblItem.IsVisible = true;
                lblItem.Text = (string)newValue;
            }
            else
            {
                lblItem.IsVisible = false;
                // The text is copied even when the label is hidden, so the label's Text always
                // matches the property.
                lblItem.Text = (string)newValue;
            }
        }        

        /// <summary>
        /// InitializeComponent creates the named child elements that the change callbacks write to.
        /// </summary>
        public ExpensesStatusCell()
        {
            InitializeComponent();
        }
    }
}
