namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector
{
    /// <summary>
    /// The pages of the activity carousels; the template selectors pick each page's template by
    /// these values, in the order the pages put them in their carousel's items.
    /// </summary>
    public enum CarrouselPagesEnum
    {
        SummaryView,
        CrewListView,
        TechnicalFlights,
        CabinFlights,
        DeferredsListView,
        GeneralSimulator,
        CrewListSimulator
    }
}
