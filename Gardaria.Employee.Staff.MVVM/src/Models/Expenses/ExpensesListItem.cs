/*
 * Wraps an Expense entity as a bindable row for expense lists. Most properties are read-only
 * projections of the wrapped entity that fall back to defaults when the entity or a field is null.
 * Replacing Value refreshes every one of them at once. Name, title, cost, id and the commands are
 * stored separately and notify one by one. State drives the icon and the three swipe properties,
 * which have to stay in step.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Expenses
{
    public class ExpensesListItem : MvxNotifyPropertyChanged
    {
        private Guid? _id;
        private Expense _value;

        /// <summary>
        /// Setting Value raises change notification for all properties, because the projections
        /// below have no backing fields and cannot notify on their own.
        /// </summary>
        public Expense Value
        {
            get => _value;
            set
            {
                _value = value;
                this.RaiseAllPropertiesChanged();
            }
        }

        private decimal _coste;
        private string _employeeName;
        private string _title;

        public string RequestNumber => _value?.Numero ?? string.Empty;

        public string RequestDateLong
            => DateTimeToDateString(_value?.Fecha) ?? string.Empty;

        /// <summary>
        /// The invariant culture keeps the slashes whatever the device culture: the 5th of March
        /// formats as "05/03/" followed by the four-digit year.
        /// </summary>
        public string RequestDateShort =>
            _value?.Fecha?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) ?? string.Empty;

        /// <summary>
        /// Falls back to DateTime.Now, so it is never null despite the nullable type; a missing
        /// date yields the current moment.
        /// </summary>
        public DateTime? OrdenableDate => _value?.Fecha ?? DateTime.Now;
        public string CreatedBy => _value?.EmployeeName ?? string.Empty;
        public string CostCenter => _value?.Ceco?.DisplayName ?? string.Empty;
        public string Base => _value?.Base?.BaseName ?? string.Empty;

        /// <summary>
        /// A missing entity or status defaults to Pending, so State is never null, and such rows
        /// show the pending icon and the cancel swipe.
        /// </summary>
        public ExpenseStatus? State => _value?.Estado ?? ExpenseStatus.Pending;

        public string StateIcon => AssingStateIcon(State);

        public string Comment => _value?.Comentario ?? string.Empty;

        public string RejectedComment => _value?.ComentarioRechazo ?? string.Empty;

        public double AttachedDocuments => Convert.ToDouble(_value?.Adjuntos?.Count);

        public bool HasAttachedDocuments => _value?.Adjuntos?.Count > 0;

        /// <summary>
        /// Reads _value without a null check, so an entity must be set first, either through a
        /// constructor or through Value. It rounds half away from zero to two decimals, so 12.345
        /// becomes 12.35, then formats with N2 under the current culture and appends the euro sign;
        /// a null Importe returns a fixed zero string.
        /// </summary>
        public string Amount
        {
            get
            {
                if (_value.Importe.HasValue)
                {
                    var amount = Math.Round(
                            _value.Importe.Value, 2, MidpointRounding.AwayFromZero);
                    return string.Format("{0:N2} €", amount);
                }

                return "0,00 €";
            }
        }

        public string OwnerName => _value?.EmployeeName ?? string.Empty;

        public string ResponsableName => _value?.AprobadorName ?? string.Empty;

        /// <summary>
        /// A null UserCanApprove counts as false; like Amount, this getter dereferences _value
        /// directly.
        /// </summary>
        public bool IsApprover
        {
            get
            {
                if (_value.UserCanApprove.HasValue)
                {
                    return _value.UserCanApprove.Value;
                }

                return false;
            }
        }

        public string Numero => _value?.Numero ?? string.Empty;

        /// <summary>
        /// SetProperty raises PropertyChanged only when the new value differs, and a change to
        /// Value refreshes these bindings as well.
        /// </summary>
        public string EmployeeName
        {
            get => _employeeName;
            set => SetProperty(ref _employeeName, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public decimal Coste
        {
            get => _coste;
            set => SetProperty(ref _coste, value);
        }

        public Guid? Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public IMvxAsyncCommand<ExpensesListItem> SwipeItemSelectedCommand { get; set; }
        public IMvxAsyncCommand<ExpensesListItem> ItemSelectedCommand { get; set; }

        public string SwipeItemSelectedSvgIcon
        {
            get
            {
                // Pending offers a cancel action; Draft and Cancelled offer delete; every other
                // status gets no icon, colour or label.
                if (State != null && State == ExpenseStatus.Pending)
                {
                    return "cancel-white.svg";
                }
                else if (State != null && State == ExpenseStatus.Draft || State == ExpenseStatus.Cancelled)
                {
                    return "trash-booking-white.svg";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Uses the same branching as SwipeItemSelectedSvgIcon, so a status gets a colour exactly
        /// when it gets an icon; SwipeLabelAction follows the same pattern, and all three must
        /// change together.
        /// </summary>
        public string SwipeBackgroundColor
        {
            get
            {
                if (State != null && State == ExpenseStatus.Pending)
                {
                    return "#D2460C";
                }
                else if (State != null && State == ExpenseStatus.Draft || State == ExpenseStatus.Cancelled)
                {
                    return "#FF0000";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string SwipeLabelAction
        {
            get
            {
                if (State != null && State == ExpenseStatus.Pending)
                {
                    return AppResources.Expenses_Swipe_Cancel_Label;
                }
                else if (State != null && State == ExpenseStatus.Draft || State == ExpenseStatus.Cancelled)
                {
                    return AppResources.Expenses_Swipe_Delete_Label;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Leaves _value null: the null-conditional projections then return their defaults, but
        /// Amount and IsApprover need an entity set through Value first.
        /// </summary>
        public ExpensesListItem()
        {

        }



        /// <summary>
        /// Id is taken from the entity's ExpenseId and stored separately, so it notifies through
        /// SetProperty.
        /// </summary>
        public ExpensesListItem(Expense value)
        {
            _value = value;
            _value.Ceco = new CecoModel();
            _value.Ceco = value.Ceco;

            Id = value.ExpenseId;
            RaisePropertyChanged();
        }

        /// <summary>
        /// Builds a new Expense from the given parts. The cost goes straight into the backing field
        /// without notification, and Id stays null.
        /// </summary>
        public ExpensesListItem(decimal cost, string comment, DateTime? ordenableDate,
            ExpenseStatus? state, string createdBy)
        {
            _coste = cost;
            _value = new Expense();
            _value.Comentario = comment;
            _value.Fecha = ordenableDate;
            _value.Estado = state;
            _value.EmployeeName = createdBy;
        }

        /// <summary>
        /// Builds a long date from current-culture abbreviations, with dots removed and the first
        /// letter capitalised, so "mon." becomes "Mon". The day has no leading zero and the year
        /// has four digits, and a null date returns null.
        /// </summary>
        private string DateTimeToDateString(DateTime? date)
        {
            if (date == null)
            {
                return null;
            }

            var weekDay = date?.ToString("ddd").Replace(".", "");
            var sundayWeekCapitalized =
                $"{char.ToUpper(weekDay[0])}{weekDay.Substring(1)}";
            int? day = date?.Day;
            var monthName = date?.ToString("MMM").Replace(".", "");
            var monthNameCapitalized =
                $"{char.ToUpper(monthName[0])}{monthName.Substring(1)}";
            var year = date?.ToString("yyyy");

            return $"{sundayWeekCapitalized} {day} {monthNameCapitalized} {year}";
        }
       

        /// <summary>
        /// Maps statuses to four icons: draft; pending, together with its two approval-stage
        /// statuses; ok for confirmed or approved; and ko for denied, rejected and both cancelled
        /// kinds. A null or unlisted status gives an empty string.
        /// </summary>
        private string AssingStateIcon(ExpenseStatus? state)
        {
            var result = "";

            if (state != null)
            {
                switch (state)
                {
                    case ExpenseStatus.Draft:
                        result = "draft-gasto.svg";
                        break;
                    case ExpenseStatus.Pending:
                    case ExpenseStatus.PendingApproval_FinaceManager:
                    case ExpenseStatus.EnSeguimientoDelApprovador:
                        result = "pending-gasto.svg";
                        break;
                    case ExpenseStatus.Confirmed:
                    case ExpenseStatus.Aprobada:
                        result = "ok-gasto.svg";
                        break;
                    case ExpenseStatus.Denied:
                    case ExpenseStatus.Rechazada:
                    case ExpenseStatus.CanceladaAutomaticamente:
                    case ExpenseStatus.Cancelled:
                        result = "ko-gasto.svg";
                        break;
                }
            }

            return result;
        }
    }
}
