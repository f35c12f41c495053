using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    /// <summary>
    /// Contract for the size guide screen: a web page whose address is built from the rank and
    /// gender of the uniform being ordered.
    /// </summary>
    public interface IUniformitySizeGuideViewModel
    {
        string Url { get; set; }
        MvxNotifyTask LoadUrlTask { get; set; }
    }
}
