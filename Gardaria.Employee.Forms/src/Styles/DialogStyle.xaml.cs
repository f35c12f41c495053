/*
 * Partial resource dictionary whose constructor loads the entries declared in its paired XAML
 * through InitializeComponent.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Styles
{
    public partial class DialogStyle : ResourceDictionary
    {
        public DialogStyle()
        {
            InitializeComponent();
        }
    }
}
