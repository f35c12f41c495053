using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    /// <summary>
    /// A catalogue product as shown in the product grid and at the top of its detail screen.
    /// </summary>
    public class ProductListItem
    {
        public Product Product { get; }

        public string Name => Product?.Name ?? string.Empty;

        /// <summary>
        /// Price in points with its unit, e.g. "120 points".
        /// </summary>
        public string Points => $"{Product?.Points ?? 0} {AppResources.Uniformity_Points}";

        public byte[] Image => Product?.Image;

        public ProductListItem(Product product)
        {
            Product = product;
        }
    }
}
