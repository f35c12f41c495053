// Stand-in for Plugin.SharedTransitions: the navigation page that runs shared transitions.
namespace Plugin.SharedTransitions
{
    public interface ISharedTransitionContainer
    {
        /// <summary>
        /// The tagged views of the pages in this container.
        /// </summary>
        ITransitionMapper TransitionMap { get; set; }
    }
}
