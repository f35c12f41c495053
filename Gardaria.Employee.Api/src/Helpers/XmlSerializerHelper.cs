using System;
using System.IO;
using System.Xml.Serialization;

namespace Gardaria.Employee.Api.Helpers
{
    /// <summary>
    /// Reads XML documents, such as the settings file, into the given type.
    /// </summary>
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// Deserializes the XML text as an instance of type; the caller casts the result. Text that
        /// does not match the type's root element throws InvalidOperationException.
        /// </summary>
        public static object DeSerializeXmlObject(this string xml, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (var reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
