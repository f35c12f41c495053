/*
 * Shows one holiday request row. Each bindable property has a static change callback that copies
 * the new value straight into a named child control from the compiled XAML layout, so the controls
 * reflect a value only once it changes. Name, Date and HolidayOwnerName become label text, and
 * Status and Quantity become formatted label text. ImageStatus feeds an SVG image, IsApproverUser
 * toggles an approver panel and HolidayStatus toggles a cancellation-rejected label. The getters
 * read the stored bindable values, not the controls.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysCell : ContentView
    {
        /// <summary>
        /// HolidayStatus drives no text; its only effect, through HolidayStatusValueChanged, is the
        /// visibility of a single label.
        /// </summary>
        public static readonly BindableProperty HolidayStatusProperty =
            BindableProperty.Create("HolidayStatus", typeof(HolidaysStatus), typeof(HolidaysCell), null,
                propertyChanged: HolidayStatusValueChanged);

        public static readonly BindableProperty NameProperty =
            BindableProperty.Create("Name", typeof(string), typeof(HolidaysCell), null, propertyChanged: NameValueChanged);

        public static readonly BindableProperty DateProperty =
            BindableProperty.Create("Date", typeof(string), typeof(HolidaysCell), null, propertyChanged: DateValueChanged);

        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create("Status", typeof(FormattedString), typeof(HolidaysCell), null, propertyChanged: StatusValueChanged);

        public static readonly BindableProperty ImageStatusProperty =
            BindableProperty.Create("ImageStatus", typeof(SvgImageSource), typeof(HolidaysCell), null, propertyChanged: ImageStatusValueChanged);

        public static readonly BindableProperty QuantityProperty =
            BindableProperty.Create("Quantity", typeof(FormattedString), typeof(HolidaysCell), null, propertyChanged: QuantityValueChanged);
        
        /// <summary>
        /// Defaults to true. Xamarin.Forms runs the change callback only when the new value differs
        /// from the current one, so binding true leaves the approver panel as the layout set it.
        /// Only false, or true after false, reaches StackPersonToApprove.
        /// </summary>
        public static readonly BindableProperty IsApproverUserProperty =
            BindableProperty.Create("IsApproverUser", typeof(bool), typeof(HolidaysCell), true, propertyChanged: IsApproverUserValueChanged);

        public static readonly BindableProperty HolidayOwnerNameProperty =
            BindableProperty.Create("HolidayOwnerName", typeof(string), typeof(HolidaysCell), null, propertyChanged: HolidayOwnerNameValueChanged);

        /// <summary>
        /// The named child controls that every callback writes to are assigned by
        /// InitializeComponent, so it has to run before values are set on the cell.
        /// </summary>
        public HolidaysCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the stored bindable value, so it reports the status that was set even though the
        /// cell shows that status only through one label's visibility.
        /// </summary>
        public HolidaysStatus HolidayStatus
        {
            get => (HolidaysStatus) GetValue(HolidayStatusProperty);
            set => SetValue(HolidayStatusProperty, value);
        }

        public string Name
        {
            get => (string) GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public string Date
        {
            get => (string) GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public FormattedString Status
        {
            get => (FormattedString) GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public SvgImageSource ImageStatus
        {
            get => (SvgImageSource) GetValue(ImageStatusProperty);
            set => SetValue(ImageStatusProperty, value);
        }

        public FormattedString Quantity
        {
            get => (FormattedString) GetValue(QuantityProperty);
            set => SetValue(QuantityProperty, value);
        }

        public bool IsApproverUser
        {
            get => (bool) GetValue(IsApproverUserProperty);
            set => SetValue(IsApproverUserProperty, value);
        }

        public string HolidayOwnerName
        {
            get => (string) GetValue(HolidayOwnerNameProperty);
            set => SetValue(HolidayOwnerNameProperty, value);
        }
        
        /// <summary>
        /// These three are plain CLR properties holding fixed file names. Unlike the bindable ones
        /// they have no change callback, so assigning them updates no control in this class.
        /// </summary>
        public string BackButton { get; set; } = "menu-back.svg";

        public string AttachedIcon { get; set; } = "attached-icon.svg";

        public string UserBlueTurquoise { get; set; } = "expenses-user-blue-turquoise.svg";

        #region EventHandlers

        /// <summary>
        /// Static callbacks like this one are shared by every instance; the pattern match picks out
        /// the cell whose value changed and ignores any other bindable object.
        /// </summary>
        private static void HolidayStatusValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                // The layout gives the cancellation-rejected label no initial visibility, so it
                // shows until a status is set. It is hidden whenever the status is anything other
                // than CancellationRejected.
                cell.LabelStatusIsCancellationDenined.IsVisible = (HolidaysStatus) newValue == HolidaysStatus.CancellationRejected;
            }
        }

        private static void NameValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                // A null name is passed through unchanged and leaves the label empty.
                cell.LabelName.Text = (string) newValue;
            }
        }

        private static void DateValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                cell.LabelDate.Text = (string) newValue;
            }
        }

        private static void StatusValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                // Assigning replaces the whole formatted text, so spans from the previous status
                // are dropped rather than merged with the new ones.
                cell.LabelStatus.FormattedText = (FormattedString) newValue;
            }
        }

        private static void ImageStatusValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                cell.SvgImageStatus.Source = (SvgImageSource) newValue;
            }
        }

        private static void QuantityValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                cell.LabelQuantity.FormattedText = (FormattedString) newValue;
            }
        }

        /// <summary>
        /// Visibility follows the value directly: false hides the approver panel and true shows it
        /// again.
        /// </summary>
        private static void IsApproverUserValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                cell.StackPersonToApprove.IsVisible = (bool) newValue;
            }
        }

        private static void HolidayOwnerNameValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is HolidaysCell cell)
            {
                // HolidayOwnerName goes to the label named for the approver, inside the panel that
                // IsApproverUser hides. While that panel is hidden, the name is still kept
                // current.
                cell.LabelApproverName.Text = (string) newValue;
            }
        }

        #endregion
    }
}
