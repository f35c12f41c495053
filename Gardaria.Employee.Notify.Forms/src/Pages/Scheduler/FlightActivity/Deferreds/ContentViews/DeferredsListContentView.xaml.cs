/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time, with no
 * logic beyond loading it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Deferreds.ContentViews {
  [XamlCompilation (XamlCompilationOptions.Compile)]
  public partial class DeferredsListContentView : ContentView {

    public DeferredsListContentView () {
      // Creates the controls declared in the paired XAML; without this call the view stays empty.
      InitializeComponent ();
    }
  }
}
