using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Editors
{
    /// <summary>
    /// A multi-line text box that the platform draws with a rounded border while
    /// <see cref="HasBorder"/> is set (in <see cref="BorderColor"/>), and bare otherwise.
    /// <see cref="OnFocusLostEvent"/> is raised when the editor loses focus.
    /// </summary>
    public class EditorCustom : Editor
    {
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(EditorCustom), true);

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(EditorCustom), Color.FromHex("#979797"));

        public EditorCustom()
        {
            Unfocused += (sender, e) => OnFocusLostEvent?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>
        /// Raised when the editor loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> OnFocusLostEvent;

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }
    }
}
