/*
 * Declares a Material date field whose only state is a nullable Date held in a bindable property.
 */
using System;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field that picks a date; <see cref="Date"/> is null until one is picked.
    /// </summary>
    public class MaterialDatePicker : BaseMaterialControl
    {
        /// <summary>
        /// TwoWay is the default binding mode, so a binding with no explicit mode writes a picked
        /// date back to its source. The default null means no date has been picked yet.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date),
                                                                                       typeof(DateTime?),
                                                                                       typeof(MaterialDatePicker),
                                                                                       null,
                                                                                       BindingMode.TwoWay);

        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }
    }
}
