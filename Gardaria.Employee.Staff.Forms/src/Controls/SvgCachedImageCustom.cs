using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    /// <summary>
    /// The shared SVG image view (scaled down to its size), with the corners the staff screens
    /// round.
    /// </summary>
    public class SvgCachedImageCustom : Gardaria.Employee.Forms.Controls.Common.SvgCachedImageCustom
    {
        #region Variables locales

        /// <summary>
        /// Number of corners; sets the length of the default flag array.
        /// </summary>
        private const int DIM = 4;

        #endregion

        #region "Properties and events"


        /// <summary>
        /// All four corners are on by default. Every instance shares this one array, so changing
        /// its elements changes the default everywhere.
        /// </summary>
        static bool[] _defaultCornersToSet = Enumerable.Repeat(true, DIM).ToArray();
            

            public static readonly BindableProperty CornersToSetProperty =
            BindableProperty.Create(nameof(CornersToSet), typeof(bool[]), typeof(SvgCachedImageCustom), _defaultCornersToSet);

            public bool[] CornersToSet
            {
                get { return (bool[])GetValue(CornersToSetProperty); }
                set { SetValue(CornersToSetProperty, value); }
            }
        #endregion
    }
}
