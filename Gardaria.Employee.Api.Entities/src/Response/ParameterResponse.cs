namespace Gardaria.Employee.Api.Entities.Response
{
    /// <summary>
    /// One named general parameter (e.g. an order restriction); Value is kept as text and parsed
    /// by the caller, and the flags say whether it is active and which crew group it applies to.
    /// </summary>
    public class ParameterResponse
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }
        public bool ApplyToPilots { get; set; }
        public bool ApplyToTCPs { get; set; }
    }
}
