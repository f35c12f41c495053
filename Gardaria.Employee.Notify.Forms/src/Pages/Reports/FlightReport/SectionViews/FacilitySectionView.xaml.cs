using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Forms.Controls.Layouts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacilitySectionView : ContentView
    {
        #region Properties

        string _titleSection;

        public string TitleSection
        {
            get => _titleSection;
            set
            {
                _titleSection = value;
                // Each set copies the title into the container's heading; the getter returns the
                // stored field, not the heading.
                SectionContainer.TitleText = value;
            }
        }

        #endregion

        public FacilitySectionView()
        {
            // Creates SectionContainer, which the TitleSection setter writes to.
            InitializeComponent();
        }

        #region Templates

        /// <summary>
        /// One question of a current section, from CreateQuestionTemplate.
        /// </summary>
        private object LoadQuestionTemplate() => CreateQuestionTemplate().CreateContent();

        /// <summary>
        /// One current section of the facility: its title over its questions, which use the
        /// "QuestionTemplate" resource.
        /// </summary>
        private object LoadSectionTemplate()
        {
            var title = new Label
            {
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#717171"),
                Margin = new Thickness(0, 8, 0, 0)
            };
            title.SetBinding(Label.TextProperty, new Binding("Title"));

            var questions = new PressableScrollableCollection
            {
                IsScrollEnabled = false,
                BackgroundColor = Color.White,
                DataTemplate = (DataTemplate)Resources["QuestionTemplate"]
            };
            questions.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Questions"));

            return new ViewCell { View = new StackLayout { Spacing = 5, Children = { title, questions } } };
        }

        /// <summary>
        /// One answer of the sector question; the sector container runs the selection command.
        /// </summary>
        private object LoadAnswerTemplate()
        {
            return new QuestionTemplates.AnswerCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
        }

        /// <summary>
        /// One answer of a question: the answer cell, whose press runs SelectedAnswerCommand of the
        /// question that holds it (the nearest answer collection's binding context).
        /// </summary>
        private DataTemplate CreatePossibleAnswerTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = (ViewCell)LoadAnswerTemplate();
                cell.View.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.SelectedAnswerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(PressableScrollableCollection))));
                return cell;
            });
        }

        /// <summary>
        /// One sub-question of a question: a number picked on a wheel.
        /// </summary>
        private DataTemplate CreateSubQuestionTemplate()
        {
            return new DataTemplate(() => new SectionTemplates.NumberCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate());
        }

        private sealed partial class SectionTemplates
        {
            internal sealed partial class NumberCellTemplate
            {
                internal object[] parentValues;
            }
        }

        #endregion
    }

}
