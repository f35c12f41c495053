/*
 * Builds, in code, the list cell for one flight: a ViewCell whose grid puts a wrapping block of
 * key/value labels in a stretching column and an arrow image in an auto-sized column. Each label
 * shows a translated or literal key followed by a value span bound to a path on the cell's binding
 * context. Styles come from FindResource, which looks through parentValues first and then the
 * application resources, and throws if neither has the key. So every style key used here must be
 * defined before LoadDataTemplate runs.
 */
#region Namespaces

using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    public partial class FlightsPage : DropDownPage
    {
        #region PRIVATE METHODS

        private sealed partial class FlightCellTemplate
        {
            internal object LoadDataTemplate()
            {
                var flightCell = new ViewCell();
                // Each call gets a fresh name scope, so the "ETDATD" name registered below is
                // unique within its own cell even when many cells are created.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(flightCell, nameScope);

                var cellGrid = new Grid();
                // Column 0 takes all width left over after column 1, which is sized to fit the
                // arrow image.
                cellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                cellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var contentLayout = new StackLayout();
                Grid.SetColumn(contentLayout, 0);

                var flexLayout = new FlexLayout
                {
                    Direction = FlexDirection.Row,
                    Wrap = FlexWrap.Wrap,
                    Padding = new Thickness(8d)
                };

                var flightLabel = CreateFlightLabel(Translate("FlightPage_FLIGHT"), "FlightNumber");
                // A relative basis of 1 fills the whole row, so the flight label sits on its own
                // line.
                FlexLayout.SetBasis(flightLabel, new FlexBasis(1f, true));
                flexLayout.Children.Add(flightLabel);

                // Half-width containers have a basis of 0.5, so with wrapping on they pair up two
                // per line, e.g. From beside To and AC beside EC-REG.
                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel(Translate("FlightPage_FROM"), "Departure")));
                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel(Translate("FlightPage_TO"), "Arrival")));
                // These keys are literal text and are not passed through Translate.
                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel("AC:", "Aircraft.Type.IataCode")));
                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel("EC-REG:", "Aircraft.AircraftRegistrationId")));

                var paxWaitingLabel = CreateFlightLabel(Translate("FlightPage_PAXWAITING"), "Paxs.Expected");
                FlexLayout.SetBasis(paxWaitingLabel, new FlexBasis(1f, true));
                flexLayout.Children.Add(paxWaitingLabel);

                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel("STD:", "STD")));
                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel("STA:", "STA")));

                var etdAtdLabel = CreateFlightLabel("ETD/ATD:", "ETDATD");
                // The label is centred vertically and also registered by name, unlike the other
                // labels.
                etdAtdLabel.VerticalOptions = LayoutOptions.Center;
                nameScope.RegisterName("ETDATD", etdAtdLabel);
                if (etdAtdLabel.StyleId == null)
                    etdAtdLabel.StyleId = "ETDATD";

                var etdAtdContainer = new StackLayout();
                FlexLayout.SetBasis(etdAtdContainer, new FlexBasis(0.5f, true));
                // The container's HeightRequest is bound to the label's Height, so the container
                // follows the label's rendered height.
                etdAtdContainer.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: etdAtdLabel));
                etdAtdContainer.VerticalOptions = LayoutOptions.Center;
                etdAtdContainer.Children.Add(etdAtdLabel);
                flexLayout.Children.Add(etdAtdContainer);

                flexLayout.Children.Add(CreateHalfWidthContainer(CreateFlightLabel("ETA/ATA:", "ETAATA")));

                contentLayout.Children.Add(flexLayout);
                cellGrid.Children.Add(contentLayout);

                var rightArrow = new SvgImage();
                Grid.SetColumn(rightArrow, 1);
                rightArrow.SetValue(SvgImage.SvgNameProperty, "right-arrow.svg");
                // A missing style key makes FindResource throw here, and the whole cell fails to
                // build.
                rightArrow.Style = (Style)FindResource("FlightsListListViewRightArrowStyle");
                rightArrow.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Core);
                cellGrid.Children.Add(rightArrow);

                flightCell.View = cellGrid;
                return flightCell;
            }

            private Label CreateFlightLabel(string keyText, string valuePath)
            {
                var formattedText = new FormattedString();
                formattedText.Spans.Add(new Span { Text = keyText, Style = (Style)FindResource("FlightsListLabelKeyStyle") });
                // A separate plain span supplies the space between the styled key and the value.
                formattedText.Spans.Add(new Span { Text = " " });

                var valueSpan = new Span();
                // The path resolves against the cell's BindingContext; a dotted path such as
                // "Aircraft.Type.IataCode" walks nested properties.
                valueSpan.SetBinding(Span.TextProperty, valuePath);
                valueSpan.Style = (Style)FindResource("FlightsListLabelValueStyle");
                formattedText.Spans.Add(valueSpan);

                return new Label { BackgroundColor = Color.Transparent, FormattedText = formattedText };
            }

            private static StackLayout CreateHalfWidthContainer(View content)
            {
                var container = new StackLayout();
                // A relative basis of 0.5 takes half the FlexLayout row, whatever the content is.
                FlexLayout.SetBasis(container, new FlexBasis(0.5f, true));
                container.Children.Add(content);
                return container;
            }

            private static string Translate(string key)
            {
                var extension = new NotifyTranslateExtension { Text = key };
                // ProvideValue is called with a null service provider, and its result is cast to
                // string.
                return (string)((IMarkupExtension)extension).ProvideValue(null);
            }

            private object FindResource(string key)
            {
                // When parentValues is null, the search goes straight to the application
                // resources.
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries are checked in order and the first match wins. Entries that are
                        // not VisualElements, or have no Resources, are skipped.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                // Application resources are the fallback and only apply when no parent entry
                // defines the key.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                    return applicationValue;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }

        #endregion
    }
}
