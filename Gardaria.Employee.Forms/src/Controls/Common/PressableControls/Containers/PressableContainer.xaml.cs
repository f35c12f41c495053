/*
 * Lays out a list of views in a stack whose direction follows a horizontal-or-vertical setting,
 * filling it from the orientation and item-source hooks that take the bindable that changed.
 */
using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PressableContainer : BasePressableContainer
    {
        public PressableContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only PressableContainerOrientation.Horizontal gives a horizontal stack; any other value
        /// of newValue falls through to StackOrientation.Vertical.
        /// </summary>
        public override void OnOrientationChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            PressableContainer pressableObjContainer = (PressableContainer)bindable;
            pressableObjContainer.StackObjContainer.Orientation = PressableContainerOrientation.Horizontal == (PressableContainerOrientation)newValue ? StackOrientation.Horizontal : StackOrientation.Vertical;
        }

        /// <summary>
        /// Each view in views is appended to StackObjContainer.Children in enumeration order;
        /// existing children are not removed, so repeated calls add to what is already there.
        /// </summary>
        public virtual void OnItemSourceChangedAction(BindableObject bindable, object oldValue, object newValue, IEnumerable<View> views)
        {
            PressableContainer pressableObjContainer = (PressableContainer)bindable;
            foreach (var item in views)
            {
                pressableObjContainer.StackObjContainer.Children.Add(item);
            }
        }
    }
}
