/*
 * A Xamarin.Forms picker that lets the user choose several objects from a bound source on a
 * separate selection screen reached through MvvmCross navigation. When ItemsSource changes, each
 * object's display text is read by reflection through DisplayMemberPath, and a marker substring is
 * stripped from it and recorded as a separator flag. The resulting list items are stored as the
 * navigation parameter together with Title and MaxSelectedItems. A tap navigates with that
 * parameter, maps the returned selected texts back to source objects by the same stripped text,
 * fills SelectedObjects, raises ItemsSelected and shows the chosen texts in the inner collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.Navigation;
using Gardaria.Employee.MVVM.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Pickers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultipleChoice
    {
        public static readonly BindableProperty DisplayMemberPathProperty =
           BindableProperty.Create(nameof(DisplayMemberPath), typeof(string),
               typeof(MultipleChoice));
        /// <summary>
        /// Defaults to 1. Like Title, it is copied into the navigation parameter only when
        /// ItemsSource changes, so a later change is not seen by the selection screen.
        /// </summary>
        public static readonly BindableProperty MaxSelectedItemsProperty =
          BindableProperty.Create(nameof(MaxSelectedItems), typeof(int),
              typeof(MultipleChoice), 1);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
            typeof(IEnumerable<object>), typeof(MultipleChoice), propertyChanged: OnItemsSourcePropertyChanged);

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string),
           typeof(MultipleChoice));

        public static readonly BindableProperty SelectionTitleProperty = BindableProperty.Create(
           nameof(SelectionTitle), typeof(string), typeof(MultipleChoice));

        public static readonly BindableProperty SelectedObjectsProperty = BindableProperty.Create(
            nameof(SelectedObjects), typeof(List<object>), typeof(MultipleChoice));

        public static readonly BindableProperty ShowNumberPositionProperty =
          BindableProperty.Create(nameof(ShowNumberPosition), typeof(bool),
              typeof(MultipleChoice), false);

        /// <summary>
        /// Stays null until ItemsSource is first set. After each completed selection its ItemList
        /// is replaced with the returned items.
        /// </summary>
        private SelectionViewModel.InputParameter _inputParameter;
        private readonly IMvxNavigationService _navigationService;

        public int MaxSelectedItems
        {
            get => (int) GetValue(MaxSelectedItemsProperty);
            set => SetValue(MaxSelectedItemsProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string) GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string SelectionTitle
        {
            get => (string) GetValue(SelectionTitleProperty);
            set => SetValue(SelectionTitleProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public List<object> SelectedObjects
        {
            get => (List<object>) GetValue(SelectedObjectsProperty);
            set => SetValue(SelectedObjectsProperty, value);
        }

        public bool ShowNumberPosition
        {
            get => (bool)GetValue(ShowNumberPositionProperty);
            set => SetValue(ShowNumberPositionProperty, value);
        }
        
        /// <summary>
        /// Holds the Value strings of the returned items whose IsSelected is true, in the order the
        /// selection screen returned them.
        /// </summary>
        public List<object> SelectedItems { get; set; }

        public event EventHandler<SelectedItemChangedEventArgs> ItemsSelected;

        public MultipleChoice()
        {
            InitializeComponent();

            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }
        private static void OnItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleChoice)bindable;
            
            // Clears the displayed selection, because the texts shown there came from the previous
            // source.
            control.PressableScrollableCollection.ItemsSource = null;

            // DisplayMemberPath must already be set. For example, a display text of "Fruit--
            // LineSeparator --" becomes an item with Value and Caption "Fruit" and
            // HasSepecialSeparator true. An object without that property yields a null text, which
            // is not flagged.
            var coll = ((IEnumerable<object>)newValue)
                .Select(o => o.GetType().GetProperty(control.DisplayMemberPath)?.GetValue(o)?.ToString())
                .Select(option => new
                    { option, specialSeparator = option != null && option.Contains("-- LineSeparator --") })
                .Select(a => new
                    {
                        a, name = a.specialSeparator ? a.option.Replace("-- LineSeparator --", string.Empty) : a.option
                    })
                .Select(a => new SelectionViewModel.ListItem 
                { 
                    Value = a.name,
                    Caption = a.name, 
                    HasSepecialSeparator = a.a.specialSeparator,
                }).ToList();
            
            control._inputParameter = new SelectionViewModel.InputParameter
            {
                ItemList = coll,
                Title = control.Title,
                MaxSelectedItems = control.MaxSelectedItems
            };
        }

        /// <summary>
        /// Async void handler for the tap gesture. It awaits the selection screen's returned list
        /// of items.
        /// </summary>
        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            var selectionResult =
                await _navigationService.Navigate<SelectionViewModel, SelectionViewModel.InputParameter,
                    List<SelectionViewModel.ListItem>>(_inputParameter);

            // A null result leaves the previous selection, display and parameter unchanged.
            if (selectionResult == null)
                return;

            SelectedItems = selectionResult.Where(x => x.IsSelected).Select(x => x.Value).ToList();
            // The existing list instance is cleared and refilled rather than replaced, so SetValue
            // is not called and no property change is raised for SelectedObjects.
            SelectedObjects ??= new List<object>();
            SelectedObjects.Clear();
            foreach (var item in SelectedItems)
            {
                // Matches by the display text with the marker removed, so source objects sharing a
                // text all map to the first of them. A text with no match adds null.
                SelectedObjects.Add(ItemsSource.FirstOrDefault(o =>
                    o.GetType().GetProperty(DisplayMemberPath)?.GetValue(o)?.ToString()
                        ?.Replace("-- LineSeparator --", string.Empty) == (string)item));
            }

            // Both sender and args are null, so handlers must read SelectedItems or
            // SelectedObjects.
            ItemsSelected?.Invoke(null, null);
            PressableScrollableCollection.ItemsSource = SelectedItems;
            // The next navigation receives the returned items, including their IsSelected flags.
            _inputParameter.ItemList = selectionResult;
        }
    }
}
