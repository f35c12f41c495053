// Stand-in for MvvmCross.Forms: a ContentView bound to its view model.
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// A view whose Forms BindingContext is its view model, inherited from the page unless set.
    /// </summary>
    public class MvxContentView : ContentView, IMvxView, IMvxBindingContextOwner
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
    }
}
