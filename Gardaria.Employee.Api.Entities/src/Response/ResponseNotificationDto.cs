/*
 * Holds a message subject and body, with Type as a plain int.
 */
namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseNotificationDto
    {
        public string Subject { get; set; }
        public string MessageContent { get; set; }
        public int Type { get; set; }
    }
}
