/*
 * Lets the user pick a fixed or float expense item from a popup and writes it into the first line
 * of the selected expense reason. OpenFixedOrFloat loads an item set into _2, disables MainGrid
 * and pushes the popup. CloseFixedOrFloat applies the chosen item, reloads floats, re-enables
 * MainGrid and pops the popup, so the two commands are used in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enum;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.Resources.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpenseEditPage : BaseStaffPage
    {
        public ExpenseEditPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that _2 exists before items are added to it.
            _2.AddRange(floats);
        }
        
        /// <summary>
        /// The item set is fixed by the UNTIL_09 constant: one entry of Type 2 when it is true,
        /// otherwise two entries of Type 1.
        /// </summary>
        private List<FixedOrFloat> floats =
            ApplicationConstants.UNTIL_09
                ? new List<FixedOrFloat>()
                {
                    new FixedOrFloat()
                        {Icon = "Lounge", Type = 2, Price = "FLOAT", TextValue = "Meal", Id = 10000029, GetPrice = null},
                }
                : new List<FixedOrFloat>()
                {
                    new FixedOrFloat()
                    {
                        Price = "-52.00€", Id = 10000029, Icon = "Lounge", Type = 1, GetPrice = null,
                        TextValue = "Meal w/o Drinks"
                    },
                    new FixedOrFloat()
                        {Price = "-69.00€", Id = 10000030, Icon = "Lounge", Type = 1, GetPrice = null,},
                };

        public ICommand CloseFixedOrFloat => new Command<FixedOrFloat>(ff =>
        {
            // With no lines yet, the new line is appended at index Count - 1, which is 0. Any
            // later choice overwrites Lines[0] instead, so this popup only ever fills one line.
            if ((BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines.Count == 0)
            {
                (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines.Add(
                    new ExpenseLine()
                        {Concept = ff.TextValue, Type = (ExpenseType) ff.Type, Cost = Convert.ToDecimal(ff.PriceValue)});
                (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines[
                    (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines.Count - 1].PropertyChanged +=
                    (sender, args) => (BindingContext as ExpenseViewModel).ExpenseReasonSelected.IsDirty = true;
            }
            else
            {
                (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines[0].Concept = ff.TextValue;
                (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines[0].Type = (ExpenseType) ff.Type;
                (BindingContext as ExpenseViewModel).ExpenseReasonSelected.Lines[0].Cost =
                    Convert.ToDecimal(ff.PriceValue);
            }

            // Clearing before AddRange stops items from piling up across openings.
            _2.Children.Clear();
            _2.AddRange(floats);
            MainGrid.IsEnabled = true;
            popup.PopAllAsync(true);
        });

        public ICommand OpenFixedOrFloat => new Command<string>(s =>
        {
            _2.Children.Clear();
            // The parameter "3" selects floats, and any other string, including null, selects
            // floats2.
            _2.AddRange(s == "3" ? floats : floats2);
            MainGrid.IsEnabled = false;
            popup.PushAsync(_popupFixedOrFloat);
        });
    }
}
