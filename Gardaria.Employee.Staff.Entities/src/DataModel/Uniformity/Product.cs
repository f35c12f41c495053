/*
 * Catalogue uniform product: name, reference, point cost and image, category and provider ids with
 * their descriptions, sizes, heights in centimetres, photo and washing media lists, and
 * availability. Ordering limits come in several nullable forms: an overall unit limit, units per
 * year, and units within an interval of months. Flags cover whether the interval starts with the
 * last order and whether only indefinite employees may order the product.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
	public class Product : BaseEntity
	{    
		public string Name { get; set; }
		public string ReferenceNumber { get; set; }
		public int Points { get; set; }
		public byte[] Image { get; set; }
		public string Category { get; set; }
		public byte? MaxUnitsLimit { get; set; }
		public List<string> Sizes { get; set; }

        public string CategoryId { get; set; }
        public string CategoryDescription { get; set; }
        public string Description { get; set; }
        public List<ProductMedia> Images { get; set; }
        public string ProviderId { get; set; }
        public string ProviderDescription { get; set; }
        public string Rank { get; set; }
        public string Gender { get; set; }
        public List<int> HeightsInCms { get; set; }
        /// <summary>
        /// Decimal, while the other unit limits are bytes that top out at 255.
        /// </summary>
        public decimal? MaxUnitsPerYear { get; set; }
        public byte? MaxUnitsInInterval { get; set; }
        public byte? MaxUnitsIntervalInMonths { get; set; }
        public bool OnlyForIndefiniteEmployees { get; set; }
        public bool MaxUnitsIntervalStartsWithLastOrder { get; set; }
		public Boolean Available{ get; set; }
        public List<ProductMedia> WashingInstructionsImages { get; set; }
        public string DefaultPhotoTitle { get; set; }
    }
}
