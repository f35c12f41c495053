/*
 * Code-behind for a XAML resource dictionary, filled when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Styles {
	public partial class BaseMenuStyle : ResourceDictionary {
		public BaseMenuStyle ()
		{
			// Loads the XAML-declared resources; without this call the dictionary stays empty.
			InitializeComponent ();
		}
	}
}
