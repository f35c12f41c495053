/*
 * Base content page that applies shared navigation-bar defaults in its constructor and offers two
 * helpers subclasses can call to switch to a flat bar with no shadow or border. It keeps a list of
 * navigation bar items. Items added to the list get the page as Parent through the
 * collection-changed handler. Every item present when the binding context changes receives the
 * DataContext of the page's binding context. Push and pop both report the same transition type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.MVVM.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace Gardaria.Employee.Forms.Pages.Base
{
    public class MvxBasePage : MvxContentPage, IPageTransition
    {
        /// <summary>
        /// Command for the back button, null by default; this class only stores it.
        /// </summary>
        public static readonly BindableProperty BackButtonActionProperty =
           BindableProperty.Create("BackButtonAction",
                typeof(ICommand),
                typeof(MvxBasePage),
                default(ICommand));

        /// <summary>
        /// Visible by default; this class only stores the flag.
        /// </summary>
        public static readonly BindableProperty BackButtonIsVisibleProperty =
           BindableProperty.Create("BackButtonIsVisible",
                typeof(bool),
                typeof(MvxBasePage),
                true);

        /// <summary>
        /// Creates the item collection first and then hooks its change event, so items added from
        /// then on are parented. It then sets fixed title, background and navigation bar colors,
        /// hides the standard back button and turns on iOS safe-area insets.
        /// </summary>
        public MvxBasePage()
        {
            NavigationBarItems = new ObservableCollection<NavigationBarItem>();
            ((ObservableCollection<NavigationBarItem>)NavigationBarItems).CollectionChanged += OnToolbarItemsCollectionChanged;

            MvxBaseNavigationPage.SetTitleColor(this, Color.FromHex("#E6333333"));
            NavigationPage.SetHasBackButton(this, false);
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            BackgroundColor = Color.FromHex("#f8f8f8");
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.FromHex("#ffcc00"));
        }

        public ICommand BackButtonAction
        {
            get { return (ICommand)GetValue(BackButtonActionProperty); }
            set { SetValue(BackButtonActionProperty, value); }
        }

        public bool BackButtonIsVisible
        {
            get { return (bool)GetValue(BackButtonIsVisibleProperty); }
            set { SetValue(BackButtonIsVisibleProperty, value); }
        }

        public IList<NavigationBarItem> NavigationBarItems { get; internal set; }

        public PageTransationEnum TransationTypePush => PageTransationEnum.PageIn_ColorCapStroke;
        public PageTransationEnum TransationTypePop => PageTransationEnum.PageIn_ColorCapStroke;

        /// <summary>
        /// Runs the base logic first, then passes BindingContext.DataContext, not the binding
        /// context object itself, to each item already in the list. Items added later are not
        /// re-bound by this method.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            foreach (var item in NavigationBarItems)
                SetInheritedBindingContext(item, BindingContext.DataContext);
        }

        /// <summary>
        /// After the base constructor has run, this replaces its bar color with a light one and
        /// sets a platform-dependent status bar color. It also removes the shadow and border line
        /// and keeps the bar shown without a back button.
        /// </summary>
        protected void InitializeNavigationPageProperties()
        {
            MvxBaseNavigationPage.SetStatusBarColor(this, Color.FromHex(Device.RuntimePlatform == Device.Android ? "#999999" : "#f3f3f3"));
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.FromHex("#f3f3f3"));
            MvxBaseNavigationPage.SetHasShadow(this, false);
            MvxBaseNavigationPage.SetHasBorderLine(this, false);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);
        }

        /// <summary>
        /// Same as the parameterless overload, except that the bar color is parsed from the
        /// argument by Color.FromHex.
        /// </summary>
        protected void InitializeNavigationPageProperties(string hexNavigationBarColor)
        {
            MvxBaseNavigationPage.SetStatusBarColor(this, Color.FromHex(Device.RuntimePlatform == Device.Android ? "#999999" : "#f3f3f3"));
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.FromHex(hexNavigationBarColor));
            MvxBaseNavigationPage.SetHasShadow(this, false);
            MvxBaseNavigationPage.SetHasBorderLine(this, false);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);
        }

        /// <summary>
        /// Only Add is handled; for Replace, Remove, Move or Reset the handler returns without
        /// touching Parent. Every new entry must be an Element, since the loop casts each entry to
        /// Element.
        /// </summary>
        void OnToolbarItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action != NotifyCollectionChangedAction.Add)
                return;

            foreach (Element element in args.NewItems)
                element.Parent = this;
        }
    }
}
