/*
 * Declares a generic mapping from a ReportInstance into a request type chosen by the caller.
 */
using System;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    public interface IReportInstanceToDtoConverter
    {
        /// <summary>
        /// The new() constraint means T must have a public parameterless constructor.
        /// </summary>
        public T GetReportRequest<T>(ReportInstance report) where T : new();
    }
}
