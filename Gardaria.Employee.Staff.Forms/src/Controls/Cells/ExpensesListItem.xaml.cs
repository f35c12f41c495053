/*
 * Shows one expense entry as a reusable view whose text, status and icon can be set through
 * bindable properties. Each bindable property has a static change callback that casts the instance
 * and copies the new value straight onto a named element from the XAML layout. The view therefore
 * holds no state of its own beyond those properties. The elements exist only after the
 * constructor's layout load.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpensesListItem : ContentView
	{
		/// <summary>
		/// Each callback runs only when a value actually changes, so a property left at its default
		/// never updates its element, which then shows whatever the XAML set.
		/// </summary>
		public static readonly BindableProperty NameItemProperty = BindableProperty.Create(nameof(NameItem), typeof(string), typeof(ExpensesListItem), default(string), propertyChanged: NameItemValueChanged);
		public static readonly BindableProperty DateItemProperty = BindableProperty.Create(nameof(DateItem), typeof(string), typeof(ExpensesListItem), default(string), propertyChanged: DateItemValueChanged);
		public static readonly BindableProperty StatusItemProperty = BindableProperty.Create(nameof(StatusItem), typeof(FormattedString), typeof(ExpensesListItem), default(FormattedString), propertyChanged: StatusItemValueChanged);
		public static readonly BindableProperty ImageStatusItemProperty = BindableProperty.Create(nameof(ImageStatusItem), typeof(SvgImageSource), typeof(ExpensesListItem), default(SvgImageSource), propertyChanged: ImageStatusItemValueChanged);
		public static readonly BindableProperty QuantityItemProperty = BindableProperty.Create(nameof(QuantityItem), typeof(string), typeof(ExpensesListItem), default(string), propertyChanged: QuantityItemValueChanged);
		/// <summary>
		/// The default is true. Because a default does not fire the callback, StackPersonToApprove
		/// keeps its XAML visibility until a different value is assigned, for example false and
		/// then true.
		/// </summary>
		public static readonly BindableProperty IsApproverUserProperty = BindableProperty.Create(nameof(IsApproverUser), typeof(bool), typeof(ExpensesListItem), true, propertyChanged: IsApproverUserValueChanged);
		public static readonly BindableProperty ExpenseOwnerNameProperty = BindableProperty.Create(nameof(ExpenseOwnerName), typeof(string), typeof(ExpensesListItem), default(string), propertyChanged: ExpenseOwnerNameValueChanged);

		/// <summary>
		/// These are plain auto-properties with no change notification, so assigning them after the
		/// layout has loaded does not raise a property change the way the bindable properties do.
		/// </summary>
		public string BackButton { get; set; } = "menu-back.svg";
		public string AttachedIcon { get; set; } = "attached-icon.svg";
		public string UserBlueTurquoise { get; set; } = "expenses-user-blue-turquoise.svg";

		public string NameItem { get => (string)GetValue(NameItemProperty); set => SetValue(NameItemProperty, value); }

		public string DateItem { get => (string)GetValue(DateItemProperty); set => SetValue(DateItemProperty, value); }

		public FormattedString StatusItem { get => (FormattedString)GetValue(StatusItemProperty); set => SetValue(StatusItemProperty, value); }

		public SvgImageSource ImageStatusItem { get => (SvgImageSource)GetValue(ImageStatusItemProperty); set => SetValue(ImageStatusItemProperty, value); }

		public string QuantityItem { get => (string)GetValue(QuantityItemProperty); set => SetValue(QuantityItemProperty, value); }

		public bool IsApproverUser { get => (bool)GetValue(IsApproverUserProperty); set => SetValue(IsApproverUserProperty, value); }

		public string ExpenseOwnerName { get => (string)GetValue(ExpenseOwnerNameProperty); set => SetValue(ExpenseOwnerNameProperty, value); }

		/// <summary>
		/// The cast passes a null string straight through, which clears the label text.
		/// </summary>
		static void NameItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).LabelNameItem.Text = (string)newValue;
		}
		static void DateItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).LabelDateItem.Text = (string)newValue;
		}
		static void StatusItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).ItemStatus.FormattedText = (FormattedString)newValue;
		}
		static void ImageStatusItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).SvgImageStatus.Source = (SvgImageSource)newValue;
		}
		static void QuantityItemValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).LabelQuantityItem.Text = (string)newValue;
		}
		/// <summary>
		/// The new value is unboxed to bool. The property can only hold a bool, so this cast
		/// matches the declared type.
		/// </summary>
		static void IsApproverUserValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).StackPersonToApprove.IsVisible = (bool)newValue;
		}
		/// <summary>
		/// The owner name is written into LabelApproverName; there is no separate owner label.
		/// </summary>
		static void ExpenseOwnerNameValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ExpensesListItem)bindable).LabelApproverName.Text = (string)newValue;
		}
		public ExpensesListItem()
		{
			// This must run before any property is set, since every callback dereferences the
			// named elements it creates.
			InitializeComponent();
		}
	}
}
