/*
 * Two form keys, implicitly numbered: ReportIssues is 0, PortalDynamicCampaing is 1.
 */
namespace Gardaria.Employee.Api.Entities.Enum
{
    public enum RemoteConfigUsabillaKeysForms
    {
        ReportIssues, PortalDynamicCampaing
    }
}
