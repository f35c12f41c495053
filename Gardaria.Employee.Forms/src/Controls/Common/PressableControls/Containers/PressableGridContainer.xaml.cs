/*
 * Lays out a pressable container's views across a single grid row, one column per view, using the
 * grid created by the XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using System.Collections;
using System.Linq;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers
{
    public partial class PressableGridContainer : BasePressableContainer
    {
        /// <summary>
        /// Reads and writes the same grid that the item-source handler fills, so external code sees
        /// the populated children.
        /// </summary>
        public Grid GridContainer
        {
            get { return GridObjContainer; }
            private set { GridObjContainer = value; }
        }

        public PressableGridContainer()
        {
            InitializeComponent();
        }

        public virtual void OnItemSourceChangedAction(
            BindableObject bindable,
            object oldValue,
            object newValue,
            IEnumerable<View> views)
        {
            PressableGridContainer control = (PressableGridContainer)bindable;

            // Enumerates the views once so the index can serve as the column.
            var listViews = views.ToList();

            for (int x = 0; x < listViews.Count; x++)
            {
                // Each view goes into row 0 at the column matching its position, so the third view
                // lands in column 2.
                control.GridObjContainer.Children.Add(listViews[x], x, 0);
            }
        }
    }
}
