/*
 * Declares the bindable settings of a number wheel: a two-way nullable selection and the two
 * bounds of the range. None of them has a change callback or a check here.
 */
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field that picks a whole number from <see cref="From"/> to <see cref="To"/> on a
    /// wheel; <see cref="SelectedNumber"/> is null until one is picked.
    /// </summary>
    public class MaterialNumberWheelPicker : BaseMaterialControl
    {
        /// <summary>
        /// Two-way and null by default, so a bound view model can tell "nothing picked" from a
        /// picked 0 and receives the wheel's choice.
        /// </summary>
        public static readonly BindableProperty SelectedNumberProperty = BindableProperty.Create(nameof(SelectedNumber),
                                                                                                 typeof(int?),
                                                                                                 typeof(MaterialNumberWheelPicker),
                                                                                                 null,
                                                                                                 BindingMode.TwoWay);

        /// <summary>
        /// With the defaults From 0 and To 99 the wheel spans 100 numbers. The two bounds are
        /// stored independently, and no ordering between them is imposed here.
        /// </summary>
        public static readonly BindableProperty FromProperty = BindableProperty.Create(nameof(From), typeof(int), typeof(MaterialNumberWheelPicker), 0);

        public static readonly BindableProperty ToProperty = BindableProperty.Create(nameof(To), typeof(int), typeof(MaterialNumberWheelPicker), 99);

        public int? SelectedNumber
        {
            get => (int?)GetValue(SelectedNumberProperty);
            set => SetValue(SelectedNumberProperty, value);
        }

        public int From
        {
            get => (int)GetValue(FromProperty);
            set => SetValue(FromProperty, value);
        }

        public int To
        {
            get => (int)GetValue(ToProperty);
            set => SetValue(ToProperty, value);
        }
    }
}
