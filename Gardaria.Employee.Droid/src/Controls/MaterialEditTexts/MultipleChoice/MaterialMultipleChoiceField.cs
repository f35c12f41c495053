/*
 * Stacks three children vertically: the subtitle, a read-only field and a list of the chosen rows.
 * SelectedItems is the one record of the choice, and setting it also feeds the adapter that draws
 * the rows. A tap on the field builds the selection page's input from ItemsSource, marking entries
 * already chosen. It then awaits the page through the MvvmCross navigation service. When the page
 * returns an answer, the field replaces SelectedItems and raises ItemsSelected. Size changes
 * reported by the adapter are passed on as OnSizeChangeEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross;
using MvvmCross.Navigation;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.MVVM.ViewModels;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.MultipleChoice
{
    /// <summary>
    /// Field for choosing up to <see cref="MaxSelectedItems"/> of <see cref="ItemsSource"/>: its
    /// subtitle, a read-only field that opens the selection page on tap and shows the counter
    /// ("2/3") under it, and the chosen entries as numbered rows, each shown through
    /// <see cref="DisplayMemberPath"/>.
    /// </summary>
    public class MaterialMultipleChoiceField : LinearLayout
    {
        private TextView _subTitleView;
        private RecyclerView _selectedItemsView;
        /// <summary>
        /// Resolved once, in Initialize, from the MvvmCross container. The container must therefore
        /// be set up before this field is built.
        /// </summary>
        private IMvxNavigationService _navigationService;
        private IEnumerable<object> _selectedItems;
        private string _itemTitleHeader;

        /// <summary>
        /// Raised when the chosen entries change, after <see cref="SelectedItems"/> is updated.
        /// </summary>
        public event EventHandler ItemsSelected;

        /// <summary>
        /// Raised when the field's content changes size (rows added or removed).
        /// </summary>
        public event EventHandler<SizeEventArgs> OnSizeChangeEvent;

        public MaterialEditText SelectionMaterialEditext { get; private set; }

        public MaterialMultipleChoiceAdapter MultipleChoiceAdapter { get; private set; }

        public IEnumerable<object> ItemsSource { get; set; }

        /// <summary>
        /// The value is passed to the selection page unchanged. The limit is not checked in this
        /// class.
        /// </summary>
        public int MaxSelectedItems { get; set; } = 1;

        /// <summary>
        /// The adapter holds the value. GetTextForItem reads the named property by reflection, and
        /// an empty path means ToString is used.
        /// </summary>
        public string DisplayMemberPath
        {
            get => MultipleChoiceAdapter.DisplayMemberPath;
            set => MultipleChoiceAdapter.DisplayMemberPath = value;
        }

        /// <summary>
        /// The adapter gets the same instance. Setting this property raises no event, because
        /// ItemsSelected fires only after the page answers.
        /// </summary>
        public IEnumerable<object> SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                MultipleChoiceAdapter.Items = value;
            }
        }

        /// <summary>
        /// Shown as the helper text under the field, for example "2/3". The field never works this
        /// out itself; the caller sets it.
        /// </summary>
        public string CounterText
        {
            get => SelectionMaterialEditext.HelperText;
            set => SelectionMaterialEditext.HelperText = value;
        }

        public string SubTitle
        {
            get => _subTitleView.Text;
            set
            {
                _subTitleView.Text = value;
                // An empty subtitle is collapsed, so it leaves no blank space above the field.
                _subTitleView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Title of the selection page and of each chosen row.
        /// </summary>
        public string ItemTitleHeader
        {
            get => _itemTitleHeader;
            set
            {
                _itemTitleHeader = value;
                MultipleChoiceAdapter.TitleHeader = value;
                // Every row is rebound so that it shows the new header.
                MultipleChoiceAdapter.NotifyDataSetChanged();
            }
        }

        public MaterialMultipleChoiceField(Context context) : base(context)
        {
            Initialize();
        }

        public MaterialMultipleChoiceField(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected MaterialMultipleChoiceField(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            Orientation = Orientation.Vertical;
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();

            _subTitleView = new TextView(Context)
            {
                Visibility = ViewStates.Gone,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            AddView(_subTitleView);

            SelectionMaterialEditext = new MaterialEditText(Context, null);
            SelectionMaterialEditext.HelperTextEnabled = true;
            // Without focus no keyboard opens, so the field only reacts to the click below.
            SelectionMaterialEditext.EditText.Focusable = false;
            SelectionMaterialEditext.EditText.Clickable = true;
            SelectionMaterialEditext.EditText.Click += OnFieldTapped;
            AddView(SelectionMaterialEditext);

            MultipleChoiceAdapter = new MaterialMultipleChoiceAdapter();
            // The adapter's size events are turned into this field's OnSizeChangeEvent.
            MultipleChoiceAdapter.OnSizeChangeEvent += OnItemsChanged;
            _selectedItemsView = new RecyclerView(Context)
            {
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            _selectedItemsView.SetLayoutManager(new LinearLayoutManager(Context));
            _selectedItemsView.SetAdapter(MultipleChoiceAdapter);
            AddView(_selectedItemsView);
        }

        /// <summary>
        /// As an async void event handler, any exception thrown while navigating is not caught
        /// here.
        /// </summary>
        private async void OnFieldTapped(object sender, EventArgs e)
        {
            // Works on a snapshot of the source. A null or empty source makes the tap do nothing.
            var items = ItemsSource?.ToList();
            if (items == null || !items.Any())
            {
                return;
            }

            // Value and Caption both get the display text. Contains uses the items' own equality
            // to mark entries already chosen. The title falls back to the field's hint when no
            // ItemTitleHeader is set.
            var inputParameter = new SelectionViewModel.InputParameter
            {
                ItemList = items.Select(item => new SelectionViewModel.ListItem
                {
                    Value = GetTextForItem(item),
                    Caption = GetTextForItem(item),
                    Item = item,
                    IsSelected = SelectedItems?.Contains(item) ?? false
                }).ToList(),
                Title = ItemTitleHeader ?? SelectionMaterialEditext.Hint,
                MaxSelectedItems = MaxSelectedItems,
                SubTitle = SubTitle
            };

            var result = await _navigationService.Navigate<SelectionViewModel, SelectionViewModel.InputParameter, List<SelectionViewModel.ListItem>>(inputParameter);
            // Leaving the page without an answer keeps the entries chosen before.
            if (result == null)
            {
                return;
            }

            // Keeps only the entries marked selected, in the order the page returned them. Copying
            // them into a list decouples the selection from the page's list.
            SelectedItems = result.Where(listItem => listItem.IsSelected).Select(listItem => listItem.Item).ToList();
            ItemsSelected?.Invoke(this, EventArgs.Empty);
        }

        private void OnItemsChanged(object sender, EventArgs e)
        {
            // Reports the field's width and height as they are when the event fires.
            OnSizeChangeEvent?.Invoke(this, new SizeEventArgs { Width = Width, Height = Height });
        }

        private string GetTextForItem(object item)
        {
            // With DisplayMemberPath "Name", an item shows its Name property as text. If the
            // property is missing, or the item or its value is null, the result is null.
            return string.IsNullOrEmpty(DisplayMemberPath)
                ? item?.ToString()
                : item?.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
    }
}
