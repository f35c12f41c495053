/*
 * Fills a cabin crew briefing view by loading its compiled XAML layout, then overwriting its label
 * texts with newer briefing content once the UTC clock reaches a fixed cutoff date.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Cabin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewBriefingOneView : ContentView
    {
        public CabinCrewBriefingOneView()
        {
            // This must run first because it creates the named labels; setting their Text earlier
            // would find them null.
            InitializeComponent();
            // The check uses UTC, not local time. Before the cutoff, every label keeps the text
            // defined in XAML.
            if (DateTime.UtcNow >= new DateTime(2024, 3, 1))
            {
                LblDescription.Text = "Rev.04 - 1MAR24";
                Title1.Text = "DOCUMENTATION";
                Text1.Text = "THE SCC MUST ASK THE CCs IF THEY CARRY THE APPROPRIATE DOCUMENTATION. THERE IS NO NEED TO PHYSICALLY CHECK THE DOCUMENTATION.";
                Title2.Text = "SAFETY";
                Text2.Text = "POSITIONS AND RESPONSIBILITIES.";
                Text21.Text = "SELECTION OF THE MOST QUALIFIED MEMBER TO REPLACE THE SCC IN CASE OF INCAPACITATION.";
                Text22.Text = "NORMAL OPERATION.";
                Text23.Text = "ABNORMAL & EMERGENCY OPERATION.";
                Title3.Text = "LAST COMMUNICATIONS";
                Text3.Text = "ONLY REVIEW THE ONES THAT AFFECT SAFETY (CABIN SAFETY & COMPLIANCE BRIEF and others).";
                // Only this title is replaced, so any body text under it keeps its XAML value.
                Title4.Text = "JOINT FLIGHT CREW / CABIN CREW BRIEFING";
            }
        }
    }
}
