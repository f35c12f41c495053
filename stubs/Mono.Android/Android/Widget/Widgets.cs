// Stand-in for the Android host (Mono.Android): Android.Widget pickers, images, lists, adapters and
// toasts — each holds its values and calls its listeners when they change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null)
            {
                Drawable = new LayoutAttributes(context, attrs).GetDrawable("src");
            }
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>
        /// The color the image is tinted with (also for images set later), once SetColorFilter was
        /// called.
        /// </summary>
        public Color? ColorFilter { get; private set; }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            if (drawable != null && ColorFilter.HasValue)
            {
                drawable.SetColorFilter(ColorFilter.Value, PorterDuff.Mode.SrcAtop);
            }

            Invalidate();
        }

        public void SetColorFilter(Color color)
        {
            ColorFilter = color;
            Drawable?.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            Invalidate();
        }

        public void SetImageBitmap(Bitmap bitmap) => SetImageDrawable(bitmap == null ? null : new BitmapDrawable(Resources, bitmap));
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = true;
            Focusable = true;
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// A wheel of whole numbers from MinValue to MaxValue; Value always stays in that range.
    /// </summary>
    public class NumberPicker : LinearLayout
    {
        private int _minValue;
        private int _maxValue;
        private int _value;
        private IOnValueChangeListener _listener;
        private string[] _displayedValues;

        public NumberPicker(Context context) : base(context)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected NumberPicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int MinValue
        {
            get => _minValue;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("minValue must be >= 0");
                }

                _minValue = value;
                _maxValue = Math.Max(_maxValue, value);
                _value = Math.Max(_value, value);
            }
        }

        public int MaxValue
        {
            get => _maxValue;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("maxValue must be >= 0");
                }

                _maxValue = value;
                _minValue = Math.Min(_minValue, value);
                _value = Math.Min(_value, value);
            }
        }

        /// <summary>
        /// The picked number; a value outside the range is clamped. Setting it in code calls no
        /// listener, as on Android.
        /// </summary>
        public int Value
        {
            get => _value;
            set => _value = Math.Max(_minValue, Math.Min(_maxValue, value));
        }

        /// <summary>
        /// Labels shown for MinValue..MaxValue; there must be at least as many as values.
        /// </summary>
        public void SetDisplayedValues(string[] displayedValues)
        {
            if (displayedValues != null && displayedValues.Length < _maxValue - _minValue + 1)
            {
                throw new ArgumentException($"The length of the displayed values array must be >= {_maxValue - _minValue + 1}");
            }

            _displayedValues = displayedValues;
        }

        public void SetOnValueChangedListener(IOnValueChangeListener listener) => _listener = listener;

        /// <summary>
        /// Turns the wheel to the value as the user does, calling the listener when it changes.
        /// </summary>
        public void Pick(int value)
        {
            var old = _value;
            Value = value;
            if (old != _value)
            {
                _listener?.OnValueChange(this, old, _value);
            }
        }

        public interface IOnValueChangeListener
        {
            void OnValueChange(NumberPicker picker, int oldVal, int newVal);
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if (attrs != null)
            {
                Max = new LayoutAttributes(context, attrs).GetInt("max", Max);
            }
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Max { get; set; } = 100;

        public int Progress { get; set; }
    }

    /// <summary>
    /// Stars from 0 to NumStars, each 48dp square as Android's default stars, side by side from
    /// the left; the listener hears every change of Rating.
    /// </summary>
    public class RatingBar : ProgressBar
    {
        private float _rating;

        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
            {
                var layout = new LayoutAttributes(context, attrs);
                NumStars = layout.GetInt("numStars", NumStars);
                StepSize = layout.GetFloat("stepSize", StepSize);
                _rating = layout.GetFloat("rating", 0f);
            }
        }

        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int NumStars { get; set; } = 5;

        public float StepSize { get; set; } = 0.5f;

        public IOnRatingBarChangeListener OnRatingBarChangeListener { get; set; }

        public float Rating
        {
            get => _rating;
            set => SetRating(value, false);
        }

        private int StarSize => (int)Math.Round(48 * Resources.DisplayMetrics.Density);

        /// <summary>
        /// NumStars stars wide and one star high, with the padding, within what the parent allows.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(
                ResolveSize(Math.Max(PaddingLeft + PaddingRight + NumStars * StarSize, MinimumWidth), widthMeasureSpec),
                ResolveSize(Math.Max(PaddingTop + PaddingBottom + StarSize, MinimumHeight), heightMeasureSpec));
        }

        /// <summary>
        /// Takes a finger's touch; where it goes up (a tap, or a drag its parents left it) sets
        /// the rating as Android does, telling the listener fromUser: the steps of StepSize up to
        /// the one under the finger (the next one when within a tenth of a step of it).
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                SetRating((float)Math.Floor((e.GetX() - PaddingLeft) / (StarSize * StepSize) + 1.1f) * StepSize, true);
            }

            return true;
        }

        private void SetRating(float rating, bool fromUser)
        {
            var clamped = Math.Max(0, Math.Min(NumStars, rating));
            if (System.Math.Abs(clamped - _rating) < float.Epsilon)
            {
                return;
            }

            _rating = clamped;
            OnRatingBarChangeListener?.OnRatingChanged(this, clamped, fromUser);
        }

        public interface IOnRatingBarChangeListener
        {
            void OnRatingChanged(RatingBar ratingBar, float rating, bool fromUser);
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Year { get; private set; } = DateTime.Today.Year;

        /// <summary>
        /// Month 0 (January) to 11.
        /// </summary>
        public int Month { get; private set; } = DateTime.Today.Month - 1;

        public int DayOfMonth { get; private set; } = DateTime.Today.Day;

        /// <summary>
        /// Latest date, in milliseconds since 1970-01-01.
        /// </summary>
        public long MaxDate { get; set; } = long.MaxValue;

        /// <summary>
        /// Earliest date, in milliseconds since 1970-01-01.
        /// </summary>
        public long MinDate { get; set; } = long.MinValue;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Hour { get; set; }

        public int Minute { get; set; }
    }

    /// <summary>
    /// Data for a list of views.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object
    {
        private readonly List<EventHandler> _observers = new List<EventHandler>();

        public abstract int Count { get; }

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// Tells the views showing the data that it changed.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
            {
                observer(this, EventArgs.Empty);
            }
        }

        internal void RegisterObserver(EventHandler observer) => _observers.Add(observer);

        internal void UnregisterObserver(EventHandler observer) => _observers.Remove(observer);
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    /// <summary>
    /// Filters data by a text: PerformFiltering works the results out, PublishResults shows them.
    /// </summary>
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        /// <summary>
        /// Filters by the text and publishes the results.
        /// </summary>
        public void InvokeFilter(string constraint)
        {
            var text = constraint == null ? null : new Java.Lang.String(constraint);
            PublishResults(text, PerformFiltering(text));
        }

        public class FilterResults : Java.Lang.Object
        {
            public object Values { get; set; }

            public int Count { get; set; }
        }
    }

    /// <summary>
    /// A list of items shown as text views of the given layout.
    /// </summary>
    public class ArrayAdapter<T> : BaseAdapter, IFilterable
    {
        private readonly List<T> _items;
        private readonly int _resource;
        private Filter _filter;

        public ArrayAdapter(Context context, int resource) : this(context, resource, new List<T>())
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            Context = context;
            _resource = resource;
            // Android keeps a null list without a check; it fails only when the list is used.
            _items = objects == null ? null : new List<T>(objects);
        }

        public Context Context { get; }

        public override int Count => _items.Count;

        public T GetItem(int position) => _items[position];

        public void Add(T item)
        {
            _items.Add(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A text view (the layout, or a new one) with the item's text.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? (_resource != 0 ? LayoutInflater.From(Context).Inflate(_resource, parent, false) : new TextView(Context));
            if (view is TextView text)
            {
                text.Text = _items[position]?.ToString();
            }

            return view;
        }

        /// <summary>
        /// Keeps the items whose text starts with the constraint, ignoring case.
        /// </summary>
        public virtual Filter Filter => _filter ??= new PrefixFilter(this);

        private sealed class PrefixFilter : Filter
        {
            private readonly ArrayAdapter<T> _adapter;
            private List<T> _original;

            public PrefixFilter(ArrayAdapter<T> adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                _original ??= new List<T>(_adapter._items);
                var prefix = constraint?.ToString() ?? string.Empty;
                var matches = _original.Where(item => (item?.ToString() ?? string.Empty).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase)).ToList();
                return new FilterResults { Values = matches, Count = matches.Count };
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                _adapter._items.Clear();
                _adapter._items.AddRange((List<T>)results.Values);
                _adapter.NotifyDataSetChanged();
            }
        }
    }

    /// <summary>
    /// The events of a view that shows an adapter's items.
    /// </summary>
    public static class AdapterView
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position, long id)
            {
                View = view;
                Position = position;
                Id = id;
            }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    /// <summary>
    /// A scrolling list of an adapter's items.
    /// </summary>
    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Color CacheColorHint { get; set; }

        public Drawable Selector { get; private set; }

        public void SetSelector(int resID) => Selector = Context.GetDrawable(resID);
    }

    /// <summary>
    /// An edit text that filters its adapter by what is typed and offers the matches.
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        private BaseAdapter _adapter;

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>
        /// Typed characters needed before filtering starts.
        /// </summary>
        public int Threshold { get; set; } = 2;

        public BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterObserver(OnDataSetChanged);
                _adapter = value;
                _adapter?.RegisterObserver(OnDataSetChanged);
            }
        }

        /// <summary>
        /// True while the list of matches shows.
        /// </summary>
        public bool IsPopupShowing { get; private set; }

        protected override void OnTextChanged(string text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
            if (_adapter is IFilterable filterable && text.Length >= Threshold)
            {
                filterable.Filter.InvokeFilter(text);
            }
            else
            {
                IsPopupShowing = false;
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            IsPopupShowing = _adapter.Count > 0 && Text.Length >= Threshold;
        }

        /// <summary>
        /// Picks the match at the position, as a tap on it does.
        /// </summary>
        public void PerformCompletion(int position)
        {
            var view = _adapter.GetView(position, null, null);
            IsPopupShowing = false;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(view, position, position));
        }
    }

    /// <summary>
    /// A search field: a plate holding the search icon, the query text and a close button, with
    /// the framework's ids.
    /// </summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : this(context, null)
        {
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var plate = new LinearLayout(context) { Id = Android.Resource.Id.SearchPlate };
            plate.AddView(new ImageView(context) { Id = Android.Resource.Id.SearchMagIcon });
            QueryTextView = new EditText(context) { Id = Android.Resource.Id.SearchSrcText };
            plate.AddView(QueryTextView);
            plate.AddView(new ImageView(context) { Id = Android.Resource.Id.SearchCloseBtn });
            AddView(plate);
        }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private EditText QueryTextView { get; }

        public string QueryHint
        {
            get => QueryTextView.Hint;
            set => QueryTextView.Hint = value;
        }

        public void SetQuery(string query, bool submit) => QueryTextView.Text = query;
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>
    /// A short message; this host keeps every toast shown, for a host program to read.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private static readonly List<Toast> ShownToasts = new List<Toast>();

        private Toast(Context context, string text, ToastLength duration)
        {
            Context = context;
            Text = text;
            Duration = duration;
        }

        public Context Context { get; }

        public string Text { get; }

        public ToastLength Duration { get; }

        /// <summary>
        /// The toasts shown so far, oldest first.
        /// </summary>
        public static IReadOnlyList<Toast> Shown
        {
            get
            {
                lock (ShownToasts)
                {
                    return ShownToasts.ToArray();
                }
            }
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public void Show()
        {
            lock (ShownToasts)
            {
                ShownToasts.Add(this);
            }
        }
    }
}
