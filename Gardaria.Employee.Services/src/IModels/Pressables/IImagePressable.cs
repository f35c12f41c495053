namespace Gardaria.Employee.Services.IModels.Pressables
{
    /// <summary>
    /// Interface wich defines a pressable description with two ImageSource options depending on its state: selected and unselected.
    /// </summary>
    public interface IImagePressable : IPressable
    {
        /// <summary>
        /// Pressable Selected Image
        /// </summary>
        string SelectedImage { get; set; }

        /// <summary>
        /// Pressable UnSelected Image
        /// </summary>
        string UnSelectedImage { get; set; }

        /// <summary>
        /// Pressable Selected Assembly where the image is embedded
        /// </summary>
        string SelectedAssembly { get; set; }

        /// <summary>
        /// Pressable UnSelected Assembly where the image is embedded
        /// </summary>
        string UnSelectedAssembly { get; set; }
    }
}
