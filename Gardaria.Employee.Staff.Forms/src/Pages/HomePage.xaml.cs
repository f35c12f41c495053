/*
 * Sizes the home page's modules grid to fit all its rows: on appearing it takes the HomeViewModel
 * from the binding context, listens for its Modules changes and recomputes the grid height; on
 * disappearing it stops listening.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM;
using Gardaria.Employee.Staff.MVVM.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;

namespace Gardaria.Employee.Staff.Forms.Pages
{
    [MvxContentPagePresentation(NoHistory = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : DropDownPage
    {
        private HomeViewModel _vm;

        public string ForwardImage => "forward-booking.svg";

        public HomePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


            if (this.BindingContext.DataContext is HomeViewModel vm)
            {
                _vm = vm;
                // Subscribed on each appearing and removed in OnDisappearing, so handlers don't
                // pile up across visits.
                _vm.PropertyChanged += ViewModel_PropertyChanged;

                if (_vm.Modules != null && _vm.Modules.Any())
                {
                    RecalculateHeightOfModulesGridview();
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _vm.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_vm.Modules))
            {
                RecalculateHeightOfModulesGridview();
            }
        }

        private void RecalculateHeightOfModulesGridview()
        {
            // Decimal division keeps the fraction so Ceiling counts a partly filled row; e.g. 7
            // modules in 3 columns gives 3 rows, so the height is ItemHeight * 3 + 40.
            ModulesList.HeightRequest = ModulesList.ItemHeight * (int)Math.Ceiling((decimal)_vm.Modules.Count / ModulesList.ColumnCount) + 40;
        }
    }
}
