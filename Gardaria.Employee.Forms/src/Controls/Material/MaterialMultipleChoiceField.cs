/*
 * Holds a multiple-choice field's settings as bindable properties and works out a counter from
 * them. CounterText is not bindable itself. The change callbacks on SelectedItems and
 * MaxSelectedItems raise its change notice by hand, which is what keeps a label bound to it
 * current.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field that picks up to <see cref="MaxSelectedItems"/> items of
    /// <see cref="ItemsSource"/> from a list titled <see cref="SelectionTitle"/>;
    /// <see cref="CounterText"/> reads "picked/max".
    /// </summary>
    public class MaterialMultipleChoiceField : BaseMaterialControl
    {
        /// <summary>
        /// Items offered for picking. It has no change callback, so replacing it does not touch
        /// SelectedItems or the counter.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(MaterialMultipleChoiceField), null);

        /// <summary>
        /// Two-way, so a pick made in the control flows back to the bound view model. The callback
        /// fires only when a different value is set, so adding to or removing from the same
        /// collection in place leaves CounterText stale until a new collection is assigned. For the
        /// counter, null counts as 0, and Count() walks the sequence each time the counter is read.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(IEnumerable<object>), typeof(MaterialMultipleChoiceField), null, BindingMode.TwoWay,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((MaterialMultipleChoiceField)bindable).OnPropertyChanged(nameof(CounterText)));

        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(MaterialMultipleChoiceField), null);

        public static readonly BindableProperty SelectionTitleProperty = BindableProperty.Create(nameof(SelectionTitle), typeof(string), typeof(MaterialMultipleChoiceField), null);

        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(MaterialMultipleChoiceField), null);

        /// <summary>
        /// Defaults to 1, so an unset field reads "0/1". Changing it also refreshes CounterText.
        /// </summary>
        public static readonly BindableProperty MaxSelectedItemsProperty = BindableProperty.Create(nameof(MaxSelectedItems), typeof(int), typeof(MaterialMultipleChoiceField), 1,
                                                                                                   propertyChanged: (bindable, oldValue, newValue) => ((MaterialMultipleChoiceField)bindable).OnPropertyChanged(nameof(CounterText)));

        public MaterialMultipleChoiceField()
        {
        }

        /// <summary>
        /// Sets only SubTitle; every other property keeps its default.
        /// </summary>
        public MaterialMultipleChoiceField(string subTitle)
        {
            SubTitle = subTitle;
        }

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public IEnumerable<object> SelectedItems
        {
            get => (IEnumerable<object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public string SelectionTitle
        {
            get => (string)GetValue(SelectionTitleProperty);
            set => SetValue(SelectionTitleProperty, value);
        }

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        public int MaxSelectedItems
        {
            get => (int)GetValue(MaxSelectedItemsProperty);
            set => SetValue(MaxSelectedItemsProperty, value);
        }

        /// <summary>
        /// "picked/max", e.g. "2/3".
        /// </summary>
        public string CounterText => $"{SelectedItems?.Count() ?? 0}/{MaxSelectedItems}";
    }
}
