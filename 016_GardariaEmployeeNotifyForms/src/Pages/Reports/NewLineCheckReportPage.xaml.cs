using FFImageLoading.Work;
using Gardaria.Employee.Entities.Base;
using Gardaria.Employee.Entities.Dependencies;
using Gardaria.Employee.Forms.Enums.Common;
using Gardaria.Employee.Forms.Models.ConfigurationModels;
using Gardaria.Employee.Forms.Resources;
using Gardaria.Employee.Forms.Util.Extension;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Notify.Entities.Chekin;
using Gardaria.Employee.Notify.Entities.dependency;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.Services.Dependency;
using Gardaria.Employee.Notify.Services.Report;
using Gardaria.Employee.Services;
using Gardaria.Employee.Services.Common.Location;
using Gardaria.Employee.Services.WCF;
using Xamarin.Forms.Xaml;
using GardariaDependencies = Gardaria.Employee.Services.Dependency;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class NewLineCheckReportPage : Gardaria.Employee.Notify.Forms.Pages.Base.BaseNotifyPage
    {
        /// <summary>
        /// Code-behind for the page; its layout is defined in the paired XAML file.
        /// </summary>
        public NewLineCheckReportPage()
        {
            // Builds the controls declared in XAML. Named elements stay null until this runs, so
            // it must come before any code that uses them.
            InitializeComponent();
        }
    }
}
