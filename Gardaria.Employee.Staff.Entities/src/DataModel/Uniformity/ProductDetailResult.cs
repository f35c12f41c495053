namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    /// <summary>
    /// What the product detail screen returns: whether a product was added to the cart or a cart
    /// line was changed, and the size and height chosen for it.
    /// </summary>
    public class ProductDetailResult
    {
        public bool IsProductAdded { get; set; }

        public bool IsProductEdited { get; set; }

        public string Size { get; set; }

        public string Height { get; set; }
    }
}
