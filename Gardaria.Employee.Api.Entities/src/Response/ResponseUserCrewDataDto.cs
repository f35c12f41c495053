/*
 * Holds a crew user's profile: integer id, short and full name, base, email and phone.
 */
namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseUserCrewDataDto
    {
        public int Id { get;  set; }
        public string Name { get;  set; }
        public string FullName { get;  set; }
        public string Base { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }
}
