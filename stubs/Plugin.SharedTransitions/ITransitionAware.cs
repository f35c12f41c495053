// Stand-in for Plugin.SharedTransitions: a page told about the transitions it takes part in.
namespace Plugin.SharedTransitions
{
    public interface ITransitionAware
    {
        void OnTransitionStarted(SharedTransitionEventArgs args);

        void OnTransitionEnded(SharedTransitionEventArgs args);

        void OnTransitionCancelled(SharedTransitionEventArgs args);
    }
}
