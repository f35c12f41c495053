using System;
using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material text field that suggests the items of <see cref="ItemsSource"/> matching the
    /// text typed (shown by their <see cref="DisplayMemberPath"/> property, in the look chosen by
    /// <see cref="AutoCompleteTemplate"/>); picking one sets <see cref="SelectedItem"/> and raises
    /// <see cref="OnItemSelectedChanged"/>.
    /// </summary>
    public class MaterialAutoCompleteTextField : BaseMaterialControl
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(MaterialAutoCompleteTextField), null);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MaterialAutoCompleteTextField), null, BindingMode.TwoWay,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((MaterialAutoCompleteTextField)bindable).OnItemSelectedChanged?.Invoke(bindable, EventArgs.Empty));

        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(MaterialAutoCompleteTextField), null);

        public static readonly BindableProperty AutoCompleteTemplateProperty = BindableProperty.Create(nameof(AutoCompleteTemplate), typeof(AutoCompleteTemplateEnum), typeof(MaterialAutoCompleteTextField), AutoCompleteTemplateEnum.Default);

        /// <summary>
        /// Raised when <see cref="SelectedItem"/> changes, e.g. when the platform field reports a
        /// suggestion picked.
        /// </summary>
        public event EventHandler OnItemSelectedChanged;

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
