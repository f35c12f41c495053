/*
 * Shapes analytics events and hands them to the one abstract TrackEvent overload, which a subclass
 * implements to send them. Plain events pass either no parameters (null) or a single string
 * parameter. The notify variants start from a property set describing the user stored by
 * SetCurrentUser. They add a Result of Error, NotAllowed or Ok plus a ResultCode, and error inputs
 * of several shapes are reduced step by step to one message string. The last-built notify property
 * set is kept in a field that each notify call replaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.MVVM.Services
{
    public abstract class BaseFirebaseAnalyticsService
    {
        /// <summary>
        /// Starts as the null-object user, so tracking before SetCurrentUser adds no user
        /// properties instead of failing.
        /// </summary>
        private EmployeeUser _currentUser = EmployeeUser.NullEmployeeUser;
        private IDictionary<string, object> _notifyTrackingProperties;

        public void SetCurrentUser(EmployeeUser user)
        {
            _currentUser = user;
        }

        public void TrackEvent(string eventId)
        {
            // Subclass implementations receive null here, not an empty dictionary.
            TrackEvent(eventId, null);
        }

        public void TrackEvent(string eventId, string paramName, string value)
        {
            TrackEvent(eventId, new Dictionary<string, object> { { paramName, value } });
        }

        public void TrackNotifyErrorEvent(string eventId, ErrorResult errorResult)
        {
            TrackNotifyErrorEvent(eventId, errorResult.Yield());
        }

        public void TrackNotifyErrorEvent(string eventId, IEnumerable<ErrorResult> errorResults)
        {
            TrackNotifyErrorEvent(eventId, errorResults.AsStringBuilder(false));
        }

        public void TrackNotifyErrorEvent(string eventId, StringBuilder messagesBuilder)
        {
            TrackNotifyErrorEvent(eventId, messagesBuilder.ToString());
        }

        public void TrackNotifyErrorEvent(string eventId, string message)
        {
            _notifyTrackingProperties = PopulatesCurrentUserTrackingProperties();
            _notifyTrackingProperties.Add("Result", "Error");
            _notifyTrackingProperties.Add("ResultCode", message);

            TrackEvent(eventId, _notifyTrackingProperties);
        }

        public void TrackNotifyNotAllowedEvent(string eventId)
        {
            _notifyTrackingProperties = PopulatesCurrentUserTrackingProperties();
            _notifyTrackingProperties.Add("Result", "NotAllowed");
            _notifyTrackingProperties.Add("ResultCode", string.Empty);

            TrackEvent(eventId, _notifyTrackingProperties);
        }

        public void TrackNotifySuccessEvent(string eventId)
        {
            _notifyTrackingProperties = PopulatesCurrentUserTrackingProperties();
            _notifyTrackingProperties.Add("Result", "Ok");
            _notifyTrackingProperties.Add("ResultCode", string.Empty);

            TrackEvent(eventId, _notifyTrackingProperties);
        }

        public string EncodeSensitiveData(string data)
        {
            // Characters outside ASCII become '?' before Base64 encoding; for example "ab" gives
            // bytes 0x61 0x62 and the result "YWI=".
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(data));
        }

        /// <summary>
        /// Returns an empty set for the null user, only IsCrew for a non-crew user, and IsCrew plus
        /// CrewId, Base and Rank for crew.
        /// </summary>
        private IDictionary<string, object> PopulatesCurrentUserTrackingProperties()
        {
            var properties = new Dictionary<string, object>();

            if (_currentUser.IsNull)
                return properties;

            properties.Add("IsCrew", _currentUser.IsCrew);

            if (!_currentUser.IsCrew)
                return properties;

            properties.Add("CrewId", _currentUser.CrewData.CrewId);
            properties.Add("Base", _currentUser.CrewData.Base);
            properties.Add("Rank", _currentUser.CrewData.Rank);

            return properties;
        }

        public abstract void TrackEvent(string eventId, IDictionary<string, object> parameters);
    }
}
