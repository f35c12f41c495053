/*
 * Pairs an email with a token for subscription.
 */
namespace Gardaria.Employee.Api.Entities.Request
{
    public class SubscribeRequestModel
    {
        public string Email { get; set; }
        public string Token { get; set; }
    }
}
