using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
	/// <summary>
	/// Logout step the crew (Notify) part adds to the core sign-out: it may refuse to close the
	/// session while reports are still waiting to be sent.
	/// </summary>
	public interface IManagementNotifyCustomLogout
	{
		Task TryLogoutAsync();
	}
}
