/*
 * Adds to IResult a settable payload holding the operation's value.
 */
namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public interface IResult<T> : IResult
    {
        T Result { get; set; }
    }
}
