/*
 * A Xamarin.Forms resource dictionary whose entries come from its paired XAML markup.
 */
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    public partial class DrawingTrajectoryStyle : ResourceDictionary
    {
        public DrawingTrajectoryStyle()
        {
            // Loads the XAML-declared resources into this dictionary.
            InitializeComponent();
        }
    }
}
