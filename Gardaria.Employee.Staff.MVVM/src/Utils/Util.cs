/*
 * Static helpers that turn an enum's values into translated picker entries and deep-copy an object
 * through a binary serialization round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Resources.Helpers;

namespace Gardaria.Employee.Staff.MVVM.Utils
{
    public static class Util
    {
        public static List<PickerListItem> GetPickerListItems<T>() where T : Enum
        {
            var pickerList = new List<PickerListItem>();
            // An enum's public static members are exactly its named values, so each one is parsed
            // back by name and paired with its translated label.
            MemberInfo[] statusList = typeof(T).GetMembers(BindingFlags.Static | BindingFlags.Public);
            foreach (var item in statusList)
            {
                T myStatus = (T)Enum.Parse(typeof(T), item.Name);
                pickerList.Add(new PickerListItem() { Text = TranslatorHelper.GetString(myStatus.GetTraslationKey()), Value = myStatus });
            }

            return pickerList;
        }

        public static T DeepClone<T>(this T obj)
        {
            using var ms = new MemoryStream();
            var formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            // The stream must be rewound, or Deserialize would start reading at the end of the
            // written data. The object's type must be serializable for BinaryFormatter.
            ms.Position = 0;

            return (T)formatter.Deserialize(ms);
        }
    }
}
