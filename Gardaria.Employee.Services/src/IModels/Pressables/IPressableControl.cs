/*
 * Describes a control that draws an IPressable item, tracks its pressed and enabled state, and
 * exposes an OnClicked callback that takes an item.
 */
using System;

namespace Gardaria.Employee.Services.IModels.Pressables
{
    public interface IPressableControl
    {
        Action<IPressable> OnClicked { get; set; }

        IPressable Item { get; set; }

        bool IsPressed { get; set; }

        void DrawPressable(IPressable item);

        bool IsEnabled { get; set; }
    }
}
