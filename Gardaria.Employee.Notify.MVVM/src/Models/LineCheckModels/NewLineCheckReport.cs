/*
 * Models one line-check report as a bindable object: flag properties, two sections, a global
 * evaluation question, and a set of ValidatableObject fields for general data, two flight sectors,
 * signatures and remarks. The constructor creates every ValidatableObject wrapper first and only
 * then calls AddValidations, which appends rules to each wrapper's Validations collection;
 * reversing that order would throw on a null wrapper. Every property with a backing field goes
 * through SetProperty, so bound views are notified when a whole wrapper, section or flag is
 * replaced. The section-validity flags are only stored here; the class never computes them from
 * the rules it registers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.Models.LineCheckModels
{
    /// <summary>
    /// Inherits MvxNotifyPropertyChanged so SetProperty can compare the new value with the backing
    /// field and raise PropertyChanged only when they differ.
    /// </summary>
    public class NewLineCheckReport : MvxNotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Declared alongside the maximum as the lower end of the outcome range; the rules below
        /// refer only to the maximum.
        /// </summary>
        private const int TotalOutcomeMinValue = 0;
        /// <summary>
        /// Besides naming the top of the outcome range, this value (10) is reused as the maximum
        /// length for both sectors' aircraft and flight-number fields, so changing it changes those
        /// limits too.
        /// </summary>
        private const int TotalOutcomeMaxValue = 10;

        #endregion    
        #region Properties
        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged, so bindings will not see
        /// later changes.
        /// </summary>
        public bool IsDoubleReport { get; set; }

        /// <summary>
        /// Nullable, so "no previous sector" is null rather than a default enum member; like
        /// IsDoubleReport it raises no change notification.
        /// </summary>
        public KnownLineCheckSector? PreviousFirstSector { get; set; }

        private LineCheckSection _competencesResutSection;
        /// <summary>
        /// Not created in the constructor, so it stays null until a caller assigns a
        /// LineCheckSection.
        /// </summary>
        public LineCheckSection CompetencesResultSection
        {
            get => _competencesResutSection;
            set => SetProperty(ref _competencesResutSection, value);
        }

        private LineCheckSection _eventsSection;
        /// <summary>
        /// Also left null by the constructor; callers must assign it before reading its contents.
        /// </summary>
        public LineCheckSection EventsSection
        {
            get => _eventsSection;
            set => SetProperty(ref _eventsSection, value);
        }
        #endregion
        #region FlagsProperties

        KnownLineCheckRole _reportRole;
        /// <summary>
        /// Holds the enum's default (zero) value until assigned, since the constructor does not set
        /// it.
        /// </summary>
        public KnownLineCheckRole ReportRole
        {
            get => _reportRole;
            set => SetProperty(ref _reportRole, value);
        }

        KnownNewLineCheckSection _currentSection;
        /// <summary>
        /// Tracks which part of the report is active; it starts at the enum's default value, and
        /// SetProperty raises a notification only when the section actually changes.
        /// </summary>
        public KnownNewLineCheckSection CurrentSection
        {
            get => _currentSection;
            set => SetProperty(ref _currentSection, value);
        }


        bool _isGeneralSectionValid;
        /// <summary>
        /// This and the following validity flags start as false and are set only by outside code;
        /// nothing in this class ties them to the rule results of the fields.
        /// </summary>
        public bool IsGeneralSectionValid
        {
            get => _isGeneralSectionValid;
            set => SetProperty(ref _isGeneralSectionValid, value);
        }

        bool _isFirstSectionValid;
        public bool IsFirstSectionValid
        {
            get => _isFirstSectionValid;
            set => SetProperty(ref _isFirstSectionValid, value);
        }

        bool _isSecondSectionValid;
        public bool IsSecondSectionValid
        {
            get => _isSecondSectionValid;
            set => SetProperty(ref _isSecondSectionValid, value);
        }

        bool _isCompetencesResultSectionValid;
        public bool IsCompetencesResultSectionValid
        {
            get => _isCompetencesResultSectionValid;
            set => SetProperty(ref _isCompetencesResultSectionValid, value);
        }

        bool _isEventsSectionValid;
        public bool IsEventsSectionValid
        {
            get => _isEventsSectionValid;
            set => SetProperty(ref _isEventsSectionValid, value);
        }


        bool _isRemarksSectionValid;
        public bool IsRemarksSectionValid
        {
            get => _isRemarksSectionValid;
            set => SetProperty(ref _isRemarksSectionValid, value);
        }

        #endregion
        #region Report properties

        ValidatableObject<DateTime?> _reportDate;
        /// <summary>
        /// The wrapped value is a nullable DateTime, so an unset date is null; the
        /// ObjectIsNotNullRule added in AddValidations is meant to reject that.
        /// </summary>
        public ValidatableObject<DateTime?> ReportDate
        {
            get => _reportDate;
            set => SetProperty(ref _reportDate, value);
        }

        /// <summary>
        /// Wrapped in ValidatableObject so that the rules added in AddValidations travel with the
        /// value and its messages; replacing the wrapper would drop those rules.
        /// </summary>
        ValidatableObject<string> _pilotName;
        public ValidatableObject<string> PilotName
        {
            get => _pilotName;
            set => SetProperty(ref _pilotName, value);
        }

        ValidatableObject<string> _pilotLicense;
        public ValidatableObject<string> PilotLicense
        {
            get => _pilotLicense;
            set => SetProperty(ref _pilotLicense, value);
        }

        ValidatableObject<DateTime?> _pilotLicenseExpiry;
        public ValidatableObject<DateTime?> PilotLicenseExpiry
        {
            get => _pilotLicenseExpiry;
            set => SetProperty(ref _pilotLicenseExpiry, value);
        }

        ValidatableObject<double?> _pilotCrewId;
        /// <summary>
        /// Kept as double? even though it is an identifier; AddValidations adds an IsIntegerRule as
        /// the only check on its numeric form.
        /// </summary>
        public ValidatableObject<double?> PilotCrewId
        {
            get => _pilotCrewId;
            set => SetProperty(ref _pilotCrewId, value);
        }

        ValidatableObject<string> _base;
        public ValidatableObject<string> Base
        {
            get => _base;
            set => SetProperty(ref _base, value);
        }

        ValidatableObject<string> _supervisorName;
        public ValidatableObject<string> SupervisorName
        {
            get => _supervisorName;
            set => SetProperty(ref _supervisorName, value);
        }

        ValidatableObject<double?> _supervisorCrewId;
        /// <summary>
        /// Same numeric form as PilotCrewId, but AddValidations registers only an
        /// IsNotNullOrEmptyRule here, with no IsIntegerRule.
        /// </summary>
        public ValidatableObject<double?> SupervisorCrewId
        {
            get => _supervisorCrewId;
            set => SetProperty(ref _supervisorCrewId, value);
        }

        ValidatableObject<KnownLineCheckSector?> _firstSector;
        /// <summary>
        /// Nullable enum so that "not yet chosen" is null, which the IsNotNullOrEmptyRule in
        /// AddValidations targets.
        /// </summary>
        public ValidatableObject<KnownLineCheckSector?> FirstSector
        {
            get => _firstSector;
            set => SetProperty(ref _firstSector, value);
        }

        ValidatableObject<string> _firstSectorAircraft;
        public ValidatableObject<string> FirstSectorAircraft
        {
            get => _firstSectorAircraft;
            set => SetProperty(ref _firstSectorAircraft, value);
        }

        ValidatableObject<double?> _firstSectorFlightNumber;
        public ValidatableObject<double?> FirstSectorFlightNumber
        {
            get => _firstSectorFlightNumber;
            set => SetProperty(ref _firstSectorFlightNumber, value);
        }

        ValidatableObject<string> _firstSectorFrom;
        public ValidatableObject<string> FirstSectorFrom
        {
            get => _firstSectorFrom;
            set => SetProperty(ref _firstSectorFrom, value);
        }

        ValidatableObject<string> _firstSectorTo;
        public ValidatableObject<string> FirstSectorTo
        {
            get => _firstSectorTo;
            set => SetProperty(ref _firstSectorTo, value);
        }

        ValidatableObject<TimeSpan?> _firstSectorBlockTime;
        /// <summary>
        /// A nullable TimeSpan, so a block time that was never entered is null rather than
        /// TimeSpan.Zero.
        /// </summary>
        public ValidatableObject<TimeSpan?> FirstSectorBlockTime
        {
            get => _firstSectorBlockTime;
            set => SetProperty(ref _firstSectorBlockTime, value);
        }

        ValidatableObject<string> _secondSectorAircraft;
        public ValidatableObject<string> SecondSectorAircraft
        {
            get => _secondSectorAircraft;
            set => SetProperty(ref _secondSectorAircraft, value);
        }

        ValidatableObject<double?> _secondSectorFlightNumber;
        public ValidatableObject<double?> SecondSectorFlightNumber
        {
            get => _secondSectorFlightNumber;
            set => SetProperty(ref _secondSectorFlightNumber, value);
        }

        ValidatableObject<string> _secondSectorFrom;
        public ValidatableObject<string> SecondSectorFrom
        {
            get => _secondSectorFrom;
            set => SetProperty(ref _secondSectorFrom, value);
        }

        ValidatableObject<string> _secondSectorTo;
        public ValidatableObject<string> SecondSectorTo
        {
            get => _secondSectorTo;
            set => SetProperty(ref _secondSectorTo, value);
        }

        ValidatableObject<TimeSpan?> _secondSectorBlockTime;
        public ValidatableObject<TimeSpan?> SecondSectorBlockTime
        {
            get => _secondSectorBlockTime;
            set => SetProperty(ref _secondSectorBlockTime, value);
        }

        ValidatableObject<string> _valoration;
        public ValidatableObject<string> Valoration
        {
            get => _valoration;
            set => SetProperty(ref _valoration, value);
        }

        IEnumerable<IEnumerable<Point>> _signatureSupervisor;
        /// <summary>
        /// Raw stroke data: each inner sequence is one stroke of Xamarin.Forms points. No rule is
        /// attached to it; only the Base64 field below is validated, and this class does not
        /// convert between the two.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> SignatureSupervisor
        {
            get => _signatureSupervisor;
            set => SetProperty(ref _signatureSupervisor, value);
        }

        ValidatableObject<string> _signatureSupervisorBase64;
        /// <summary>
        /// The string form of the supervisor signature; its IsNotNullOrEmptyRule is the check that
        /// a signature was given.
        /// </summary>
        public ValidatableObject<string> SignatureSupervisorBase64
        {
            get => _signatureSupervisorBase64;
            set => SetProperty(ref _signatureSupervisorBase64, value);
        }

        IEnumerable<IEnumerable<Point>> _signatureSupervised;
        /// <summary>
        /// Stroke data for the supervised pilot's signature, unvalidated like SignatureSupervisor.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> SignatureSupervised
        {
            get => _signatureSupervised;
            set => SetProperty(ref _signatureSupervised, value);
        }

        ValidatableObject<string> _signatureSupervisedBase64;
        /// <summary>
        /// Required counterpart of SignatureSupervised; an empty or null string fails its rule.
        /// </summary>
        public ValidatableObject<string> SignatureSupervisedBase64
        {
            get => _signatureSupervisedBase64;
            set => SetProperty(ref _signatureSupervisedBase64, value);
        }

        LineCheckQuestion _globalEvaluation;
        /// <summary>
        /// Not created by the constructor and given no rules here, so it is null until assigned and
        /// is not covered by AddValidations.
        /// </summary>
        public LineCheckQuestion GlobalEvaluation
        {
            get => _globalEvaluation;
            set => SetProperty(ref _globalEvaluation, value);
        }

        ValidatableObject<string> _remarksAndRecommendations;
        /// <summary>
        /// Required, with a 500-character limit registered in AddValidations.
        /// </summary>
        public ValidatableObject<string> RemarksAndRecommendations
        {
            get => _remarksAndRecommendations;
            set => SetProperty(ref _remarksAndRecommendations, value);
        }

        bool _isReportFinished;
        /// <summary>
        /// A plain flag that this class never sets itself; it starts false.
        /// </summary>
        public bool IsReportFinished
        {
            get => _isReportFinished;
            set => SetProperty(ref _isReportFinished, value);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds one wrapper per validated field and then attaches rules. Sections,
        /// GlobalEvaluation, the stroke collections and the flags are left at their defaults (null
        /// or false).
        /// </summary>
        public NewLineCheckReport()
        {
            // Each assignment goes through SetProperty and raises PropertyChanged; since the
            // fields start null, every one counts as a change.
            ReportDate = new ValidatableObject<DateTime?>();

            PilotName = new ValidatableObject<string>();
            PilotLicense = new ValidatableObject<string>();
            PilotLicenseExpiry = new ValidatableObject<DateTime?>();
            PilotCrewId = new ValidatableObject<double?>();
            Base = new ValidatableObject<string>();

            SupervisorName = new ValidatableObject<string>();
            SupervisorCrewId = new ValidatableObject<double?>();

            // The first sector gets a sector selector; the second sector has no matching field, so
            // its group starts at the aircraft.
            FirstSector = new ValidatableObject<KnownLineCheckSector?>();
            FirstSectorAircraft = new ValidatableObject<string>();
            FirstSectorFlightNumber = new ValidatableObject<double?>();
            FirstSectorFrom = new ValidatableObject<string>();
            FirstSectorTo = new ValidatableObject<string>();
            FirstSectorBlockTime = new ValidatableObject<TimeSpan?>();

            SecondSectorAircraft = new ValidatableObject<string>();
            SecondSectorFlightNumber = new ValidatableObject<double?>();
            SecondSectorFrom = new ValidatableObject<string>();
            SecondSectorTo = new ValidatableObject<string>();
            SecondSectorBlockTime = new ValidatableObject<TimeSpan?>();

            // The Base64 signature strings are created here but the point collections are not, so
            // SignatureSupervisor and SignatureSupervised stay null.
            Valoration = new ValidatableObject<string>();
            SignatureSupervisorBase64 = new ValidatableObject<string>();
            SignatureSupervisedBase64 = new ValidatableObject<string>();
            RemarksAndRecommendations = new ValidatableObject<string>();

            // Must come after all wrappers exist, because AddValidations dereferences each one's
            // Validations collection.
            AddValidations();
        }
        #endregion

        #region Validation rules
        /// <summary>
        /// Appends rules to each wrapper in the order written; a rule's ValidationMessage is the
        /// text tied to it. Calling this more than once would add every rule again, because nothing
        /// here clears the collections.
        /// </summary>
        void AddValidations()
        {
            // The date uses ObjectIsNotNullRule, whereas the other fields use
            // IsNotNullOrEmptyRule.
            ReportDate.Validations.Add(new ObjectIsNotNullRule<DateTime?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // The name gets three rules: required, at most 50 characters, and no special
            // characters; each failure has its own message.
            PilotName.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // The limit is passed both to the rule and as the format argument of the message, so
            // the text can show the same number; a 60-character name would exceed 50 here.
            PilotName.Validations.Add(new MaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 50)
            });
            PilotName.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // The licence is required and limited to 25 characters, with no character-set rule.
            PilotLicense.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            PilotLicense.Validations.Add(new MaxLengthRule<string>(25)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 25)
            });

            // A missing expiry date (null) is what this rule targets.
            PilotLicenseExpiry.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // The empty-value and format messages are kept apart, so each failing rule reports its
            // own text.
            PilotCrewId.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            PilotCrewId.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            // The crew id arrives as double?, so a value like 1234.5 fits the type; this rule is
            // what narrows the accepted input.
            PilotCrewId.Validations.Add(new IsIntegerRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // The base must be present, free of special characters, and at most 10 characters
            // long.
            Base.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            Base.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            Base.Validations.Add(new MaxLengthRule<string>(10)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)
            });

            // Same three-rule set as PilotName, including the 50-character limit.
            SupervisorName.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SupervisorName.Validations.Add(new MaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 50)
            });
            SupervisorName.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            // Required only; unlike PilotCrewId there is no IsIntegerRule.
            SupervisorCrewId.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // Rejects an unset (null) sector choice.
            FirstSector.Validations.Add(new IsNotNullOrEmptyRule<KnownLineCheckSector?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // The aircraft is required, and its length is capped by TotalOutcomeMaxValue.
            FirstSectorAircraft.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // With TotalOutcomeMaxValue at 10, an 11-character aircraft entry exceeds the limit
            // and gets the formatted max-length message showing 10.
            FirstSectorAircraft.Validations.Add(new MaxLengthRule<string>(TotalOutcomeMaxValue)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, TotalOutcomeMaxValue)
            });

            // The flight number has a required rule, a length rule based on TotalOutcomeMaxValue,
            // and a second required rule that carries the format message.
            FirstSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorFlightNumber.Validations.Add(new MaxLengthRule<double?>(TotalOutcomeMaxValue)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, TotalOutcomeMaxValue)
            });
            FirstSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // Origin must be present, contain no special characters, and be at most 3 characters
            // long.
            FirstSectorFrom.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorFrom.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            // A 3-character cap, so "ABCD" exceeds it while a 3-letter code does not.
            FirstSectorFrom.Validations.Add(new MaxLengthRule<string>(3)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)
            });

            FirstSectorTo.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorTo.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            FirstSectorTo.Validations.Add(new MaxLengthRule<string>(3)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)
            });

            // Only presence is checked for block time; no range is imposed.
            FirstSectorBlockTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>()
                {
                    ValidationMessage = AppResources.Report_LC__Error_EmptyText
                }
                );


            // The second sector mirrors the first from here on: aircraft required and capped by
            // TotalOutcomeMaxValue.
            SecondSectorAircraft.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorAircraft.Validations.Add(new MaxLengthRule<string>(TotalOutcomeMaxValue)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, TotalOutcomeMaxValue)
            });

            // Same rule set as FirstSectorFlightNumber: required, length-capped, and a second
            // required rule with the format message.
            SecondSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorFlightNumber.Validations.Add(new MaxLengthRule<double?>(TotalOutcomeMaxValue)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, TotalOutcomeMaxValue)
            });
            SecondSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<double?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // Origin follows the same required, character-set and 3-character rules as the first
            // sector.
            SecondSectorFrom.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorFrom.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            SecondSectorFrom.Validations.Add(new MaxLengthRule<string>(3)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)
            });

            // The destination gets the same three rules as FirstSectorTo, but with the max-length
            // rule added before the character-set rule.
            SecondSectorTo.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorTo.Validations.Add(new MaxLengthRule<string>(3)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)
            });
            SecondSectorTo.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // Presence is the only check on the second block time.
            SecondSectorBlockTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>()
                {
                    ValidationMessage = AppResources.Report_LC__Error_EmptyText
                }
                );

            // Valoration only needs to be non-empty; no length or character rule is added.
            Valoration.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // A signature counts as present only if its Base64 string is non-empty; the stroke
            // collection is not consulted.
            SignatureSupervisorBase64.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            SignatureSupervisedBase64.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // Remarks are required and limited in length.
            RemarksAndRecommendations.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // The 500-character limit is also the format argument, so a 501-character remark
            // triggers a message showing 500.
            RemarksAndRecommendations.Validations.Add(new MaxLengthRule<string>(500)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 500)
            });

        }
        #endregion
    }
}
