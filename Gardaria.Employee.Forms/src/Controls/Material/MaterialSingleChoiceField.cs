/*
 * Bindable properties of a single-choice Material field, on top of the base text, hint, help and
 * errors. The platform reads ItemsSource, DisplayMemberPath and SubTitle to build the choice list,
 * and writes the picked item back through the two-way SelectedItem.
 */
using System.Collections;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field that picks one item of <see cref="ItemsSource"/> from a list (titled
    /// <see cref="SubTitle"/>); each item shows its <see cref="DisplayMemberPath"/> property.
    /// </summary>
    public class MaterialSingleChoiceField : BaseMaterialControl
    {
        /// <summary>
        /// A non-generic IEnumerable, so any collection can be bound. The default of null means
        /// there are no items.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(MaterialSingleChoiceField), null);

        /// <summary>
        /// Two-way, so a pick made in the platform list reaches the bound source. Null means
        /// nothing is picked.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MaterialSingleChoiceField), null, BindingMode.TwoWay);

        /// <summary>
        /// Only the name of the property is stored here. Each item is asked for that property when
        /// it is shown.
        /// </summary>
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(MaterialSingleChoiceField), null);

        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(MaterialSingleChoiceField), null);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Holds an item of ItemsSource itself, not its display text.
        /// </summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }
    }
}
