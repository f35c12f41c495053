/*
 * A XAML-compiled page whose constructor loads its compiled markup and which exposes a fixed SVG
 * image file name.
 */
using System;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Forms.BankGuarantee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankGuaranteeFormPage : MvxBasePage
    {
        public BankGuaranteeFormPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Expression-bodied getter with no backing field, so every read returns the same constant
        /// file name string.
        /// </summary>
        public string CaixaBankLogo => "caixa_bank_logo.svg";
    }
}
