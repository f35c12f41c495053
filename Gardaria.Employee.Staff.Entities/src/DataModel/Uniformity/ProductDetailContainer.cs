namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    /// <summary>
    /// What the product detail screen is opened with: the product id, the user's cart and, when a
    /// cart line is edited, the size and height already chosen.
    /// </summary>
    public class ProductDetailContainer
    {
        public ShoppingCartContainer ShoppingCartContainer { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// True when the screen is opened from the catalogue and adds to the cart; false when it
        /// edits a line of the cart.
        /// </summary>
        public bool IsShoppingCartVisible { get; set; }

        public byte? MaxUnitsLimit { get; set; }

        public string SelectedSize { get; set; }

        public string SelectedHeight { get; set; }
    }
}
