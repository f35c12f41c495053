using System;

namespace Gardaria.Employee.Forms.Controls.Legends
{
    /// <summary>
    /// A scroll of a scroll-aware control: how far it moved since the last report (Delta) and
    /// where it now is (CurrentY), both in device-independent units.
    /// </summary>
    public class ControlScrollEventArgs : EventArgs
    {
        public ControlScrollEventArgs(float delta, float currentY)
        {
            Delta = delta;
            CurrentY = currentY;
        }

        public float Delta { get; }

        public float CurrentY { get; }
    }
}
