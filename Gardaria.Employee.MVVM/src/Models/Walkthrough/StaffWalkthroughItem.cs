/*
 * Immutable staff walkthrough page: the constructor fixes its animation, title and description,
 * which are exposed through get-only properties.
 */
namespace Gardaria.Employee.MVVM.Models.Walkthrough
{
    public class StaffWalkthroughItem : IWalkthroughItem
    {
        public string LottieAnimation { get; }
        public string Title { get; }
        public string Description { get; }

        public StaffWalkthroughItem(string lottieAnimation, string title, string description)
        {
            LottieAnimation = lottieAnimation;
            Title = title;
            Description = description;
        }
    }
}
