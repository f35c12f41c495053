/*
 * User and order state for a uniform request: profile and address fields, the points available and
 * those in the current order, the minimum per order, and the id and status of an order being
 * edited. The derived values are computed on every read and never stored.
 */
using System;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    public class UniformityContainer
    {

        /// <summary>
        /// Range is compared with these by exact string equality, so case and spacing must match;
        /// for example, "tcps" makes IsTCP false.
        /// </summary>
        private  const string _TCPs = "TCPS";
        private  const string _Pilots = "PILOTOS";

        public string Name { get; set; }
        public string UserId { get; set; }
        public string Gender { get; set; }
        public string Range { get; set; }
        public string RangeCode { get; set; }
        public string RangeDescription { get; set; }
        public string Base { get; set; }
        public string CountryContract { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public int AvailablesPoints { get; set; }
        /// <summary>
        /// Available points minus order points, with no clamp: 100 available and 120 in the order
        /// gives -20.
        /// </summary>
        public int EndRequestPoints => AvailablesPoints-Points;
        public int Points { get; set; }
        public int MinPointsPerOrder { get; set; }
        public string CollectionBase { get; set; } = string.Empty;
        public string DNI { get; set; } = string.Empty;

        public bool IsTCP => Range == _TCPs;
        public bool IsPilot => Range == _Pilots;

        public string Mobile { get; set; } = string.Empty;
        public string BasePickupAddress { get; set; } = string.Empty;
        public string AddressStreet { get; set; } = string.Empty;
        public string AddressNumber { get; set; } = string.Empty;
        public string AddressPopulation { get; set; } = string.Empty;
        public string AddressZipCode { get; set; } = string.Empty;

        /// <summary>
        /// True only when the order's points fall below the minimum; an equal total passes, so 50
        /// against a minimum of 50 gives false.
        /// </summary>
        public bool IsInvalidMinPointsPerOrder => Points < MinPointsPerOrder;


        public string Comments { get; set; } = string.Empty;   

        
        public int OrderStatusToEdit { get; set; }
        public string OrderIdToEdit { get; set; }
    }
}
