/*
 * Groups shared workflow string constants under a nested Shared class.
 */
namespace Gardaria.Employee.Entities.Models
{
    public class WorkflowsConstants
    {
        public static class Shared
        {
            public const string Basic = "Basic";
        }
    }
}
