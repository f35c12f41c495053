/*
 * Hosts one month of the calendar as a seven-column grid of day cells. The fragment is built with
 * a month offset. Control and Days may be set before the view exists. OnCreateView inflates the
 * layout and builds the DayAdapter and DayGridLayoutManager. It then assigns Days again so that
 * days set earlier reach the new adapter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Gardaria.Employee.Droid.Controls.Calendar.Adapters;
using Gardaria.Employee.Droid.Controls.Calendar.LayoutManager;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using System.Collections.Generic;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using System;
using static Android.Views.ViewGroup;
using Google.Android.Material.Shape;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using FFImageLoading;

namespace Gardaria.Employee.Droid.Controls.Calendar.Fragments
{
    public class MonthFragment : MvxFragment
    {
        /// <summary>
        /// Read only when the view is created and handed to the DayAdapter there. If it is
        /// reassigned later, the adapter keeps the object it was given.
        /// </summary>
        public CalendarView Control { get; internal set; }

        /// <summary>
        /// Fixed at construction and passed to every DayAdapter this fragment builds.
        /// </summary>
        private readonly int _monthDifference;

        private DateTime _selectedDay;

        private CalendarView _control;
        private DayAdapter _dayAdapter;
        /// <summary>
        /// Lays out the grid as rows of seven cells, each one sixth of the grid's height.
        /// </summary>
        private DayGridLayoutManager _custom;
        private IEnumerable<CalendarItem> _days;
        private MvxRecyclerView _monthRecyclerView;
        private IMvxCommand<CalendarActivity> _selectedActivityCommand;

        public IEnumerable<CalendarItem> Days
        {
            get => _days;
            set
            {
                _days = value;
                // A null assignment is stored but not passed on, so the adapter keeps the days it
                // showed before.
                // _dayAdapter is only created in OnCreateView; days set before it are kept and
                // handed on there.
                if (_days == null || _dayAdapter == null)
                    return;

                _dayAdapter.Days = _days;
            }
        }

        public MonthFragment(int monthDifference)
        {
            _monthDifference = monthDifference;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MonthFragment, null);
            SetMonthGrid(view);
            return view;
        }

        /// <summary>
        /// Must run before Days can reach an adapter, because it creates the adapter that the Days
        /// setter writes to.
        /// </summary>
        private void SetMonthGrid(View view)
        {
            _monthRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.month_recycler_view);
            _dayAdapter = new DayAdapter(_monthDifference, Control){ ParentRecyclerView = _monthRecyclerView };
            // Seven spans give one column per weekday.
            _custom = new DayGridLayoutManager(Context, 7, _monthRecyclerView); 
            _monthRecyclerView?.SetLayoutManager(_custom);
            _monthRecyclerView.Adapter = _dayAdapter;
            // Running the setter again now that _dayAdapter exists sends days stored before this
            // point to it. A null value still leaves the adapter untouched.
            Days = _days;
        }
    }
}
