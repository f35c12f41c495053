/*
 * A single-selection picker control. Tapping runs ControlTapped, which wraps each ItemSource entry
 * in a SelectionViewModel.ListItem and navigates to SelectionViewModel. It then takes the first
 * entry the page returns marked selected as SelectedItem. Any change to SelectedItem, by code or
 * binding, refreshes Text from the DisplayMemberPath property and raises ItemSelected. The built
 * input parameter is cached and reused on later taps until ItemSource no longer equals the source
 * it was built from, so the page reopens with its last returned flags.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.MVVM.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Forms.Controls.Pickers
{
    public class SingleChoice : BaseEntryWithErrorControl
    {
        private readonly IMvxNavigationService _navigationService;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public SingleChoice()
        {
            // Resolved from the MvvmCross IoC container in the constructor, so the container must
            // be ready before this control is created.
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            CmdNext = new MvxAsyncCommand(ControlTapped);

        }

        #region Bindable properties

        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SingleChoice));
        /// <summary>
        /// Defaults to 1. It is copied into the input parameter only when the list is built, so
        /// later changes apply after a rebuild.
        /// </summary>
        public static readonly BindableProperty MaxSelectedItemsProperty = BindableProperty.Create(nameof(MaxSelectedItems), typeof(int), typeof(SingleChoice), 1);
        /// <summary>
        /// Every change of the value, from code or a binding, runs OnSelectedItemPropertyChanged.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SingleChoice), null, BindingMode.OneWay, null, OnSelectedItemPropertyChanged);
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(System.Collections.Generic.IEnumerable<object>), typeof(SingleChoice));
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitleText), typeof(string), typeof(SingleChoice));

        public string SubTitleText
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        /// <summary>
        /// Gets or sets max. selected items.
        /// </summary>
        public int MaxSelectedItems
        {
            get { return (int)GetValue(MaxSelectedItemsProperty); }
            set { SetValue(MaxSelectedItemsProperty, value); }
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public System.Collections.Generic.IEnumerable<object> ItemSource
        {
            get => (System.Collections.Generic.IEnumerable<object>)GetValue(ItemSourceProperty);
            set => SetValue(ItemSourceProperty, value);
        }

        #endregion


        #region Overrides
        public override void IsValidChanged()
        {
            base.IsValidChanged();
            // Only the first error message is shown while invalid; a valid state clears the text.
            ErrorText = IsValid == false ? Errors.FirstOrDefault() : string.Empty;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// The ItemSource the cached list was built from, compared on each tap to detect a replaced
        /// source.
        /// </summary>
        private IEnumerable<object> _itemSource;
        private SelectionViewModel.InputParameter _inputParameter;

        private async Task ControlTapped()
        {
            if (!IsEnabled)
            {
                return;
            }

            // The list is rebuilt on the first tap or after ItemSource changes. Otherwise the
            // cached parameter, holding the last returned selection flags, is reused.
            if (_inputParameter == null || object.Equals(ItemSource, _itemSource) == false)
            {
                CreateList();
            }

            var result = await _navigationService.Navigate<SelectionViewModel, SelectionViewModel.InputParameter, List<SelectionViewModel.ListItem>>(_inputParameter);

            // A null result leaves both the cache and the selection unchanged.
            if (result == null)
            {
                return;
            }

            // Storing the returned list makes the next visit show the same flags.
            _inputParameter.ItemList = result;

            // Only the first selected entry is used, even when MaxSelectedItems would let the page
            // mark more.
            var selectedItem = result.FirstOrDefault(x => x.IsSelected);

            if (selectedItem == null)
            {
                return;
            }

            SelectedItem = selectedItem.Item;
        }


        /// <summary>
        /// Snapshots ItemSource and turns each element into a ListItem whose label comes from its
        /// DisplayMemberPath property, read by reflection.
        /// </summary>
        private void CreateList()
        {
            _itemSource = ItemSource;

            var itemList = new List<SelectionViewModel.ListItem>();

            foreach (var item in ItemSource)
            {
                // If the element's type has no property of that name, or its value is null, the
                // label is null.
                var displayMemberPath = item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();

                var hasSepecialSeparator = displayMemberPath != null && displayMemberPath.Contains("-- LineSeparator --");

                // For example, "Roses -- LineSeparator --" becomes "Roses " with
                // HasSepecialSeparator set.
                var value = hasSepecialSeparator ? displayMemberPath.Replace("-- LineSeparator --", string.Empty) : displayMemberPath;

                itemList.Add(new SelectionViewModel.ListItem
                {
                    Value = value,
                    Caption = value,
                    Item = item,
                    HasSepecialSeparator = hasSepecialSeparator,
                    IsSelected = SelectedItem != null && SelectedItem == item
                });
            }

            _inputParameter = new SelectionViewModel.InputParameter
            {
                ItemList = itemList,
                Title = PlaceholderText,
                MaxSelectedItems = MaxSelectedItems,
                SubTitle = SubTitleText
            };
        }

        private static void OnSelectedItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var tfPicker = (SingleChoice)bindable;
            // Text shows the same marker-stripped label, or empty text when the selection is null.
            tfPicker.Text = newValue != null ? newValue.GetType().GetProperty(tfPicker.DisplayMemberPath)?.GetValue(newValue)?.ToString().Replace("-- LineSeparator --", string.Empty) : string.Empty;
            // The reported index is 0 when there is no ItemSource.
            tfPicker.ItemSelected?.Invoke(tfPicker, new SelectedItemChangedEventArgs(newValue, tfPicker.ItemSource == null ? 0 : tfPicker.ItemSource.IndexOf(newValue)));
        }
        #endregion
    }
}
