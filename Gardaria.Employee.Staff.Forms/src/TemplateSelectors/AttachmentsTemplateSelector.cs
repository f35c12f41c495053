/*
 * Picks the cell template for each entry of an attachments list. The entry named "AddButton" is
 * shown as the add button, and every other attachment is shown as a preview.
 */
using Gardaria.Employee.MVVM.Models.Utils;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.TemplateSelectors
{
    public class AttachmentsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PreviewTemplate { get; set; }
        public DataTemplate AddButtonTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item != null)
            {
                // The name test is an exact, case-sensitive string comparison. Any non-null item
                // must be an AttachmentFile.
                if ((item as AttachmentFile).Name == "AddButton")
                {
                    return AddButtonTemplate;
                }
                else
                {
                    return PreviewTemplate;
                }
            }
            return null;
        }
    }
}
