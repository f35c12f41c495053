/*
 * Titled media item with a string Source and a MediaType kind.
 */
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    public class ProductMedia
    {
        public string Title { get; set; }
        public string Source { get; set; }
        public MediaType MediaType { get; set; }
    }
}
