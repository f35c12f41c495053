/*
 * Contract for recording screen views and news-item reads as analytics events.
 */
using System;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementAnalytics
	{
		void TrackScreenEvent(string screenName);
		void TrackNewsReview(string title, long newsId, DateTime lastUpdateUtc, DateTime now);
	}
}
