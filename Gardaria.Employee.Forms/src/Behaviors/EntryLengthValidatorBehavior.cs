/*
 * Keeps an Entry's text within MaxLength characters by trimming it whenever a change makes it
 * longer.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry) sender;
            if (entry.Text == null || entry.Text.Length <= MaxLength)
                return;

            // Only the last character is removed, but the assignment raises TextChanged again.
            // Longer text therefore shrinks one character per pass until it fits: with MaxLength
            // 3, "abcde" ends as "abc".
            var text = entry.Text;
            text = text.Remove(text.Length - 1);
            entry.Text = text;
        }
    }
}
