/*
 * Sends screen views and news-review events to the analytics service resolved from the container.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementAnalytics : ManagementBase, IManagementAnalytics
	{
		protected readonly IBaseFirebaseAnalyticsService _baseFirebaseAnalyticsService;

		public ManagementAnalytics()
		{
			_baseFirebaseAnalyticsService = Mvx.IoCProvider.Resolve<IBaseFirebaseAnalyticsService>();
		}

		public void TrackScreenEvent(string screenName)
		{
			_baseFirebaseAnalyticsService.TrackScreenEvent(screenName);
		}

		public void TrackNewsReview(string title, long newsId, DateTime lastUpdateUtc, DateTime now)
		{
			// Both dates use the "dd MMM yyyy" pattern in the current culture, so the time of day
			// is dropped and the month name depends on the culture.
			var parameters = new Dictionary<string, object>
			{
				{ "Title", title },
				{ "ReviewDate", now.ToString("dd MMM yyyy") },
				{ "Id", newsId.ToString() },
				{ "LastUpdateUtc", lastUpdateUtc.ToString("dd MMM yyyy") }
			};
			_baseFirebaseAnalyticsService.TrackEvent("news_review", parameters);
		}
	}
}
