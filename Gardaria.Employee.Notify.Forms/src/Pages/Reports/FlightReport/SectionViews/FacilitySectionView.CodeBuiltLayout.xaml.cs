/*
 * Builds the flight report's facility section in code: a collapsible SectionContainer with a
 * header showing the status and crew check-in, and a body holding a can't-edit notice, the sector
 * question and the current sections. The "View" name is registered before any template is created.
 * Pressing an answer runs SectorSelectedCommand and, through PressedChanged, the parent context's
 * OnChangeCommand.
 */
using Behaviors;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Facility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    public partial class FacilitySectionView : ContentView
    {
        private FacilitySectionView View;
        private SectionContainer SectionContainer;
        private PressableScrollableCollection SectionQuestionDeparture;

        /// <summary>
        /// Builds the view in code. Every binding except IsCollapsed uses source: this, so they
        /// follow whatever BindingContext this view has; IsCollapsed binds two-way against the
        /// inherited context.
        /// </summary>
        private void InitializeComponent()
        {
            this.View = this;
            // The answer and number cells find this view by the name "View" to reach the
            // facility's binding context.
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("View", this);

            var questionTemplate = new DataTemplate(LoadQuestionTemplate);
            var sectionTemplate = new DataTemplate(LoadSectionTemplate);
            var answerTemplate = new DataTemplate(LoadAnswerTemplate);

            var resources = new ResourceDictionary()
            {
                MergedWith = typeof(Styles.GenericReportStyle)
            };
            resources.Add("QuestionTemplate", questionTemplate);
            resources.Add("SectionTemplate", sectionTemplate);
            this.Resources = resources;

            var statusCircle = new CircleView()
            {
                CircleHeight = 10,
                CircleWidth = 10,
                HeightRequest = 10,
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            statusCircle.SetBinding(CircleView.CircleColorProperty, new Binding("BindingContext.Status", converter: new FlightReportFacilityStatusToColorConverter(), source: this));

            var statusLabel = new Label
            {
                FontSize = 12,
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            statusLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.Status", converter: new FlightReportFacilityStatusToTextConverter(), source: this));

            var crewCheckInSpan = new Span();
            crewCheckInSpan.SetBinding(Span.TextProperty, new Binding("BindingContext.Entity.CrewCheckIn", source: this));

            var sentByLabel = new Label
            {
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#4D4D4D"),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span
                        {
                            Text = (string)((IMarkupExtension)new EmployeeTranslateExtension { Text = "FlightReportDetail_Sent_By" }).ProvideValue(null)
                        },
                        new Span
                        {
                            Text = " "
                        },
                        crewCheckInSpan
                    }
                }
            };
            sentByLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasCrewCheckInAndIsNotModified", source: this));

            var cantEditFrame = new Frame()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 10, 0, 10),
                CornerRadius = 3,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#DEF3F1"),
                Content = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        new SvgImage()
                        {
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.Start,
                            SvgAssembly = ResourceAssembly.BaseNotify,
                            WidthRequest = 20,
                            HeightRequest = 20,
                            Margin = new Thickness(7, 7, 7, 7),
                            SvgName = "green_info_icon.svg"
                        },

                        new Label()
                        {
                            FontSize = 14,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Start,
                            TextColor = Color.FromHex("#0DA399"),
                            Text = (string)((IMarkupExtension)new EmployeeTranslateExtension { Text = "FlightReportDetail_Cant_Edit" }).ProvideValue(null)
                        }
                    }
                }
            };
            cantEditFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.CanEditFacility", converter: new BoolInverterConverter(), source: this));

            var sectionQuestionDeparture = new PressableScrollableCollection()
            {
                SpacingContent = 10,
                Margin = new Thickness(0, 14, 0, 20),
                Orientation = PressableContainerOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                DataTemplate = answerTemplate
            };
            sectionQuestionDeparture.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("BindingContext.Section.SectorQuestion.PossibleAnswers", source: this));
            sectionQuestionDeparture.SetBinding(BasePressableContainer.TitleProperty, new Binding("BindingContext.Section.SectorQuestion.Title", source: this));
            sectionQuestionDeparture.SetBinding(ValidatableControl.IsValidProperty, new Binding("BindingContext.Section.SectorAnswer.IsValid", BindingMode.TwoWay, source: this));
            sectionQuestionDeparture.SetBinding(ValidatableControl.ErrorsProperty, new Binding("BindingContext.Section.SectorAnswer.Errors", source: this));
            sectionQuestionDeparture.SetBinding(PressableScrollableCollection.SelectedItemProperty, new Binding("BindingContext.Section.SectorAnswer.Value", source: this));
            sectionQuestionDeparture.SetBinding(BasePressableContainer.PressedCommandProperty, new Binding("BindingContext.Section.SectorSelectedCommand", source: this));

            var pressedChangedAction = new InvokeCommandAction();
            pressedChangedAction.SetBinding(InvokeCommandAction.CommandProperty, new Binding("Parent.BindingContext.OnChangeCommand", source: this));
            var pressedChangedBehavior = new EventHandlerBehavior() { EventName = "PressedChanged" };
            pressedChangedBehavior.Actions.Add(pressedChangedAction);
            sectionQuestionDeparture.Behaviors.Add(pressedChangedBehavior);

            var currentSections = new PressableScrollableCollection()
            {
                Orientation = PressableContainerOrientation.Horizontal,
                IsScrollEnabled = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                SpacingContent = 9,
                DataTemplate = (DataTemplate)resources["SectionTemplate"]
            };
            currentSections.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("BindingContext.Section.CurrentSections", source: this));

            var sectorContainer = new SectionContainer()
            {
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ContentPadding = new Thickness(15, 8, 15, 30),
                BorderColor = Color.FromHex("#CCCCCC"),
                IsHeaderSeparatorVisible = true,
                BackgroundColor = Color.FromHex("#FFFFFF"),
                HeaderPadding = new Thickness(15, 0, 15, 0),
                HeaderHeight = 48,
                TitleSize = 16,
                TitleFontAttribute = FontAttributes.None,
                TitleColor = Color.FromHex("#4D4D4D"),
                HeaderLeftImageIsVisible = true,
                HeaderLeftImage = "flight_facility.svg",
                RightView = new StackLayout()
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Children =
                    {
                        new StackLayout()
                        {
                            Spacing = 0,
                            HorizontalOptions = LayoutOptions.EndAndExpand,
                            VerticalOptions = LayoutOptions.Center,
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                statusCircle,
                                statusLabel
                            }
                        },
                        sentByLabel
                    }
                },
                ContentContainer = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        cantEditFrame,
                        sectionQuestionDeparture,
                        currentSections
                    }
                }
            };
            sectorContainer.SetBinding(BaseExpandableContainer.IsCollapsedProperty, new Binding("IsCollapsed", BindingMode.TwoWay));

            this.SectionContainer = sectorContainer;
            this.SectionQuestionDeparture = sectionQuestionDeparture;

            this.Content = sectorContainer;
        }
    }
}
