/*
 * Declares the two bindable settings of a numeric field: the two-way nullable value and whether
 * fractions are allowed.
 */
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field for a number: <see cref="Number"/> is null while the field is empty;
    /// <see cref="IsDecimal"/> lets it take a fractional part.
    /// </summary>
    public class MaterialNumericTextField : BaseMaterialControl
    {
        /// <summary>
        /// Typed double? even when IsDecimal is false, so whole numbers also travel as doubles; for
        /// example, 3 arrives as 3.0. Null stands for the empty field and is also the default, and
        /// TwoWay sends edits back to the view model.
        /// </summary>
        public static readonly BindableProperty NumberProperty = BindableProperty.Create(nameof(Number),
                                                                                         typeof(double?),
                                                                                         typeof(MaterialNumericTextField),
                                                                                         null,
                                                                                         BindingMode.TwoWay);

        /// <summary>
        /// False by default, so a field set up without it takes whole numbers only.
        /// </summary>
        public static readonly BindableProperty IsDecimalProperty = BindableProperty.Create(nameof(IsDecimal),
                                                                                            typeof(bool),
                                                                                            typeof(MaterialNumericTextField),
                                                                                            false);

        public double? Number
        {
            get => (double?)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }

        public bool IsDecimal
        {
            get => (bool)GetValue(IsDecimalProperty);
            set => SetValue(IsDecimalProperty, value);
        }
    }
}
