/*
 * Provides a RecyclerView view holder whose item view is a new, empty Android View with no
 * content.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    internal class EmptyViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// The Java interop runtime uses this constructor to wrap an existing Java instance.
        /// </summary>
        public EmptyViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public EmptyViewHolder(Context context)
            : base(new View(context))
        {
        }
    }
}
