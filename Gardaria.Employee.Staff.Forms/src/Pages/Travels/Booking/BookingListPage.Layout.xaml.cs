/*
 * Builds the booking list page in code: a filter header, then one grid cell holding the
 * empty-state view and the booking list, all under a busy overlay. Resources are assigned first,
 * because every style, colour and converter lookup reads them. Image bindings set `source: this`,
 * so they read page properties; all other bindings follow the binding context. The list itself is
 * bound through MvvmCross `CreateBinding`.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingListPage : BaseStaffPage
    {
        /// <summary>
        /// Filter icon whose source comes from the page's `FilterImage` through the string-to-image
        /// converter.
        /// </summary>
        private SvgCachedImage img;
        private StackLayout Body_Booking_Empty;
        /// <summary>
        /// Rows are built by `LoadDataTemplate` with recycled cells. Pull-to-refresh runs
        /// `CmdPullRefresh`, and reaching the end runs `CmdFetchNextPage` through the
        /// infinite-scroll behaviour. While `ShowFooterSpinner` is true, the footer spinner shows.
        /// </summary>
        private MvxListView BookingListView;
        private ActivityIndicator LoadingIndicator;

        /// <summary>
        /// The empty-state view and the list share one grid cell and bind inverse visibility on
        /// IsBookingListEmpty, so exactly one shows.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(TravelsStyle) };
            BackgroundColor = (Color)GetResource("SharedSchedulerMenuColor");
            Title = Translate("Booking_Title");

            img = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                HeightRequest = 12,
                WidthRequest = 18,
                Aspect = Aspect.AspectFill
            };
            img.SetBinding(CachedImage.SourceProperty, new Binding("FilterImage", converter: (IValueConverter)GetResource("StaffStringToImageSourceConverter"), source: this));

            var filterLabel = new ExLabel
            {
                Text = Translate("Employee_Filter"),
                TextColor = Color.White,
                Margin = new Thickness(9, 0),
                InputTransparent = true,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)GetResource("LabelSixteenMedium")
            };

            var filterIndicator = new SvgCachedImage
            {
                WidthRequest = 10,
                Margin = new Thickness(-10, 5, 0, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            filterIndicator.SetBinding(VisualElement.IsVisibleProperty, "HaveFilters");
            filterIndicator.SetBinding(CachedImage.SourceProperty, new Binding("HaveFilters", converter: (IValueConverter)GetResource("StaffStringToImageSourceConverter"), source: this));

            var filterContent = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { img, filterLabel, filterIndicator }
            };

            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "CmdOpenFiltersPage");

            var filterTapArea = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            filterTapArea.GestureRecognizers.Add(filterTap);

            var filterGrid = new Grid
            {
                Children = { filterContent, filterTapArea }
            };

            var filterBar = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(0, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { filterGrid }
            };

            var header = new StackLayout
            {
                HeightRequest = 35,
                Spacing = 0,
                BackgroundColor = (Color)GetResource("GreyBlack"),
                Children = { filterBar }
            };

            var emptyDescription = new ExLabel
            {
                Text = Translate("Booking_Empty_Description"),
                Style = (Style)GetResource("LabelFourteen"),
                TextColor = (Color)GetResource("Grey"),
                Margin = new Thickness(0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start
            };

            var emptyImage = new SvgCachedImage
            {
                Margin = new Thickness(20),
                WidthRequest = 80,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            emptyImage.SetBinding(CachedImage.SourceProperty, new Binding("BookingEmptyImage", converter: (IValueConverter)GetResource("StaffStringToImageSourceConverter"), source: this));

            var emptyContent = new StackLayout
            {
                Margin = new Thickness(50, 50, 50, 30),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children = { emptyDescription, emptyImage }
            };

            Body_Booking_Empty = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)GetResource("White"),
                Children = { emptyContent }
            };
            Body_Booking_Empty.SetBinding(VisualElement.IsVisibleProperty, "IsBookingListEmpty");

            BookingListView = new MvxListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = true,
                BackgroundColor = Color.WhiteSmoke,
                SelectionMode = ListViewSelectionMode.None,
                RowHeight = 140,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            BookingListView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBookingListEmpty", converter: (IValueConverter)GetResource("BoolInverterConverter")));
            BookingListView.SetBinding(ListView.IsRefreshingProperty, "ShowPullRefreshSpinner");
            this.CreateBinding(BookingListView).For("ItemsSource").To("BookingList").Apply();
            this.CreateBinding(BookingListView).For("ItemClick").To("CmdItemSelected").Apply();
            this.CreateBinding(BookingListView).For("RefreshCommand").To("CmdPullRefresh").Apply();
            BookingListView.ItemTemplate = new DataTemplate(LoadDataTemplate);

            LoadingIndicator = new ActivityIndicator
            {
                Style = (Style)GetResource("ActivityIndicatorStyle"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 30,
                HeightRequest = 30
            };
            LoadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "ShowFooterSpinner");
            LoadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "ShowFooterSpinner");

            var footer = new Grid
            {
                Padding = new Thickness(4),
                HeightRequest = 30,
                Children = { LoadingIndicator }
            };
            footer.SetBinding(VisualElement.IsVisibleProperty, "ShowFooterSpinner");
            BookingListView.Footer = footer;

            var infiniteScroll = new InfiniteScrollBehavior();
            infiniteScroll.SetBinding(InfiniteScrollBehavior.LoadMoreCommandProperty, "CmdFetchNextPage");
            BookingListView.Behaviors.Add(infiniteScroll);

            var listContainer = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { Body_Booking_Empty, BookingListView }
            };

            var mainLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children = { header, listContainer }
            };

            var loadingOverlay = new LoadingOverlay
            {
                Text = Translate("Travels_Loading")
            };
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, "IsBusy");

            Content = new Grid
            {
                BackgroundColor = Color.White,
                Children = { mainLayout, loadingOverlay }
            };
        }

        /// <summary>
        /// Looks in the page's merged dictionary first, then application resources; a key missing
        /// from both makes the indexer throw, so every key used here must exist in one of them.
        /// </summary>
        private object GetResource(string key)
        {
            return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // ProvideValue gets a null service provider, so the extension must not need one.
            return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
