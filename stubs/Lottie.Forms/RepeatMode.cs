// Stand-in for Lottie.Forms: how an animation repeats once it reaches its end.
namespace Lottie.Forms
{
    public enum RepeatMode
    {
        /// <summary>Starts again from the beginning.</summary>
        Restart,

        /// <summary>Plays backwards, then forwards again.</summary>
        Reverse,

        /// <summary>Keeps playing without end.</summary>
        Infinite
    }
}
