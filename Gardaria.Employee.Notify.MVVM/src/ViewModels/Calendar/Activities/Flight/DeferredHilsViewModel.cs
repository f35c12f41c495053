/*
 * Builds the lists for a page showing a deferred's HILs, limited by the two permission flags in
 * the navigation parameter. Prepare splits Deferred.Hils by HilType. Type 1 entries are sorted by
 * Order and grouped by category description, and type 2 entries form one flat list sorted by
 * expected date. The page title is picked from three resource strings according to which
 * permissions are granted.
 */
using MvvmCross.ViewModels;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using static WelsaLin.Domain.Calendar.ValueObject.Deferreds.Hil;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight
{
    public class DeferredHilsViewModel : BaseViewModel, IMvxViewModel<DeferredEventParameter>
    {
        #region Fields
        MvxObservableCollection<ObservableGroupCollection<string, Hil>> _hils1;
        MvxObservableCollection<Hil> _hils2;
        #endregion

        #region Public Properties
        /// <summary>
        /// These are set only in Prepare through plain auto-property setters, which raise no change
        /// notification.
        /// </summary>
        public Deferred Deferred { get; private set; }
        public bool CanSeeHil1 { get; private set; }
        public bool CanSeeHil2 { get; private set; }

        public string PageTitle { get; set; }

        public MvxObservableCollection<ObservableGroupCollection<string, Hil>> Hils1
        {
            get { return _hils1; }
            set
            {
                _hils1 = value;
                RaisePropertyChanged(() => Hils1);
            }
        }

        public MvxObservableCollection<Hil> Hils2
        {
            get { return _hils2; }
            set
            {
                _hils2 = value;
                RaisePropertyChanged(() => Hils2);
            }    
        }
        #endregion
        #region Constructor
        public DeferredHilsViewModel()
        {
        }
        #endregion
        #region Public Methods
        public void Prepare(DeferredEventParameter parameter)
        {
            Deferred = parameter.Deferred;
            CanSeeHil1 = parameter.HasHil1Permission;
            CanSeeHil2 = parameter.HasHil2Permission;

            // When a permission is missing, its list is not assigned and stays null rather than
            // empty.
            if (CanSeeHil1)
            {
                // Sorting by Order before grouping keeps that order inside each category. Groups
                // appear in the order of their first member, so orders 1 (A), 2 (B), 3 (A) give
                // group A [1, 3] and then group B [2].
                Hils1 = Deferred.Hils
                                .Where(hil => hil.HilType == HilType.Hil_1)
                                .OrderBy(o => o.Order)
                                .GroupBy(deferredAirCraft => deferredAirCraft.CategoryDescription)
                                .Select(p => new ObservableGroupCollection<string, Hil>(p))
                                .ToMvxObservableCollection();
            }

            if (CanSeeHil2)
            {
                Hils2 = Deferred.Hils
                                .Where(hil => hil.HilType == HilType.Hil_2)
                                .OrderBy(hil => hil.ExpectedDate)
                                .ToMvxObservableCollection();
            }

            if (CanSeeHil1 && CanSeeHil2)
            {
                PageTitle = string.Format(AppResources.Calendar_Activity_Deferred_Page_Title, Deferred.AircraftRegistration);
            }
            else
            {
                PageTitle = CanSeeHil1 ? string.Format(AppResources.Calendar_Activity_Deferred_Page_Hil1_Title, Deferred.AircraftRegistration) : string.Format(AppResources.Calendar_Activity_Deferred_Page_Hil2_Title, Deferred.AircraftRegistration);
            }
        }
        #endregion
    }
}
