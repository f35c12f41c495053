/*
 * Declares subscribing and unsubscribing to push topics, reading the Firebase token, and getting,
 * setting and clearing the badge count. It also declares creating a notification whose owner, type
 * and deep-link data are optional.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Services.IServices
{
    public interface INotificationsService
    {
        void SubscribeToTopic(string topic);

        void UnsubscribeFromTopic(string topic);

        string GetFirebaseToken();

        void ClearNotificationsBadge();

        Task<int> GetNotificationsBadge();

        void SetNotificationsBadge(int number);

        void Create(string title, string description, Owner owner = Owner.None, NotificationType notificationType = NotificationType.None, string deepLink = null, string deepLinkQueryStringData = null);
    }
}
