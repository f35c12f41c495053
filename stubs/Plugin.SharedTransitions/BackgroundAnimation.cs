// Stand-in for Plugin.SharedTransitions: how the rest of the page moves during a shared transition.
namespace Plugin.SharedTransitions
{
    public enum BackgroundAnimation
    {
        None,
        Fade,
        Flip,
        SlideFromLeft,
        SlideFromRight,
        SlideFromTop,
        SlideFromBottom
    }
}
