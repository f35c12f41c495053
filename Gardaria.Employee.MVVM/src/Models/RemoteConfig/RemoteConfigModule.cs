namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// One home module in the remote configuration: whether it can be opened, whether it is shown,
    /// and whether it takes a tile on the home stack.
    /// </summary>
    public class RemoteConfigModule
    {
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
        public bool InStack { get; set; }
    }
}
