/*
 * Declares publish and subscribe by string message key. Subscribe, Unsubscribe and Send each come
 * in a one-type form and a two-type form, where the second type is the argument. The sender type T
 * must be a reference type.
 */
using System;

namespace Gardaria.Employee.Services.IServices
{
    public interface IMessagingCenterService
    {
        void Subscribe<T>(object subscriber, string message, Action<T> callback, T source = null) where T : class;
        void Subscribe<T, S>(object subscriber, string message, Action<T, S> callback, T source = null) where T : class;
        void Unsubscribe<T>(object subscriber, string message) where T : class;
        void Unsubscribe<T, S>(object subscriber, string message) where T : class;
        void Send<T>(T sender, string message) where T : class;
        void Send<T, TArgs>(T sender, string message, TArgs args) where T : class;
    }
}
