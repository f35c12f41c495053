// Stand-in for MvvmCross.Forms: the Mvx binding context shared by the Mvx pages and views.
using MvvmCross.Binding.BindingContext;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// Keeps a page's or view's Mvx binding context and its Forms BindingContext (the view model)
    /// the same: the Mvx context is made on first use around the Forms one, setting it sets the
    /// Forms one, and a new Forms one reaches it.
    /// </summary>
    internal static class MvxViewBinding
    {
        public static IMvxBindingContext Get(ref IMvxBindingContext bindingContext, BindableObject owner)
        {
            return bindingContext ?? (bindingContext = new MvxBindingContext(owner.BindingContext));
        }

        public static void Set(ref IMvxBindingContext bindingContext, BindableObject owner, IMvxBindingContext value)
        {
            bindingContext = value;
            owner.BindingContext = value?.DataContext;
        }

        /// <summary>Called from the owner's OnBindingContextChanged, before the base call.</summary>
        public static void Changed(IMvxBindingContext bindingContext, BindableObject owner)
        {
            if (bindingContext != null)
            {
                bindingContext.DataContext = owner.BindingContext;
            }
        }
    }
}
