namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// A feedback survey key as the remote configuration stores it.
    /// </summary>
    public class RemoteConfigUsabillaKey
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsCampaing { get; set; }
    }
}
