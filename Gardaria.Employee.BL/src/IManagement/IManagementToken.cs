/*
 * Contract for getting a token, optionally for a given login, and for discarding the current
 * token.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementToken
	{
		Task<string> GetTokenAsync(string withLogin = null);
		Task RemoveCurrentTokenAsync();
	}
}
