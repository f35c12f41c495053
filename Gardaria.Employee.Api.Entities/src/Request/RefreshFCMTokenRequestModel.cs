/*
 * Carries an email plus an old and a new token string.
 */
namespace Gardaria.Employee.Api.Entities.Request
{
    public class RefreshFCMTokenRequestModel
    {
        public string Email { get; set; }
        public string OldToken { get; set; }
        public string NewToken { get; set; }
    }
}
