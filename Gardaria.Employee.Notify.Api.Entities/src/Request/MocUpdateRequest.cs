/*
 * A description plus a list of MocFile data-model entries to add. FilesToAdd is null unless it is
 * set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class MocUpdateRequest
    {
        public string Description { get; set; }
        public List<MocFile> FilesToAdd { get; set; }
    }
}
