/*
 * Shows a list of choices and returns the selection to the caller through navigation. Prepare
 * copies the input and snapshots each item's state. Taps flip IsSelected on the same ListItem
 * objects the caller passed in. OK returns that input list. Back returns the snapshot, which
 * restores the original selection. When MaxSelectedItems is 1, a tap selects one item and closes
 * at once.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;

namespace Gardaria.Employee.MVVM.ViewModels
{
    public class SelectionViewModel : BaseViewModel, ISinglePickSelectionViewModel, IMvxViewModel<SelectionViewModel.InputParameter, List<SelectionViewModel.ListItem>>
    {
        #region [Properties]
        
        private InputParameter _inputParameter;
        
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _helpText;
        public string HelpText
        {
            get => _helpText;
            set => SetProperty(ref _helpText, value);
        }

        private bool _okButtonVisibility;
        public bool OkButtonVisibility
        {
            get => _okButtonVisibility;
            set => SetProperty(ref _okButtonVisibility, value);
        }

        private bool _maxTextVisibility;
        public bool MaxTextVisibility
        {
            get => _maxTextVisibility;
            set => SetProperty(ref _maxTextVisibility, value);
        }

        private int _maxSelectedItems;
        public int MaxSelectedItems
        {
            get => _maxSelectedItems;
            set => SetProperty(ref _maxSelectedItems, value);
        }

        /// <summary>
        /// Deep copies of the items as they were on entry. It is needed because taps change the
        /// caller's own ListItem objects in place.
        /// </summary>
        private List<ListItem> _previousSelection;

        private string _subtitle;
        public string SubTitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }
        public bool SubTitleVisibility => !string.IsNullOrEmpty(SubTitle);

        /// <summary>
        /// A new collection is built on every access, but it wraps the same ListItem instances.
        /// Changes made through it reach _inputParameter.ItemList.
        /// </summary>
        public ObservableCollection<ListItem> ItemList => new ObservableCollection<ListItem>(_inputParameter.ItemList);

        public ListItem SelectedItem { get; set; }
        #endregion 

        #region [Commands] 
        public IMvxCommand<ListItem> ItemTappedCommand => new MvxCommand<ListItem>(SelectItem);

        public IMvxAsyncCommand OkCommand => new MvxAsyncCommand(async () =>
        {
            // Returns the caller's list with the toggled IsSelected flags.
            await _navigationService.Close(this, _inputParameter.ItemList);
        });

        public IMvxAsyncCommand BackCommand => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Close(this, _previousSelection);
        });
        #endregion

        #region [Methods] 
        public void Prepare(InputParameter parameter)
        {
            _inputParameter = parameter;

            _previousSelection = new List<ListItem>();

            foreach (var item in _inputParameter.ItemList)
            {
                // Each field is copied into a new ListItem so later toggles on the originals don't
                // affect this snapshot.
                _previousSelection.Add(new ListItem { IsSelected = item.IsSelected, Value = item.Value, HasSepecialSeparator = item.HasSepecialSeparator, Caption = item.Caption, Item = item.Item });
            }

            MaxSelectedItems = _inputParameter.MaxSelectedItems;

            // With a single pick the tap itself confirms, so no OK button is needed.
            OkButtonVisibility = MaxSelectedItems != 1;

            Title = _inputParameter.Title;

            SubTitle = _inputParameter.SubTitle;

            HelpText = _inputParameter.HelpText;

            // The maximum hint shows only for multi-pick screens without a subtitle.
            MaxTextVisibility = OkButtonVisibility && !SubTitleVisibility;
        }

        private void SelectItem(ListItem item)
        {
            // The item must be one of the shown instances. ListItem does not override equality, so
            // this is a reference match.
            var model = ItemList.FirstOrDefault(x => x == item);

            if (model == null)
            {
                return;
            }

            if (_inputParameter.MaxSelectedItems == 1)
            {
                foreach (var itemSelected in ItemList)
                {
                    itemSelected.IsSelected = false;
                }

                // All items were just cleared, so this always selects the tapped item. The command
                // then closes with that single selection.
                model.IsSelected = !model.IsSelected;
                OkCommand.Execute();
            }
            else if (ItemList.Count(x => x.IsSelected) < _inputParameter.MaxSelectedItems || model.IsSelected)
            {
                // Multi-pick toggles only while fewer than the maximum are selected, or when
                // deselecting. With a maximum of 3 and 3 selected, tapping an unselected item is
                // ignored. Tapping a selected one clears it. A maximum of 0 or less allows only
                // deselecting.
                model.IsSelected = !model.IsSelected;
            }
        }
        #endregion

        public class InputParameter
        {
            public string Title { get; set; }
            public List<ListItem> ItemList { get; set; }
            public int MaxSelectedItems { get; set; }
            public string SubTitle { get; set; }
            public string HelpText { get; set; }
        }

        /// <summary>
        /// A selectable row. It raises change notifications on IsSelected so the view updates when
        /// SelectItem toggles it.
        /// </summary>
        public class ListItem : MvxNotifyPropertyChanged
        {
            private bool _isSelected;

            public bool IsSelected
            {
                get => _isSelected;
                set => SetProperty(ref _isSelected, value);
            }

            public object Value { get; set; }

            public bool HasSepecialSeparator { get; set; }

            public string Caption { get; set; }
            public object Item { get; set; }
        }
    }
}
