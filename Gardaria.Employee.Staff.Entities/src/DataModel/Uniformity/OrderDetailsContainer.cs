namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    /// <summary>
    /// What the order detail screen is opened with: the chosen order and the user's cart.
    /// </summary>
    public class OrderDetailsContainer
    {
        public OrderListItem OrderListItem { get; set; }

        public ShoppingCartContainer ShoppingCartContainer { get; set; }

        /// <summary>
        /// True when the cart's user is a pilot; false without a cart.
        /// </summary>
        public bool IsPilot => ShoppingCartContainer?.UniformityContainer?.IsPilot ?? false;
    }
}
