/*
 * Exception for logout; TryingSendingReports builds one that carries the pending-reports message
 * from AppResources.
 */
using System;
using Gardaria.Employee.Resources;

namespace Gardaria.Employee.BL.Exceptions
{
	public class LogoutException : Exception
	{
		public LogoutException(string message) : base(message)
		{
		}

		public static LogoutException TryingSendingReports()
		{
			return new LogoutException(AppResources.Logout_Exception_Pending_Reports);
		}
	}
}
