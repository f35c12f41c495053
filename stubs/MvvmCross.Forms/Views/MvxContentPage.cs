// Stand-in for MvvmCross.Forms: a ContentPage bound to its view model.
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// The page's Forms BindingContext is its view model (<see cref="DataContext"/>); the
    /// <see cref="BindingContext"/> seen through this class is the Mvx binding context that wraps
    /// it. Appearing, disappearing and leaving the page tree drive the view model's lifecycle.
    /// </summary>
    public class MvxContentPage : ContentPage, IMvxView, IMvxBindingContextOwner
    {
        /// <summary>
        /// Lets XAML bind the view model (ViewModel="{Binding ChildViewModel}"); a non-null value
        /// becomes the page's data context.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(IMvxViewModel), typeof(MvxContentPage), null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    if (newValue != null)
                    {
                        ((MvxContentPage)bindable).DataContext = newValue;
                    }
                });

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
