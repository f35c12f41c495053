/*
 * Holds one line-check report as a bindable form model in which each user-entered value is wrapped
 * in a ValidatableObject that carries its own list of rules. The constructor creates every wrapper
 * first and then calls AddValidations, which attaches presence, length, character-set and range
 * rules with localized messages. The class only registers these rules and never runs them. The
 * four section-validity flags, the sector section collections, the point-based signatures and
 * GlobalEvaluation are not computed or created here, so callers must assign them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Services.Validation;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.Models.LineCheckModels
{
    /// <summary>
    /// Two kinds of change notification are used. Properties built on SetProperty notify only when
    /// the stored value differs, while the hand-written setters (ReportRole, CurrentSection and the
    /// section-validity flags) call RaisePropertyChanged on every assignment, even when the value
    /// is the same.
    /// </summary>
    public class LineCheckReport : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// These bounds feed both the TotalOutcome range rule and the values shown in its error
        /// message, so the rule and its text always agree.
        /// </summary>
        private const int TotalOutcomeMinValue = 0;
        private const int TotalOutcomeMaxValue = 10;
        private KnownLineCheckRole _reportRole;
        private KnownLineCheckSection _currentSection;
        private ValidatableObject<DateTime?> _reportDate;
        private ValidatableObject<string> _pilotName;
        private ValidatableObject<string> _pilotLicense;
        private ValidatableObject<DateTime?> _pilotLicenseExpiry;
        private ValidatableObject<string> _pilotCrewId;
        private ValidatableObject<string> _base;
        private ValidatableObject<string> _supervisorName;
        private ValidatableObject<string> _supervisorCrewId;
        private ValidatableObject<KnownLineCheckSector?> _firstSector;
        private ValidatableObject<string> _firstSectorAircraft;
        private ValidatableObject<string> _firstSectorFlightNumber;
        private ValidatableObject<string> _firstSectorFrom;
        private ValidatableObject<string> _firstSectorTo;
        private ValidatableObject<TimeSpan?> _firstSectorBlockTime;
        private ValidatableObject<string> _secondSectorAircraft;
        private ValidatableObject<string> _secondSectorFlightNumber;
        private ValidatableObject<string> _secondSectorFrom;
        private ValidatableObject<string> _secondSectorTo;
        private ValidatableObject<TimeSpan?> _secondSectorBlockTime;
        /// <summary>
        /// The two section collections are not created in the constructor and stay null until a
        /// caller assigns them, so binding or iterating them earlier sees null.
        /// </summary>
        private ObservableCollection<LineCheckSection> _firstSectorSections;
        private ObservableCollection<LineCheckSection> _secondSectorSections;
        private ValidatableObject<string> _totalOutcome;
        private ValidatableObject<string> _valoration;
        /// <summary>
        /// Signature strokes are held as a sequence of point sequences and have no validation rule
        /// of their own. Only the Base64 string fields below carry a required rule.
        /// </summary>
        private IEnumerable<IEnumerable<Point>> _signatureSupervisor;
        private IEnumerable<IEnumerable<Point>> _signatureSupervised;
        private ValidatableObject<string> _signatureSupervisorBase64;
        private ValidatableObject<string> _signatureSupervisedBase64;
        private ValidatableObject<string> _agree;
        /// <summary>
        /// GlobalEvaluation is a plain LineCheckQuestion rather than a ValidatableObject. It gets
        /// no rule in AddValidations and is null until assigned.
        /// </summary>
        private LineCheckQuestion _globalEvaluation;

        private ValidatableObject<string> _remarksAndRecommendations;

        private bool _isReportFinished;
        /// <summary>
        /// IsDoubleReport is a public field, not a property, so assigning it raises no
        /// PropertyChanged event and bindings will not see the change. The second-sector rules are
        /// registered no matter what value it holds.
        /// </summary>
        public bool IsDoubleReport;
        /// <summary>
        /// This auto-property raises no change notification either, unlike the SetProperty-backed
        /// properties.
        /// </summary>
        public KnownLineCheckSector? PreviousFirstSector { get; set; }

        /// <summary>
        /// The setter stores the value and raises the notification on every assignment, including
        /// when the same role is assigned again.
        /// </summary>
        public KnownLineCheckRole ReportRole
        {
            get => _reportRole;
            set
            {
                _reportRole = value;
                RaisePropertyChanged(() => ReportRole);
            }
        }

        public KnownLineCheckSection CurrentSection
        {
            get => _currentSection;
            set
            {
                _currentSection = value;
                RaisePropertyChanged(() => CurrentSection);
            }
        }

        /// <summary>
        /// Nothing in this class computes the four section flags. Whatever assigns them decides
        /// when a section counts as valid, and each assignment notifies listeners.
        /// </summary>
        private bool _isGeneralSectionValid;

        public bool IsGeneralSectionValid
        {
            get => _isGeneralSectionValid;
            set
            {
                _isGeneralSectionValid = value;
                RaisePropertyChanged(() => IsGeneralSectionValid);
            }
        }
        private bool _isFirstSectionValid;

        public bool IsFirstSectionValid
        {
            get => _isFirstSectionValid;
            set
            {
                _isFirstSectionValid = value;
                RaisePropertyChanged(() => IsFirstSectionValid);
            }
        }
        private bool _isSecondSectionValid;

        public bool IsSecondSectionValid
        {
            get => _isSecondSectionValid;
            set
            {
                _isSecondSectionValid = value;
                RaisePropertyChanged(() => IsSecondSectionValid);
            }
        }
        private bool _isRemarksSectionValid;

        public bool IsRemarksSectionValid
        {
            get => _isRemarksSectionValid;
            set
            {
                _isRemarksSectionValid = value;
                RaisePropertyChanged(() => IsRemarksSectionValid);
            }
        }

        /// <summary>
        /// The rules added in AddValidations belong to the wrapper instance created by the
        /// constructor. Assigning a different ValidatableObject through this setter, or any sibling
        /// setter, replaces that instance together with its rule list.
        /// </summary>
        public ValidatableObject<DateTime?> ReportDate
        {
            get => _reportDate;
            set => SetProperty(ref _reportDate, value);
        }

        public ValidatableObject<string> PilotName
        {
            get => _pilotName;
            set => SetProperty(ref _pilotName, value);
        }

        public ValidatableObject<string> PilotLicense
        {
            get => _pilotLicense;
            set => SetProperty(ref _pilotLicense, value);
        }

        public ValidatableObject<DateTime?> PilotLicenseExpiry
        {
            get => _pilotLicenseExpiry;
            set => SetProperty(ref _pilotLicenseExpiry, value);
        }

        public ValidatableObject<string> PilotCrewId
        {
            get => _pilotCrewId;
            set => SetProperty(ref _pilotCrewId, value);
        }
        
        public ValidatableObject<string> Base
        {
            get => _base;
            set => SetProperty(ref _base, value);
        }

        public ValidatableObject<string> SupervisorName
        {
            get => _supervisorName;
            set => SetProperty(ref _supervisorName, value);
        }

        public ValidatableObject<string> SupervisorCrewId
        {
            get => _supervisorCrewId;
            set => SetProperty(ref _supervisorCrewId, value);
        }

        /// <summary>
        /// The sector is a nullable enum wrapped for validation, so "not chosen yet" is represented
        /// by null.
        /// </summary>
        public ValidatableObject<KnownLineCheckSector?> FirstSector
        {
            get => _firstSector;
            set => SetProperty(ref _firstSector, value);
        }

        public ValidatableObject<string> FirstSectorAircraft
        {
            get => _firstSectorAircraft;
            set => SetProperty(ref _firstSectorAircraft, value);
        }

        public ValidatableObject<string> FirstSectorFlightNumber
        {
            get => _firstSectorFlightNumber;
            set => SetProperty(ref _firstSectorFlightNumber, value);
        }

        public ValidatableObject<string> FirstSectorFrom
        {
            get => _firstSectorFrom;
            set => SetProperty(ref _firstSectorFrom, value);
        }

        public ValidatableObject<string> FirstSectorTo
        {
            get => _firstSectorTo;
            set => SetProperty(ref _firstSectorTo, value);
        }

        /// <summary>
        /// Block time is a nullable TimeSpan whose only rule is presence. No upper or lower limit
        /// on the duration is registered.
        /// </summary>
        public ValidatableObject<TimeSpan?> FirstSectorBlockTime
        {
            get => _firstSectorBlockTime;
            set => SetProperty(ref _firstSectorBlockTime, value);
        }

        public ValidatableObject<string> SecondSectorAircraft
        {
            get => _secondSectorAircraft;
            set => SetProperty(ref _secondSectorAircraft, value);
        }

        public ValidatableObject<string> SecondSectorFlightNumber
        {
            get => _secondSectorFlightNumber;
            set => SetProperty(ref _secondSectorFlightNumber, value);
        }

        public ValidatableObject<string> SecondSectorFrom
        {
            get => _secondSectorFrom;
            set => SetProperty(ref _secondSectorFrom, value);
        }

        public ValidatableObject<string> SecondSectorTo
        {
            get => _secondSectorTo;
            set => SetProperty(ref _secondSectorTo, value);
        }

        public ValidatableObject<TimeSpan?> SecondSectorBlockTime
        {
            get => _secondSectorBlockTime;
            set => SetProperty(ref _secondSectorBlockTime, value);
        }

        /// <summary>
        /// Replacing the collection notifies through SetProperty. Adding or removing items inside
        /// it is reported by ObservableCollection's own collection-change events instead.
        /// </summary>
        public ObservableCollection<LineCheckSection> FirstSectorSections
        {
            get => _firstSectorSections;
            set => SetProperty(ref _firstSectorSections, value);
        }

        public ObservableCollection<LineCheckSection> SecondSectorSections
        {
            get => _secondSectorSections;
            set => SetProperty(ref _secondSectorSections, value);
        }

        /// <summary>
        /// The outcome is stored as text even though its rule checks a numeric range.
        /// </summary>
        public ValidatableObject<string> TotalOutcome
        {
            get => _totalOutcome;
            set => SetProperty(ref _totalOutcome, value);
        }
        public ValidatableObject<string> Valoration
        {
            get => _valoration;
            set => SetProperty(ref _valoration, value);
        }

        /// <summary>
        /// SignatureSupervisor and SignatureSupervised keep the raw strokes. The matching Base64
        /// properties are the ones that receive a required rule.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> SignatureSupervisor
        {
            get => _signatureSupervisor;
            set => SetProperty(ref _signatureSupervisor, value);
        }

        public ValidatableObject<string> SignatureSupervisorBase64
        {
            get => _signatureSupervisorBase64;
            set => SetProperty(ref _signatureSupervisorBase64, value);
        }

        public IEnumerable<IEnumerable<Point>> SignatureSupervised
        {
            get => _signatureSupervised;
            set => SetProperty(ref _signatureSupervised, value);
        }

        public ValidatableObject<string> SignatureSupervisedBase64
        {
            get => _signatureSupervisedBase64;
            set => SetProperty(ref _signatureSupervisedBase64, value);
        }
        public ValidatableObject<string> Agree
        {
            get => _agree;
            set => SetProperty(ref _agree, value);
        }

        public LineCheckQuestion GlobalEvaluation
        {
            get => _globalEvaluation;
            set => SetProperty(ref _globalEvaluation, value);
        }

        public ValidatableObject<string> RemarksAndRecommendations
        {
            get => _remarksAndRecommendations;
            set => SetProperty(ref _remarksAndRecommendations, value);
        }

        /// <summary>
        /// Unlike the section flags, this flag uses SetProperty, so assigning the value it already
        /// holds raises no notification.
        /// </summary>
        public bool IsReportFinished
        {
            get => _isReportFinished;
            set => SetProperty(ref _isReportFinished, value);
        }

        /// <summary>
        /// Every ValidatableObject property must be assigned before AddValidations runs, because
        /// AddValidations reads each wrapper's Validations list directly and a missing wrapper
        /// would throw a NullReferenceException. Collections, signatures and GlobalEvaluation are
        /// intentionally left unassigned here.
        /// </summary>
        public LineCheckReport()
        {
            ReportDate = new ValidatableObject<DateTime?>();
            PilotName = new ValidatableObject<string>();
            PilotLicense = new ValidatableObject<string>();
            PilotLicenseExpiry = new ValidatableObject<DateTime?>();
            PilotCrewId = new ValidatableObject<string>();
            Base = new ValidatableObject<string>();
            SupervisorName = new ValidatableObject<string>();
            SupervisorCrewId = new ValidatableObject<string>();
            FirstSector = new ValidatableObject<KnownLineCheckSector?>();
            FirstSectorAircraft = new ValidatableObject<string>();
            FirstSectorFlightNumber = new ValidatableObject<string>();
            FirstSectorFrom = new ValidatableObject<string>();
            FirstSectorTo = new ValidatableObject<string>();
            FirstSectorBlockTime = new ValidatableObject<TimeSpan?>();
            SecondSectorAircraft = new ValidatableObject<string>();
            SecondSectorFlightNumber = new ValidatableObject<string>();
            SecondSectorFrom = new ValidatableObject<string>();
            SecondSectorTo = new ValidatableObject<string>();
            SecondSectorBlockTime = new ValidatableObject<TimeSpan?>();
            TotalOutcome = new ValidatableObject<string>();
            Valoration = new ValidatableObject<string>();
            SignatureSupervisorBase64 = new ValidatableObject<string>();
            SignatureSupervisedBase64 = new ValidatableObject<string>();
            Agree = new ValidatableObject<string>();
            RemarksAndRecommendations = new ValidatableObject<string>();

            // This call must stay after all the wrapper assignments above.
            AddValidations();
        }

        /// <summary>
        /// Appends rules to each wrapper's Validations list in the order written. Each
        /// maximum-length rule repeats its limit as a literal in both the rule constructor and the
        /// formatted message (for example 50 and 50 for PilotName), so changing one number without
        /// the other makes the message disagree with the check. Most presence rules share the same
        /// empty-text message.
        /// </summary>
        private void AddValidations()
        {
            // ReportDate uses ObjectIsNotNullRule, while the other nullable date and time fields
            // use IsNotNullOrEmptyRule.
            ReportDate.Validations.Add(new ObjectIsNotNullRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            PilotName.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // A name of 51 characters fails here, and the message is formatted with the same 50.
            PilotName.Validations.Add(new MaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 50)
            });
            PilotName.Validations.Add(new IsTextWithoutSpecialCharacters<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            PilotLicense.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // The licence gets presence and a 25-character limit but no character-set rule, unlike
            // the names.
            PilotLicense.Validations.Add(new MaxLengthRule<string>(25)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 25)
            });

            // The expiry date is checked only for presence. No rule compares it with ReportDate or
            // with today.
            PilotLicenseExpiry.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            PilotCrewId.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // PilotCrewId stacks presence, digits-only and integer rules. The two format rules
            // share one message, so a user cannot tell which of them failed.
            PilotCrewId.Validations.Add(new IsNumbersOnlyRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            PilotCrewId.Validations.Add(new IsIntegerRule<string>()
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            Base.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            Base.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            // Base uses a 10-character limit, the same limit as the aircraft and flight-number
            // fields.
            Base.Validations.Add(new MaxLengthRule<string>(10)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)
            });

            SupervisorName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SupervisorName.Validations.Add(new MaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 50)
            });
            SupervisorName.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            // SupervisorCrewId is checked only for presence, unlike PilotCrewId, which also gets
            // the digit and integer rules.
            SupervisorCrewId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // Only presence is checked, meaning a null sector fails and any enum value passes.
            FirstSector.Validations.Add(new IsNotNullOrEmptyRule<KnownLineCheckSector?>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            FirstSectorAircraft.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorAircraft.Validations.Add(new MaxLengthRule<string>(10)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)});

            FirstSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorFlightNumber.Validations.Add(new MaxLengthRule<string>(10)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)});
            // Flight numbers are limited to 10 characters and to letters and/or digits.
            FirstSectorFlightNumber.Validations.Add(new IsTextAndOrNumbersRule<string>
                {ValidationMessage = AppResources.Report_LC__Error_Format});

            FirstSectorFrom.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorFrom.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            // From and To are capped at 3 characters. For example, a 4-character code fails this
            // rule even if it passes the character rule.
            FirstSectorFrom.Validations.Add(new MaxLengthRule<string>(3)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)});

            FirstSectorTo.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            FirstSectorTo.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            FirstSectorTo.Validations.Add(new MaxLengthRule<string>(3)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)});

            // FirstSectorBlockTime is checked only for a value. A zero TimeSpan is still a value.
            FirstSectorBlockTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // The second-sector rules mirror the first sector's and are registered in every
            // instance, whatever IsDoubleReport holds. There is no second-sector selector field to
            // validate.
            SecondSectorAircraft.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorAircraft.Validations.Add(new MaxLengthRule<string>(10)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)});

            SecondSectorFlightNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorFlightNumber.Validations.Add(new MaxLengthRule<string>(10)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 10)});
            SecondSectorFlightNumber.Validations.Add(new IsTextAndOrNumbersRule<string>
                {ValidationMessage = AppResources.Report_LC__Error_Format});

            SecondSectorFrom.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SecondSectorFrom.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });
            SecondSectorFrom.Validations.Add(new MaxLengthRule<string>(3)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)});

            SecondSectorTo.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // SecondSectorTo adds its length rule before its character rule, which is the reverse
            // of the order used for FirstSectorTo.
            SecondSectorTo.Validations.Add(new MaxLengthRule<string>(3)
                {ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 3)});
            SecondSectorTo.Validations.Add(new IsTextWithoutSpecialCharacters<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_Format
            });

            SecondSectorBlockTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // TotalOutcome has only this range rule and no separate presence rule. The message is
            // formatted from the field's name and the same constants as the bounds ("0" and "10"), so
            // changing a constant keeps the rule and its text in step.
            TotalOutcome.Validations.Add(new IsNumberBetweenValues<string>
            {
                ValidationMessage = string.Format(AppResources.Report_LC__Error_LenghtBetweenValues, AppResources.Report_LC_Remarks_TotalOutcome, TotalOutcomeMinValue.ToString(), TotalOutcomeMaxValue.ToString()),
                MinValue = TotalOutcomeMinValue,
                MaxValue = TotalOutcomeMaxValue
        });


            // Valoration is checked only for presence, with no length limit.
            Valoration.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // Both signatures are required through their Base64 text.
            SignatureSupervisorBase64.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            SignatureSupervisedBase64.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            // Agree is stored as a string and is required only to be non-empty. No particular
            // value is enforced.
            Agree.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });

            RemarksAndRecommendations.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_LC__Error_EmptyText
            });
            // Remarks must be present and at most 500 characters. This is the longest limit in the
            // report, and the limit is repeated in the message.
            RemarksAndRecommendations.Validations.Add(new MaxLengthRule<string>(500)
                { ValidationMessage = string.Format(AppResources.Validation_Error_MaxLength, 500) });
        }
    }
}
