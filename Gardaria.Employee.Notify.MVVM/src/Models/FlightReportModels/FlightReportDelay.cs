/*
 * Backs the delay section of a flight report screen. It wraps a delay entity and its parent
 * report, keeps a list of Delay rows, and computes how many minutes between scheduled and actual
 * departure are still undeclared. The constructor copies entity values and rebuilds rows from the
 * report's stored answers, then computes declared time, visibilities and buttons in that order.
 * Edits come in through the commands and the UsersInformDelay setter, and each one recomputes
 * state and runs the parent view model's OnChangeCommand. SaveCurrentState takes a baseline that
 * CheckHasChanges later compares against, and the GetDelayAnswers methods turn the rows into
 * answers for the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using FlightReportDelayEntity = Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReportDelay;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportDelay : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Baseline comment and rows taken by SaveCurrentState; while _initialDelays is null,
        /// CheckHasChanges reports no changes unless the entity was saved incomplete.
        /// </summary>
        private string _initialComment;
        private List<Delay> _initialDelays;
        private string _buttonCountText;
        private string _timeText;
        private ObservableCollection<Delay> _delays;
        private string _comment;
        public int Id { get; set; }
        /// <summary>
        /// Any nonzero Id counts as sent; a zero Id does not.
        /// </summary>
        public bool IsSent => Id != 0;
        public string ButtonCountText
        {
            get => _buttonCountText;
            set => this.SetProperty(ref _buttonCountText, value);
        }
        public string TimeText
        {
            get => _timeText;
            set => this.SetProperty(ref _timeText, value);
        }
        private string _usersInformDelayValue;
        private bool? _usersInformDelay;
        /// <summary>
        /// Holds the answer as it was at construction, and CheckHasChanges compares against it;
        /// this class never updates it afterwards.
        /// </summary>
        private bool? _previusUsersInformDelay;
        private bool _isCollapsed;
        private bool _hasChanges;
        private FlightReportDelayEntity _entity;
        private Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport _flightReportEntity;
        private bool _isAllTimeDeclared;
        private DateTime? _std;
        private DateTime? _atd;
        private TimeSpan? _totalDelay;
        private double _notDeclaredMinutes;
        private bool _removeButtonVisible;
        private bool _addButtonVisible;
        private bool _isTotalTimeValid;
        private readonly List<Category> _categories;
        private readonly FlightReportDetailViewModel _viewModel;
        private ObservableCollection<DelayAnswer> _delayAnswers;
        private bool _isPendingTimeFrameVisible;
        private int _pilotInCommandCrewId;
        private int _userCrewId;
        private bool _timeExceeded;
        private bool _frameTimeVisibility;


        public string Comment
        {
            get => _comment;
            set => this.SetProperty(ref _comment, value);
        }
        public bool RemoveButtonVisible
        {
            get => _removeButtonVisible;
            set => this.SetProperty(ref _removeButtonVisible, value);
        }
        public bool FrameTimeVisibility
        {
            get => _frameTimeVisibility;
            set => this.SetProperty(ref _frameTimeVisibility, value);
        }
        public bool AddButtonVisible
        {
            get => _addButtonVisible;
            set => this.SetProperty(ref _addButtonVisible, value);
        }
        public int PilotInCommandCrewId
        {
            get => _pilotInCommandCrewId;
            set => this.SetProperty(ref _pilotInCommandCrewId, value);
        }
        public int UserCrewId
        {
            get => _userCrewId;
            set => this.SetProperty(ref _userCrewId, value);
        }
        public ObservableCollection<DelayAnswer> DelayAnswers
        {
            get => _delayAnswers;
            set => this.SetProperty(ref _delayAnswers, value);
        }

        public ObservableCollection<Delay> Delays
        {
            get => _delays;
            set => this.SetProperty(ref _delays, value);
        }
        public bool IsPendingTimeFrameVisible
        {
            get => _isPendingTimeFrameVisible;
            set
            {
                // When Atd holds default(DateTime), that is DateTime.MinValue, the frame is forced
                // hidden whatever value is assigned; the cast is safe because Atd was checked for
                // null first.
                if (Atd != null && (bool)(Atd?.Equals(default(DateTime))))
                {
                    this.SetProperty(ref _isPendingTimeFrameVisible, false);
                }
                else
                {
                    this.SetProperty(ref _isPendingTimeFrameVisible, value);
                }
            }
        }
        public bool IsCollapsed
        {
            get => _isCollapsed;
            set => this.SetProperty(ref _isCollapsed, value);
        }
        public bool IsTotalTimeValid
        {
            get => _isTotalTimeValid;
            set => this.SetProperty(ref _isTotalTimeValid, value);
        }
        public bool TimeExceeded
        {
            get => _timeExceeded;
            set => this.SetProperty(ref _timeExceeded, value);
        }
        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                // Status and HasCrewCheckInAndIsNotModified both derive from HasChanges, so bound
                // views are told to re-read them.
                this.SetProperty(ref _hasChanges, value);
                RaisePropertyChanged(() => Status);
                RaisePropertyChanged(() => HasCrewCheckInAndIsNotModified);
            }
        }
        public bool IsAllTimeDeclared
        {
            get => _isAllTimeDeclared;
            set => this.SetProperty(ref _isAllTimeDeclared, value);
        }
        public DateTime? Std
        {
            get => _std;
            set => this.SetProperty(ref _std, value);
        }
        public DateTime? Atd
        {
            get => _atd;
            set => this.SetProperty(ref _atd, value);
        }
        public TimeSpan? TotalDelay
        {
            get => _totalDelay;
            set => this.SetProperty(ref _totalDelay, value);
        }
        public double NotDeclaredMinutes
        {
            get => _notDeclaredMinutes;
            set => this.SetProperty(ref _notDeclaredMinutes, value);
        }
        public FlightReportDelayEntity Entity
        {
            get => _entity;
            set => this.SetProperty(ref _entity, value);
        }
        public Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport FlightReportEntity
        {
            get => _flightReportEntity;
            set => this.SetProperty(ref _flightReportEntity, value);
        }
        public bool? UsersInformDelay
        {
            get => _usersInformDelay;
            set
            {
                // Re-assigning the same answer exits early, so the rows are not discarded.
                if (value == _usersInformDelay)
                {
                    return;
                }

                this.SetProperty(ref _usersInformDelay, value);
                // The answer is written through to the entity at once, not at save time.
                Entity.UsersInformDelay = UsersInformDelay;

                // Any change of answer discards the breakdown: rows are trimmed to the first one,
                // which is reset, and the comment is cleared; this expects Delays to hold at least
                // one row, since First throws on an empty collection.
                while (Delays.Count() != 1)
                {
                    Delays.Remove(Delays.LastOrDefault());
                }

                Delays.First().ResetDelay();
                Comment = string.Empty;
                RaisePropertyChanged(() => RemoveButtonVisible);
                RaisePropertyChanged(() => AddButtonVisible);
                RaisePropertyChanged(() => IsUserInformDelayVisible);
                RaisePropertyChanged(() => IsFrameTimesVisible);
                _viewModel.OnChangeCommand.Execute();
                HandleButtonVisibilitiesAndText();
            }
        }
        /// <summary>
        /// String form of the answer used by bindings: null or empty maps to no answer, anything
        /// else goes through bool.Parse, so "True" or "false" work in any case and other text
        /// throws FormatException.
        /// </summary>
        public string UsersInformDelayValue
        {
            get => _usersInformDelayValue;
            set
            {
                this.SetProperty(ref _usersInformDelayValue, value);
                if (string.IsNullOrEmpty(_usersInformDelayValue))
                {
                    this.UsersInformDelay = null;
                }
                else
                {
                    this.UsersInformDelay = bool.Parse(_usersInformDelayValue);
                }
            }
        }
        public bool IsFrameTimesVisible
        {
            get
            {
                // Once ATD is informed the time frames always show; before that they show only
                // when the user answered yes.
                if (!Entity.IsAtdInformed)
                {
                    return UsersInformDelay ?? false;
                }

                return true;
            }
        }
        public bool IsUserInformDelayVisible
        {
            get
            {
                // With no answer or a "no" answer, the question stays visible only after ATD is
                // informed and while Status is not Sent; Status reads Edited whenever HasChanges
                // is set.
                if (UsersInformDelay is null || !UsersInformDelay.Value)
                {
                    if (Entity.IsAtdInformed)
                    {
                        return Status != FlightReportDelayStatusEnum.Sent;
                    }

                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// True only for a pending entity with no local edits, because any local edit turns Status
        /// into Edited.
        /// </summary>
        public bool HasCrewCheckInAndIsNotModified => !string.IsNullOrEmpty(Entity.CrewCheckIn) && Status == FlightReportDelayStatusEnum.Pending;
        /// <summary>
        /// A non-pending entity, or a null Entity, is editable by anyone; a pending one only when
        /// the user's crew id matches the pilot in command's.
        /// </summary>
        public bool CanEditDelay => (Entity?.Status != FlightReportDelayStatusEnum.Pending)
                                    || _pilotInCommandCrewId == _userCrewId;
        public Boolean SavedIncompleted { get; set; }
        public FlightReportDelayStatusEnum Status
        {
            get
            {
                // Local edits override the stored status, so an unsaved change shows as Edited.
                if (HasChanges)
                {
                    return FlightReportDelayStatusEnum.Edited;
                }
                return Entity.Status;
            }
        }
        /// <summary>
        /// Each read of these command properties builds a new MvxCommand instance.
        /// </summary>
        public ICommand OnChangeTime
        {
            get
            {
                return new MvxCommand(TimeChanged);
            }
        }
        public ICommand OnChangeComment
        {
            get
            {
                return new MvxCommand(CommentChanged);
            }
        }
        public IMvxCommand AddDelayCommand
        {
            get
            {
                return new MvxCommand(AddDelay);
            }
        }

        public IMvxCommand RemoveDelayCommand
        {
            get
            {
                return new MvxCommand(RemoveDelay);
            }
        }

        /// <summary>
        /// Order matters: Std and Atd must be set before TotalDelay, and _categories and
        /// FlightReportEntity before FillDelay; CalculateCurrentDeclaredTime reads
        /// TotalDelay.Value, so this path expects both departure times to be present.
        /// </summary>
        public FlightReportDelay(FlightReportDelayEntity entity, int userCrewId, List<Category> categories, Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport flightReport, FlightReportDetailViewModel viewModel)
        {
            _viewModel = viewModel;
            HasChanges = (entity.Status) == FlightReportDelayStatusEnum.Edited;
            IsCollapsed = true;
            IsTotalTimeValid = true;
            // Starts with one blank row, which FillDelay replaces only when the report has stored
            // answers.
            Delays = new ObservableCollection<Delay>() { new Delay(categories, this) };
            Entity = entity;
            PilotInCommandCrewId = flightReport.PilotInComandCrewId;
            SavedIncompleted = entity.SavedIncompleted;
            UserCrewId = userCrewId;
            _categories = categories;
            FlightReportEntity = flightReport;
            Std = entity.ScheduledDateTimeOfDeparture;
            Atd = entity.ActualTimeOfDeparture;
            if (entity.IsAtdInformed)
            {
                // Backing fields are set directly so the UsersInformDelay setter's side effects do
                // not run: trimming rows, clearing the comment and invoking the view model. When
                // ATD is informed the answer starts cleared; otherwise it is copied, and ToString
                // of a null bool? gives an empty string, which maps back to null.
                _previusUsersInformDelay = null;
                _usersInformDelayValue = null;
                _usersInformDelay = null;
            }
            else
            {
                _usersInformDelay = entity.UsersInformDelay;
                _usersInformDelayValue = entity.UsersInformDelay.ToString();
                _previusUsersInformDelay = entity.UsersInformDelay;
            }
            Comment = entity.Comment;
            Id = entity.Id;

            if (Std != null && Atd != null)
            {
                // Example: Std 10:00 and Atd 10:45 give a TotalDelay of 45 minutes.
                TotalDelay = Atd.Value.Subtract(Std.Value);
            }
            FillDelay();
            CalculateCurrentDeclaredTime();
            HandleVisibilities();
            HandleButtonVisibilitiesAndText();

            // A sent entity hides both buttons, overriding what HandleButtonVisibilitiesAndText
            // just set.
            if (entity.Status == FlightReportDelayStatusEnum.Sent)
            {
                AddButtonVisible = false;
                RemoveButtonVisible = false;
            }
            // An Extended status starts with the total-time check marked invalid.
            IsTotalTimeValid = !(Entity.Status == FlightReportDelayStatusEnum.Extended);
        }

        /// <summary>
        /// Rebuilds rows from the report's departure delay answers. Category and delay are matched
        /// by Id and the sub-delay by CodeId; an id that is not found leaves that selection null.
        /// The nested initializers set Value on the row's existing property objects.
        /// </summary>
        private void FillDelay()
        {
            if (!FlightReportEntity.DepartureDelay.DelayAnswers.Any())
            {
                return;
            }

            var delays = new List<Delay>();
            foreach (var delay in FlightReportEntity.DepartureDelay.DelayAnswers)
            {
                var delayToAdd = new Delay(_categories, this)
                {
                    DelayTime = { Value = delay.DelayTime },
                    SelectedCategory =
                    {
                        Value = _categories.FirstOrDefault(c => c.Id == delay.CategoryId)
                    },
                    SelectedDelay =
                    {
                        Value = _categories.FirstOrDefault(c => c.Id == delay.CategoryId)?.Delays?.FirstOrDefault(c =>
                            c.Id == delay.DelayId)
                    },
                    SelectedSubDelay =
                    {
                        Value = _categories.FirstOrDefault(c => c.Id == delay.CategoryId)?.Delays?.FirstOrDefault(c =>
                            c.Id == delay.DelayId)?.SubDelays?.FirstOrDefault(c =>
                            c.CodeId == delay.SubDelayId)
                    }
                };
                // Visibilities are checked after the values are filled so they reflect the
                // restored selections.
                delayToAdd.CheckVisibilities();
                delays.Add(delayToAdd);
            }
            Delays = delays.ToObservableCollection();
        }

        public bool Validate()
        {
            var isValid = true;

            // An explicit "no" answer is valid without checking any row.
            if (UsersInformDelay != null && UsersInformDelay != true)
            {
                return isValid;
            }
            
            // The total-time check is skipped when Atd is the DateTime.MinValue default.
            // NotDeclaredMinutes is an absolute value, so only an exact match passes: with 45
            // minutes total, declaring 50 leaves 5 and fails.
            if (Atd == null || Atd.Value != default(DateTime))
            {
                isValid = IsTotalTimeValid = NotDeclaredMinutes <= 0;
            }
            

            foreach (var delay in Delays)
            {
                // The non-short-circuit &= runs Validate on every row, so each row shows its own
                // errors.
                isValid &= delay.Validate();
            }

            return isValid;
        }

        private void SetButtonText()
        {
            // Example: with three rows the label reads the remove text followed by "3".
            ButtonCountText = $"{AppResources.FlightReportDetail_Delay_Button_Remove} {Delays.Count}";
        }

        private void TimeChanged()
        {
            RaisePropertyChanged(() => Status);
            // Clears the total-time error until the next Validate, then recomputes minutes before
            // visibilities, because the visibilities read NotDeclaredMinutes.
            IsTotalTimeValid = true;
            CalculateCurrentDeclaredTime();
            HandleVisibilities();
            _viewModel.OnChangeCommand.Execute();
        }

        private void CommentChanged()
        {
            RaisePropertyChanged(() => Status);
            _viewModel.OnChangeCommand.Execute();
        }

        private void CalculateCurrentDeclaredTime()
        {
            // Only rows with an entered time count toward the declared total.
            var delaysWithDeclaredTime = Delays.Where(dl => dl.DelayTime.Value.HasValue);
            double remainingTime;
            if (delaysWithDeclaredTime.Any())
            {
                // The summed minutes are truncated to whole minutes before subtracting. Example:
                // total 60 with rows of 20 and 25.5 gives 45.5, truncated to 45, which leaves 15
                // and no overrun. Rows of 40 and 30 give -10, so TimeExceeded is true and
                // NotDeclaredMinutes is 10.
                remainingTime = (TotalDelay.Value.Subtract(new TimeSpan(0,
                    (int)delaysWithDeclaredTime.Select(d => d.DelayTime).Sum(t => t.Value.Value.TotalMinutes), 0))).TotalMinutes;
                TimeExceeded = remainingTime < 0;
                NotDeclaredMinutes = Math.Abs(remainingTime);
                TimeText = string.Format(
                    TimeExceeded
                    ? AppResources.FlightReportDetail_Delay_Time_Exceed_Limit
                    : AppResources.FlightReportDetail_Delay_Time_Exceed, NotDeclaredMinutes, TotalDelay.Value.TotalMinutes);
            }
            else
            {
                // With no times entered, the whole total delay is undeclared.
                TimeExceeded = false;
                NotDeclaredMinutes = TotalDelay.Value.TotalMinutes;
                TimeText = string.Format(AppResources.FlightReportDetail_Delay_TotalDelayTime, TotalDelay.Value.TotalMinutes);
            }
        }

        private void HandleVisibilities()
        {
            // Because NotDeclaredMinutes is absolute, an overrun also keeps the pending frame
            // visible.
            IsPendingTimeFrameVisible = Entity.Status != FlightReportDelayStatusEnum.Sent &&
                                                     Std != null
                                                     && Atd != null
                                                     && NotDeclaredMinutes > 0;

            CheckHasChanges();
        }

        public void SaveCurrentState()
        {
            // Rows are cloned so that later edits to the live rows do not change the baseline.
            var delaySNew = new List<Delay>();
            delaySNew.AddRange(Delays.Select(CloneDelay));
            _initialDelays = delaySNew;
            _initialComment = Comment;
        }

        /// <summary>
        /// Builds a new row tied to this model that carries the same four values as the given row.
        /// </summary>
        private Delay CloneDelay(Delay arg)
        {
            return new Delay(_categories, this)
            {
                DelayTime =
                {
                    Value = arg.DelayTime.Value
                },
                SelectedCategory =
                {
                    Value = arg.SelectedCategory.Value
                },
                SelectedDelay =
                {
                    Value = arg.SelectedDelay.Value
                },
                SelectedSubDelay =
                {
                    Value = arg.SelectedSubDelay.Value
                }
            };
        }

        internal bool CheckHasChanges()
        {
            // Order of checks: a saved-incomplete entity always counts as changed. Without a
            // baseline the method returns false and leaves HasChanges as it is. A changed answer
            // counts as changed; otherwise the rows and comment are compared.
            if (Entity.SavedIncompleted)
            {
                return HasChanges = true;
            }
            if (_initialDelays == null)
            {
                return false;
            }

            if (_previusUsersInformDelay != _usersInformDelay)
            {
                return HasChanges = true;
            }

            return HasChanges = CheckDelayChanges();
        }

        private bool CheckDelayChanges()
        {
            if (Entity.SavedIncompleted)
            {
                return true;
            }

            if (_initialDelays == null)
            {
                return false;
            }
            // With an empty baseline, a single untouched row counts as unchanged unless a time was
            // entered; any selection counts as a change. The method falls past this block only
            // when Delays is also empty.
            if (!_initialDelays.Any())
            {
                var newDelay = Delays.FirstOrDefault();
                if (newDelay != null)
                {
                    if (newDelay.SelectedCategory.Value == null && newDelay.SelectedDelay.Value == null && newDelay.SelectedSubDelay.Value == null)
                    {
                        return newDelay.DelayTime.Value != null;
                    }
                    return true;
                }
            }
            if (_initialDelays.Count != Delays.Count)
            {
                return true;
            }

            // Rows are compared by position, so the same rows in a different order count as
            // changed.
            for (var i = 0; i < _initialDelays.Count; i++)
            {
                var initial = _initialDelays[i];
                var current = Delays[i];

                if (initial.DelayTime.Value != current.DelayTime.Value)
                {
                    return true;
                }
                if (initial.SelectedCategory.Value != current.SelectedCategory.Value)
                {
                    return true;
                }

                if (initial.SelectedDelay.Value != current.SelectedDelay.Value)
                {
                    return true;
                }

                if (initial.SelectedSubDelay.Value != current.SelectedSubDelay.Value)
                {
                    return true;
                }
            }
            // An empty current comment with an empty stored comment counts as unchanged even if
            // the baseline comment differs.
            if (string.IsNullOrEmpty(Comment) && string.IsNullOrEmpty(Entity.Comment))
            {
                return false;
            }
            if (Comment != _initialComment)
            {
                return true;
            }
            return false;
        }

        private void HandleButtonVisibilitiesAndText()
        {
            SetButtonText();
            // The add button hides at exactly four rows and the remove button at exactly one.
            AddButtonVisible = !(Delays.Count == 4);
            RemoveButtonVisible = !(Delays.Count == 1);
        }

        public List<DelayAnswer> GetDelayAnswers()
        {
            // A "no" answer yields no answers; no answer or "yes" maps every row, blank rows
            // included.
            if (UsersInformDelay != null)
            {
                if (UsersInformDelay == false)
                {
                    return Enumerable.Empty<DelayAnswer>().ToList();
                }
            }
            return Delays.Select(MapDelayAnswer).ToList();
        }

        private static DelayAnswer MapDelayAnswer(Delay arg)
        {
            // Missing selections map to id 0.
            var delay = new DelayAnswer()
            {
                DelayTime = arg.DelayTime.Value,
                CategoryId = arg.SelectedCategory.Value?.Id ?? 0,
                DelayId = arg.SelectedDelay.Value?.Id ?? 0,
            };

            // The sub-delay CodeId is cast to short?, or 0 when none is selected; if the
            // SelectedSubDelay wrapper itself is null, SubDelayId keeps its default.
            if (arg.SelectedSubDelay != null)
            {
                delay.SubDelayId = (short?) (arg.SelectedSubDelay.Value?.CodeId ?? 0);
            }

            return delay;
        }

        public List<DelayAnswer> GetDelayAnswersOrDefault()
        {
            // Unlike GetDelayAnswers, this ignores the question answer and drops fully blank rows,
            // meaning no time, category 0 and delay 0.
            var delayAnswer = Delays.Select(MapDelayAnswer).ToList();

            // ToList copies the matches first, so removing from delayAnswer inside the loop is
            // allowed.
            foreach (var defaultDelay in delayAnswer.Where(d => !d.DelayTime.HasValue && d.CategoryId == 0 && d.DelayId == 0).ToList())
            {
                delayAnswer.Remove(defaultDelay);
            }

            return delayAnswer;
        }

        private void AddDelay()
        {
            // Adds a blank row without checking the count; the four-row limit comes only from
            // AddButtonVisible.
            Delays.Add(new Delay(_categories, this));
            _viewModel.OnChangeCommand.Execute();
            HandleButtonVisibilitiesAndText();
        }

        private void RemoveDelay()
        {
            // At least one row is always kept.
            if (Delays.Count <= 1)
            {
                return;
            }
            Delays.Remove(Delays.LastOrDefault());
            _viewModel.OnChangeCommand.Execute();
            HandleButtonVisibilitiesAndText();
            // The removed row's time no longer counts, so declared time is recomputed.
            TimeChanged();
            foreach (var delay in _delays)
            {
                // Remaining rows are revalidated to refresh their error display; the results are
                // not used.
                delay.Validate();
            }
        }
    }
}
