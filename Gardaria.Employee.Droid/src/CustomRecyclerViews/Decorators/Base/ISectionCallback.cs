namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base
{
    /// <summary>
    /// Tells a section decoration which rows of a list start a section and which section key a row
    /// falls under.
    /// </summary>
    public interface ISectionCallback<T>
    {
        /// <summary>
        /// True when the row at the position is itself a section key.
        /// </summary>
        bool IsSection(int position);

        /// <summary>
        /// The key of the section the row at the position belongs to.
        /// </summary>
        T SectionHeader(int position);
    }
}
