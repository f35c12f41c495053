/*
 * Looks up a Style by key, first in the dictionary itself and then in each directly merged
 * dictionary in turn. It returns the first match and throws if no dictionary yields one.
 */
using Xamarin.Forms;
namespace Gardaria.Employee.Forms.Helpers
{
    public static class ResourcesDictionaryExtensions
    {
        public static Style GetStyle( this ResourceDictionary rd, string name)
        {
            string exceptionMessage = "Style '" + name + "' not found";

            //check first level
            try
            {
                // A missing key and a value that is not a Style both throw here; the exception is
                // swallowed so the search moves on.
                return (Style)rd[name];
            }
            catch (System.Exception)
            {

            }

            //check merges levels
            foreach (ResourceDictionary source in rd.MergedDictionaries)
            {
                try
                {
                    return (Style)source[name];
                }
                catch (System.Exception)
                {

                }
            }

            throw new System.Exception(exceptionMessage);
        }
    }
}
