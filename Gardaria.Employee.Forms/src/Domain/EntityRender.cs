using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Forms.Domain
{
    /// <summary>
    /// How a report section renders a field by its data type code (ReportField.DataType): a
    /// subsection opens a nested section; a calculated value is worked out from other fields and
    /// gets no control of its own.
    /// </summary>
    public enum EntityRender
    {
        SubCategory = ReportFieldDataType.Subsection,

        /// <summary>
        /// One of the codes ReportFieldDataType leaves unnamed.
        /// </summary>
        CalculatedValue = 30
    }
}
