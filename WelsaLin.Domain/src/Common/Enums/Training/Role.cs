/*
 * Lists training roles; Default is 0, so an unset Role reads as Default, and the other six carry
 * Description attributes holding display text.
 */
using System.ComponentModel;

namespace WelsaLin.Domain.Common.Enums.Training
{
    public enum Role
    {
        Default = 0,

        [Description("Instructor")]
        Instructor = 1,

        [Description("Trainee")]
        Trainee = 2,

        [Description("Observer Instructor")]
        ObserverInstructor = 3,

        [Description("Under SV Instructor")]
        UnderSVInstructor = 4,

        [Description("Trainee Instructor")]
        TraineeInstructor = 5,

        [Description("Support Crew")]
        SupportCrew = 6
    }
}
