using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material text field that suggests the items of <see cref="ItemsSource"/> matching the
    /// text typed (shown by their <see cref="DisplayMemberPath"/> property, in the look chosen by
    /// <see cref="AutoCompleteTemplate"/>); picking one sets <see cref="SelectedItem"/>.
    /// </summary>
    public class MaterialAutoCompleteTextField : BaseMaterialControl
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(MaterialAutoCompleteTextField), null);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MaterialAutoCompleteTextField), null, BindingMode.TwoWay);

        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(MaterialAutoCompleteTextField), null);

        public static readonly BindableProperty AutoCompleteTemplateProperty = BindableProperty.Create(nameof(AutoCompleteTemplate), typeof(AutoCompleteTemplateEnum), typeof(MaterialAutoCompleteTextField), AutoCompleteTemplateEnum.Default);

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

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

        public AutoCompleteTemplateEnum AutoCompleteTemplate
        {
            get => (AutoCompleteTemplateEnum)GetValue(AutoCompleteTemplateProperty);
            set => SetValue(AutoCompleteTemplateProperty, value);
        }
    }
}
