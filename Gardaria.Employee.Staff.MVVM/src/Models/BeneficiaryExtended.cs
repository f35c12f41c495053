/*
 * Wraps a Beneficiary for a passenger list cell, adding selection state and a cell type, and
 * derives display text and an age category from it. Setting Value raises change notices for every
 * property, because the name, document and birthday values all read through it. Toggling selection
 * also re-raises PassengerTypeSelection, which combines the selection with BeneficiaryType. The
 * static age conversion classifies a birth date against a departure date by day count. The
 * instance variant and the label variant both route through it.
 */
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.Resources.Helpers;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using AppResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    /// <summary>
    /// Beneficiary extended model. It saves the cell selectiond state.
    /// </summary>
    public class BeneficiaryExtended : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Default baby price.
        /// </summary>
        public static readonly int BabyPrice = 0;

        /// <summary>
        /// Beneficiary information.
        /// </summary>
        private Beneficiary _value;

        /// <summary>
        /// Setting Value raises change notices for all properties. Name, Surname, FullName,
        /// Document and Birthday all read through Value and have no setters of their own.
        /// </summary>
        public Beneficiary Value
        {
            get => _value;
            protected set
            {
                _value = value;
                RaiseAllPropertiesChanged();
            }
        }

        public string Name
        {
            get
            {
                // A beneficiary with a name shows that name. Without one, a
                // BeneficiaryPassengerAddNewPax cell shows the localized add-new-passenger label,
                // and any other cell type shows an empty string.
                if (Value != null && Value?.Name != null)
                {
                    return Value?.Name;
                }

                if (TypeOfBeneficiary != PassengerCellType.BeneficiaryPassengerAddNewPax)
                {
                    return string.Empty;
                }

                return AppResources.Travels_Add_New_Pax;
            }
        }

        public string Surname => Value?.Surname ?? string.Empty;

        /// <summary>
        /// Joined with one space, so an item with no beneficiary and an empty name yields a single
        /// space.
        /// </summary>
        public string FullName => $"{Name} {Surname}";

        public string Document => Value?.Document ?? string.Empty;

        /// <summary>
        /// With no beneficiary this is default(DateTime), which
        /// ConvertDateTimeToBeneficiaryTypeEnum treats as Adult.
        /// </summary>
        public DateTime Birthday => Value?.Birthday ?? default;

        /// <summary>
        /// Backing field for the <see cref="IsNewBeneficiary" /> property.
        /// </summary>
        private bool _isNewBeneficiary;

        public bool IsNewBeneficiary
        {
            get => _isNewBeneficiary;
            protected set => SetProperty(ref _isNewBeneficiary, value);
        }

        public BeneficiaryType BeneficiaryType { get; set; }

        private PassengerCellType _typeOfBeneficiary;

        public PassengerCellType TypeOfBeneficiary
        {
            get => _typeOfBeneficiary;

            protected set => SetProperty(ref _typeOfBeneficiary, value);
        }

        /// <summary>
        /// Backing field for the <see cref="IsBeneficiarySelected" /> property.
        /// </summary>
        private bool _isBeneficiarySelected;

        public bool IsBeneficiarySelected
        {
            get
            {
                return _isBeneficiarySelected;
            }

            set
            {
                SetProperty(ref _isBeneficiarySelected, value);
                // PassengerTypeSelection derives from the selection, so it gets a change notice too.
                RaisePropertyChanged(nameof(PassengerTypeSelection));
            }
        }

        public PassengerTypeAndSelection PassengerTypeSelection
        {
            get
            {
                // Infant, Child and Teen map to their own pair of values. Any other
                // BeneficiaryType, Adult included, falls to the adult pair.
                switch (BeneficiaryType)
                {
                    case BeneficiaryType.Infant:
                        return IsBeneficiarySelected ? PassengerTypeAndSelection.InfantSelected : PassengerTypeAndSelection.Infant;
                    case BeneficiaryType.Child:
                        return IsBeneficiarySelected ? PassengerTypeAndSelection.ChildSelected : PassengerTypeAndSelection.Child;
                    case BeneficiaryType.Teen:
                        return IsBeneficiarySelected ? PassengerTypeAndSelection.TeenSelected : PassengerTypeAndSelection.Teen;
                    default:
                        return IsBeneficiarySelected ? PassengerTypeAndSelection.AdultSelected : PassengerTypeAndSelection.Adult;
                }
            }
        }

        /// <summary>
        /// Constructor for a <see cref="BeneficiaryExtended"/>.
        /// </summary>
        /// <param name="beneficiary">Beneficiary.</param>
        /// <param name="isNewBeneficiary">Is a new beneficiary.</param>
        /// <param name="passengerCellTypeEnum">Passenger Cell type.</param>
        public BeneficiaryExtended(Beneficiary beneficiary = null, bool isNewBeneficiary = false, PassengerCellType passengerCellTypeEnum = PassengerCellType.BeneficiaryPassengerExtended)
        {
            Value = beneficiary;
            IsNewBeneficiary = isNewBeneficiary;
            // New beneficiaries start selected. The OR assignment leaves existing ones unselected,
            // and going through the setter also raises the PassengerTypeSelection notice.
            IsBeneficiarySelected |= isNewBeneficiary;
            TypeOfBeneficiary = passengerCellTypeEnum;
        }

        /// <summary>
        /// Classifies this beneficiary's own Birthday against the given date. A missing birthday
        /// counts as Adult instead of being measured from the year-one default.
        /// </summary>
        public BeneficiaryType ConvertDateTimeToBeneficiaryTypeEnum(DateTime date)
        {
            if (Birthday == default)
            {
                return BeneficiaryType.Adult;
            }

            return ConvertAgeToBeneficiaryTypeEnum(Birthday, date);
        }

        public static BeneficiaryType ConvertAgeToBeneficiaryTypeEnum(DateTime birthdate, DateTime departure)
        {
            // Days are rounded half to even, and fractional spans come from time-of-day parts. A
            // span of 729.5 days becomes 730 and falls in Child, while 728.5 becomes 728 and stays
            // Infant.
            var totalDays = Math.Round(departure.Subtract(birthdate).TotalDays, MidpointRounding.ToEven);
            // The ranges are inclusive and contiguous from 0: 0–729 is Infant, 730–4382 is Child
            // and 4383–5843 is Teen. Anything above that is Adult, and so is a negative span where
            // birth follows departure.
            if (totalDays >= 0 && totalDays <= 729)
            {
                return BeneficiaryType.Infant;
            }

            if (totalDays >= 730 && totalDays <= 4382)
            {
                return BeneficiaryType.Child;
            }

            if (totalDays >= 4383 && totalDays <= 5843)
            {
                return BeneficiaryType.Teen;
            }

            return BeneficiaryType.Adult;
        }

        /// <summary>
        /// Uses the same classification as ConvertAgeToBeneficiaryTypeEnum, with the second date as
        /// the reference, and returns the localized label for the resulting category.
        /// </summary>
        internal static string GetStringConvertAgeToBeneficiaryTypeEnum(DateTime dayOfBirth, DateTime birthdateMaxDateAvailable)
        {
            var result = ConvertAgeToBeneficiaryTypeEnum(dayOfBirth, birthdateMaxDateAvailable);
            switch (result)
            {
                case BeneficiaryType.Infant: return AppResources.Infant;
                case BeneficiaryType.Child: return AppResources.Child;
                case BeneficiaryType.Teen: return AppResources.Teen;
                default: return AppResources.Adult;
            }
        }
    }
}
