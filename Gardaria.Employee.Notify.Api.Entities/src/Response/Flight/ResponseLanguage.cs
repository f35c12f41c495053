/*
 * Holds a Code and Description string pair with no behaviour of its own.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseLanguage
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
