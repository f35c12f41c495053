/*
 * News item kinds numbered from 1: News, Press and Video.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum NewType
    {
        News = 1,
        Press = 2,
        Video = 3
    }
}
