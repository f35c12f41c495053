namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsPaxPage
    {
        /// <summary>
        /// Loader of the beneficiary cards' template: each card is built by the page's
        /// LoadBeneficiaryTemplate. As a compiled XAML template loader it holds the page and the
        /// elements above the template, innermost first.
        /// </summary>
        private sealed class BeneficiaryTemplate
        {
            internal object[] parentValues;
            internal TravelsPaxPage root;

            internal object LoadDataTemplate()
            {
                return root.LoadBeneficiaryTemplate();
            }
        }

        /// <summary>
        /// Loader of the other passengers' cells (its LoadDataTemplate builds one cell); its
        /// resources and x:Reference names are looked up through parentValues.
        /// </summary>
        private sealed partial class OtherPassengerTemplate
        {
            internal object[] parentValues;
            internal TravelsPaxPage root;
        }
    }
}
