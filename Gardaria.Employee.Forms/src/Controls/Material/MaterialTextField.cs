/*
 * Caps the text of a one-line field by trimming it whenever it grows past MaxCharacters.
 */
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A one-line Material text field; <see cref="MaxCharacters"/> caps the text (no cap when
    /// null).
    /// </summary>
    public class MaterialTextField : BaseMaterialControl
    {
        public static readonly BindableProperty MaxCharactersProperty = BindableProperty.Create(nameof(MaxCharacters),
                                                                                                typeof(int?),
                                                                                                typeof(MaterialTextField),
                                                                                                null);

        public MaterialTextField()
        {
            PropertyChanged += (sender, e) =>
            {
                // Setting Text here raises PropertyChanged again, but the new text is exactly
                // MaxCharacters long, so the second pass does nothing and the recursion stops.
                // Example: with MaxCharacters 5, "abcdefg" becomes "abcde". Only Text changes
                // trigger the trim, so lowering MaxCharacters leaves longer text in place until
                // the text next changes.
                if (e.PropertyName == nameof(Text) && MaxCharacters.HasValue && Text != null && Text.Length > MaxCharacters.Value)
                {
                    Text = Text.Substring(0, MaxCharacters.Value);
                }
            };
        }

        public int? MaxCharacters
        {
            get => (int?)GetValue(MaxCharactersProperty);
            set => SetValue(MaxCharactersProperty, value);
        }
    }
}
