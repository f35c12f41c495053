namespace Gardaria.Employee.MVVM.Properties
{
    public class AssemblyInfo
    {
    }
}
