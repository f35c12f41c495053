/*
 * Base adapter whose subclasses replace their item list through SetSource, taking untyped objects.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.RecyclerViews.Base
{
    public abstract class CustomAdapter : RecyclerView.Adapter
    {
        public abstract void SetSource(IEnumerable<object> source);
    }
}
