/*
 * Declares analytics calls: setting the current user and tracking events by id with no parameter,
 * one parameter or many. It also declares notify events for error, not-allowed and success
 * outcomes, screen and button events, and user properties. An encoding method for sensitive
 * strings is declared too.
 */
using System.Collections.Generic;
using System.Text;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Services.IServices
{
    public interface IBaseFirebaseAnalyticsService
    {
        string EncodeSensitiveData(string data);
        void SetCurrentUser(EmployeeUser user);
        void TrackEvent(string eventId);
        void TrackEvent(string eventId, string paramName, string value);
        void TrackEvent(string eventId, IDictionary<string, object> parameters);
        /// <summary>
        /// The four overloads accept error details as one ErrorResult, a sequence of them, a
        /// StringBuilder or a plain string.
        /// </summary>
        void TrackNotifyErrorEvent(string eventId, ErrorResult errorResult);
        void TrackNotifyErrorEvent(string eventId, IEnumerable<ErrorResult> errorResults);
        void TrackNotifyErrorEvent(string eventId, StringBuilder messagesBuilder);
        void TrackNotifyErrorEvent(string eventId, string message);
        void TrackNotifyNotAllowedEvent(string eventId);
        void TrackNotifySuccessEvent(string eventId);

        // FIREBASE METHODS
        void TrackButtonEvent(string contentType, string buttonName, string screenName);
        void TrackScreenEvent(string screenName);
        void RegisterUserPropertiesEvent(Dictionary<string, string> userProperties);
    }
}
