/*
 * Code-behind for an expenses line page that loads its XAML layout and exposes fixed SVG file
 * names and two keyboard configurations as read-only properties.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesLinePage : BaseStaffPage
    {

        /// <summary>
        ///     Constructor
        /// </summary>
        public ExpensesLinePage()
        {
            // Builds the elements declared in the XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }

        public string PaxImage => "pax-white-background.svg";
        public string BackButton => "menu-back.svg";

        /// <summary>
        /// KeyboardProperty
        /// </summary>
        public Keyboard KeyBoardCapitalize => Keyboard.Create(KeyboardFlags.CapitalizeSentence | KeyboardFlags.Spellcheck);
        /// <summary>
        /// Same as the property above but without sentence capitalization; each access builds a new
        /// Keyboard through Keyboard.Create.
        /// </summary>
        public Keyboard KeyBoardSpellcheck => Keyboard.Create(KeyboardFlags.Spellcheck);

    }
}
