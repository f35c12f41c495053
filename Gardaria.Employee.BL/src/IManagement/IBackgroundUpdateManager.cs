/*
 * Contract for one asynchronous update operation with no inputs or result.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IBackgroundUpdateManager
	{
		Task Update();
	}
}
