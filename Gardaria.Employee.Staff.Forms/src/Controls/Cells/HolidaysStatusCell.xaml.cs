/*
 * Shows one holiday status as a view defined in XAML. The text, SVG icon and error message
 * properties each have a change callback that copies the new value straight into a named element
 * created by InitializeComponent. Values reach the screen only when they change after
 * construction. IsDashedLineVisible has no callback and only stores its value, which defaults to
 * true.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HolidaysStatusCell : ContentView
	{
		#region public bindable properties
		public static readonly BindableProperty StatusTextProperty = BindableProperty.Create(
			propertyName: nameof(StatusText),
			returnType: typeof(FormattedString),
			declaringType: typeof(HolidaysStatusCell), defaultValue: default(FormattedString), BindingMode.OneWay, propertyChanged: StatusTextValueChanged);
		public static readonly BindableProperty StatusImageProperty = BindableProperty.Create(
			propertyName: nameof(StatusImage),
			returnType: typeof(SvgImageSource),
			declaringType: typeof(HolidaysStatusCell), defaultValue: default(SvgImageSource), BindingMode.OneWay, propertyChanged: StatusImageItemValueChanged);
		public static readonly BindableProperty ErrorMessageTextProperty = BindableProperty.Create(
			propertyName: nameof(ErrorMessageText),
			returnType: typeof(string),
			declaringType: typeof(HolidaysStatusCell), defaultValue: null, BindingMode.OneWay, propertyChanged: ErrorMessageTextValueChanged);
		public static readonly BindableProperty IsDashedLineVisibleProperty = BindableProperty.Create(
			propertyName: nameof(IsDashedLineVisible),
			returnType: typeof(bool),
			declaringType: typeof(HolidaysStatusCell), defaultValue: true, BindingMode.OneWay);
        #endregion

		public FormattedString StatusText
		{
			get { return (FormattedString)GetValue(StatusTextProperty); }
			set { SetValue(StatusTextProperty, value); }
		}

		public SvgImageSource StatusImage
		{
			get { return (SvgImageSource)GetValue(StatusImageProperty); }
			set { SetValue(StatusImageProperty, value); }
		}

		public string ErrorMessageText
		{
			get { return (string)GetValue(ErrorMessageTextProperty); }
			set { SetValue(ErrorMessageTextProperty, value); }
		}

		public bool IsDashedLineVisible
		{
			get { return (bool)GetValue(IsDashedLineVisibleProperty); }
			set { SetValue(IsDashedLineVisibleProperty, value); }
		}

		/// <summary>
		/// Casts without checking, so a binding must supply a FormattedString or null.
		/// </summary>
		static void StatusTextValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((HolidaysStatusCell)bindable).lblItemStatus.FormattedText = (FormattedString)newValue;
		}

		/// <summary>
		/// Replaces the icon source on every change, null included.
		/// </summary>
		static void StatusImageItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((HolidaysStatusCell)bindable).SvgImageStatus.Source = (SvgImageSource)newValue;
		}

		/// <summary>
		/// Shows the label only for text that has non-whitespace content. A null or blank value
		/// leaves the label's visibility and text unchanged, so an earlier message stays shown.
		/// </summary>
		static void ErrorMessageTextValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var lblErrorMessage = ((HolidaysStatusCell)bindable).lblErrorMessage;

            if (!string.IsNullOrWhiteSpace((string)newValue))
			{
				lblErrorMessage.IsVisible = true;
				lblErrorMessage.Text = (string)newValue;
			}
		}

		public HolidaysStatusCell()
		{
			// Must run first because it creates lblItemStatus, SvgImageStatus and lblErrorMessage,
			// which every change callback uses.
			InitializeComponent();
		}
	}
}
