/*
 * Shows one order row: a reference number, a date, a formatted status, a status SVG image and
 * formatted points. Each of the five values is a bindable property whose change callback copies
 * the new value into a named child element declared in the XAML. The cell has no other state: the
 * child elements are only written from these callbacks. The three file-name properties are plain
 * values and take no part in that flow.
 */
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
    public partial class UniformityOrdersCell : ContentView
    {
        /// <summary>
        /// Values set here, or through a binding, go into the bindable property store, and the
        /// display is updated from RefNumberValueChanged rather than from this setter.
        /// </summary>
        public string RefNumber
        {
            get => (string)GetValue(RefNumberProperty);
            set => SetValue(RefNumberProperty, value);
        }

        /// <summary>
        /// Created with no default value, so the default is null. The callback runs only when the
        /// new value differs from the old one, so assigning the same string twice does not rewrite
        /// the label.
        /// </summary>
        public static readonly BindableProperty RefNumberProperty =
            BindableProperty.Create(nameof(RefNumber),
                                    typeof(string),
                                    typeof(UniformityOrdersCell), 
                                    propertyChanged: RefNumberValueChanged);

        public string Date
        {
            get => (string)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public static readonly BindableProperty DateProperty =
            BindableProperty.Create(nameof(Date),
                                    typeof(string),
                                    typeof(UniformityOrdersCell), 
                                    propertyChanged: DateValueChanged);

        /// <summary>
        /// Uses FormattedString so that spans with their own colors or fonts can be shown. It is
        /// therefore assigned to the label's FormattedText rather than to Text.
        /// </summary>
        public FormattedString Status
        {
            get => (FormattedString)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status),
                                    typeof(FormattedString),
                                    typeof(UniformityOrdersCell), 
                                    propertyChanged: StatusValueChanged);

        public SvgImageSource ImageStatus
        {
            get => (SvgImageSource)GetValue(ImageStatusProperty);
            set => SetValue(ImageStatusProperty, value);
        }

        /// <summary>
        /// Holds an FFImageLoading SVG source that is handed directly to the SvgImageStatus element
        /// when it changes.
        /// </summary>
        public static readonly BindableProperty ImageStatusProperty =
            BindableProperty.Create(nameof(ImageStatus),
                                    typeof(SvgImageSource),
                                    typeof(UniformityOrdersCell), 
                                    propertyChanged: ImageStatusValueChanged);

        public FormattedString Points
        {
            get => (FormattedString)GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        public static readonly BindableProperty PointsProperty =
            BindableProperty.Create(nameof(Points),
                                    typeof(FormattedString),
                                    typeof(UniformityOrdersCell), 
                                    propertyChanged: PointsValueChanged);

        /// <summary>
        /// These are ordinary auto-properties, not bindable ones. Changing one after construction
        /// raises no change notification, so anything bound to it keeps the initial file name.
        /// </summary>
        public string BackButton { get; set; } = "menu-back.svg";
        public string AttachedIcon { get; set; } = "attached-icon.svg";
        public string UserBlueTurquoise { get; set; } = "expenses-user-blue-turquoise.svg";

        public UniformityOrdersCell()
        {
            // Builds the named child elements from the XAML, which the change callbacks then write
            // into.
            InitializeComponent();
        }

        private static void RefNumberValueChanged(BindableObject bindable,
                                                  object oldValue,
                                                  object newValue)
        {
            // The cast is sound because this callback is registered only on a property owned by
            // UniformityOrdersCell. newValue can be null when a binding clears the value, and the
            // label then shows no text.
            var cell = (UniformityOrdersCell)bindable;

            cell.LabelRefNumber.Text = (string)newValue;
        }

        private static void DateValueChanged(BindableObject bindable,
                                             object oldValue,
                                             object newValue)
        {
            var cell = (UniformityOrdersCell)bindable;

            cell.LabelDate.Text = (string)newValue;
        }

        private static void StatusValueChanged(BindableObject bindable,
                                               object oldValue,
                                               object newValue)
        {
            var cell = (UniformityOrdersCell)bindable;

            // Each span in the FormattedString keeps its own styling when it is shown in
            // LabelStatus.
            cell.LabelStatus.FormattedText = (FormattedString)newValue;
        }

        private static void ImageStatusValueChanged(BindableObject bindable,
                                                    object oldValue,
                                                    object newValue)
        {
            var cell = (UniformityOrdersCell)bindable;

            // Replacing Source makes the image element load and draw the new SVG. A null value
            // leaves the element with no source.
            cell.SvgImageStatus.Source = (SvgImageSource)newValue;
        }

        private static void PointsValueChanged(BindableObject bindable,
                                               object oldValue,
                                               object newValue)
        {
            var cell = (UniformityOrdersCell)bindable;

            // Follows the same path as Status, writing the formatted points into LabelPoints.
            cell.LabelPoints.FormattedText = (FormattedString)newValue;
        }
    }
}
