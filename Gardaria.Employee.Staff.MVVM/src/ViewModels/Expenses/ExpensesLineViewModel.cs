/*
 * Edits one expense line that arrives by navigation and hands it back on close. Prepare keeps two
 * copies of the parameter: InputParameter stays as received and is used for lookups, while
 * _actualLine collects the edits made through the property setters and the two selection screens.
 * SetFieldsValidations finds the collective expense type that matches the chosen subtype, or the
 * general one, and from it decides which fields are required, whether the cost is fixed or
 * computed from km, and whether the reason picker exists. Saving validates the fields, may compute
 * the km cost, and closes with the line; closing without saving returns null instead. Prepare must
 * run before any setter that writes to _actualLine, because that field stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.MVVM.ViewModels;
using static Gardaria.Employee.MVVM.ViewModels.SelectionViewModel;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.Validation;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpensesLineViewModel : BaseStaffViewModel, IExpensesLineViewModel, IMvxViewModel<ExpenseLine, ExpenseLine>
    {
        #region Members

        private readonly IManagementExpenses _managementExpenses;
        /// <summary>
        /// Starts true; SetFieldsValidations sets it false whenever the matched expense type has a
        /// nonzero unit price.
        /// </summary>
        bool _isCostEditable = true;
        /// <summary>
        /// Working copy built in Prepare; setters, pickers and SetFieldsValidations write into it,
        /// and CmdSaveLine returns it to the caller.
        /// </summary>
        private ExpenseLine _actualLine;
        private ObservableCollection<Gardaria.Employee.Entities.DataModel.ReportSection> _detailExpenseSections;
        /// <summary>
        /// Filled in Prepare only when the line offers subtypes; it feeds the subtype picker and
        /// the cost limit lookup and is otherwise null.
        /// </summary>
        private List<CollectiveExpenseTypeModel> expenseSubTypes;
        private bool _isDateFocused;
        private bool _isSubtypeAvailable;
        private bool _isExpedientRequired;
        private bool _isISONumberRequired;
        private bool _isKm;

        #endregion

        #region Properties      

        /// <summary>
        /// Copy of the navigation parameter that edits never touch; subtype preselection, type
        /// lookups and the km reset all read from it.
        /// </summary>
        private ExpenseLine InputParameter { get; set; }
        public bool IsCostEditable
        {
            get
            {
                return _isCostEditable;
            }
            set
            {
                SetProperty(ref _isCostEditable, value);
            }
        }
        public bool IsDateFocused
        {
            get
            {
                return _isDateFocused;
            }
            set
            {
                SetProperty(ref _isDateFocused, value);
            }
        }
        public bool IsSubtypeAvailable
        {
            get
            {
                return _isSubtypeAvailable;
            }
            set
            {
                SetProperty(ref _isSubtypeAvailable, value);
            }
        }
        public bool IsExpedientRequired
        {
            get
            {
                return _isExpedientRequired;
            }
            set
            {
                SetProperty(ref _isExpedientRequired, value);
            }
        }
        public bool IsISONumberRequired
        {
            get
            {
                return _isISONumberRequired;
            }
            set
            {
                SetProperty(ref _isISONumberRequired, value);
            }
        }
        public bool IsKm
        {
            get
            {
                return _isKm;
            }
            set
            {
                SetProperty(ref _isKm, value);
            }
        }
        private ValidatableObject<string> _subtype;
        public ValidatableObject<string> Subtype
        {
            get
            {
                return _subtype;
            }
            set
            {
                SetProperty(ref _subtype, value);
            }
        }

        /// <summary>
        /// Always true, so the change notifications raised for it never change its value; the real
        /// gate on saving is IsValid inside SaveExpenseLine.
        /// </summary>
        public bool IsButtonEnabled
        {
            get
            {
                return true;
            }
        }

        private string _menuTitle;
        public string MenuTitle
        {
            get
            {
                // Falls back to the new-line title until Prepare switches to the draft title for a
                // line that already has a subtype.
                return _menuTitle ?? AppResources.Expenses_NewExpensesLineTitlePage;
            }

            set
            {
                SetProperty(ref _menuTitle, value);
            }
        }

        private ValidatableObject<int> _km;
        public ValidatableObject<int> Km
        {
            get
            {
                return _km;
            }
            set
            {
                SetProperty(ref _km, value);
                // IsValid is read here without calling Validate, so it reflects the last
                // validation run; the value reaches the line only when that state is valid.
                if (Km?.IsValid ?? false)
                {
                    _actualLine.Km = Km?.Value;
                    RaisePropertyChanged(nameof(IsButtonEnabled));
                }

            }
        }

        private ValidatableObject<string> _iso;
        public ValidatableObject<string> ISO
        {
            get
            {
                return _iso;
            }
            set
            {
                SetProperty(ref _iso, value);
                if (ISO.IsValid)
                {
                    _actualLine.IsoNumber = ISO?.Value;
                    RaisePropertyChanged(nameof(IsButtonEnabled));
                }
            }
        }
        private ValidatableObject<string> _expedient;
        public ValidatableObject<string> Expedient
        {
            get
            {
                return _expedient;
            }
            set
            {
                SetProperty(ref _expedient, value);
                if (Expedient.IsValid)
                {
                    _actualLine.Expedient = Expedient?.Value;
                    RaisePropertyChanged(nameof(IsButtonEnabled));
                }
            }
        }
        private ValidatableObject<string> _reason;
        public ValidatableObject<string> Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                // Copies the value into the existing object instead of replacing it, which keeps
                // the Validations list set by SetFieldsValidations; a null value is never copied
                // to the line.
                _reason.Value = value?.Value;
                RaisePropertyChanged(nameof(Reason));
                if (Reason.IsValid && Reason.Value != null)
                {
                    _actualLine.Reason = Reason?.Value;
                    RaisePropertyChanged(nameof(IsButtonEnabled));
                }
            }
        }
        private ValidatableObject<string> _cost;
        public ValidatableObject<string> Cost
        {
            get
            {
                return _cost;
            }
            set
            {
                // Commas become dots, so a typed "12,50" is validated and parsed as "12.50".
                _cost.Value = value?.Value?.Replace(",", ".");
                Cost.Validate();
                if (Cost.IsValid && Cost.Value != null)
                {
                    decimal aux;
                    // TryParse with the current culture only decides whether to parse; the stored
                    // amount comes from the English-culture parse, where "." is the decimal point,
                    // so "12.50" stores 12.50. Invalid or unparsable text stores 0.
                    if (decimal.TryParse(_cost?.Value, out aux))
                        _actualLine.Cost = decimal.Parse(_cost?.Value, System.Globalization.CultureInfo.CreateSpecificCulture("EN"));
                    else
                        _actualLine.Cost = 0;
                }
                else _actualLine.Cost = 0;

                RaisePropertiesChanged(nameof(IsButtonEnabled));

            }
        }

        private ValidatableObject<DateTime?> _date;
        public ValidatableObject<DateTime?> Date
        {
            get
            {
                return _date;
            }
            set
            {
                // Like Reason, this writes into the existing object so its rules survive; only a
                // valid, non-null date is copied to the line.
                _date.Value = value?.Value;
                Date.Validate();
                if (Date.IsValid)
                    if (Date.Value != null)
                    {
                        _actualLine.Date = Date?.Value ?? DateTime.MinValue;
                        RaisePropertiesChanged(nameof(IsButtonEnabled));
                    }
            }
        }

        public DateTime MinDateAvailable
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Upper bound is evaluated on each read, so it moves with the clock.
        /// </summary>
        public DateTime MaxDateAvailable
        {
            get
            {
                return DateTime.Today;
            }
        }
        public IMvxAsyncCommand CmdSaveLine
        {
            get
            {
                // Each read builds a new command; the lambda reads _actualLine when it runs, not
                // when the command is created.
                return new MvxAsyncCommand(() => SaveExpenseLine(_actualLine));
            }
        }
        /// <summary>
        /// Assigned by SetFieldsValidations: a command only for expense type code "IOP", null for
        /// every other type.
        /// </summary>
        public IMvxAsyncCommand CmdDoReason { get; private set; }

        public IMvxAsyncCommand CmdDoSubtype
        {
            get
            {
                return new MvxAsyncCommand(DoSubtype);
            }
        }
        #endregion

        #region Inits


        /// <summary>
        /// Every editor object is created here so that Prepare and the setters can write .Value
        /// without null checks.
        /// </summary>
        public ExpensesLineViewModel()
        {
            _managementExpenses = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _subtype = new ValidatableObject<string>();
            _reason = new ValidatableObject<string>();
            _cost = new ValidatableObject<string>();
            _date = new ValidatableObject<DateTime?>();
            _km = new ValidatableObject<int>();
            _iso = new ValidatableObject<string>();
            _expedient = new ValidatableObject<string>();
        }


        public void Prepare(ExpenseLine parameter)
        {
            // Any exception is written to the console and swallowed, which can leave the view
            // model partly initialised.
            try
            {
                // A separate copy from _actualLine, so the original values stay available after
                // edits.
                InputParameter = new ExpenseLine(parameter);

                // When the line offers any subtypes, the collective types become the picker source
                // and the subtype field is shown and, later, required.
                if (parameter.SubTypesAvailables?.Any() == true)
                {
                    expenseSubTypes = parameter.CollectiveExpenseTypes.ToList();
                    IsSubtypeAvailable = true;
                }
                if (InputParameter.ExpenseSubType != null)
                {
                    MenuTitle = AppResources.Expenses_DraftExpensesLineTitlePage;
                }

                // Editors are prefilled only if some field differs from its default; a new line
                // with no date, zero km and cost, empty reason, and null ISO and subtype leaves
                // them empty.
                if (InputParameter.Date != default(DateTime) || InputParameter.Km != default(decimal) || (InputParameter.Cost != decimal.Zero)
                    || !string.IsNullOrEmpty(InputParameter.Reason) || InputParameter.IsoNumber != null || InputParameter.ExpenseSubType != null)
                {
                    Date.Value = InputParameter.Date;
                    // The decimal km is truncated to int, so 12.7 becomes 12.
                    Km.Value = (int)(InputParameter?.Km ?? 0);
                    Cost.Value = InputParameter.Cost.ToString();
                    Reason.Value = InputParameter.Reason;
                    ISO.Value = InputParameter.IsoNumber;
                    Expedient.Value = InputParameter.Expedient;
                    Subtype.Value = InputParameter.ExpenseSubType?.Name;
                }

                // Built before SetFieldsValidations because that method reads
                // _actualLine.ExpenseSubType to pick the expense type.
                _actualLine = new ExpenseLine(parameter);
                SetFieldsValidations();
                RaisePropertyChanged(nameof(IsButtonEnabled));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Returns false and stays on screen when a check fails; otherwise it closes with the line
        /// as the navigation result.
        /// </summary>
        public async Task<bool> SaveExpenseLine(ExpenseLine line)
        {
            if (!IsValid())
                return false;
            
            // Runs after validation, so Km has already passed its rules when the cost is computed.
            CalculateCostByKmIfNeeded(line);
            
            return await _navigationService.Close(this, line);
        }

        /// <summary>
        /// Uses the same subtype-or-general lookup as SetFieldsValidations and sets cost = unit
        /// price × km, e.g. 0.19 × 120 = 22.80, overwriting any typed cost.
        /// </summary>
        private void CalculateCostByKmIfNeeded(ExpenseLine line)
        {
            if (IsKm)
            {
                CollectiveExpenseTypeModel cls = _actualLine.ExpenseSubType?.Id != null
                    ? InputParameter.CollectiveExpenseTypes.Where(c => c.ExpenseSubType.Id == _actualLine.ExpenseSubType.Id).FirstOrDefault()
                    : InputParameter.GeneralCollectiveExpenseType;
                line.Cost = cls.ExpenseType.UnitPrice.Value * Km.Value;
            }
        }

        protected override Task DoCloseAsync()
        {
            // The null result tells the caller that nothing was saved.
            return NavigationService.Close(this, (ExpenseLine)null);
        }

        /// <summary>
        /// Lists the reasons of the input's expense type; each item keeps the reason entry as its
        /// Value, which is later cast back to KeyValuePair&lt;int, string&gt;, so the entries must
        /// have that type.
        /// </summary>
        async Task DoReason()
        {
            if (InputParameter == null) return;

            List<ListItem> items = new List<ListItem>();
            InputParameter inputParameter;
            foreach (var reason in InputParameter.ExpenseType.Reasons)
            {
                items.Add(new ListItem { Value = reason, Caption = reason.Value });
            }

            inputParameter = new InputParameter
            {
                ItemList = items,
                Title = AppResources.Expenses_Concepts,
                MaxSelectedItems = 1
            };

            // Date focus is cleared before opening the selection screen, in the same way as in
            // DoSubtype.
            IsDateFocused = false;
            var result = await _navigationService.Navigate<SelectionViewModel, InputParameter, List<ListItem>>(inputParameter);

            // A null result or no selected item leaves the reason unchanged; Validate still runs
            // so an empty reason shows its error.
            var selectedItem = result?.FirstOrDefault(x => x.IsSelected);
            if (selectedItem != null)
            {
                Reason.Value = ((KeyValuePair<int, string>)selectedItem.Value).Value.ToString();
                _actualLine.Reason = Reason.Value;
                RaisePropertiesChanged(nameof(Reason));
                RaisePropertiesChanged(nameof(IsButtonEnabled));
            }
            Reason.Validate();
        }

        /// <summary>
        /// Preselects the subtype whose id matches the original input, not the current pick;
        /// exceptions are logged and swallowed.
        /// </summary>
        async Task DoSubtype()
        {
            try
            {
                if (InputParameter == null) return;

                var subtypeList = expenseSubTypes
                    .Select(e => new ListItem
                    {
                        Value = e.ExpenseSubType.Id,
                        Caption = e.ExpenseSubType.Name,
                        Item = e.ExpenseSubType,
                        IsSelected = e.ExpenseSubType.Id == InputParameter.ExpenseSubTypeId,
                    }).ToList();

                var inputParameter = new InputParameter
                {
                    ItemList = subtypeList,
                    Title = AppResources.Expenses_Subtype,
                    MaxSelectedItems = 1
                };
                IsDateFocused = false;
                var result = await _navigationService.Navigate<SelectionViewModel, InputParameter, List<ListItem>>(inputParameter);

                var selectedItem = result?.FirstOrDefault(x => x.IsSelected);
                if (selectedItem != null)
                {
                    Subtype.Value = selectedItem.Caption;
                    _actualLine.ExpenseSubType = (ExpenseSubTypeModel)selectedItem.Item;
                    RaisePropertiesChanged(nameof(Subtype));
                    RaisePropertiesChanged(nameof(IsButtonEnabled));
                    // A different subtype can map to a different expense type, so required fields,
                    // fixed cost, km mode and the reason command are all recomputed.
                    SetFieldsValidations();
                }
                Subtype.Validate();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// With no subtype chosen, the general collective type is used; when the lookup yields
        /// null, only the reason, date and subtype rules are set before returning.
        /// </summary>
        void SetFieldsValidations()
        {
            var collectiveExpenseTypeModel = _actualLine.ExpenseSubType?.Id != null
                ? InputParameter.CollectiveExpenseTypes.Where(c => c.ExpenseSubType.Id == _actualLine.ExpenseSubType.Id).FirstOrDefault()
                : InputParameter.GeneralCollectiveExpenseType;

            var isEmptyMessage = AppResources.Expenses_Line_Error_Empty;
            // One list instance is shared by the reason, subtype, expedient and ISO editors.
            var rulesReason = new List<IValidationRule<string>>
            {
                new IsNotNullOrEmptyRule<string> { ValidationMessage =  isEmptyMessage}
            };
            var dateMessage = AppResources.Expenses_Line_Error_Date_Incorrect;
            Reason.Validations = rulesReason;
            Date.Validations = new List<IValidationRule<DateTime?>>
                     {
                        new ObjectIsNotNullRule<DateTime?>{ ValidationMessage = isEmptyMessage },
                        new GreaterThan3MonthsRule<DateTime?>{ ValidationMessage = dateMessage },
                     };
            // Subtype rules are assigned only when Prepare found subtypes, matching the check in
            // IsValid.
            if (IsSubtypeAvailable)
                Subtype.Validations = rulesReason;



            if (collectiveExpenseTypeModel == null) return;

            IsExpedientRequired = collectiveExpenseTypeModel.ExpenseType.NeedExpedient;
            IsISONumberRequired = collectiveExpenseTypeModel.ExpenseType.NeedISONumber;
            // Rules are only ever assigned here, never removed; IsValid checks the required flags,
            // so leftover rules on a field that is no longer required are not evaluated at save.
            if (IsExpedientRequired)
                Expedient.Validations = rulesReason;
            if (IsISONumberRequired)
                ISO.Validations = rulesReason;
            IsKm = collectiveExpenseTypeModel.ExpenseType.IsKm;
            // Resets the km editor to the original input's km on every run, including after a
            // subtype change; it writes .Value directly, so the Km setter and _actualLine.Km are
            // not involved.
            Km.Value = (int)(InputParameter?.Km ?? 0);

            var formatErrorMessage = AppResources.Expenses_Line_Error_Format;
            if (IsKm)
            {
                var rulesKm = new List<IValidationRule<int>>
                {
                    new IsNotNullOrEmptyRule<int> { ValidationMessage =  isEmptyMessage},
                    new MoreThanZeroRule<int> { ValidationMessage =  formatErrorMessage },
                };
                Km.Validations = rulesKm;
            }


            // Only the expense type with code "IOP" gets a reason picker.
            if (collectiveExpenseTypeModel.ExpenseType.Code == "IOP")
            {
                CmdDoReason = new MvxAsyncCommand(DoReason);
            }
            else
                CmdDoReason = null;

            // A unit price of, say, 15 gives a fixed cost: the editor shows "15.00", the line cost
            // becomes 15, and the editor is locked by IsCostEditable.
            var fixedCost = collectiveExpenseTypeModel.ExpenseType.UnitPrice != null && collectiveExpenseTypeModel.ExpenseType.UnitPrice != 0;

            if (fixedCost)
            {
                Cost.Value = collectiveExpenseTypeModel.ExpenseType.UnitPrice?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                _actualLine.Cost = collectiveExpenseTypeModel.ExpenseType.UnitPrice.Value;
                RaisePropertyChanged(nameof(Cost));
            }
            else
            {
                var rulesCost = new List<IValidationRule<string>>
                 {
                     new IsNotNullOrEmptyRule<string> { ValidationMessage =  isEmptyMessage},
                     new IsValidDecimalRule<string> { ValidationMessage = formatErrorMessage },
                     new MoreThanZeroRule<string> { ValidationMessage = formatErrorMessage },
                 };
                // The limit comes from the collective type that matches the current subtype; a
                // LimitPrice of 50 adds a MaxValueRule built from the price's own string, with the
                // message showing "50.00".
                var limitType = expenseSubTypes?.FirstOrDefault(et => et.ExpenseSubType?.Id == _actualLine.ExpenseSubType?.Id);
                if (limitType?.ExpenseType is ExpenseTypeModel &&
                    limitType?.ExpenseType?.LimitPrice != null)
                {
                    var msgMax = string.Format(AppResources.Expenses_Line_Error_Limit, limitType.ExpenseType.LimitPrice.Value.ToString("0.00") ?? string.Empty);
                    rulesCost.Add(new MaxValueRule<string>(limitType.ExpenseType.LimitPrice.ToString()) { ValidationMessage = msgMax });
                }
                Cost.Validations = rulesCost;
            }
            IsCostEditable = !fixedCost;
        }

        /// <summary>
        /// Optional fields are checked one at a time and stop at the first failure, so later
        /// optional fields show no error. Reason, date and cost are combined with the
        /// non-short-circuit &amp;, so all three always validate and show their errors.
        /// </summary>
        bool IsValid()
        {
            bool res = true;

            if (IsISONumberRequired & res)
                res = ISO?.Validate() ?? false;

            if (IsExpedientRequired && res)
                res = Expedient?.Validate() ?? false;

            if (IsKm && res)
                res = Km?.Validate() ?? false;

            if (IsSubtypeAvailable && res)
                res = Subtype?.Validate() ?? false;

            res = res & (Reason?.Validate() ?? false) &
                      (Date?.Validate() ?? false) &
                      (Cost?.Validate() ?? false);
            return res;
        }


        #endregion

    }
}
