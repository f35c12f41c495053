/*
 * Supports grouped observable lists. ObservableGroupCollection pairs a header key with an
 * observable list of items, and ToUniqueList flattens groups into one list of headers and items. A
 * Json.NET converter writes a group through an untyped surrogate holding Key and Collection, and
 * rebuilds the typed group on read. Small extensions copy any sequence into an
 * ObservableCollection or an MvxObservableCollection.
 */
using System;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Gardaria.Employee.Notify.MVVM.Extensions
{
    public static class MvxObservableCollectionExtensions
    {
        /// <summary>
        /// Puts each group's key followed by its items into one list, so groups A:[1,2] and B:[3]
        /// give [A,1,2,B,3]; an empty group still adds its key.
        /// </summary>
        public static IList<object> ToUniqueList<THeader, TValue>(
            this MvxObservableCollection<ObservableGroupCollection<THeader, TValue>> source)
        {
            var result = new List<object>();

            foreach (var group in source)
            {
                result.Add(group.Key);
                result.AddRange(group.ToList().Cast<object>());
            }
            return result;
        }
    }

    /// <summary>
    /// Json.NET writes this type through the converter below, as an object with Key and Collection
    /// rather than as a bare array.
    /// </summary>
    [JsonConverter(typeof(ObservableGroupCollectionConverter))]
    public class ObservableGroupCollection<S, T> : MvxObservableCollection<T>
    {
        S _key;

        public ObservableGroupCollection(S key) : base()
        {
            Key = key;
        }

        public ObservableGroupCollection(S key, IEnumerable<T> collection) : base(collection)
        {
            Key = key;
        }

        public ObservableGroupCollection(IGrouping<S, T> group) : base(group)
        {
            Key = group.Key;
        }

        public ObservableGroupCollection() { }

        public S Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
    }

    public class ObservableGroupCollectionSurrogate
    {
        public IEnumerable Collection { get; set; }
        public object Key { get; set; }
    }

    public class ObservableGroupCollectionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            Type type = typeof(ObservableGroupCollection<,>);
            // Compares against the open generic definition, so a constructed type such as
            // ObservableGroupCollection<string, int> gives false.
            return objectType == type;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The surrogate is untyped, so the key and items are read as generic JSON values and
            // are converted to the group's key and item types before the typed constructor is called.
            var surrogate = serializer.Deserialize<ObservableGroupCollectionSurrogate>(reader);

            var keyType = objectType.GetTypeInfo().GenericTypeArguments[0];
            var itemType = objectType.GetTypeInfo().GenericTypeArguments[1];
            var key = surrogate.Key == null ? null : JToken.FromObject(surrogate.Key, serializer).ToObject(keyType, serializer);
            // Items are built as a List<itemType>, which matches the constructor taking
            // IEnumerable<T>; a missing collection stays null.
            var items = surrogate.Collection == null ? null : JToken.FromObject(surrogate.Collection, serializer).ToObject(typeof(List<>).MakeGenericType(itemType), serializer);

            return Activator.CreateInstance(
                typeof(ObservableGroupCollection<,>).MakeGenericType(keyType, itemType),
                key,
                items);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var items = (IEnumerable)value;
            // The value arrives as object, so Key is read by reflection under its property name;
            // renaming the property breaks this line.
            var key = value.GetType().GetProperty("Key").GetValue(value);

            var itemType = value.GetType().GetTypeInfo().GenericTypeArguments[1];
            // The items are copied into a plain MvxObservableCollection, which has no converter
            // attribute, so serializing the surrogate does not re-enter this converter and
            // recurse.
            var col = Activator.CreateInstance(typeof(MvxObservableCollection<>).MakeGenericType(itemType), items);

            var surrogate = new ObservableGroupCollectionSurrogate()
            {
                Collection = col as IEnumerable,
                Key = key
            };
            serializer.Serialize(writer, surrogate);

        }
    }

    public static class ToObservableCollectionExtension
    {
        /// <summary>
        /// Both helpers copy the sequence into a new collection, enumerating it once at call time.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> col)
        {
            return new ObservableCollection<T>(col);
        }

        public static MvxObservableCollection<T> ToMvxObservableCollection<T>(this IEnumerable<T> col)
        {
            return new MvxObservableCollection<T>(col);
        }
    }
}
