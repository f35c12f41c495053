/*
 * Declares a single synchronous call that closes the application.
 */
namespace Gardaria.Employee.Services.IServices
{
    public interface ICloseApplicationService
    {
        void CloseApp();
    }
}
