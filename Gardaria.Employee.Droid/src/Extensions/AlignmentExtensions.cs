/*
 * Maps Xamarin.Forms text alignments to Android gravity flags, with one method for each axis.
 * Start and End go to the matching edge, and any other value, Center included, goes to the middle
 * of that axis. The two results can be OR-ed together into one gravity.
 */
using Android.Views;
using TextAlignment = Xamarin.Forms.TextAlignment;

namespace Gardaria.Employee.Droid.Extensions
{
    /// <summary>
    /// Forms text alignments as Android gravities.
    /// </summary>
    public static class AlignmentExtensions
    {
        public static GravityFlags ToDroidVerticalGravity(this TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Start:
                    return GravityFlags.Top;
                case TextAlignment.End:
                    return GravityFlags.Bottom;
                default:
                    return GravityFlags.CenterVertical;
            }
        }

        /// <summary>
        /// Start and End, not Left and Right, so Android mirrors the edge in right-to-left layouts.
        /// </summary>
        public static GravityFlags ToDroidHorizontalGravity(this TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Start:
                    return GravityFlags.Start;
                case TextAlignment.End:
                    return GravityFlags.End;
                default:
                    return GravityFlags.CenterHorizontal;
            }
        }
    }
}
