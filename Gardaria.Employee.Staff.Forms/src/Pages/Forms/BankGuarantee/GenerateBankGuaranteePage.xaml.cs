/*
 * Bank guarantee generation page whose behaviour comes entirely from ExportableWebViewPage; its
 * constructor adds nothing.
 */
using Gardaria.Employee.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Forms.BankGuarantee
{
    public class GenerateBankGuaranteePage : ExportableWebViewPage
    {
        public GenerateBankGuaranteePage()
        {
        }
    }
}
