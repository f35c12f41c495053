/*
 * Playback states; NotReady is 0, so an unset status reads as not ready.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum VideoStatus
    {
        NotReady,
        Playing,
        Paused
    }
}
