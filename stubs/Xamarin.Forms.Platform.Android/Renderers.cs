// Stand-in for the Android host (Xamarin.Forms.Platform.Android): the renderer base classes. A renderer is an Android
// view that shows one Forms element: SetElement gives it the element (OnElementChanged), property
// changes of the element reach OnElementPropertyChanged, and the view renderers make a native
// control and keep it in step with the element (text, date, time, clicks).
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement)
        {
        }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }

        AView View { get; }

        event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        void SetElement(VisualElement element);
    }

    /// <summary>
    /// Keeps a renderer's element and forwards its property changes.
    /// </summary>
    internal sealed class ElementHolder<TElement> where TElement : VisualElement
    {
        private readonly Action<ElementChangedEventArgs<TElement>> _changed;
        private readonly PropertyChangedEventHandler _propertyChanged;

        public ElementHolder(Action<ElementChangedEventArgs<TElement>> changed, PropertyChangedEventHandler propertyChanged)
        {
            _changed = changed;
            _propertyChanged = propertyChanged;
        }

        public TElement Element { get; private set; }

        public void Set(TElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= _propertyChanged;
            }

            Element = element;
            if (element != null)
            {
                element.PropertyChanged += _propertyChanged;
            }

            _changed(new ElementChangedEventArgs<TElement>(old, element));
        }
    }

    public abstract class VisualElementRenderer<TElement> : FrameLayout, IVisualElementRenderer where TElement : VisualElement
    {
        private readonly ElementHolder<TElement> _holder;

        protected VisualElementRenderer(Context context) : base(context)
        {
            _holder = new ElementHolder<TElement>(OnElementChanged, OnElementPropertyChanged);
        }

        public TElement Element => _holder.Element;

        VisualElement IVisualElementRenderer.Element => Element;

        public AView View => this;

        public ViewGroup ViewGroup => this;

        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

        event EventHandler<VisualElementChangedEventArgs> IVisualElementRenderer.ElementChanged
        {
            add => VisualElementChanged += value;
            remove => VisualElementChanged -= value;
        }

        private event EventHandler<VisualElementChangedEventArgs> VisualElementChanged;

        public void SetElement(TElement element) => _holder.Set(element);

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        /// <summary>
        /// The element changed; the base tells the ElementChanged handlers and takes the
        /// element's visibility and enabled state.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            if (e.NewElement != null)
            {
                Visibility = e.NewElement.IsVisible ? ViewStates.Visible : ViewStates.Invisible;
                Enabled = e.NewElement.IsEnabled;
            }

            ElementChanged?.Invoke(this, e);
            VisualElementChanged?.Invoke(this, new VisualElementChangedEventArgs(e.OldElement, e.NewElement));
        }

        /// <summary>
        /// A property of the element changed; the base follows IsVisible and IsEnabled.
        /// </summary>
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsVisible and IsEnabled are followed here; Xamarin.Forms also keeps the view's
            // background colour, opacity, transforms and layout in step with the element.
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
            {
                Visibility = Element.IsVisible ? ViewStates.Visible : ViewStates.Invisible;
            }
            else if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                Enabled = Element.IsEnabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= OnElementPropertyChanged;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A renderer that shows its element with one native control.
    /// </summary>
    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        /// <summary>
        /// The native control to show the element with; renderers that make one override it.
        /// </summary>
        protected virtual TNativeView CreateNativeControl()
        {
            // The base builds the control through its constructor that takes a Context, while
            // Xamarin.Forms' base returns null and leaves the control to the subclass.
            return (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);
        }

        /// <summary>
        /// Shows the element with the control, filling the renderer.
        /// </summary>
        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
            {
                RemoveView(Control);
            }

            Control = control;
            if (control != null)
            {
                control.Enabled = Element?.IsEnabled ?? true;
                AddView(control, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
            }
        }

        /// <summary>
        /// For OnElementChanged: false when there is no new element; else makes the native
        /// control if there is none yet (<paramref name="hook"/> then wires its events) and is true.
        /// </summary>
        private protected bool PrepareControl(ElementChangedEventArgs<TView> e, Action<TNativeView> hook = null)
        {
            if (e.NewElement == null)
            {
                return false;
            }

            if (Control == null)
            {
                SetNativeControl(CreateNativeControl());
                hook?.Invoke(Control);
            }

            return true;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control != null && e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                Control.Enabled = Element.IsEnabled;
            }
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        /// <summary>
        /// The page's content is never rendered into this view, unlike Xamarin.Forms, which adds
        /// the renderers of the page's children.
        /// </summary>
        public PageRenderer(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// A Button as an Android button; a click sends the Forms button's Clicked and Command.
    /// </summary>
    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.Button CreateNativeControl() => new AndroidX.AppCompat.Widget.AppCompatButton(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e, control => control.Click += OnClick))
            {
                Control.Text = e.NewElement.Text;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Button.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
        }

        private void OnClick(object sender, EventArgs e) => ((IButtonController)Element)?.SendClicked();
    }

    /// <summary>
    /// A Label as a text view.
    /// </summary>
    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override TextView CreateNativeControl() => new TextView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e))
            {
                Control.Text = e.NewElement.Text;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text is shown; Xamarin.Forms' label renderer also follows text colour, font,
            // alignment and formatted text.
            if (e.PropertyName == Label.TextProperty.PropertyName && Control != null)
            {
                Control.Text = Element.Text;
            }
        }
    }

    /// <summary>
    /// The edit text of Entry and Editor.
    /// </summary>
    public class FormsEditText : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// An element with text the user edits: typing sets the element's Text, and the element's
    /// Text and Placeholder show in the edit text.
    /// </summary>
    public abstract class EditTextRenderer<TElement> : ViewRenderer<TElement, FormsEditText> where TElement : InputView
    {
        private readonly BindableProperty _placeholderProperty;

        protected EditTextRenderer(Context context, BindableProperty placeholderProperty) : base(context)
        {
            _placeholderProperty = placeholderProperty;
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e, control =>
            {
                control.TextChanged += OnTextChanged;
                control.FocusChange += OnFocusChange;
            }))
            {
                Control.Text = e.NewElement.Text;
                Control.Hint = (string)e.NewElement.GetValue(_placeholderProperty);
            }
        }

        /// <summary>
        /// Only Text and the placeholder are followed; Xamarin.Forms' Entry and Editor renderers
        /// also follow text colour, font, keyboard, read-only state and maximum length.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null)
            {
                return;
            }

            if (e.PropertyName == InputView.TextProperty.PropertyName && Control.Text != (Element.Text ?? string.Empty))
            {
                Control.Text = Element.Text;
            }
            else if (e.PropertyName == _placeholderProperty.PropertyName)
            {
                Control.Hint = (string)Element.GetValue(_placeholderProperty);
            }
        }

        private void OnTextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            ((IElementController)Element)?.SetValueFromRenderer(InputView.TextProperty, Control.Text);
        }

        private void OnFocusChange(object sender, AView.FocusChangeEventArgs e)
        {
            ((IElementController)Element)?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.HasFocus);
        }
    }

    public class EntryRenderer : EditTextRenderer<Entry>
    {
        public EntryRenderer(Context context) : base(context, Entry.PlaceholderProperty)
        {
        }
    }

    public class EditorRenderer : EditTextRenderer<Editor>
    {
        public EditorRenderer(Context context) : base(context, Editor.PlaceholderProperty)
        {
        }
    }

    /// <summary>
    /// A DatePicker as an edit text that opens a date dialog when clicked; the date picked in the
    /// dialog becomes the element's Date.
    /// </summary>
    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }

        protected override EditText CreateNativeControl() => new EditText(Context) { Focusable = false, Clickable = true };

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e, control => control.Click += OnClick))
            {
                UpdateDate();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == DatePicker.DateProperty.PropertyName || e.PropertyName == DatePicker.FormatProperty.PropertyName)
            {
                UpdateDate();
            }
        }

        /// <summary>
        /// The dialog a click opens (month 0 is January).
        /// </summary>
        protected virtual DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            // The dialog gets no minimum or maximum date, where Xamarin.Forms limits it to the
            // element's MinimumDate and MaximumDate.
            return new DatePickerDialog(Context, (sender, args) => Element.Date = args.Date, year, month, day);
        }

        private void OnClick(object sender, EventArgs e)
        {
            var date = Element.Date;
            CreateDatePickerDialog(date.Year, date.Month - 1, date.Day).Show();
        }

        private void UpdateDate() => Control.Text = Element.Date.ToString(Element.Format);
    }

    /// <summary>
    /// A TimePicker as an edit text that opens a time dialog when clicked; the time picked in the
    /// dialog becomes the element's Time.
    /// </summary>
    public class TimePickerRenderer : ViewRenderer<TimePicker, EditText>, TimePickerDialog.IOnTimeSetListener
    {
        public TimePickerRenderer(Context context) : base(context)
        {
        }

        protected override EditText CreateNativeControl() => new EditText(Context) { Focusable = false, Clickable = true };

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e, control => control.Click += OnClick))
            {
                UpdateTime();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == TimePicker.TimeProperty.PropertyName || e.PropertyName == TimePicker.FormatProperty.PropertyName)
            {
                UpdateTime();
            }
        }

        public void OnTimeSet(global::Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            Element.Time = new TimeSpan(hourOfDay, minute, 0);
        }

        protected virtual TimePickerDialog CreateTimePickerDialog(int hours, int minutes)
        {
            // The dialog always uses a 24-hour clock here, where Xamarin.Forms chooses it from the
            // element's Format or the device setting.
            return new TimePickerDialog(Context, this, hours, minutes, true);
        }

        private void OnClick(object sender, EventArgs e)
        {
            CreateTimePickerDialog(Element.Time.Hours, Element.Time.Minutes).Show();
        }

        private void UpdateTime() => Control.Text = DateTime.Today.Add(Element.Time).ToString(Element.Format);
    }

    /// <summary>
    /// A SearchBar as a search view.
    /// </summary>
    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        public SearchBarRenderer(Context context) : base(context)
        {
        }

        protected override SearchView CreateNativeControl() => new SearchView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e))
            {
                Control.QueryHint = e.NewElement.Placeholder;
                // Typing in the search view is not written back to the element's Text, and
                // submitting raises no SearchButtonPressed, unlike Xamarin.Forms.
                Control.SetQuery(e.NewElement.Text, false);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == SearchBar.TextProperty.PropertyName && Control != null)
            {
                Control.SetQuery(Element.Text, false);
            }
        }
    }

    /// <summary>
    /// A ListView as an Android list view.
    /// </summary>
    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.ListView CreateNativeControl() => new global::Android.Widget.ListView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // The list view is given no adapter, so no items or cells of the element are shown,
            // unlike Xamarin.Forms.
            PrepareControl(e);
        }
    }

    /// <summary>
    /// A WebView as an Android web view that loads the element's source.
    /// </summary>
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (PrepareControl(e))
            {
                Load();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
            {
                Load();
            }
        }

        private void Load()
        {
            switch (Element.Source)
            {
                case UrlWebViewSource url:
                    Control.LoadUrl(url.Url);
                    break;
                case HtmlWebViewSource html:
                    Control.LoadDataWithBaseURL(html.BaseUrl, html.Html, "text/html", "UTF-8", null);
                    break;
            }
        }
    }

    /// <summary>
    /// A ScrollView as a nested scroll view.
    /// </summary>
    public class ScrollViewRenderer : AndroidX.Core.Widget.NestedScrollView, IVisualElementRenderer
    {
        private ScrollView _element;

        public ScrollViewRenderer(Context context) : base(context)
        {
        }

        public VisualElement Element => _element;

        public AView View => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(VisualElement element)
        {
            var old = _element;
            _element = (ScrollView)element;
            // The element's Content is never added as a child view and scrolling is not reported
            // to the element, unlike Xamarin.Forms.
            OnElementChanged(new VisualElementChangedEventArgs(old, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
            ElementChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Makes the view of a list cell.
    /// </summary>
    public class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context) => GetCellCore(item, convertView, parent, context);

        /// <summary>
        /// A container for the cell: the view being reused, else a new one.
        /// </summary>
        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            // The container is left empty apart from the cell reference; Xamarin.Forms builds the
            // cell's own native content here.
            var container = convertView as CellContainer ?? new CellContainer(context);
            container.Cell = item;
            return container;
        }

        /// <summary>
        /// The view of a cell of a list.
        /// </summary>
        public sealed class CellContainer : FrameLayout
        {
            public CellContainer(Context context) : base(context)
            {
            }

            public Cell Cell { get; internal set; }
        }
    }

    public class ViewCellRenderer : CellRenderer
    {
    }

    /// <summary>
    /// An effect on Android views.
    /// </summary>
    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
        }

        public static global::Android.Graphics.Color ToAndroid(this Color self, Color defaultColor) => self.IsDefault ? defaultColor.ToAndroid() : self.ToAndroid();
    }

    public static class ResourceManager
    {
        /// <summary>
        /// The app's drawable of the name (a file name without extension), or null.
        /// </summary>
        public static global::Android.Graphics.Drawables.Drawable GetDrawable(Context context, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var id = context.Resources.GetIdentifier(System.IO.Path.GetFileNameWithoutExtension(name), "drawable", context.PackageName);
            return id == 0 ? null : context.GetDrawable(id);
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public abstract class ViewRenderer<TView, TControl> : Android.ViewRenderer<TView, TControl> where TView : View where TControl : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// A Frame as a card view with the frame's corner radius, color and shadow.
    /// </summary>
    public class FrameRenderer : AndroidX.CardView.Widget.CardView, IVisualElementRenderer
    {
        private readonly ElementHolder<Frame> _holder;

        public FrameRenderer(Context context) : base(context)
        {
            _holder = new ElementHolder<Frame>(OnElementChanged, OnElementPropertyChanged);
        }

        protected Frame Element => _holder.Element;

        VisualElement IVisualElementRenderer.Element => Element;

        protected AndroidX.CardView.Widget.CardView Control => this;

        public AView View => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(VisualElement element) => _holder.Set((Frame)element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            if (e.NewElement != null)
            {
                UpdateAppearance();
            }

            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(e.OldElement, e.NewElement));
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Frame.CornerRadiusProperty.PropertyName || e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName || e.PropertyName == Frame.HasShadowProperty.PropertyName)
            {
                UpdateAppearance();
            }
        }

        /// <summary>
        /// BorderColor and the frame's Content are not shown here, unlike Xamarin.Forms' frame
        /// renderer, which draws the border and renders the content.
        /// </summary>
        private void UpdateAppearance()
        {
            Radius = Element.CornerRadius < 0 ? 5 * Resources.DisplayMetrics.Density : Element.CornerRadius * Resources.DisplayMetrics.Density;
            SetCardBackgroundColor(Element.BackgroundColor.ToAndroid(Color.White));
            CardElevation = Element.HasShadow ? 5 * Resources.DisplayMetrics.Density : 0;
        }
    }

    /// <summary>
    /// A TabbedPage with a bottom navigation view of its tabs; selecting a tab's menu item makes
    /// its page current.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>, Google.Android.Material.Navigation.NavigationBarView.IOnItemSelectedListener
    {
        public TabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && ChildCount == 0)
            {
                // The bottom navigation view gets no menu items, this renderer is not set as its
                // listener, and the child pages are never shown, where Xamarin.Forms fills the
                // menu from the children and shows the current page.
                AddView(new Google.Android.Material.BottomNavigation.BottomNavigationView(Context), new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent, GravityFlags.Bottom));
            }
        }

        /// <summary>
        /// Selects the page at the item's position (its ItemId).
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            if (item.ItemId < 0 || item.ItemId >= Element.Children.Count)
            {
                return false;
            }

            Element.CurrentPage = Element.Children[item.ItemId];
            return true;
        }
    }
}
