/*
 * Dialog deriving from TitleQuestionDialog that loads its XAML layout on construction and exposes
 * fixed SVG file names for an unselected star, a selected star and an info icon.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Staff.Forms.Controls.HorizontalListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    public partial class FeedBackDialog : TitleQuestionDialog
    {
        public FeedBackDialog() => InitializeComponent();
        /// <summary>
        /// Each icon property is expression-bodied, so every read returns the same constant file
        /// name.
        /// </summary>
        public string SvgIconUnSelected => "atoms_icons_featured_star_m_desactivado.svg";
        public string SvgIconSelected => "atoms_icons_featured_star_m.svg";
        public string InfoDaysIcon => "icono_info.svg";
    }
}
