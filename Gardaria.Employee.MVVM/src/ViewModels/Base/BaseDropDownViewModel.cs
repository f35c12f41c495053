/*
 * Declares a view model that adds nothing to New.BaseViewModel: its parameterless constructor only
 * chains to the base constructor, so all of its behaviour comes from that base class.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IViewModels.News;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.MVVM.ViewModels.Base
{
    public class BaseDropDownViewModel : New.BaseViewModel
    {
        public BaseDropDownViewModel() : base()
        {
        }
    }
}
