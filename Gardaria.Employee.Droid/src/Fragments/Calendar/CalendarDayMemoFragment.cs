/*
 * Inflates the day-memo layout and binds its one label's text to the view model's Memos, so the
 * label shows whatever memo text CalendarDayMemoViewModel exposes.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;

namespace Gardaria.Employee.Droid.Fragments.Calendar
{
    using Calendar = Gardaria.Employee.Droid.Resource.Id;

    public class CalendarDayMemoFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout._Module_Calendar_Day_Memo, null);
            var memoTextView = view.FindViewById<TextView>(Calendar.DayMemosLabel);

            // The set is typed to CalendarDayMemoViewModel, and nothing reaches the label until
            // Apply runs.
            var set = this.CreateBindingSet<CalendarDayMemoFragment, CalendarDayMemoViewModel>();

            set.Bind(memoTextView)
            .For(v => v.Text)
                .To(vm => vm.Memos);

            set.Apply();

            return view;
        }
    }
}
