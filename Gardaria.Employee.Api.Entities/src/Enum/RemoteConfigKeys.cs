/*
 * Keys for remote config entries, each pinned to an explicit number from 0 to 5.
 */
namespace Gardaria.Employee.Api.Entities.Enum
{
    public enum RemoteConfigKeys
    {
        CaixaBankGuaranteeForm = 0,
        CaixaBankGuaranteeConfigVariables = 1,
        PilotOrderConfigVariables = 2,
        UsabillaKeyForms = 3,
        GeneralModulesConfig = 4,
        UniformityProductsConfig = 5
    }
}
