/*
 * Crew details for a ground activity, adding a role and a category.
 */
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Ground
{
    public class CrewGroundActivityDetail : CrewDetail
    {
        public string Role { get; set; }

        public string Category { get; set; }
    }
}
