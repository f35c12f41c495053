/*
 * Shows a crew member's qualification card and lets the user sort its courses. On initialization
 * LoadQualificationCardAsync runs under IsBusy and takes the cached card when it is non-empty.
 * Otherwise it checks connectivity and asks the server, setting HasErrors when neither source
 * gives a non-empty card. A shown card's course list is copied into QualificationCardList, which
 * the three order commands replace with a sorted copy, each column keeping its own direction flag.
 * The refresh command checks connectivity itself under IsRefreshing, then forces a server load
 * that skips the cache.
 */
using MvvmCross.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.QualificationCard.ValueObject;
using WelsaLin.UseCases.QualificationCard;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    /// <summary>
    /// Shows a crew member's qualification card, preferring the locally cached copy and only asking
    /// the server when the cache is missing or empty, or when the user refreshes.
    /// </summary>
    public class CrewQualificationCardViewModel : BaseDropDownViewModel
    {
        #region Attributes

        private string _loadingText;
        private QualificationCard _qualificationCard;
        private ObservableCollection<Course> _qualificationCardList;
        private readonly GetQualificationCardFromLocalApplicationService _getQualificationCardFromLocalApplicationService;
        private readonly GetQualificationCardFromApiApplicationService _getQualificationCardFromApiApplicationService;
        /// <summary>
        /// Per-column sort direction, starting false; each tap on that column flips only its own
        /// flag, and the other columns' flags stay as they were.
        /// </summary>
        private bool _expiryOrdered;
        private bool _nameOrdered;
        private bool _lastDoneOrdered;
        private bool _hasErrors;
        private bool _isCabinCrew;

        /// <summary>
        /// Rank codes compared with User.CrewData.Rank; a rank matching neither marks the user as
        /// cabin crew.
        /// </summary>
        private const string Cp = "CP";
        private const string Fo = "FO";

        #endregion

        #region Properties

        public string LoadingText
        {
            get => _loadingText;
            set
            {
                _loadingText = value;
                RaisePropertyChanged(() => LoadingText);
            }
        }

        public bool IsCabinCrew
        {
            get => _isCabinCrew;
            set
            {
                _isCabinCrew = value;
                RaisePropertyChanged(() => IsCabinCrew);
            }
        }

        public QualificationCard QualificationCard
        {
            get => _qualificationCard;
            set
            {
                _qualificationCard = value;
                RaisePropertyChanged(() => QualificationCard);
            }
        }
        public ObservableCollection<Course> QualificationCardList
        {
            get => _qualificationCardList;
            set
            {
                _qualificationCardList = value;
                RaisePropertyChanged(() => QualificationCardList);
            }
        }
        /// <summary>
        /// True after a load that showed no card: offline before the server call, or a failed or
        /// empty server result. A card shown earlier stays in QualificationCard.
        /// </summary>
        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                _hasErrors = value;
                RaisePropertyChanged(() => HasErrors);
            }
        }

        #endregion

        #region Commands

        public IMvxCommand OrderListByExpiryCommand => new MvxCommand(OrderByExpiry);
        public IMvxCommand OrderListByLastDoneCommand => new MvxCommand(OrderByLastDone);
        public IMvxCommand OrderListByNameCommand => new MvxCommand(OrderByName);
        public IMvxCommand RefreshQualificationCardCommand => new MvxCommand(RefreshQualificationCardAsync);

        #endregion

        #region Constructor

        public CrewQualificationCardViewModel(GetQualificationCardFromLocalApplicationService getQualificationCardFromLocalApplicationService,
            GetQualificationCardFromApiApplicationService getQualificationCardFromApiApplicationService)
        {
            _getQualificationCardFromLocalApplicationService = getQualificationCardFromLocalApplicationService;
            _getQualificationCardFromApiApplicationService = getQualificationCardFromApiApplicationService;
        }

        #endregion

        #region Inherited methods

        /// <summary>
        /// IsBusy stays true for the whole load, whichever source supplies the card.
        /// </summary>
        public override async Task InitializeAsync()
        {
            IsBusy = true;
            await LoadQualificationCardAsync();
            IsBusy = false;
        }

        #endregion

        #region Methods

        private void OrderByName()
        {
            _nameOrdered = OrderListBy(OrderColumnPosition.Name, _nameOrdered);
        }

        private void OrderByLastDone()
        {
            _lastDoneOrdered = OrderListBy(OrderColumnPosition.LastDone, _lastDoneOrdered);
        }

        private void OrderByExpiry()
        {
            _expiryOrdered = OrderListBy(OrderColumnPosition.ExpiryDate, _expiryOrdered);
        }

        /// <summary>
        /// Sorts by the chosen column in the direction given by the flag and returns the flag's new
        /// value. With ordered false (the first tap) it sorts descending and returns true. The next
        /// tap passes true, sorts ascending and returns false, so taps alternate descending,
        /// ascending, descending.
        /// </summary>
        private bool OrderListBy(OrderColumnPosition columnPosition, bool ordered)
        {
            IOrderedEnumerable<Course> list;
            if (ordered)
            {
                list = columnPosition switch
                {
                    OrderColumnPosition.Name => _qualificationCardList.OrderBy(x => x.CourseCheck),
                    OrderColumnPosition.LastDone => _qualificationCardList.OrderBy(x => x.LastDone),
                    _ => _qualificationCardList.OrderBy(x => x.ExpiryDate),
                };
                ordered = false;
            }
            else
            {
                list = columnPosition switch
                {
                    OrderColumnPosition.Name => _qualificationCardList.OrderByDescending(x => x.CourseCheck),
                    OrderColumnPosition.LastDone => _qualificationCardList.OrderByDescending(x => x.LastDone),
                    _ => _qualificationCardList.OrderByDescending(x => x.ExpiryDate),
                };
                ordered = true;
            }
            // A new collection replaces the old one and raises its change notice, so a bound list
            // redraws in the new order.
            QualificationCardList = list.ToObservableCollection();
            return ordered;
        }

        /// <summary>
        /// With fromServer true the cache result is read but not used, and the server is always
        /// asked once connected.
        /// </summary>
        private async Task LoadQualificationCardAsync(bool fromServer = false)
        {
            LoadingText = AppResources.Crew_Qualification_Card_Loading;
            IsCabinCrew = User.CrewData.Rank != Cp && User.CrewData.Rank != Fo;
            OperationResult<QualificationCard> qualificationLocalResult = await _getQualificationCardFromLocalApplicationService.ExecuteAsync();
            QualificationCard localQualificationCard = qualificationLocalResult.Data;
            // An empty cached card is treated like a miss, so the server is tried rather than
            // showing nothing; a refresh always asks the server.
            if (!fromServer && qualificationLocalResult.IsSuccess && !localQualificationCard.IsEmpty)
            {
                QualificationCard = localQualificationCard;
                QualificationCardList = QualificationCard.CourseList.ToObservableCollection();
                HasErrors = false;
                return;
            }
            // Being offline here ends the load with HasErrors set, leaving any earlier card and
            // list in place.
            bool isConnected = await CheckConnection(true, true, false);
            if (!isConnected)
            {
                HasErrors = true;
                return;
            }
            OperationResult<QualificationCard> qualificationApiResult = await _getQualificationCardFromApiApplicationService.ExecuteAsync();
            QualificationCard apiQualificationCard = qualificationApiResult.Data;
            // A successful but empty server card counts as a failure, just as an empty cache does.
            if (qualificationApiResult.IsSuccess && !apiQualificationCard.IsEmpty)
            {
                QualificationCard = apiQualificationCard;
                QualificationCardList = QualificationCard.CourseList.ToObservableCollection();
                HasErrors = false;
                return;
            }
            HasErrors = true;
        }

        /// <summary>
        /// async void because MvxCommand takes a plain Action; callers cannot await it.
        /// </summary>
        private async void RefreshQualificationCardAsync()
        {
            IsRefreshing = true;
            // When offline this clears IsRefreshing and returns without loading.
            bool isConnected = await CheckConnection(false, true, true);
            if (!isConnected)
            {
                IsRefreshing = false;
                return;
            }
            // Passing true skips the cache so the card comes from the server; this load checks
            // connectivity again with its own arguments.
            await LoadQualificationCardAsync(true);
            IsRefreshing = false;
        }

        /// <summary>
        /// ExpiryDate is never matched by name in OrderListBy; it is the default arm, so any value
        /// other than Name or LastDone sorts by expiry date.
        /// </summary>
        private enum OrderColumnPosition
        {
            Name,
            LastDone,
            ExpiryDate
        }

        #endregion
    }
}
