using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    public class SvgCachedImageCustom : FFImageLoading.Svg.Forms.SvgCachedImage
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
