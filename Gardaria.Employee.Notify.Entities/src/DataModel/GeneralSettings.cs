/*
 * Key-value setting with a display text and a selected flag; unlike most entities here, it has no
 * base entity.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class GeneralSettings
    {
        public string Text { get; set; }
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
        public bool SettingSelected { get; set; }
    }
}
