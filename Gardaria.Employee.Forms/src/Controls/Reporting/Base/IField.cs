/*
 * Gives a report field a read-only IsValid flag; R and P appear in no member.
 */
namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public interface IField<out R, in P>
    {
        bool IsValid { get; }
    }
}
