using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// Uniform products configuration: the names of the products that go in an order of their own.
    /// </summary>
    public class RemoteConfigProducts
    {
        public List<string> SplitProducts { get; set; }
    }
}
