/*
 * Partial Xamarin.Forms content view that holds a bindable list of blueprint elements and builds
 * an expandable cell in code: a titled container whose content is a Yes/No answer header above a
 * non-scrolling list of questions. The constructor binds the QuestionTemplate element's context
 * through a converter and keeps the blueprint property bound to the view's current binding
 * context. Question item templates are found by key up the parent chain, falling back to
 * application resources.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.Static;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Facility;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacilitySectionView : ContentView
    {
        /// <summary>
        /// Resource key searched by FindQuestionTemplate in each ancestor's resources and then in
        /// the application's.
        /// </summary>
        private const string QuestionTemplateKey = "QuestionTemplate";

        /// <summary>
        /// No default value is given, so the property reads null until a value or binding supplies
        /// one.
        /// </summary>
        public static readonly BindableProperty FacilityTemplateTabBlueprintProperty =
            BindableProperty.Create(nameof(FacilityTemplateTabBlueprint), typeof(List<BlueprintElement>),
                typeof(FacilitySectionView));

        public List<BlueprintElement> FacilityTemplateTabBlueprint
        {
            get => (List<BlueprintElement>) GetValue(FacilityTemplateTabBlueprintProperty);
            set => SetValue(FacilityTemplateTabBlueprintProperty, value);
        }

        public FacilitySectionView()
        {
            this.InitializeComponent();
            // Path "." with a FindAncestor source passes the nearest BaseExpandableContainer
            // ancestor itself to the converter, with this view as the parameter; the converter's
            // result becomes QuestionTemplate's binding context. This must follow
            // InitializeComponent, which creates QuestionTemplate.
            QuestionTemplate.SetBinding(BasePressableContainer.BindingContextProperty,
                new Binding(".", converter: new QuestionTemplateTabBlueprintBuilder(), converterParameter: this,
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor,
                        typeof(BaseExpandableContainer))));

            // Each context change rebinds the blueprint property to the whole new context;
            // SetBinding replaces the earlier binding, so repeated changes do not stack bindings.
            BindingContextChanged += (sender, args) => { SetBinding(FacilityTemplateTabBlueprintProperty, "."); };
        }

        /// <summary>
        /// The cell's binding context must expose Title for the header text and Questions for the
        /// item list; both bindings are one-way.
        /// </summary>
        private ViewCell CreateFacilityCell()
        {
            var answersHeader = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Spacing = 46d,
                Margin = new Thickness(0d, 0d, 12d, 0d),
                Orientation = StackOrientation.Horizontal
            };
            answersHeader.Children.Add(CreateAnswerLabel("Yes"));
            answersHeader.Children.Add(CreateAnswerLabel("No"));

            var questions = new PressableScrollableCollection();
            questions.SetValue(View.MarginProperty, new Thickness(5d));
            questions.SetValue(BasePressableContainer.SpacingContentProperty, 9);
            // The collection itself does not scroll; its items are listed inside the container's
            // content.
            questions.SetValue(PressableScrollableCollection.IsScrollEnabledProperty, false);
            questions.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            questions.SetBinding(PressableScrollableCollection.ItemsSourceProperty,
                new Binding("Questions", BindingMode.OneWay));
            questions.SetValue(BasePressableContainer.OrientationProperty,
                (PressableContainerOrientation?) PressableContainerOrientation.Vertical);
            // The template is resolved once, when the cell is built; if no resource with the key
            // is found, the collection gets null.
            questions.DataTemplate = FindQuestionTemplate();

            var content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            content.Children.Add(answersHeader);
            content.Children.Add(questions);

            var container = new LabelArrowExpandableContainer();
            container.SetBinding(LabelExpandableContainer.TitleTextProperty, new Binding("Title", BindingMode.OneWay));
            container.SetValue(LabelExpandableContainer.TitleColorProperty, Color.FromHex("#717171"));
            container.SetValue(LabelExpandableContainer.TitleSizeProperty, 15d);
            container.SetValue(LabelExpandableContainer.TitleFontFamilyProperty, "Roboto-Medium");
            container.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            container.SetValue(BaseExpandableContainer.ContentMarginProperty, new Thickness(0d, 8d, 0d, 0d));
            container.SetValue(LabelExpandableContainer.HeaderHeightProperty, 35d);
            container.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(0d));
            // The answer header and question list sit together in one layout shown as the
            // expandable container's content.
            container.SetValue(BaseExpandableContainer.ContentContainerProperty, content);

            return new ViewCell { View = container };
        }

        private static Label CreateAnswerLabel(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 12d,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#666666"),
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// The search starts at this view and follows Parent links. It returns on the first
        /// VisualElement whose resources contain the key, even if the value is not a DataTemplate,
        /// in which case the as cast yields null.
        /// </summary>
        private DataTemplate FindQuestionTemplate()
        {
            Element element = this;
            while (element != null)
            {
                if (element is VisualElement visual && visual.Resources.TryGetValue(QuestionTemplateKey, out var value))
                    return value as DataTemplate;
                element = element.Parent;
            }

            object appValue = null;
            // Null-conditionals leave appValue null when there is no current application or it has
            // no resources, so the method returns null.
            Application.Current?.Resources?.TryGetValue(QuestionTemplateKey, out appValue);
            return appValue as DataTemplate;
        }
    }
}
