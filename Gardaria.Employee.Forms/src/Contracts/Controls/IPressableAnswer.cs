/*
 * Describes an answer choice by numeric id, display title and color string.
 */
namespace Gardaria.Employee.Forms.Contracts.Controls
{
    public interface IPressableAnswer
    {
        int Id { get; set; }
        string Title { get; set; }
        string Color { get; set; }
    }
}
