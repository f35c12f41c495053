using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// Keeps an editor's text at most <see cref="MaxLength"/> characters: longer text is cut back
    /// to its first MaxLength characters. No limit while MaxLength is 0 or less.
    /// </summary>
    public class MaxLengthValidatorEditorBehavior : Behavior<Editor>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Editor bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Editor bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (MaxLength > 0 && e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                ((Editor)sender).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }
    }
}
