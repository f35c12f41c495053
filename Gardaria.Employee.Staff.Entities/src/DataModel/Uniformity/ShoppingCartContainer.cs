/*
 * Uniform cart stored locally through BaseEntity: the UniformityContainer and the basket products
 * are each serialized into their own text column by SQLite-Net Extensions.
 */
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    public class ShoppingCartContainer : BaseEntity
    {
        public ShoppingCartContainer()
        {
            // Blob columns start empty and Products as an empty list, so a new cart has no null
            // column and can take items right away.
            UniformityContainerBlobbed = string.Empty;

            ProductsBlobbed = string.Empty;
            Products = new List<ProductInBasket>();
        }

        [TextBlob("UniformityContainerBlobbed")]
        public UniformityContainer UniformityContainer { get; set; }
        public string UniformityContainerBlobbed { get; set; }

        [TextBlob("ProductsBlobbed")]
        public List<ProductInBasket> Products { get; set; }
        public string ProductsBlobbed { get; set; }
    }
}
