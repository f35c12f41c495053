/*
 * Holds the filter and sort choices for a list of bookings: origin and destination airports, a
 * status, the FromDate and ToDate range from the base class, and a sort field with its direction.
 * The constructor and Sanitize fill missing parts with empty airports and the default sort items.
 * This lets Equals compare two models without null checks.
 */
using System;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Models;

namespace Gardaria.Employee.Staff.MVVM.Models.MyBookings
{
    [Serializable]
    public sealed class BookingFilterPageModel : BaseFilterPageModel
    {
        public AirportModel Origin { get; set; }
        public AirportModel Destination { get; set; }
        public int? Status { get; set; }
        public PickerListItem Sort { get; set; }
        public PickerListItem SortDirection { get; set; }
        public bool NeedToApplyFilters { get; set; }
        
        /// <summary>
        /// The defaults are departure date descending as the sort field and ascending as the
        /// direction; the same instances are reused on every reset and shared with clones.
        /// </summary>
        private readonly PickerListItem defaultSort = new PickerListItem { Value = TravelSortingType.DepartureDateDesc };

        private readonly PickerListItem defaultSortDirection = new PickerListItem { Value = Entities.Enums.SortDirection.Asc };
        
        /// <summary>
        /// Sort choices do not count as filters here.
        /// </summary>
        public bool HaveFilters => !string.IsNullOrEmpty(Origin?.Id)
                                   || !string.IsNullOrEmpty(Destination?.Id)
                                   || Status != null
                                   || FromDate != null
                                   || ToDate != null;

        public BookingFilterPageModel()
        {
            Origin = new AirportModel();
            Destination = new AirportModel();
            Status = null;
            FromDate = null;
            ToDate = null;
            Sort = defaultSort;
            SortDirection = defaultSortDirection;
        }

        /// <summary>
        /// Makes a shallow copy: the clone shares the airport and sort objects, so changing a
        /// property of one of them shows in both models, while assigning a new object to a property
        /// does not.
        /// </summary>
        public BookingFilterPageModel Clone()
        {
            return (BookingFilterPageModel) MemberwiseClone();
        }

        public void Sanitize()
        {
            Origin = Origin ?? new AirportModel();
            Destination = Destination ?? new AirportModel();
            Status = Status;
            FromDate = FromDate;
            ToDate = ToDate;
            Sort = Sort ?? defaultSort;
            SortDirection = SortDirection ?? defaultSortDirection;
        }

        /// <summary>
        /// Compares airports by Id and sort items by Value rather than by reference. Both models,
        /// their airports and their sort items must be non-null, as they are after Sanitize. This
        /// is an overload, so object.Equals and GetHashCode keep their default behaviour.
        /// </summary>
        public bool Equals(BookingFilterPageModel obj)
        {
            return FromDate == obj.FromDate &&
                   ToDate == obj.ToDate &&
                   Status == obj.Status &&
                   Origin.Id == obj.Origin.Id &&
                   Destination.Id == obj.Destination.Id &&
                   Sort.Value.Equals(obj.Sort.Value) &&
                   SortDirection.Value.Equals(obj.SortDirection.Value);
        }
    }
}
