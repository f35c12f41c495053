/*
 * Declares one call that returns the current view as an untyped object.
 */
namespace Gardaria.Employee.Services.IServices
{
    public interface ICurrentViewService
    {
        object GetCurrentView();
    }
}
