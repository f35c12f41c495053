/*
 * Builds an underlined text field whose text, icons, underline and error text all bind to the
 * control's own properties.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Styles;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public partial class BaseEntryWithErrorControl : BaseEntry
    {
        /// <summary>
        /// IsLabel shows either the read-only label or the editable entry, which fill the same
        /// space.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(ColorStyle) };
            @this = this;

            ControlContainer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            ControlContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsTextVisible", source: this));

            PlaceHolderLabel = new Label
            {
                TextColor = new Color(0.6, 0.6, 0.6, 1d),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12d
            };
            ControlContainer.Children.Add(PlaceHolderLabel);

            EntryRelative = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = Device.RuntimePlatform == Device.iOS
                    ? 21d
                    : Device.RuntimePlatform == Device.Android ? 40d : 0d
            };

            EntryLabel = new ExLabel
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 19d,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            EntryLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLabel", source: this));
            EntryLabel.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: this));
            EntryLabel.SetBinding(Label.TextProperty, new Binding("Text", source: this));
            EntryRelative.Children.Add(EntryLabel,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width - 20d),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            EntryControl = new BaseLineEntry();
            EntryControl.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLabel", converter: new BoolInverterConverter(), source: this));
            EntryControl.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEditable", source: this));
            EntryControl.SetBinding(Entry.TextColorProperty, new Binding("TextColor", source: this));
            EntryControl.SetBinding(Entry.IsPasswordProperty, new Binding("IsPassword", source: this));
            EntryControl.SetBinding(BaseLineEntry.BorderColorProperty, new Binding("LineColor", source: this));
            EntryControl.SetBinding(Entry.TextProperty, new Binding("Text", source: this));
            EntryRelative.Children.Add(EntryControl,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width - 20d),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Buttons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10d,
                WidthRequest = 20d
            };

            CheckImage = new SvgCachedImage
            {
                HeightRequest = 12d,
                WidthRequest = 10d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            CheckImage.SetBinding(CachedImage.SourceProperty, new Binding("CheckImagePath", converter: new StaffStringToImageSourceConverter(), source: this));
            Buttons.Children.Add(CheckImage);

            PasswordImage = new SvgCachedImage
            {
                HeightRequest = 16d,
                WidthRequest = 19d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            PasswordImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPasswordIconVisible", source: this));
            PasswordImage.SetBinding(CachedImage.SourceProperty, new Binding("PasswordImagePath", converter: new EmployeeStringToImageSourceConverter(), source: this));
            Buttons.Children.Add(PasswordImage);

            NextImage = new SvgImage
            {
                WidthRequest = 8d,
                HeightRequest = 13d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            NextImage.SetValue(SvgImage.SvgNameProperty, "arrow_right.svg");
            var nextImageTap = new TapGestureRecognizer();
            nextImageTap.Tapped += ExecuteNext;
            NextImage.GestureRecognizers.Add(nextImageTap);
            Buttons.Children.Add(NextImage);

            EntryRelative.Children.Add(Buttons,
                xConstraint: Constraint.RelativeToView(EntryControl, (parent, view) => view.Width),
                yConstraint: Constraint.RelativeToView(EntryControl, (parent, view) => view.Y),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            var nextArea = new StackLayout();
            nextArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNextIconVisible", source: this));
            var nextAreaTap = new TapGestureRecognizer();
            nextAreaTap.Tapped += ExecuteNext;
            nextArea.GestureRecognizers.Add(nextAreaTap);
            EntryRelative.Children.Add(nextArea,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            ControlContainer.Children.Add(EntryRelative);

            var bottomStack = new StackLayout
            {
                Spacing = 0d,
                Orientation = StackOrientation.Vertical,
                TranslationY = Device.RuntimePlatform == Device.Android ? -10d : 0d
            };

            BoxViewLine = new BoxView
            {
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.Fill
            };
            BoxViewLine.SetBinding(VisualElement.BackgroundColorProperty, new Binding("LineColor", source: this));
            bottomStack.Children.Add(BoxViewLine);

            ErrorHelpStack = new StackLayout
            {
                IsVisible = false,
                Spacing = 0d,
                Padding = new Thickness(0d, 5d, 0d, 0d)
            };

            ErrorLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                BackgroundColor = Color.Transparent
            };
            ErrorLabel.SetBinding(Label.TextProperty, new Binding("ErrorText", source: this));
            ErrorLabel.SetBinding(Label.TextColorProperty, new Binding("TextErrorColor", source: this));
            ErrorHelpStack.Children.Add(ErrorLabel);

            HelpLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                IsVisible = false,
                TextColor = new Color(0.6, 0.6, 0.6, 1d)
            };
            ErrorHelpStack.Children.Add(HelpLabel);

            bottomStack.Children.Add(ErrorHelpStack);
            ControlContainer.Children.Add(bottomStack);

            Content = ControlContainer;
        }
    }
}
