/*
 * Sends the app's analytics to Firebase Analytics. TrackEvent turns a parameter dictionary into an
 * Android Bundle, keeping the type of each value, and logs it under a cleaned event name. The
 * button and screen methods are fixed-shape calls through TrackEvent, and user properties go
 * straight to Firebase. Every event name, parameter key and property name passes through
 * ToFirebaseName first.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Firebase.Analytics;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// Sends the app's analytics events to Firebase Analytics. Names are made what Firebase takes:
    /// letters, digits and underscores, at most 40 characters.
    /// </summary>
    public class FirebaseAnalyticsService : BaseFirebaseAnalyticsService, IBaseFirebaseAnalyticsService
    {
        private const int MaxNameLength = 40;
        private const string ButtonEvent = "select_content";
        private const string ScreenEvent = "screen_view";

        /// <summary>
        /// Taken once, from the application context, when the service is created.
        /// </summary>
        private readonly FirebaseAnalytics _firebaseAnalytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);

        public override void TrackEvent(string eventId, IDictionary<string, object> parameters)
        {
            var bundle = new Bundle();
            // Null parameters still log the event, with an empty bundle.
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                // When two keys clean to the same name, the later value overwrites the earlier one
                // in the bundle.
                var key = ToFirebaseName(parameter.Key);
                // Null values are left out, and bool, int and double keep their type. Anything
                // else is sent as text, so a long 5 arrives as the string "5".
                switch (parameter.Value)
                {
                    case null:
                        break;
                    case bool boolValue:
                        bundle.PutBoolean(key, boolValue);
                        break;
                    case int intValue:
                        bundle.PutInt(key, intValue);
                        break;
                    case double doubleValue:
                        bundle.PutDouble(key, doubleValue);
                        break;
                    default:
                        bundle.PutString(key, parameter.Value.ToString());
                        break;
                }
            }

            _firebaseAnalytics.LogEvent(ToFirebaseName(eventId), bundle);
        }

        public void TrackButtonEvent(string contentType, string buttonName, string screenName)
        {
            TrackEvent(ButtonEvent, new Dictionary<string, object>
            {
                { "content_type", contentType },
                { "item_id", buttonName },
                { "screen_name", screenName }
            });
        }

        public void TrackScreenEvent(string screenName)
        {
            TrackEvent(ScreenEvent, new Dictionary<string, object> { { "screen_name", screenName } });
        }

        public void RegisterUserPropertiesEvent(Dictionary<string, string> userProperties)
        {
            foreach (var property in userProperties ?? new Dictionary<string, string>())
            {
                // Values are passed through as given. Only the property name is cleaned.
                _firebaseAnalytics.SetUserProperty(ToFirebaseName(property.Key), property.Value);
            }
        }

        /// <summary>
        /// "Crew Id" becomes "Crew_Id"; a longer name is cut to 40 characters.
        /// </summary>
        private static string ToFirebaseName(string name)
        {
            // Every character that is not an ASCII letter, an ASCII digit or an underscore becomes
            // an underscore, so the length never changes. For example, "Año" becomes "A_o",
            // because ñ is a letter but not ASCII. A null name gives an empty string.
            var firebaseName = new string((name ?? string.Empty).Select(c => char.IsLetterOrDigit(c) && c < 128 || c == '_' ? c : '_').ToArray());
            // The cut comes after replacement, so a 45-character name keeps its first 40
            // characters.
            return firebaseName.Length > MaxNameLength ? firebaseName.Substring(0, MaxNameLength) : firebaseName;
        }
    }
}
