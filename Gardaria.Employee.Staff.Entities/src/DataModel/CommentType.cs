/*
 * Comment kinds numbered from 1, so the default value 0 names neither kind.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public enum CommentType : int
	{
		Comment = 1,
		Refused = 2
	}
}
