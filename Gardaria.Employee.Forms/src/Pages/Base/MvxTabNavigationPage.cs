/*
 * Navigation page that adds a bindable TabSelectedAction to the base navigation page; it can only
 * be built around a root page.
 */
using System;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages.Base
{
    public class MvxTabNavigationPage : MvxBaseNavigationPage
    {
        #region TabMenuControlStructure

        /// <summary>
        /// Holds a plain Action, null by default; this class stores it but never invokes it.
        /// </summary>
        public static readonly BindableProperty TabSelectedActionProperty =
            BindableProperty.Create(
                nameof(TabSelectedAction),
                typeof(Action),
                typeof(MvxBaseNavigationPage),
                default(Action));

        public Action TabSelectedAction
        {
            get { return (Action)GetValue(TabSelectedActionProperty); }
            set { SetValue(TabSelectedActionProperty, value); }
        }

        #endregion

        public MvxTabNavigationPage(Page page) : base(page)
        {
        }
    }
}
