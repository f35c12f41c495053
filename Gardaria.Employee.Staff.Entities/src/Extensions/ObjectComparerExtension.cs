/*
 * Compares objects by serialising them to XML with XmlSerializer and comparing the resulting
 * strings.
 */
namespace Gardaria.Employee.Staff.Entities.Extensions
{
    using System.IO;

    using System.Xml.Serialization;

    public static class ObjectComparerExtension
    {
        public static string SerializeObject<T>(this T toSerialize)
        {
            // Uses the runtime type rather than T, so a null argument fails at GetType.
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Returns true only when both XML texts match exactly, so any differing serialised
        /// property makes the objects unequal.
        /// </summary>
        public static bool EqualTo(this object obj, object toCompare)
        {
            if (SerializeObject(obj) == SerializeObject(toCompare))
            {
                return true;
            }
            return default(bool);
        }


        /// <summary>
        /// Compares against a fresh new T(), so blank means whatever T's parameterless constructor
        /// sets. For Expense, that includes Pending status and empty lists.
        /// </summary>
        public static bool IsBlank<T>(this T obj) where T : new()
        {
            
            T blank = new T();
            if (SerializeObject(obj) == SerializeObject(blank))
            {
                return true;
            }
            return default(bool);
        }

    }
}
