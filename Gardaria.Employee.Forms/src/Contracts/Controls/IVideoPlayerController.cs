/*
 * Gives a video player a playback status and a duration, both readable and settable.
 */
using System;
using Gardaria.Employee.Forms.Enums;

namespace Gardaria.Employee.Forms.Contracts.Controls
{
    public interface IVideoPlayerController
    {
        VideoStatus Status { set; get; }
        TimeSpan Duration { set; get; }
    }
}
