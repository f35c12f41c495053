// Stand-in for MvvmCross: base of the project's presentation hints.
namespace MvvmCross.ViewModels
{
    /// <summary>
    /// A message for the presenter, told apart by its type; <see cref="Body"/> carries extra data.
    /// </summary>
    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint(MvxBundle body)
        {
            Body = body ?? new MvxBundle();
        }

        public MvxBundle Body { get; }
    }
}
