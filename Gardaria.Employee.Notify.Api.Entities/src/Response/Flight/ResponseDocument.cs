/*
 * Pairs a Title string with an Html string; nothing here parses or escapes them.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseDocument
    {
        public string Title { get; set; }
        public string Html { get; set; }
    }
}
