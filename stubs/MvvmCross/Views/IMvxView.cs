// Stand-in for MvvmCross: a view bound to a view model.
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    /// <summary>
    /// A view whose data context is its view model.
    /// </summary>
    public interface IMvxView : IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
