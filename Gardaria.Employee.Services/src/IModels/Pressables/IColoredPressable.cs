namespace Gardaria.Employee.Services.IModels.Pressables
{
    /// <summary>
    /// Interface wich defines a pressable description with two backgroundcolor options depending on its state: selected and unselected.
    /// </summary>
    public interface IColoredPressable : IPressable
    {
        /// <summary>
        /// Pressable selected background color
        /// </summary>
        string SelectedBackgroundColor { get; set; }

        /// <summary>
        /// Pressable unselected background color
        /// </summary>
        string UnSelectedBackgroundColor { get; set; }

        /// <summary>
        /// Pressable selected text color
        /// </summary>
        string SelectedTextColor { get; set; }

        /// <summary>
        /// Pressable unselected text color
        /// </summary>
        string UnSelectedTextColor { get; set; }

        /// <summary>
        /// Pressable selected border color
        /// </summary>
        string SelectedBorderColor { get; set; }

        /// <summary>
        /// Pressable unselected border color
        /// </summary>
        string UnSelectedBorderColor { get; set; }
    }
}
