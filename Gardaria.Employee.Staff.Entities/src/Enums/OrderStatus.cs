/*
 * Order statuses have explicit numbers: None is 0 and has no attributes, while Created through
 * DeliveredHome run 1 to 8, each carrying its own number as an ApiValue string, such as PickUp = 7
 * with "7". Translation keys are taken with nameof from AppResources members, so each key string
 * equals the resource member name.
 */
using Gardaria.Employee.Staff.Entities.Attributes;
using ProjectStringResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum OrderStatus
    {
        /// <summary>
        /// No status: an order that is not being edited.
        /// </summary>
        None = 0,
        /// <summary>
        /// Because default(OrderStatus) is None, an unset field reads as None rather than Created.
        /// </summary>
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Created))]
        [ApiValue("1")]
        Created = 1,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_In_Progress))]
        [ApiValue("2")]
        InProgress = 2,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Delivered))]
        [ApiValue("3")]
        Delivered = 3,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Cancelled))]
        [ApiValue("4")]
        Cancelled = 4,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Expired))]
        [ApiValue("5")]
        Expired = 5,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Pending_Shipping))]
        [ApiValue("6")]
        PendingShipping = 6,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_PickUp_OnBase))]
        [ApiValue("7")]
        PickUp = 7,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Order_Sent_Home))]
        [ApiValue("8")]
        DeliveredHome = 8,
    }
}
