using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The string sets the code reads: the crew area's, the employee core's and the staff area's.
    /// Their neutral resources are the fallback of every language, so each key a
    /// resource class offers the code must have a text there.
    /// </summary>
    public class ResourceTextsTests
    {
        [Fact]
        public void EveryKeyTheCodeReadsHasAText()
        {
            var resourceClasses = new[]
            {
                typeof(Gardaria.Employee.Notify.Resources.AppResources),
                typeof(Gardaria.Employee.Resources.AppResources),
                typeof(Gardaria.Employee.Staff.Resources.AppResources)
            };

            var withoutText = resourceClasses
                .SelectMany(type => type.GetProperties(BindingFlags.Public | BindingFlags.Static)
                    .Where(property => property.PropertyType == typeof(string) && property.GetValue(null) == null)
                    .Select(property => type.Assembly.GetName().Name + ": " + property.Name))
                .ToList();

            Assert.True(withoutText.Count == 0, withoutText.Count + " keys without a text:" + Environment.NewLine + string.Join(Environment.NewLine, withoutText));
        }
    }
}
