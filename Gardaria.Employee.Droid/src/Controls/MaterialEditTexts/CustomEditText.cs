/*
 * Text input view that turns every Android layout change into an OnSizeChangeEvent notification.
 * The constructor hooks LayoutChange once, and LayoutChanged forwards it with a new SizeEventArgs
 * whose Width and Height are left at their defaults.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Google.Android.Material.TextField;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class CustomEditText : TextInputEditText
    {
        public event EventHandler<SizeEventArgs> OnSizeChangeEvent;

        public CustomEditText(Context context, IAttributeSet set) : base(context, set)
        {
            // Subscribed once per instance, so each layout pass of the view, not only a real
            // resize, reaches LayoutChanged.
            LayoutChange += LayoutChanged;
        }

        private void LayoutChanged(object sender, View.LayoutChangeEventArgs e)
        {   
            OnSizeChangeEvent?.Invoke(this, new SizeEventArgs());
        }
    }

    public class SizeEventArgs : EventArgs
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
