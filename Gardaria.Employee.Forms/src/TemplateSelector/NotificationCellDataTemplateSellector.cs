/*
 * Chooses the cell template for a notification item: an Owner of "Crew" selects
 * CrewNotificationCell, any other owner selects StaffNotificationCell, and a null item gets no
 * template.
 */
using System;
using Xamarin.Forms;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Forms.TemplateSelector
{
    public class NotificationCellDataTemplateSellector : DataTemplateSelector
    {
        public DataTemplate StaffNotificationCell { get; set; }

        public DataTemplate CrewNotificationCell { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item != null)
            {
                // String Equals is ordinal and case-sensitive, so "crew" selects the staff cell.
                return (item as NotificationItem).Owner.Equals("Crew") ? CrewNotificationCell : StaffNotificationCell;
            }

            return null;
        }
    }
}
