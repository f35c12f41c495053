namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A contact phone number; Desc is the key of the number's description.
    /// </summary>
    public class ResponsePhoneNumbers
    {
        public string Id { get; set; }
        public string Desc { get; set; }
        public string Number { get; set; }
    }
}
