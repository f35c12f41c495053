/*
 * Shows a uniform size guide by building a static-content URL from the rank and gender passed in
 * at navigation. Prepare stores the container, and InitializeAsync starts LoadUrl as a notify task
 * that fills Url for binding.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    public class UniformitySizeGuideViewModel : BaseStaffViewModel, IUniformitySizeGuideViewModel, IMvxViewModel<UniformityContainer>
    {
        protected readonly IEmployeeApiConfiguration _employeeApiConfiguration;
        private UniformityContainer _uniformityContainer;
        private string _url;


        #region Parameters

        public UniformityContainer UniformityContainer
        {
            get => this._uniformityContainer;
            set => this.SetProperty(ref this._uniformityContainer, value);
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        #endregion

        public MvxNotifyTask LoadUrlTask { get; set; }

        public UniformitySizeGuideViewModel()
        {
            // The API configuration is resolved from the MvvmCross IoC container instead of being
            // injected through the constructor.
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
        }

        public void Prepare(UniformityContainer uniformityContainer)
        {
            UniformityContainer = uniformityContainer;
        }

        public override Task InitializeAsync()
        {
            LoadUrlTask = MvxNotifyTask.Create(LoadUrl);
            return Task.CompletedTask;
        }

        public async Task LoadUrl()
        {
            // The configured format string receives Range as argument 0 and Gender as argument 1;
            // a null container makes this throw inside the notify task.
            Url = string.Format(_employeeApiConfiguration.StaticContentUniformtitySizeGuide, UniformityContainer.Range, UniformityContainer.Gender);
            // Only completes the already finished task, so the method runs synchronously despite
            // being async.
            await Task.FromResult(0);
        }
    }
}
