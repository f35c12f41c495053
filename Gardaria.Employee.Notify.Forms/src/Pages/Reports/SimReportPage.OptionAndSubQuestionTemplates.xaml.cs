/*
 * Serves as the code-behind for a report page bound to a SimReportViewModel. It opens a list popup
 * when the view model accepts a check box click, and it builds two list item templates in code.
 * Option rows are pressable label frames whose pressed state follows each item's IsSelected.
 * Sub-question rows are check boxes whose CheckBoxClicked event runs the
 * MissingSubQuestionCommand, found through the page rather than the row item.
 */
using Behaviors;
using Rg.Plugins.Popup.Extensions;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Popup;
using Gardaria.Employee.Notify.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimReportPage : BaseNotifyPage
    {
        /// <summary>
        /// Yields null when ViewModel is not a SimReportViewModel, and the constructor dereferences
        /// it at once.
        /// </summary>
        private SimReportViewModel viewModel => ViewModel as SimReportViewModel;

        public SimReportPage()
        {
            InitializeComponent();
            BindingContext = DataContext;

            //Title bar caption
            lbTitleBar.BindingContext = viewModel.TitleBarTextResx;
        }

        /// <summary>
        /// Event handler for Pressable component
        /// </summary>
        /// <param name="sender"></param>
        protected void CheckBoxClicked(object sender)
        {
            // Clicks from other senders, or from a check box with no Value, never reach the
            // command.
            if (!(sender is PressableCheckBox senderSelectedCheckBox) || senderSelectedCheckBox.Value is null)
                return;

            // The command's return value is used as a flag.
            var eventHandlerResult = viewModel.CheckBoxClickedCommand.Execute(senderSelectedCheckBox.Value);

            // Only a boolean true opens the popup. False, null or any non-bool result leaves the
            // page as it is.
            if (eventHandlerResult is true)
                this.ShowPopup(new ReportListPopupPage());
        }

        /// <summary>
        /// Item template for the option lists: a selectable label frame per option
        /// </summary>
        private DataTemplate CreateOptionTemplate()
        {
            return new DataTemplate(CreateOptionCell);
        }

        /// <summary>
        /// Each call builds a new frame, so every cell gets its own view and bindings.
        /// </summary>
        private static object CreateOptionCell()
        {
            var optionFrame = new PressableLabelFrame();
            optionFrame.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
            optionFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
            optionFrame.SetValue(PressableLabelFrame.ButtonHeightProperty, 44);
            optionFrame.SetValue(PressableLabelFrame.UnselectableProperty, true);
            optionFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            optionFrame.SetValue(PressableLabelFrame.EnabledTextColorProperty, "#FFFFFF");
            optionFrame.SetValue(PressableLabelFrame.DisabledTextColorProperty, "#666666");
            optionFrame.SetValue(PressableLabelFrame.DisabledBackgroundColorProperty, "#f4f4f4");
            optionFrame.SetValue(PressableLabelFrame.BorderWidthProperty, 1);
            optionFrame.SetValue(PressableLabelFrame.CornerRadiusProperty, 5);
            // Value and Text both come from Title, so the pressed option carries its title as its
            // value.
            optionFrame.SetBinding(PressableLabelFrame.ValueProperty, new Binding("Title"));
            // Two-way, so pressing the frame writes IsSelected back to the item.
            optionFrame.SetBinding(PressableLabelFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
            optionFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

            return new ViewCell { View = optionFrame };
        }

        /// <summary>
        /// Item template for the sub-questions: a check box that reports a missing sub-question when clicked
        /// </summary>
        private DataTemplate CreateSubQuestionTemplate()
        {
            return new DataTemplate(() =>
            {
                var questionCheckBox = new PressableCheckBox();
                questionCheckBox.SetBinding(PressableCheckBox.CheckBoxTextProperty, new Binding("QuestionTitle"));
                // Value and Pressed both track IsChecked two-way, which keeps the check box's
                // value and pressed look in step with the item.
                questionCheckBox.SetBinding(PressableCheckBox.ValueProperty, new Binding("IsChecked", BindingMode.TwoWay));
                questionCheckBox.SetBinding(PressableCheckBox.PressedProperty, new Binding("IsChecked", BindingMode.TwoWay));

                var clickedBehavior = new EventHandlerBehavior();
                // Hooks the behavior to the check box event with this name.
                clickedBehavior.SetValue(EventHandlerBehavior.EventNameProperty, "CheckBoxClicked");

                var missingSubQuestionAction = new InvokeCommandAction();
                // Setting the page as source makes the path resolve from the page. Without it, the
                // binding would resolve against the row's sub-question item, the cell's own
                // context.
                missingSubQuestionAction.SetBinding(InvokeCommandAction.CommandProperty,
                    new Binding("BindingContext.DataContext.MissingSubQuestionCommand", source: this));

                ((BindableObjectCollection)clickedBehavior.GetValue(BehaviorPropertiesBase.ActionsProperty)).Add(missingSubQuestionAction);
                // The action is added to the behavior's Actions before the behavior is attached to
                // the check box.
                questionCheckBox.Behaviors.Add(clickedBehavior);

                return new ViewCell { View = questionCheckBox };
            });
        }
    }
}
