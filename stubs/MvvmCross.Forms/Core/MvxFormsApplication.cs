// Stand-in for MvvmCross.Forms: the base of the app's Forms Application (FormsApp.xaml root).
using Xamarin.Forms;

namespace MvvmCross.Forms.Core
{
    /// <summary>
    /// The Forms application whose MainPage (and modal stack) the page presenter manages.
    /// </summary>
    public class MvxFormsApplication : Application
    {
    }
}
