// Stand-in for MvvmCross (Android): a fragment bound to a view model.
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>
    /// A fragment with a binding context of its own (made on first use, over the fragment's
    /// inflater) unless one is given; <see cref="DataContext"/> and <see cref="ViewModel"/> are
    /// the binding context's data context.
    /// </summary>
    public class MvxFragment : Fragment, IMvxFragmentView
    {
        private IMvxBindingContext _bindingContext;

        public MvxFragment()
        {
        }

        public IMvxBindingContext BindingContext
        {
            get => _bindingContext ??= new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater));
            set => _bindingContext = value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }
    }
}
