/*
 * Code-behind that only loads this dialog's compiled XAML layout on top of the inherited title and
 * alignment behaviour.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextFieldQuestionDialog : TitleQuestionDialog
    {
        public TextFieldQuestionDialog() => this.InitializeComponent();
    }
}
