// Stand-in for MvvmCross (Android): the directions a binding carries values in.
namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        /// <summary>The target binding's own default (its DefaultMode).</summary>
        Default,

        /// <summary>Source to target, and target changes back to the source.</summary>
        TwoWay,

        /// <summary>Source to target, whenever the source changes.</summary>
        OneWay,

        /// <summary>Source to target, once when the data context is set.</summary>
        OneTime,

        /// <summary>Target changes to the source only.</summary>
        OneWayToSource
    }
}
