/*
 * Builds the expense edit page in code, binding each control by property name to the view model.
 * When ExpenseLinesListIsEmpty is true, the help section shows and a trigger hides the line list.
 * A busy view is laid over the scrolled form in the same grid cell.
 */
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.Entities.DataModel;
using Xamarin.Forms.Xaml;
using MvvmCross.Binding.BindingContext;
using Xamarin.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Forms.Controls;
using ListView = Xamarin.Forms.ListView;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpenseEditPage : Base.BaseStaffPage
    {
        private ExpenseEditPage @this;
        private StackLayout Container;
        private StackLayout Body_Empty_Section_Help;
        private ListView ExpenseLinesListView;
        private AttachmentsList attachmentsListControl;
        private ExLabel ImageErrorLabel;

        /// <summary>
        /// Builds the page in code; the loading view is added after the ScrollView so it overlays
        /// the form while IsBusy is true.
        /// </summary>
        private void InitializeComponent()
        {
            @this = this;

            var backButton = new Button();
            backButton.SetBinding(Button.CommandProperty, nameof(ExpenseEditViewModel.CmdBack));

            var deleteButton = new Button { HorizontalOptions = LayoutOptions.EndAndExpand };
            deleteButton.SetBinding(Button.CommandProperty, nameof(ExpenseEditViewModel.CmdDeleteRequest));
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpenseEditViewModel.IsDeletedVisible));
            deleteButton.SetBinding(VisualElement.IsEnabledProperty, nameof(ExpenseEditViewModel.IsBaseEditable));

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, deleteButton }
            };

            var expenseTypeLabel = new Label();
            expenseTypeLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpenseEditViewModel.IsLabel));
            expenseTypeLabel.SetBinding(Label.TextProperty, nameof(ExpenseEditViewModel.ExpenseType));

            var expenseTypeSelector = new StackLayout { Children = { expenseTypeLabel } };
            var selectExpenseTypeTap = new TapGestureRecognizer();
            selectExpenseTypeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ExpenseEditViewModel.CmdDoSelectExpenseType));
            expenseTypeSelector.GestureRecognizers.Add(selectExpenseTypeTap);
            expenseTypeSelector.SetBinding(VisualElement.IsEnabledProperty, nameof(ExpenseEditViewModel.IsBaseEditable));

            Body_Empty_Section_Help = new StackLayout();
            Body_Empty_Section_Help.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpenseEditViewModel.ExpenseLinesListIsEmpty));

            ExpenseLinesListView = new ListView { HasUnevenRows = true };
            ExpenseLinesListView.SetBinding(ListView.ItemsSourceProperty, nameof(ExpenseEditViewModel.ExpensesLines));
            ExpenseLinesListView.Triggers.Add(new DataTrigger(typeof(ListView))
            {
                Binding = new Xamarin.Forms.Binding(nameof(ExpenseEditViewModel.ExpenseLinesListIsEmpty)),
                Value = true,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });

            var newLineButton = new Button();
            newLineButton.SetBinding(VisualElement.IsEnabledProperty, nameof(ExpenseEditViewModel.IsNewLineButtonEnabled));
            newLineButton.SetBinding(Button.CommandProperty, nameof(ExpenseEditViewModel.CmdCreateNewExpenseLine));

            attachmentsListControl = new AttachmentsList();
            attachmentsListControl.SetBinding(AttachmentsList.MaxFilesProperty, nameof(ExpenseEditViewModel.MaxFiles));

            ImageErrorLabel = new ExLabel();
            ImageErrorLabel.SetBinding(ExLabel.TextProperty, nameof(ExpenseEditViewModel.ImageError));

            var commentPlaceholder = new Label();
            commentPlaceholder.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpenseEditViewModel.IsExpenseCommentEmpty));

            var commentEditor = new Editor();
            commentEditor.SetBinding(Editor.TextProperty, nameof(ExpenseEditViewModel.ExpenseComment));

            var saveDraftButton = new Button();
            saveDraftButton.SetBinding(VisualElement.IsEnabledProperty, nameof(ExpenseEditViewModel.IsButtonEnabled));
            saveDraftButton.SetBinding(Button.CommandProperty, nameof(ExpenseEditViewModel.CmdSaveDraftExpense));

            var sendButton = new Button();
            sendButton.SetBinding(VisualElement.IsEnabledProperty, nameof(ExpenseEditViewModel.IsButtonEnabled));
            sendButton.SetBinding(Button.CommandProperty, nameof(ExpenseEditViewModel.CmdSendExpense));

            Container = new StackLayout
            {
                Children =
                {
                    header,
                    expenseTypeSelector,
                    Body_Empty_Section_Help,
                    ExpenseLinesListView,
                    newLineButton,
                    attachmentsListControl,
                    ImageErrorLabel,
                    commentPlaceholder,
                    commentEditor,
                    saveDraftButton,
                    sendButton
                }
            };

            var loadingIndicator = new ActivityIndicator();
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(ExpenseEditViewModel.IsBusy));

            var loadingLabel = new Label();
            loadingLabel.SetBinding(Label.TextProperty, nameof(ExpenseEditViewModel.LoadingText));

            var loadingView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { loadingIndicator, loadingLabel }
            };
            loadingView.SetBinding(VisualElement.IsVisibleProperty, nameof(ExpenseEditViewModel.IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = Container },
                    loadingView
                }
            };
        }
    }
}
