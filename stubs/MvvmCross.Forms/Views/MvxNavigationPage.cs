// Stand-in for MvvmCross.Forms: the NavigationPage the presenter wraps pages in.
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// A navigation page with the Mvx binding members. Its own view model is whatever its Forms
    /// BindingContext holds (usually none); when it leaves the page tree, the view models of the
    /// pages on its stack are destroyed.
    /// </summary>
    public class MvxNavigationPage : NavigationPage, IMvxView, IMvxBindingContextOwner
    {
        private IMvxBindingContext _bindingContext;

        public MvxNavigationPage()
        {
        }

        public MvxNavigationPage(Page root)
            : base(root)
        {
        }

        public new IMvxBindingContext BindingContext
        {
            get => MvxViewBinding.Get(ref _bindingContext, this);
            set => MvxViewBinding.Set(ref _bindingContext, this, value);
        }

        public object DataContext
        {
            get => base.BindingContext;
            set => base.BindingContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }

        protected override void OnBindingContextChanged()
        {
            MvxViewBinding.Changed(_bindingContext, this);
            base.OnBindingContextChanged();
            // ViewModel is read from the binding context, so bindings on it
            // ({x:Reference This}, Path=ViewModel) must hear of the change.
            OnPropertyChanged(nameof(ViewModel));
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null)
            {
                MvxPageLifecycle.Detached(this);
            }
        }
    }
}
