/*
 * Wires a passenger-selection page to its TravelsPaxViewModel while the page is shown, and sizes
 * two three-column grids to fit their items. OnAppearing takes the view model from the binding
 * context, subscribes to its property changes and to list and entry events, and sets the initial
 * grid heights. OnDisappearing undoes those subscriptions, so each appearance adds exactly one set
 * of handlers. When the beneficiary or passenger collections change, the grid heights are
 * recomputed. When an error dialog is shown, or an entry gains focus, the scroll view moves to
 * that content.
 */
using System;
using System.Linq;
using MvvmCross.Base;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.GridView;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsPaxPage : BaseStaffPage
    {
        /// <summary>
        /// Read-only image file names, exposed as properties so the page's bindings can reach the
        /// constants below.
        /// </summary>
        public string PaxCircleWithCheckImage { get { return _paxCircleWithCheck; } }

        public string ProfileNewPassengerImage { get { return _profileNewPassenger; } }

        public string PaxImageContactDataImage { get { return _paxImageContactData; } }

        public string PaxNewTagImage { get { return _paxNewTag; } }

        private const string _paxCircleWithCheck = "pax-circle-with-check.svg";

        private const string _profileNewPassenger = "pax-nuevo-pasajero.svg";

        private const string _paxImageContactData = "pax-contact-data.svg";

        private const string _paxNewTag = "pax-new.svg";

        /// <summary>
        /// Longest input the phone entry accepts, enforced through MaxLengthValidatorBehavior.
        /// </summary>
        private const int _maxLenght = 15;

        /// <summary>
        /// Extra height added under the grid rows.
        /// </summary>
        private const int _listOffset = 20;

        /// <summary>
        /// A float so that count divided by it keeps the fraction for Math.Ceiling.
        /// </summary>
        private const float _numOfColumnsByDefault = 3.0f;

        private double _gridPassWidth;

        private TravelsPaxViewModel vm;

        public TravelsPaxPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Setup runs only when the data context is a TravelsPaxViewModel; otherwise vm keeps
            // its previous value.
            if (BindingContext.DataContext is TravelsPaxViewModel viewModel && viewModel is TravelsPaxViewModel)
            {
                vm = viewModel;

                SetRefreshToFalse();

                vm.PropertyChanged += ViewModel_PropertyChanged;
                BeneficiaryList.ItemSelected += BeneficiaryList_ItemSelected;
                OtherPassengersList.ItemSelected += OtherPassengersList_ItemSelected;

                if (vm.Beneficiaries != null && vm.Beneficiaries.Any())
                {
                    RecalculateHeightOfBeneficiariesGridview();
                }

                if (vm.OtherPassengers != null && vm.OtherPassengers.Any())
                {
                    // For example, 7 passengers give 7 / 3.0 = 2.33, which rounds up to 3 lines.
                    int numberOfLines = (int)Math.Ceiling(vm.OtherPassengers.Count / _numOfColumnsByDefault);
                    RecalculateHeightOfGridview(numberOfLines, OtherPassengersList);
                }

                phoneEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = _maxLenght });
                emailEntry.Entry.Focused += Entry_Focused;
                phoneEntry.Entry.Focused += Entry_Focused;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            vm.PropertyChanged -= ViewModel_PropertyChanged;
            BeneficiaryList.ItemSelected -= BeneficiaryList_ItemSelected;
            OtherPassengersList.ItemSelected -= OtherPassengersList_ItemSelected;
            // Clears the phone entry's behaviors so that the validator added on each appearance
            // doesn't stack.
            phoneEntry.Entry.Behaviors.Clear();
            emailEntry.Entry.Focused -= Entry_Focused;
            phoneEntry.Entry.Focused -= Entry_Focused;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(vm.Beneficiaries))
            {
                RecalculateHeightOfBeneficiariesGridview();
            }

            if (e.PropertyName == nameof(vm.OtherPassengers))
            {
                int numberOfLines = (int)Math.Ceiling(vm.OtherPassengers.Count / _numOfColumnsByDefault);
                RecalculateHeightOfGridview(numberOfLines, OtherPassengersList);
            }

            // Scrolls only when the flag has just become true, not when the dialog is hidden.
            if (e.PropertyName == nameof(vm.IsErrorDialogVisible)
                && (BindingContext.DataContext as TravelsPaxViewModel).IsErrorDialogVisible)
            {
                ScrollViewVertical.ScrollToAsync(StackMargin, Xamarin.Forms.ScrollToPosition.End, true);
            }
        }

        /// <summary>
        /// As the listview that contains the beneficiaries and passengers is being updated
        /// with each entry, we need deselect both lists so they're not marked
        /// </summary>
        private void BeneficiaryList_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            BeneficiaryList.SelectedItem = null;
        }

        private void OtherPassengersList_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            OtherPassengersList.SelectedItem = null;
        }

        private void Entry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (sender is Xamarin.Forms.Entry currEntry)
            {
                ScrollViewVertical.ScrollToAsync(currEntry, Xamarin.Forms.ScrollToPosition.Start, true);
            }
        }

        /// <summary>
        /// Up to three beneficiaries fit on one line. More than three take ceil(count / 3) lines,
        /// so 4 to 6 beneficiaries take 2 lines.
        /// </summary>
        private void RecalculateHeightOfBeneficiariesGridview()
        {
            if (vm.Beneficiaries.Count > _numOfColumnsByDefault)
            {
                int numberOfLines = (int)Math.Ceiling(vm.Beneficiaries.Count / _numOfColumnsByDefault);
                RecalculateHeightOfGridview(numberOfLines, BeneficiaryList);
            }
            else
            {
                RecalculateHeightOfGridview(1, BeneficiaryList);
                // The |= leaves the label visible once shown; it is switched on only when there is
                // exactly one beneficiary.
                LabelRemainderAddBeneficiaries.IsVisible |= vm.Beneficiaries.Count() == 1;
            }
        }

        /// <summary>
        /// Height is row height times lines, truncated to an int, plus the offset: a 100.5 row
        /// height with 3 lines gives 301 + 20 = 321. Each item is at least a third of the grid's
        /// current width, so a 360-wide grid gives 120.
        /// </summary>
        private void RecalculateHeightOfGridview(int numberOfLines, GridView grid)
        {
            var iHeigth = (int)(grid.RowHeightTodo * numberOfLines);
            grid.HeightRequest = (double)iHeigth + _listOffset;
            _gridPassWidth = grid.Width;
            var gridSize = (int)Math.Truncate(_gridPassWidth / _numOfColumnsByDefault);
            grid.MinItemWidth = gridSize;
        }

        /// <summary>
        /// Turns off pull-to-refresh and any running refresh indicator on both grids.
        /// </summary>
        private void SetRefreshToFalse()
        {
            BeneficiaryList.IsPullToRefreshEnabled = false;
            BeneficiaryList.IsRefreshing = false;
            OtherPassengersList.IsPullToRefreshEnabled = false;
            OtherPassengersList.IsRefreshing = false;
        }
    }
}
