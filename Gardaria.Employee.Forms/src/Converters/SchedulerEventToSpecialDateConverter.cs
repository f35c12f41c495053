/*
 * Turns a collection of calendar days into SpecialDate markers for the calendar control, one for
 * each day that has activities. Each marker stacks up to two patterns, each a quarter of the
 * cell's height, for the day's earliest activities, with colour, text, icon and fade built by the
 * static helpers from the activity alone. Days without activities get no entry, and empty or
 * non-matching input gives null rather than an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class SchedulerEventToSpecialDateConverter : IValueConverter
	{
		private const int MaxNumEventsPerDay = 2;
		private const string OffDuty = "OFF duties";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var list = value as ObservableCollection<CalendarDay>;

			if (list == null || !list.Any())
			{
				return null;
			}

			var result = new List<SpecialDate>();

			foreach (var actualDay in list)
			{
				var events = actualDay.Activities.ToList();
				if (events.Any())
				{
					// The marker's date comes from the first activity in list order, not the
					// earliest; the patterns below are ordered by start time.
					var specialDate = new SpecialDate(events.FirstOrDefault().BeginActivity)
					{
						Selectable = true,
						BackgroundPattern =
							new BackgroundPattern(1) { Pattern = new List<Pattern>() }
					};

					// Take caps each day at MaxNumEventsPerDay, so a day with three activities
					// draws only its first two.
					foreach (var ev in events.OrderBy(o => o.BeginActivity).Take(MaxNumEventsPerDay))
					{
						specialDate.BackgroundPattern.Pattern.Add(new Pattern()
						{
							Alpha = GetAlphaForEvent(ev),
							WidthPercent = 1,
							HightPercent = 0.25f,
							Color = GetBackgroundColorForEvent(ev),
							Text = GetTextForEvent(ev),
							TextColor = Color.White,
							TextAlign = TextAlign.Middle,
							TextSize = GetTextSizeForEvent(ev),
							Image = GetImageForEvent(ev),
							IsOverNight = CheckIfIsOverNight(ev)
						});
					}

					result.Add(specialDate);
				}
			}

			return result;
		}

		private static bool CheckIfIsOverNight(Activity e)
		{
			return e.TypeActivity.Equals("Overnight");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Activities that began before today's midnight are drawn at 0.6 alpha, so past days look
		/// faded.
		/// </summary>
		static float GetAlphaForEvent(Activity e)
		{
			return e.BeginActivity < DateTime.Now.Date ? 0.6f : 1f;
		}

		/// <summary>
		/// Off-duty group activities get no icon. Other activity types map to fixed files, standby
		/// titles whose first word is SBY pick one of two icons by TypeActivity, and other
		/// activities use a file named after their group.
		/// </summary>
		static FileImageSource GetImageForEvent(Activity activity)
		{
			if (activity.Group == OffDuty)
			{
				return null;
			}

			string imageFile = null;
			switch (activity)
			{
				case FlightActivity _:
					imageFile = "airplane.png";
					break;
				case ElearningActivity _:
					imageFile = "elearning.png";
					break;
				case SimulatorActivity _:
					imageFile = "simulador.png";
					break;
				case GroundActivity _:
					imageFile = "ground_activity.png";
					break;
				case OtherActivity s:
					if (activity.Title.Split(' ')[0] == "SBY")
					{
						imageFile = s.TypeActivity == "6"
							   ? "undo2.png" : "phone.png";
					}
					else if (!string.IsNullOrEmpty(s.Group))
					{
						imageFile = $"{s.Group}.png";
					}

					break;
			}

			if (!string.IsNullOrEmpty(imageFile))
			{
				return ImageSource.FromFile(imageFile) as FileImageSource;
			}

			return null;
		}

		/// <summary>
		/// All-day events show their title; timed ones show their start as 24-hour time, for
		/// example 07:05.
		/// </summary>
		static string GetTextForEvent(Activity e)
		{
			return e.IsAllDayEvent ? e.Title : e.BeginActivity.ToString("HH:mm");
		}

		static int GetTextSizeForEvent(Activity e)
		{
			return e.IsAllDayEvent ? 12 : 10;
		}

		static Color GetBackgroundColorForEvent(Activity e)
		{
			var color = new SchedulerEventColor();
			color.SetColor(e.Color);
			return Color.FromHex(color.HexColor);
		}
	}
}
