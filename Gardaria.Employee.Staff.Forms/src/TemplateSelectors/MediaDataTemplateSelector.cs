/*
 * Chooses video or image rendering for each attachment. Only MediaType.Video selects
 * VideoTemplate, and any other media type falls back to ImageTemplate.
 */
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.TemplateSelectors
{
    public class MediaDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VideoTemplate { get; set; }
        public DataTemplate ImageTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items must be non-null AttachmentFile instances, because neither the cast nor the
            // MediaType read is checked.
            AttachmentFile att = (AttachmentFile)item;
            if (att.MediaType != MediaType.Video) return ImageTemplate;
            else return VideoTemplate;
        }
    }
}
