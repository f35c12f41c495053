/*
 * Stacks a LineEntry, a list of matching suggestions and an error label vertically. Text is the
 * two-way bindable mirror of the entry: typing writes Text, and a Text changed from outside is
 * written back to the entry before the suggestions are refiltered. UpdateSuggestions is the only
 * place that filters Suggestions into CurrentSuggestions and sizes and shows the list. It runs
 * when the text changes, when the entry gains focus and when Suggestions is replaced. Losing focus
 * hides the list and raises LostFocusEvent. A tapped suggestion is written into the entry, so it
 * follows the normal typing path into Text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// An entry that suggests, while it has focus, up to <see cref="MaxSuggestions"/> items of
    /// <see cref="Suggestions"/> whose text (their <see cref="DisplayMemberPath"/> property, or the
    /// item itself) contains what was typed, ignoring case. Tapping a suggestion puts its text in
    /// the entry.
    /// </summary>
    public class AutoCompleteEntry : ValidatableControl
    {
        /// <summary>
        /// Only replacing the collection refilters. Adding to or removing from the same collection
        /// raises nothing here.
        /// </summary>
        public static readonly BindableProperty SuggestionsProperty = BindableProperty.Create(nameof(Suggestions),
                                                                                              typeof(IEnumerable),
                                                                                              typeof(AutoCompleteEntry),
                                                                                              null,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable).UpdateSuggestions());

        /// <summary>
        /// Two-way, so typing reaches the binding source. The callback keeps the entry in step when
        /// the source changes Text.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                       typeof(string),
                                                                                       typeof(AutoCompleteEntry),
                                                                                       null,
                                                                                       BindingMode.TwoWay,
                                                                                       propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable).OnTextChanged((string)newValue));

        /// <summary>
        /// Read on every filter pass. Changing this or MaxSuggestions on its own does not refilter;
        /// the change applies at the next text, focus or Suggestions change.
        /// </summary>
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath),
                                                                                                    typeof(string),
                                                                                                    typeof(AutoCompleteEntry),
                                                                                                    null);

        /// <summary>
        /// A negative value gives no suggestions, because the filter takes Math.Max(0,
        /// MaxSuggestions).
        /// </summary>
        public static readonly BindableProperty MaxSuggestionsProperty = BindableProperty.Create(nameof(MaxSuggestions),
                                                                                                 typeof(int),
                                                                                                 typeof(AutoCompleteEntry),
                                                                                                 5);

        /// <summary>
        /// Forwarded to the inner entry. The null default needs no copying, because the callback
        /// runs only when the value changes.
        /// </summary>
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder),
                                                                                              typeof(string),
                                                                                              typeof(AutoCompleteEntry),
                                                                                              null,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable)._entry.Placeholder = (string)newValue);

        public static readonly BindableProperty SuggestionHasUnevenRowsProperty = BindableProperty.Create(nameof(SuggestionHasUnevenRows),
                                                                                                          typeof(bool),
                                                                                                          typeof(AutoCompleteEntry),
                                                                                                          false,
                                                                                                          propertyChanged: (bindable, oldValue, newValue) => ((AutoCompleteEntry)bindable)._suggestionList.HasUnevenRows = (bool)newValue);

        /// <summary>
        /// The list's HeightRequest is the number of suggestions times this value.
        /// </summary>
        private const double SuggestionRowHeight = 40;

        private readonly LineEntry _entry;
        private readonly Xamarin.Forms.ListView _suggestionList;
        private readonly Label _error;

        public AutoCompleteEntry()
        {
            _entry = new LineEntry();
            // Pushes every keystroke into Text. The Text callback then finds the entry already
            // equal and only refilters.
            _entry.TextChanged += (sender, e) => Text = e.NewTextValue;
            // Shows suggestions for text that is already present when the entry gains focus.
            _entry.Focused += (sender, e) => UpdateSuggestions();
            _entry.Unfocused += (sender, e) =>
            {
                // The list is hidden here because UpdateSuggestions shows it only while the entry
                // has focus.
                _suggestionList.IsVisible = false;
                LostFocusEvent?.Invoke(this, new FocusEventArgs(this, false));
            };

            _suggestionList = new Xamarin.Forms.ListView
            {
                IsVisible = false,
                RowHeight = (int)SuggestionRowHeight,
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new TextCell();
                    // The items are the strings in CurrentSuggestions, so the cell binds to the
                    // item itself.
                    cell.SetBinding(TextCell.TextProperty, ".");
                    return cell;
                })
            };
            _suggestionList.ItemTapped += (sender, e) =>
            {
                // Setting the entry text runs the TextChanged path, which updates Text and
                // refilters. The list is hidden afterwards because that refilter can still show
                // other matches that contain the picked text.
                _entry.Text = e.Item as string;
                _suggestionList.IsVisible = false;
            };

            _error = new Label { FontSize = 12, TextColor = Color.FromHex("#D4470F"), IsVisible = false };

            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(_entry);
            layout.Children.Add(_suggestionList);
            layout.Children.Add(_error);
            Content = layout;
        }

        /// <summary>
        /// Raised when the entry loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> LostFocusEvent;

        public IEnumerable Suggestions
        {
            get => (IEnumerable)GetValue(SuggestionsProperty);
            set => SetValue(SuggestionsProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public int MaxSuggestions
        {
            get => (int)GetValue(MaxSuggestionsProperty);
            set => SetValue(MaxSuggestionsProperty, value);
        }

        public string PlaceHolder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }

        public bool SuggestionHasUnevenRows
        {
            get => (bool)GetValue(SuggestionHasUnevenRowsProperty);
            set => SetValue(SuggestionHasUnevenRowsProperty, value);
        }

        /// <summary>
        /// The suggestions for the current text.
        /// </summary>
        public IList<string> CurrentSuggestions { get; private set; } = new List<string>();

        public override void IsValidChanged()
        {
            base.IsValidChanged();
            // Shows the first error while invalid; a valid state clears the text.
            _error.Text = IsValid ? string.Empty : Errors?.FirstOrDefault();
            // Hidden when valid, and also when invalid with no error text, so an empty Errors list
            // shows nothing.
            _error.IsVisible = !IsValid && !string.IsNullOrEmpty(_error.Text);
        }

        private void OnTextChanged(string text)
        {
            // Writes back only a differing value, so text that came from the entry itself is not
            // reassigned.
            if (_entry.Text != text)
            {
                _entry.Text = text;
            }

            UpdateSuggestions();
        }

        private void UpdateSuggestions()
        {
            // Null text counts as empty. Empty text or a null Suggestions gives an empty list,
            // which hides it.
            var text = Text ?? string.Empty;
            // Keeps items whose text contains the typed text, ignoring case, and drops an exact
            // match so a finished value shows no list. Typing "par" against "Paris", "Parma" and
            // "PAR" keeps "Paris" and "Parma".
            CurrentSuggestions = text.Length == 0 || Suggestions == null
                ? new List<string>()
                : Suggestions.Cast<object>()
                             .Select(DisplayText)
                             .Where(t => t != null && t.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0 && !string.Equals(t, text, StringComparison.CurrentCultureIgnoreCase))
                             .Take(Math.Max(0, MaxSuggestions))
                             .ToList();

            _suggestionList.ItemsSource = CurrentSuggestions;
            // Three matches give 3 * 40 = 120.
            _suggestionList.HeightRequest = CurrentSuggestions.Count * SuggestionRowHeight;
            // Shown only while the entry has focus and something matched.
            _suggestionList.IsVisible = _entry.IsFocused && CurrentSuggestions.Count > 0;
        }

        private string DisplayText(object item)
        {
            if (item == null || string.IsNullOrEmpty(DisplayMemberPath))
            {
                return item?.ToString();
            }

            // Reads the named public property through reflection. A missing property or a null
            // value gives null, and the filter drops it.
            return item.GetType().GetRuntimeProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
    }
}
