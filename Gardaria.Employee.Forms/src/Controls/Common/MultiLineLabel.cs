/*
 * Shadows the label's MaxLines with a bindable property that defaults to 2 and copies every value
 * into the underlying Label.MaxLines. Tail truncation is set once in the constructor.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A label that wraps its text over at most <see cref="MaxLines"/> lines and ends the last
    /// one with an ellipsis.
    /// </summary>
    public class MultiLineLabel : Label
    {
        public static readonly new BindableProperty MaxLinesProperty = BindableProperty.Create(nameof(MaxLines),
                                                                                               typeof(int),
                                                                                               typeof(MultiLineLabel),
                                                                                               2,
                                                                                               propertyChanged: OnMaxLinesChanged);

        public MultiLineLabel()
        {
            LineBreakMode = LineBreakMode.TailTruncation;
            // The default of 2 runs no change callback, so it is copied here by hand.
            base.MaxLines = MaxLines;
        }

        public new int MaxLines
        {
            get => (int)GetValue(MaxLinesProperty);
            set => SetValue(MaxLinesProperty, value);
        }

        /// <summary>
        /// The cast to Label reaches the base property hidden by new, not this one, so the write
        /// does not come back into this callback.
        /// </summary>
        private static void OnMaxLinesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Label)bindable).MaxLines = (int)newValue;
        }
    }
}
