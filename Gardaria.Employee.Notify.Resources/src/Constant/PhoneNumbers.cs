/*
 * Two fixed phone numbers in international, plus-prefixed form, held as const strings.
 */
namespace Gardaria.Employee.Notify.Resources.Constant
{
    public static class PhoneNumbers
    {
        public const string Moc = "+34000000002";
        public const string Test = "+34000000001";
    }
}
