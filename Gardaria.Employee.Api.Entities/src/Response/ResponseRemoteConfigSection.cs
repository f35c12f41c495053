/*
 * Describes an orderable form section with ES/EN texts, header icons and enabled, visible and
 * collapsed flags, owning a list of fields.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseRemoteConfigSection
    {
        public List<ResponseRemoteConfigField> Fields { get; set; }
        public string Title_ES { get; set; }
        public string Title_EN { get; set; }
        public string Description_ES { get; set; }
        public string Description_EN { get; set; }
        public int Order { get; set; }
        public string SectionHeaderLeftSvgIcon { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
        public bool IsCollapsed { get; set; }
        public string SectionHeaderRightSvgIcon { get; set; }

        /// <summary>
        /// Passes the cap to every field, each of which recurses into its own children; a null or
        /// empty Fields list makes this a no-op.
        /// </summary>
        public void SetMaxAmount(dynamic maxAmount, string nameCode)
        {
            if (Fields != null && Fields.Count > 0)
            {
                Fields.ForEach(field => field.SetMaxAmount(maxAmount, nameCode));
            }
        }
    }
}
