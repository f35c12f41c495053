// Stand-in for MvvmCross.Forms: a TabbedPage bound to its view model.
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// Same binding and lifecycle as <see cref="MvxContentPage"/>; the tabs inherit the view model
    /// as their Forms BindingContext unless they set their own.
    /// </summary>
    public class MvxTabbedPage : TabbedPage, IMvxView, IMvxBindingContextOwner
    {
        private IMvxBindingContext _bindingContext;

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

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MvxPageLifecycle.Appearing(ViewModel);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MvxPageLifecycle.Disappearing(ViewModel);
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
