using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Editors
{
    /// <summary>
    /// A multi-line text box that the platform draws with a rounded border while
    /// <see cref="HasBorder"/> is set, and bare otherwise.
    /// </summary>
    public class EditorCustom : Editor
    {
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(EditorCustom), true);

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }
    }
}
