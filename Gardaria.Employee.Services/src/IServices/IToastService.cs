/*
 * Declares three text alerts by length; SuperLongAlert also takes a count that defaults to 4.
 */
namespace Gardaria.Employee.Services.IServices
{
    public interface IToastService
    {
        void LongAlert(string message);
        void ShortAlert(string message);
        void SuperLongAlert(string message, int count = 4);
    }
}
