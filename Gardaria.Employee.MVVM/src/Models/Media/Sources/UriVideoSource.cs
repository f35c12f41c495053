namespace Gardaria.Employee.MVVM.Models.Media.Sources
{
    /// <summary>
    /// A video played from a web address.
    /// </summary>
    public class UriVideoSource
    {
        public string Uri { get; set; }
    }
}
