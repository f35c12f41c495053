/*
 * Declares a modal page, shown without a navigation page wrapper, whose layout is defined in its
 * XAML.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Forms;

using Gardaria.Employee.Notify.Forms.Pages.Base;

using Gardaria.Employee.Forms.Controls;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
	[MvxModalPresentation(WrapInNavigationPage = false)]
	public partial class CabinCrewImprovementCheckCompetencePage : BaseNotifyPage
	{
		public CabinCrewImprovementCheckCompetencePage()
		{
			// Builds the controls declared in the XAML; they don't exist until this runs.
			InitializeComponent();
		}
	}
}
