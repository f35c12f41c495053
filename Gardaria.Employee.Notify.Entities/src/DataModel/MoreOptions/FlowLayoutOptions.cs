namespace Gardaria.Employee.Notify.Entities.DataModel.MoreOptions
{
    /// <summary>
    /// Options of a flow layout: the side its lines start from and the most items a line may hold.
    /// </summary>
    public class FlowLayoutOptions
    {
        /// <summary>
        /// Side each line starts from; LEFT unless set.
        /// </summary>
        public Alignment alignment = Alignment.LEFT;

        /// <summary>
        /// Most items on one line; zero or less means no limit, so only the width breaks a line.
        /// </summary>
        public int itemsPerLine;

        /// <summary>
        /// Returns a new options object holding the same values, so changing the copy leaves the
        /// source as it is.
        /// </summary>
        public static FlowLayoutOptions clone(FlowLayoutOptions options)
        {
            FlowLayoutOptions result = new FlowLayoutOptions();
            result.alignment = options.alignment;
            result.itemsPerLine = options.itemsPerLine;
            return result;
        }
    }
}
