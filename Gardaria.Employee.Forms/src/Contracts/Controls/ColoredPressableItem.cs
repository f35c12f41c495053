namespace Gardaria.Employee.Forms.Contracts.Controls
{
    public class ColoredPressableItem : PressableItem, Gardaria.Employee.Services.IModels.Pressables.IColoredPressable
    {
        public string SelectedBackgroundColor { get; set; }
        public string UnSelectedBackgroundColor { get; set; }
        public string SelectedTextColor { get; set; }
        public string UnSelectedTextColor { get; set; }
        public string SelectedBorderColor { get; set; }
        public string UnSelectedBorderColor { get; set; }

        /// <summary>
        /// Defaults repeat ColorStyle values by hand (YellowGardaria, SectTitleColor, Grey,
        /// LightGrey), so editing the palette does not change these strings.
        /// </summary>
        public ColoredPressableItem()
        {
            SelectedBackgroundColor = "#ffcc00";
            UnSelectedBackgroundColor = "#ffffff";
            SelectedTextColor = "#333333";
            UnSelectedTextColor = "#999999";
            SelectedBorderColor = "#ffcc00";
            UnSelectedBorderColor = "#dddddd";
        }
    }
}
