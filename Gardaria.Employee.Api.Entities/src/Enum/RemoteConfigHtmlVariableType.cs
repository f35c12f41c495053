/*
 * Kinds of HTML variable, implicitly numbered from 0 (Text) to 10 (User), held by
 * ResponseHtmlVariable.Type.
 */
namespace Gardaria.Employee.Api.Entities.Enum
{
    public enum RemoteConfigHtmlVariableType
    {
        Text,
        Image,
        Select,
        DateTime,
        Predefined,
        Filled,
        Table,
        Check,
        Date,
        Default,
        User
    }
}
