/*
 * Pages between exactly two month views. Position 0 is the current-month fragment and position 1
 * the next-month fragment; both are created once and reused. Setting Days copies the sequence into
 * a list and hands that same list to both fragments, while a null value clears only the adapter's
 * own copy.
 */
using AndroidX.Fragment.App;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Droid.Controls.Calendar.Fragments;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;

namespace Gardaria.Employee.Droid.Controls.Calendar.Adapters
{
    public class MonthPagerAdapter : FragmentStatePagerAdapter
    {
        private const int NextMonthDiference = 1;
        private const int ActualMonthDiference = 0;
        private IEnumerable<CalendarItem> _days;
        private MvvmCross.Commands.IMvxCommand<CalendarActivity> _selectedActivityCommand;
        public CalendarView Control { get; }

        public IEnumerable<CalendarItem> Days
        {
            get => _days;
            set
            {
                if (value == null)
                {
                    _days = null;
                    return;
                }

                _days = value.ToList();
                _nextMonthFragment.Days = _days;
                _actualMonthFragment.Days = _days;
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so both fragments already exist when
        /// the constructor assigns Control to them.
        /// </summary>
        readonly MonthFragment _nextMonthFragment = new MonthFragment(NextMonthDiference);
        readonly MonthFragment _actualMonthFragment = new MonthFragment(ActualMonthDiference);

        public MonthPagerAdapter(FragmentManager fm, CalendarView control) : base(fm)
        {
            Control = control;
            _nextMonthFragment.Control = Control;
            _actualMonthFragment.Control = Control;
        }

        public override int Count
        {
            get => 2;
        }

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return _actualMonthFragment;
                case 1:
                    return _nextMonthFragment;
                default: return null;
            }
        }
    }
}
