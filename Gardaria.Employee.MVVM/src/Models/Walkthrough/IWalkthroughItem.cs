namespace Gardaria.Employee.MVVM.Models.Walkthrough
{
    /// <summary>
    /// One onboarding page of a walkthrough: a Lottie animation, a title and a description.
    /// </summary>
    public interface IWalkthroughItem
    {
        string LottieAnimation { get; }
        string Title { get; }
        string Description { get; }
    }
}
