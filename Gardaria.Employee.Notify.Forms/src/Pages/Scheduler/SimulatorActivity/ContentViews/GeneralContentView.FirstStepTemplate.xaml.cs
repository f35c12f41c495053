/*
 * Builds, in code, one list row for GeneralContentView: a ViewCell wrapping a horizontal row of an
 * SVG icon, a framed start time, a bold title and a duration. LoadDataTemplate sets only bindings
 * by property path, so the shown values come from the cell's BindingContext, which must expose
 * Begin, Title and Duration.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Converters;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews {
	public partial class GeneralContentView : global::Xamarin.Forms.ContentView {
		sealed class FirstStepTemplate
		{
			internal object[] parentValues;
			internal GeneralContentView root;

			public FirstStepTemplate ()
			{
			}

			/// <summary>
			/// Each call creates a new, unshared set of views, so no two rows share controls; the
			/// return type is object, but the value is always a ViewCell.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				// One color is shared by the title span and the duration label so both texts
				// match.
				var textColor = new Color (0.3019607961177826, 0.3019607961177826, 0.3019607961177826, 1.0);

				var icon = new SvgImage ();
				icon.SetValue (VisualElement.HeightRequestProperty, 21.0);
				icon.SetValue (VisualElement.WidthRequestProperty, 21.0);
				icon.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Start);
				icon.SetValue (SvgImage.SvgNameProperty, "iconSimulador.svg");
				icon.SetValue (SvgImage.SvgAssemblyProperty, ResourceAssembly.Employee);
				icon.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);

				var beginLabel = new Label {
					FontSize = 13,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					TextColor = Color.White
				};
				// The letters U, T and C are not DateTime format specifiers, so they are copied
				// literally: a Begin of 14:05 shows "14:05 UTC", with no time zone conversion
				// applied.
				beginLabel.SetBinding (Label.TextProperty, new Binding ("Begin", stringFormat: "{0:HH:mm UTC}"));

				var beginFrame = new Frame {
					Padding = new Thickness (5.0, 3.0, 5.0, 3.0),
					IsClippedToBounds = true,
					CornerRadius = 3f,
					HasShadow = false,
					VerticalOptions = LayoutOptions.Center,
					BackgroundColor = new Color (0.5058823823928833, 0.35686275362968445, 0.8313725590705872, 1.0),
					Content = beginLabel
				};

				var titleSpan = new Span {
					FontAttributes = FontAttributes.Bold,
					TextColor = textColor,
					FontSize = 13
				};
				// Title is bound through a converter, with "SimActivity_GeneralContent_" passed as
				// the converter parameter rather than shown directly.
				titleSpan.SetBinding (Span.TextProperty, new Binding ("Title", converter: new StringCodeToResourceConverter (), converterParameter: "SimActivity_GeneralContent_"));

				var titleText = new FormattedString ();
				titleText.Spans.Add (titleSpan);

				var titleLabel = new Label {
					VerticalOptions = LayoutOptions.Center,
					FormattedText = titleText
				};

				// EndAndExpand lets this label take the leftover width and pushes the duration to
				// the right edge of the row.
				var durationLabel = new Label {
					TextColor = textColor,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 13,
					HorizontalOptions = LayoutOptions.EndAndExpand
				};
				durationLabel.SetBinding (Label.TextProperty, new Binding ("Duration", converter: new TimeSpanToStringConverter ()));

				var layout = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Spacing = 6.0
				};
				// The order of these Add calls sets the left-to-right order of the row.
				layout.Children.Add (icon);
				layout.Children.Add (beginFrame);
				layout.Children.Add (titleLabel);
				layout.Children.Add (durationLabel);

				return new ViewCell {
					View = layout
				};
			}
		}

		sealed partial class aw
		{
			internal object[] parentValues;
			internal GeneralContentView root;

			public aw ()
			{
			}
		}
	}
}
