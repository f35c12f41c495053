/*
 * Code-behind for a TitleQuestionDialog subclass whose constructor only loads its XAML content.
 */
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;

namespace Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    public partial class SignatureDialog : TitleQuestionDialog
    {
        public SignatureDialog()
        {
            InitializeComponent();
        }
    }
}
