/*
 * Maps the scheduler's view type to the calendar control's date type and back, one to one for
 * Year, Month and Normal. Null gives null. Any other value, or input of the wrong type, throws
 * inside the try, is logged through the logger resolved from the MvvmCross container, and gives
 * null.
 */
using MvvmCross;
using System;
using System.Globalization;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class SchedulerViewModelToCalendarPageConverter : IValueConverter
	{
		/// <summary>
		/// Resolved when the converter is created, so the logger must already be registered when
		/// XAML builds this converter.
		/// </summary>
		private readonly ILoggerService _logger = Mvx.IoCProvider.Resolve<ILoggerService>();

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				var type = (KnownSchedulerViewType?)value;
				if (!type.HasValue)
				{
					return null;
				}

				if (type.HasValue)
				{
					switch (type.Value)
					{
						case KnownSchedulerViewType.Year:
							return DateTypeEnum.Year;

						case KnownSchedulerViewType.Month:
							return DateTypeEnum.Month;

						case KnownSchedulerViewType.Normal:
							return DateTypeEnum.Normal;
					}
				}

				// Reached only for an enum value without a case; the catch turns it into a logged
				// null.
				throw new NotImplementedException();
			}
			catch (Exception ex)
			{
				_logger.SaveException(ex);
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				var dateType = (DateTypeEnum?)value;
				if (!dateType.HasValue)
				{
					return null;
				}

				if (dateType.HasValue)
				{
					switch (dateType.Value)
					{
						case DateTypeEnum.Year:
							return KnownSchedulerViewType.Year;

						case DateTypeEnum.Month:
							return KnownSchedulerViewType.Month;

						case DateTypeEnum.Normal:
							return KnownSchedulerViewType.Normal;
					}
				}

				throw new NotImplementedException();
			}
			catch (Exception ex)
			{
				_logger.SaveException(ex);
				return null;
			}
		}
	}
}
