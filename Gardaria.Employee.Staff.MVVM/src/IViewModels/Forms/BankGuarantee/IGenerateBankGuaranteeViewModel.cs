/*
 * Contract with a single synchronous step that prepares a document from form data.
 */
namespace Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee
{
    public interface IGenerateBankGuaranteeViewModel
    {
        void PrepareDocumentFromForm();
    }
}
