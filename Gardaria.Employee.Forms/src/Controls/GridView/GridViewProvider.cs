/*
 * Declares two contracts: one reloads a grid view's data and scrolls to an item index, the other
 * is for elements that raise start, stop and per-delta scroll events.
 */
using System;
using Gardaria.Employee.Forms.Controls.Legends;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.GridView
{
    public interface IGridViewProvider
    {
        void ReloadData();
        void ScrollToItemWithIndex(int index, bool animated);
    }

    public interface IScrollAwareElement
    {
        event EventHandler OnStartScroll;
        event EventHandler OnStopScroll;
        event EventHandler<ControlScrollEventArgs> OnScroll;

        void RaiseOnScroll(float delta, float currentY);

        void RaiseOnStartScroll();

        void RaiseOnStopScroll();
    }
}
