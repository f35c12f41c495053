/*
 * Flight under a separate name that adds no members of its own.
 */
using System.Net.NetworkInformation;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
    public class FlightInfo : Flight {}
}
