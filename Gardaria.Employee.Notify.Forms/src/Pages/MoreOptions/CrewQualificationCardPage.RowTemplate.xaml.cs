/*
 * Builds, in code, the row template for this page's list: each row is a three-column grid that
 * shows a course or check name, the date it was last done and its expiry date. AssignDataTemplate
 * gives ListView a template factory. Each control binds to a property of the row's item:
 * CourseCheck, LastDone or ExpiryDate. The expiry date is bound twice: once as text and once
 * through a converter that picks the text colour.
 */
using Gardaria.Employee.Notify.Forms.Converters.Reports.QualificationCard;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{

    public partial class CrewQualificationCardPage : BaseNotifyPage
    {
        /// <summary>
        /// Replaces ListView's item template with a factory lambda, so each row the list creates
        /// gets its own grid and controls rather than sharing one set.
        /// </summary>
        void AssignDataTemplate()
        {
            ListView.ItemTemplate = new DataTemplate(() =>
            {
                // The light grey grid background shows through the 1-unit spacing and the box
                // margins, which draws thin separator lines. The rows are a 1-unit top strip, a
                // star-sized content row and a 1-unit bottom strip. The columns split the width
                // 0.4/0.3/0.3; on a 300-wide row (ignoring spacing) that gives 120, 90 and 90.
                var grid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromRgb(243, 243, 243),

                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                    }
                };

                // Fills only the 1-unit top strip of this column, in the same grey as the grid
                // itself.
                var courseHeaderBox = new BoxView
                {
                    BackgroundColor = Color.FromRgb(243, 243, 243)
                };
                Grid.SetRow(courseHeaderBox, 0);
                Grid.SetColumn(courseHeaderBox, 0);
                grid.Children.Add(courseHeaderBox);

                // Spans all three rows and is added after the header box, so it draws over it. The
                // left and bottom margins of 1 leave grey lines along the row's left edge and its
                // bottom.
                var courseBox = new BoxView
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(1, 0, 0, 1)
                };
                Grid.SetRow(courseBox, 0);
                Grid.SetRowSpan(courseBox, 3);
                Grid.SetColumn(courseBox, 0);
                grid.Children.Add(courseBox);

                var courseLabel = new Label
                {
                    FontSize = 14,
                    Margin = new Thickness(5, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromRgb(153, 153, 153),
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The binding path is resolved against each row's item, so that item needs a
                // CourseCheck property. The label sits in the middle row, above the white box.
                courseLabel.SetBinding(Label.TextProperty, new Binding("CourseCheck"));
                Grid.SetRow(courseLabel, 1);
                Grid.SetColumn(courseLabel, 0);
                grid.Children.Add(courseLabel);

                var lastDoneHeaderBox = new BoxView
                {
                    BackgroundColor = Color.FromRgb(243, 243, 243)
                };
                Grid.SetRow(lastDoneHeaderBox, 0);
                Grid.SetColumn(lastDoneHeaderBox, 1);
                grid.Children.Add(lastDoneHeaderBox);

                // Only a bottom margin here; the grid's column spacing already separates this
                // column from the first one.
                var lastDoneBox = new BoxView
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 0, 1)
                };
                Grid.SetRow(lastDoneBox, 0);
                Grid.SetRowSpan(lastDoneBox, 3);
                Grid.SetColumn(lastDoneBox, 1);
                grid.Children.Add(lastDoneBox);

                var lastDoneLabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.FromRgb(153, 153, 153),
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // The format puts the day first, then the month, then a four-digit year, each part
                // zero-padded where needed.
                lastDoneLabel.SetBinding(Label.TextProperty, new Binding("LastDone", stringFormat: "{0:dd/MM/yyyy}"));
                Grid.SetRow(lastDoneLabel, 1);
                Grid.SetColumn(lastDoneLabel, 1);
                grid.Children.Add(lastDoneLabel);

                var expiryHeaderBox = new BoxView
                {
                    BackgroundColor = Color.FromRgb(243, 243, 243)
                };
                Grid.SetRow(expiryHeaderBox, 0);
                Grid.SetColumn(expiryHeaderBox, 2);
                grid.Children.Add(expiryHeaderBox);

                // The right margin of 1 closes the grid's outer right edge, which mirrors the left
                // margin on the first column.
                var expiryBox = new BoxView
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 1, 1)
                };
                Grid.SetRow(expiryBox, 0);
                Grid.SetRowSpan(expiryBox, 3);
                Grid.SetColumn(expiryBox, 2);
                grid.Children.Add(expiryBox);

                // No TextColor is set here, unlike the other two labels, because the colour comes
                // from the binding below.
                var expiryLabel = new Label
                {
                    FontSize = 14,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                expiryLabel.SetBinding(Label.TextProperty, new Binding("ExpiryDate", stringFormat: "{0:dd/MM/yyyy}"));
                // The same ExpiryDate path feeds the converter, so the text and its colour both
                // follow the one property on the item.
                expiryLabel.SetBinding(Label.TextColorProperty, new Binding("ExpiryDate", converter: new CrewQualificationCardExpirationConverter()));
                Grid.SetRow(expiryLabel, 1);
                Grid.SetColumn(expiryLabel, 2);
                grid.Children.Add(expiryLabel);

                // The grid itself is the row's view, so its background colour is what shows
                // through as the separator lines.
                return grid;
            });
        }
    }
}
