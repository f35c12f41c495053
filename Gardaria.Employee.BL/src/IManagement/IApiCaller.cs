/*
 * Runs a caller-supplied API function that receives a token string, with or without a result.
 */
using System;
using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IApiCaller
	{
		Task<T> ExecuteAsync<T>(Func<string, Task<T>> func);
		Task ExecuteAsync(Func<string, Task> func);
	}
}
