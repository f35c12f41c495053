/*
 * Forwards sends, subscriptions and unsubscriptions unchanged to the shared Xamarin.Forms
 * MessagingCenter instance, so callers can depend on an interface instead of the static hub.
 */
using System;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;

namespace Gardaria.Employee.Services.Services
{
    public class MessagingCenterService : IMessagingCenterService
    {
        public void Send<T>(T sender, string message) where T : class
        {
            MessagingCenter.Instance.Send(sender, message);
        }

        public void Send<T, TArgs>(T sender, string message, TArgs args) where T : class
        {
            MessagingCenter.Instance.Send(sender, message, args);
        }

        /// <summary>
        /// When source is given, the callback runs only for messages sent by that object.
        /// </summary>
        public void Subscribe<T>(object subscriber, string message, Action<T> callback, T source = null) where T : class
        {
            MessagingCenter.Instance.Subscribe(subscriber, message, callback, source);
        }

        public void Subscribe<T, S>(object subscriber, string message, Action<T, S> callback, T source = null) where T : class
        {
            MessagingCenter.Instance.Subscribe(subscriber, message, callback, source);
        }

        /// <summary>
        /// Must use the same type arguments and message as the matching Subscribe, or that
        /// subscription stays registered.
        /// </summary>
        public void Unsubscribe<T>(object subscriber, string message) where T : class
        {
            MessagingCenter.Instance.Unsubscribe<T>(subscriber, message);
        }

        public void Unsubscribe<T, S>(object subscriber, string message) where T : class
        {
            MessagingCenter.Instance.Unsubscribe<T, S>(subscriber, message);
        }
    }
}
