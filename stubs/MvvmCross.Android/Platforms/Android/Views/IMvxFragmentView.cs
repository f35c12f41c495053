// Stand-in for MvvmCross (Android): a fragment bound to a view model.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// A fragment whose bindings read its <see cref="IMvxBindingContextOwner.BindingContext"/>;
    /// its DataContext (the view model) is that context's.
    /// </summary>
    public interface IMvxFragmentView : IMvxView, IMvxBindingContextOwner
    {
    }
}
