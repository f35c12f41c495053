// Stand-in for MvvmCross: the view model contracts (lifecycle, parameter, result).
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// The lifecycle the navigation service and the views drive: Prepare, Initialize, then the
    /// View* calls as the view is created, shown, hidden and destroyed.
    /// </summary>
    public interface IMvxViewModel
    {
        void ViewCreated();

        void ViewAppearing();

        void ViewAppeared();

        void ViewDisappearing();

        void ViewDisappeared();

        void ViewDestroy(bool viewFinishing = true);

        void Prepare();

        Task Initialize();
    }

    /// <summary>
    /// A view model navigated to with a parameter, handed over through Prepare before Initialize.
    /// </summary>
    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    /// <summary>
    /// A view model that hands a result back to the caller that navigated to it. The navigation
    /// service sets <see cref="CloseCompletionSource"/> and completes it when the view model is
    /// closed with a result.
    /// </summary>
    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }
}
