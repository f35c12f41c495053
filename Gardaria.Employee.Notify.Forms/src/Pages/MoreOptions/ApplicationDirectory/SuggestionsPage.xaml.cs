/*
 * Code-behind for a Xamarin.Forms page that MvvmCross presents modally, not wrapped in a
 * navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.ApplicationDirectory
{
	[MvxModalPresentation(WrapInNavigationPage = false)]
	public partial class SuggestionsPage : BaseNotifyPage
	{
		public SuggestionsPage()
		{
			// Loads the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}
