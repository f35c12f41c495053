// Stand-in for the Android host (Mono.Android): dialogs — a dialog has its own window and content
// view; Show and Dismiss attach and detach it (the window manager lays its window out to the
// display while it shows), and the dialogs on screen are listed for a host program to read, as
// the window manager holds their windows. The date and time picker dialogs hand the picked value
// to their listener when their positive button is clicked.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> ShownDialogs = new List<Dialog>();
        private readonly IDialogInterfaceOnCancelListener _cancelListener;

        public Dialog(Context context) : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            Context = new ContextThemeWrapper(context, themeResId);
            Window = new Window(Context);
        }

        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context, 0)
        {
            Cancelable = cancelable;
            _cancelListener = cancelListener;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = Application.Context;
            Window = new Window(Context);
        }

        public Context Context { get; }

        public Window Window { get; }

        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

        public bool IsShowing { get; private set; }

        /// <summary>
        /// The dialogs on screen, the one shown last on top.
        /// </summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (ShownDialogs)
                {
                    return ShownDialogs.ToArray();
                }
            }
        }

        public bool Cancelable { get; private set; } = true;

        public string Title { get; private set; }

        public event EventHandler DismissEvent;

        private IWindowManager WindowManager => (IWindowManager)Context.GetSystemService(Context.WindowService);

        public void SetContentView(View view) => Window.SetContentView(view);

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        public virtual void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }

            IsShowing = true;
            lock (ShownDialogs)
            {
                ShownDialogs.Add(this);
            }

            WindowManager.AddView(Window.DecorView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            OnAttachedToWindow();
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }

            IsShowing = false;
            lock (ShownDialogs)
            {
                ShownDialogs.Remove(this);
            }

            WindowManager.RemoveView(Window.DecorView);
            OnDetachedFromWindow();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the dialog as the back key or a tap outside does; the cancel listener hears it.
        /// </summary>
        public virtual void Cancel()
        {
            _cancelListener?.OnCancel(this);
            Dismiss();
        }

        /// <summary>
        /// The back key: a cancelable dialog cancels.
        /// </summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
            {
                Cancel();
            }
        }

        public virtual void OnAttachedToWindow()
        {
            Window.DecorView.RequestLayout();
        }

        public virtual void OnDetachedFromWindow()
        {
            Window.DecorView.ClearFocus();
        }
    }

    /// <summary>
    /// A dialog with a date picker.
    /// </summary>
    public class DatePickerDialog : Dialog
    {
        private readonly IOnDateSetListener _listener;
        private readonly EventHandler<DateSetEventArgs> _handler;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this(context, 0, null, year, monthOfYear, dayOfMonth)
        {
            _handler = callBack;
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : this(context, 0, listener, year, month, dayOfMonth)
        {
        }

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context, themeResId)
        {
            _listener = listener;
            DatePicker = new DatePicker(Context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetContentView(DatePicker);
        }

        public DatePicker DatePicker { get; }

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        /// <summary>
        /// The positive button reports the picked date and closes the dialog; the others close it.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            if (which == (int)DialogButtonType.Positive)
            {
                _listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
                _handler?.Invoke(this, new DateSetEventArgs(DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
                Dismiss();
            }
            else
            {
                Cancel();
            }
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            public int MonthOfYear { get; }

            public int DayOfMonth { get; }

            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    /// <summary>
    /// A dialog with a time picker.
    /// </summary>
    public class TimePickerDialog : Dialog
    {
        private readonly IOnTimeSetListener _listener;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : this(context, 0, listener, hourOfDay, minute, is24HourView)
        {
        }

        public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context, themeResId)
        {
            _listener = listener;
            Is24HourView = is24HourView;
            TimePicker = new TimePicker(Context) { Hour = hourOfDay, Minute = minute };
            SetContentView(TimePicker);
        }

        public TimePicker TimePicker { get; }

        public bool Is24HourView { get; }

        public void UpdateTime(int hourOfDay, int minuteOfHour)
        {
            TimePicker.Hour = hourOfDay;
            TimePicker.Minute = minuteOfHour;
        }

        /// <summary>
        /// The positive button reports the picked time and closes the dialog; the others close it.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            if (which == (int)DialogButtonType.Positive)
            {
                _listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute);
                Dismiss();
            }
            else
            {
                Cancel();
            }
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
