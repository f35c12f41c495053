using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
    /// <summary>
    /// One row of the order list: the order with the texts its cell shows.
    /// </summary>
    public class OrderListItem
    {
        public OrderListItem(Order order)
        {
            Order = order;
        }

        public Order Order { get; }

        public string ReferenceNumber => Order?.ReferenceNumber;

        /// <summary>
        /// The order date as day/month/year, empty when there is no order.
        /// </summary>
        public string RequestDate => Order?.Date.ToString("dd/MM/yyyy") ?? string.Empty;

        /// <summary>
        /// Icon of the status: pending while the order is on its way, ok once it is delivered or
        /// ready to pick up, ko when it was cancelled or expired.
        /// </summary>
        public string IconState
        {
            get
            {
                switch (Order?.Status)
                {
                    case OrderStatus.Created:
                    case OrderStatus.InProgress:
                    case OrderStatus.PendingShipping:
                        return "pending-gasto.svg";
                    case OrderStatus.Delivered:
                    case OrderStatus.PickUp:
                    case OrderStatus.DeliveredHome:
                        return "ok-gasto.svg";
                    case OrderStatus.Cancelled:
                    case OrderStatus.Expired:
                        return "ko-gasto.svg";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The points the order costs (Key) with its status (Value), so a cancelled or expired
        /// order can be shown apart.
        /// </summary>
        public KeyValuePair<int, OrderStatus> PointsPair => new KeyValuePair<int, OrderStatus>(Order?.Points ?? 0, Order?.Status ?? OrderStatus.None);
    }
}
