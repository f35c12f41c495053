/*
 * Defines a question dialog whose constructor just loads its XAML layout.
 */
namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;

    public partial class SimulatorReportDialog : TitleQuestionDialog
    {
        public SimulatorReportDialog()
		{
			InitializeComponent ();
		}
    }

}
