/*
 * Builds, in code, the row template for a confirmation list. Each row is a disabled ViewCell
 * holding a one-row grid with four star columns in proportion 3:1:3:3. The description goes in the
 * first column; quantity, price and currency text go in the third; the bold total and currency go
 * in the fourth. The second column stays empty as a gap. Labels take their style and colour from
 * dynamic resources.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Forms.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
	public partial class TravelsConfirmationContentView : ContentView
	{
		public TravelsConfirmationContentView()
		{
#pragma warning disable CS0612	
			InitializeComponent();
#pragma warning restore CS0612	
		}

		private sealed partial class ConfirmationLineTemplate
		{
			/// <summary>
			/// Each call builds a new view tree, so rows share no controls. The bindings resolve
			/// against the row's item, which needs Description, Quantity, Price and Total.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// Disabling the cell keeps rows from responding to taps.
				var cell = new ViewCell { IsEnabled = false };

				var grid = new Grid
				{
					ColumnSpacing = 1d,
					RowSpacing = 1d
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
				// The widths split 10 shares. At 300 units wide, ignoring spacing, that is 90, 30,
				// 90 and 90.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

				var descriptionStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(descriptionStack, 0);
				Grid.SetColumn(descriptionStack, 0);

				var descriptionLabel = CreateLabel("LabelFourteen");
				descriptionLabel.SetBinding(Label.TextProperty, "Description");
				descriptionStack.Children.Add(descriptionLabel);
				grid.Children.Add(descriptionStack);

				var priceStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(priceStack, 0);
				Grid.SetColumn(priceStack, 2);

				var quantityLabel = CreateLabel("LabelFourteen");
				quantityLabel.SetBinding(Label.TextProperty, "Quantity");
				priceStack.Children.Add(quantityLabel);

				var priceLabel = CreateLabel("LabelFourteen");
				// F2 always shows two decimals, so 12.5 becomes "12.50".
				priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: "{0:F2}"));
				priceStack.Children.Add(priceLabel);

				var priceMoneyLabel = CreateLabel("LabelFourteen");
				// The currency text is looked up once while the template is built and is set as
				// plain text, not bound.
				priceMoneyLabel.Text = Translate("Travels_Confirmation_Text_Money");
				priceStack.Children.Add(priceMoneyLabel);
				grid.Children.Add(priceStack);

				var totalStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.EndAndExpand
				};
				Grid.SetRow(totalStack, 0);
				Grid.SetColumn(totalStack, 3);

				var totalLabel = CreateLabel("LabelFourteenBold");
				totalLabel.SetBinding(Label.TextProperty, new Binding("Total", stringFormat: "{0:F2}"));
				totalStack.Children.Add(totalLabel);

				var totalMoneyLabel = CreateLabel("LabelFourteenBold");
				totalMoneyLabel.Text = Translate("Travels_Confirmation_Text_Money");
				totalStack.Children.Add(totalMoneyLabel);
				grid.Children.Add(totalStack);

				cell.View = grid;
				return cell;
			}

			private static ExLabel CreateLabel(string styleKey)
			{
				var label = new ExLabel();
				label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
				// A directly set TextColor outranks any TextColor from the style.
				label.SetDynamicResource(Label.TextColorProperty, "GreyBlack");
				return label;
			}

			private static string Translate(string key)
			{
				var translation = new StaffTranslateExtension { Text = key };
				// The service provider passed is null, and the result is cast straight to string.
				return (string)((IMarkupExtension)translation).ProvideValue(null);
			}
		}
	}
}
