/*
 * Product placed in a basket: id, name, reference, chosen size and height as strings, quantity,
 * points, image, two unit limits and availability.
 */
using System;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    public class ProductInBasket
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ReferenceNumber { get; set; }
        public string Size { get; set; }
        public string Height { get; set; }
        public int Quantity { get; set; }
        public int Points { get; set; }
        public byte[] Image { get; set; }

        public byte? MaxUnitsLimit { get; set; }
        public decimal? MaxUnitsPerYear { get; set; }
		public Boolean Available{ get; set; }
	}
}
