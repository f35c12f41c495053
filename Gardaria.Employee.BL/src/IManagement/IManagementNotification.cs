using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.BL.IManagement
{
	/// <summary>
	/// Contract for notifications: status changes for a batch of items, a pending count, paged
	/// reads starting from two separate indexes, subscribe and unsubscribe, and an FCM token
	/// refresh.
	/// </summary>
	public interface IManagementNotification
	{
		Task ChangeNotificationStatusAsync(
			List<NotificationItem> items);

		Task<int> GetPendingNotificationsCountAsync();

		Task<List<NotificationItem>> GetAsync(
			int notifyIndex,
			int peopleIndex,
			int amount
		);

		Task SubscribeAsync();

		Task UnSubscribeAsync();

		Task RefreshFcmTokenAsync(string fcmToken);
	}
}
