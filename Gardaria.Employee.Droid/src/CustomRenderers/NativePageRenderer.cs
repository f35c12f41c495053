/*
 * Renders a NativePage on Android by building its native view from an MvvmCross fragment. It finds
 * a fragment type in this assembly whose name matches the page type's name, and passes the
 * element's data context, view model and binding context to that fragment. It then pushes an
 * Android binding context onto the shared stack and uses the fragment's OnCreateView result as the
 * native control. Dispose pops that stack entry again.
 */
using System;
using System.Linq;
using Android.Content;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using Gardaria.Employee.Forms.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Gardaria.Employee.Droid.CustomRenderers;

[assembly: ExportRenderer(typeof(NativePage), typeof(NativePageRenderer))]
namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class NativePageRenderer : Xamarin.Forms.Platform.Android.AppCompat.ViewRenderer<NativePage, Android.Views.View>
    {
        #region Constants

        private const string PagePrefix = "Page";

        private const string FragmentPrefix = "Fragment";

        #endregion

        #region Constructors
        private readonly IMvxBindingContextStack<IMvxAndroidBindingContext> _bindingContextStack;
        private readonly MvxFormsApplicationActivity _activity;

        public NativePageRenderer(Context context)
            : base(context)
        {
            _bindingContextStack = Mvx.IoCProvider.Resolve<IMvxBindingContextStack<IMvxAndroidBindingContext>>();
            // The as cast leaves _activity null when the current activity is not an
            // MvxFormsApplicationActivity.
            _activity = Xamarin.Essentials.Platform.CurrentActivity as MvxFormsApplicationActivity;
        }

        #endregion

        #region Protected methods

        protected override void OnElementChanged(ElementChangedEventArgs<NativePage> e)
        {
            base.OnElementChanged(e);

            // When the element is detached, nothing is pushed and no control is created.
            if (e.NewElement == null)
                return;

            var mvxFragment = GetFragment();

            mvxFragment.DataContext = Element.DataContext;
            mvxFragment.ViewModel = Element.ViewModel;
            mvxFragment.BindingContext = Element.BindingContext;
            
            // This is pushed before OnCreateView, so the fragment's view is created while this
            // context is on top of the stack.
            _bindingContextStack?.Push(
                new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(_activity.LayoutInflater), Element.BindingContext));

            SetNativeControl(mvxFragment.OnCreateView(_activity.LayoutInflater, null, null));
        }

        #endregion

        #region Private methods

        private MvxFragment GetFragment()
        {
            // For example, a page type named OrdersPage leads to a search for OrdersFragment.
            // Replace changes every occurrence of Page in the name.
            var name = Element.Page.GetType().Name;

            var fragmentType = GetType()
                .Assembly
                .GetTypes()
                .FirstOrDefault(type => type.Name == name.Replace(PagePrefix, FragmentPrefix));

            // FirstOrDefault returns null when no type matches, and Activator.CreateInstance then
            // throws. A matching type also needs a public parameterless constructor.
            return (MvxFragment)(Activator.CreateInstance(fragmentType));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The pop happens only on explicit disposal and pairs with the push made in
            // OnElementChanged.
            if (disposing)
                _bindingContextStack?.Pop();
        }

        #endregion
    }
}
