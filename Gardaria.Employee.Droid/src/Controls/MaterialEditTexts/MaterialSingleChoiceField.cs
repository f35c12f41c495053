/*
 * Material text field that picks one object from ItemsSource on a separate SelectionViewModel
 * screen reached through MvvmCross navigation. Once both ItemsSource and DisplayMemberPath are
 * set, CreateList wraps each object in a ListItem whose caption is read by reflection and keeps
 * the result in _inputParameter. A tap navigates with that parameter, awaits the returned list,
 * stores it back and takes its first IsSelected item as SelectedItem. Setting SelectedItem updates
 * the text, syncs the IsSelected flags and raises ItemSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using MvvmCross;
using MvvmCross.Navigation;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.MVVM.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class MaterialSingleChoiceField : MaterialEditText
    {
        private string _displayMemberPath;
        private string _subTitle;
        private object _selectedItem;
        /// <summary>
        /// InitializeControl resolves this from the MvvmCross IoC container. The JNI handle
        /// constructor does not, so it stays null there.
        /// </summary>
        private IMvxNavigationService _navigationService;
        private IEnumerable<object> _itemsSource;
        /// <summary>
        /// This stays null until CreateList has run, and taps are ignored while it is null or holds
        /// no items.
        /// </summary>
        private Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.InputParameter _inputParameter;

        public event EventHandler<EventArgs> ItemSelected;


        public string DisplayMemberPath
        {
            get => _displayMemberPath;
            set
            {
                _displayMemberPath = value;
                // Whichever of ItemsSource and DisplayMemberPath is set second builds the list.
                // Setting either one again rebuilds it, which drops any selection flags returned
                // by an earlier navigation.
                if (ItemsSource != null && !string.IsNullOrEmpty(DisplayMemberPath))
                {
                    CreateList();
                }
            }
        }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                if (_selectedItem == null)
                {
                    Text = string.Empty;
                }
                else
                {
                    // GetTextForItem returns null when the property is missing or its value is
                    // null, which leaves the field without text.
                    Text = GetTextForItem(_selectedItem);
                }

                // Syncing the flags means the next navigation opens with this item marked, even
                // when the value was set from code.
                HandleSelectedItem();
              
                // ItemSelected is raised on every assignment, including a repeat of the same value
                // or null, with null event args.
                ItemSelected?.Invoke(this, null);
            }
        }

        public IEnumerable<object> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                if (ItemsSource != null && !string.IsNullOrEmpty(DisplayMemberPath))
                {
                    CreateList();
                }
            }
        }


        /// <summary>
        /// CreateList copies SubTitle, and also Hint, at build time, so later changes do not reach
        /// the selection screen until the list is rebuilt.
        /// </summary>
        public string SubTitle
        {
            get => _subTitle;
            set => _subTitle = value;
        }

        public MaterialSingleChoiceField()
        {
            InitializeControl();
        }

        public MaterialSingleChoiceField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public MaterialSingleChoiceField(Context context, IAttributeSet set) : base(context, set)
        {
            InitializeControl();
        }

        public MaterialSingleChoiceField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            InitializeControl();
        }

        private void InitializeControl()
        {
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            EditText.Focusable = false;
            EditText.Clickable = true;
            EditText.Click -= ControlTapped;
            EditText.Click += ControlTapped;

            LoadImage();
        }

        private async void ControlTapped(object sender, EventArgs e)
        {
            // With no list or an empty one the tap does nothing, so no empty selection screen is
            // opened.
            if (_inputParameter == null || _inputParameter.ItemList == null ||
                !_inputParameter.ItemList.Any())
            {
                return;
            }

            // The field updates only after the selection screen closes and returns its list.
            List<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.ListItem> select = await _navigationService.Navigate<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel,
                Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.InputParameter,
                List<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.ListItem>>(_inputParameter);
            // Keeping the returned list preserves the user's flags, so reopening the screen shows
            // the same selection.
            _inputParameter.ItemList = select;

            // If no returned item is marked, SelectedItem becomes null and the text is cleared. If
            // several are marked, the first one wins.
            SelectedItem = select.FirstOrDefault(x => x.IsSelected)?.Item;
        }

        private async void LoadImage()
        {
            // This load is not awaited, and the 10x16 arrow is set in the end slot once it is
            // ready.
            SelfDisposingBitmapDrawable bitmap = (await ImageService.Instance
                .LoadFileFromAssembly(ResourceAssembly.NotifyDroid, "arrow_right.svg")
                .WithCustomDataResolver(new SvgDataResolver(10, 16)).AsBitmapDrawableAsync());

            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }

        private void CreateList()
        {
            List<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.ListItem> items =
                new List<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.ListItem>();
            foreach (object item in ItemsSource)
            {
                string text = GetTextForItem(item);
                // Display text containing "-- LineSeparator --" marks the item for a separator,
                // and the marker is removed from the caption. For example, "Other-- LineSeparator
                // --" gives the caption "Other" with HasSepecialSeparator true.
                bool hasSpecialSeparator = text != null && text.Contains("-- LineSeparator --");
                string voleCamsText = hasSpecialSeparator ? text.Replace("-- LineSeparator --", string.Empty) : text;
                // IsSelected compares with == on object, which is reference equality, so only the
                // same instance taken from ItemsSource is marked as selected.
                items.Add(new Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.ListItem()
                {
                    Value = voleCamsText,
                    Caption = voleCamsText,
                    Item = item,
                    HasSepecialSeparator = hasSpecialSeparator,
                    IsSelected = SelectedItem != null && ItemsSource.ElementAt(ItemsSource.IndexOf(item)) == SelectedItem
                });
            }

            // MaxSelectedItems of 1 makes the screen a single-choice list. Hint becomes its title.
            _inputParameter = new Gardaria.Employee.MVVM.ViewModels.SelectionViewModel.InputParameter()
            {
                ItemList = items,
                Title = Hint,
                MaxSelectedItems = 1,
                SubTitle = SubTitle
            };
        }

        private string GetTextForItem(object item)
        {
            // Reflection on DisplayMemberPath; a missing property or a null property value gives
            // null.
            return item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
        private void HandleSelectedItem()
        {
            // Before CreateList has run there are no flags to sync.
            if (_inputParameter?.ItemList == null) return;
            foreach (var listItem in _inputParameter.ItemList)
            {
                // Reference equality again, so assigning null unmarks every item.
                listItem.IsSelected = listItem.Item == SelectedItem;
            }


        }
    }
}
