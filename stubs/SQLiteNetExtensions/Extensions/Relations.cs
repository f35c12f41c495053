// Stand-in for SQLiteNetExtensions: walks text blobs and one-to-many relationships of an entity.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    /// <summary>
    /// Reads, writes and deletes the text blobs and one-to-many children of entities. The direct
    /// children are always handled; deeper levels only when the call is recursive and the
    /// relationship cascades that operation.
    /// </summary>
    internal static class Relations
    {
        #region Type description

        private sealed class TextBlob
        {
            public PropertyInfo Property;
            public PropertyInfo TextProperty;
        }

        private sealed class OneToMany
        {
            public PropertyInfo Property;
            public Type ChildType;
            public PropertyInfo ForeignKey;
            public CascadeOperation Cascade;
        }

        private sealed class Description
        {
            public List<TextBlob> TextBlobs = new List<TextBlob>();
            public List<OneToMany> OneToManys = new List<OneToMany>();
        }

        private static readonly ConcurrentDictionary<Type, Description> _descriptions = new ConcurrentDictionary<Type, Description>();

        private static Description Describe(Type type)
        {
            return _descriptions.GetOrAdd(type, t =>
            {
                var description = new Description();
                foreach (var property in t.GetRuntimeProperties().Where(p => p.GetMethod != null && !p.GetMethod.IsStatic))
                {
                    var blob = property.GetCustomAttribute<TextBlobAttribute>(true);
                    if (blob != null)
                    {
                        var textProperty = t.GetRuntimeProperty(blob.TextProperty);
                        if (textProperty == null || textProperty.PropertyType != typeof(string))
                            throw new InvalidOperationException(
                                $"[TextBlob] on {t.Name}.{property.Name} names '{blob.TextProperty}', which is not a string property of {t.Name}.");
                        description.TextBlobs.Add(new TextBlob { Property = property, TextProperty = textProperty });
                        continue;
                    }

                    // Only [TextBlob] and [OneToMany] properties are described in this stub.
                    // SQLiteNetExtensions also reads and writes one-to-one, many-to-one and
                    // many-to-many relationships, which are skipped here.
                    var oneToMany = property.GetCustomAttribute<OneToManyAttribute>(true);
                    if (oneToMany == null)
                        continue;

                    var childType = ElementType(property.PropertyType);
                    // The children point back through their [ForeignKey] to this type; a child
                    // type without such a key cannot be linked, so the relationship is not walked.
                    var foreignKey = childType?.GetRuntimeProperties().FirstOrDefault(p =>
                        p.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType.GetTypeInfo().IsAssignableFrom(t.GetTypeInfo()) == true);
                    if (foreignKey == null)
                        continue;
                    description.OneToManys.Add(new OneToMany
                    {
                        Property = property,
                        ChildType = childType,
                        ForeignKey = foreignKey,
                        Cascade = oneToMany.CascadeOperations
                    });
                }
                return description;
            });
        }

        private static Type ElementType(Type collectionType)
        {
            if (collectionType.IsArray)
                return collectionType.GetElementType();
            var enumerable = collectionType.GetTypeInfo().IsGenericType && collectionType.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? collectionType
                : collectionType.GetTypeInfo().ImplementedInterfaces.FirstOrDefault(i => i.GetTypeInfo().IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GenericTypeArguments[0];
        }

        #endregion

        #region Text blobs

        /// <summary>Writes each text-blob property as JSON into its text property.</summary>
        public static void StoreTextBlobs(object element)
        {
            foreach (var blob in Describe(element.GetType()).TextBlobs)
            {
                var value = blob.Property.GetValue(element);
                blob.TextProperty.SetValue(element, value == null ? null : JsonConvert.SerializeObject(value));
            }
        }

        /// <summary>Rebuilds each text-blob property from the JSON in its text property.</summary>
        public static void LoadTextBlobs(object element)
        {
            foreach (var blob in Describe(element.GetType()).TextBlobs)
            {
                var text = (string)blob.TextProperty.GetValue(element);
                if (blob.Property.SetMethod != null)
                    blob.Property.SetValue(element, text == null ? null : JsonConvert.DeserializeObject(text, blob.Property.PropertyType));
            }
        }

        #endregion

        #region Read

        /// <summary>Fills the text blobs and the one-to-many children of a loaded element.</summary>
        public static void Read(SQLiteConnection conn, object element, bool recursive, HashSet<string> visited)
        {
            LoadTextBlobs(element);
            var mapping = conn.GetMapping(element.GetType());
            var key = mapping.PK?.GetValue(element);
            if (key == null || !visited.Add(mapping.TableName + "\u0001" + key))
                return;

            foreach (var relation in Describe(element.GetType()).OneToManys)
            {
                var children = Children(conn, relation, key);
                foreach (var child in children)
                {
                    if (recursive && relation.Cascade.HasFlag(CascadeOperation.CascadeRead))
                        Read(conn, child, true, visited);
                    else
                        LoadTextBlobs(child);
                }
                if (relation.Property.SetMethod != null)
                    relation.Property.SetValue(element, ToCollection(relation, children));
            }
        }

        /// <summary>The stored rows of the relationship's child table whose foreign key is <paramref name="key"/>.</summary>
        private static List<object> Children(SQLiteConnection conn, OneToMany relation, object key)
        {
            var childMapping = conn.GetMapping(relation.ChildType);
            if (conn.GetTableInfo(childMapping.TableName).Count == 0)
                return new List<object>();
            var column = childMapping.FindColumnWithPropertyName(relation.ForeignKey.Name).Name;
            return conn.Query(childMapping, $"select * from \"{childMapping.TableName}\" where \"{column}\" = ?", key);
        }

        private static object ToCollection(OneToMany relation, List<object> children)
        {
            var type = relation.Property.PropertyType;
            if (type.IsArray)
            {
                var array = Array.CreateInstance(relation.ChildType, children.Count);
                for (var i = 0; i < children.Count; i++)
                    array.SetValue(children[i], i);
                return array;
            }
            var listType = typeof(List<>).MakeGenericType(relation.ChildType);
            var list = (IList)(type.GetTypeInfo().IsAssignableFrom(listType.GetTypeInfo()) ? Activator.CreateInstance(listType) : Activator.CreateInstance(type));
            foreach (var child in children)
                list.Add(child);
            return list;
        }

        #endregion

        #region Write

        /// <summary>
        /// Writes the element (insert or update) and, for each relationship that cascades inserts,
        /// its children: they get the element's key, are inserted or replaced, and the rows that
        /// pointed to the element but are no longer among its children are deleted.
        /// </summary>
        public static void Write(SQLiteConnection conn, object element, bool recursive, bool insert, HashSet<string> visited)
        {
            StoreTextBlobs(element);
            if (insert)
                conn.Insert(element);
            else
                conn.Update(element);
            WriteChildren(conn, element, recursive, visited);
        }

        private static void WriteChildren(SQLiteConnection conn, object element, bool recursive, HashSet<string> visited)
        {
            var mapping = conn.GetMapping(element.GetType());
            var key = mapping.PK?.GetValue(element);
            if (key == null || !visited.Add(mapping.TableName + "\u0001" + key))
                return;

            foreach (var relation in Describe(element.GetType()).OneToManys.Where(r => r.Cascade.HasFlag(CascadeOperation.CascadeInsert)))
            {
                var children = ((IEnumerable)relation.Property.GetValue(element))?.Cast<object>().Where(c => c != null).ToList() ?? new List<object>();
                var childMapping = conn.GetMapping(relation.ChildType);
                conn.CreateTable(relation.ChildType);

                var keptKeys = new HashSet<object>(children.Select(c => childMapping.PK?.GetValue(c)).Where(k => k != null));
                // This stub deletes child rows that no longer belong to the element, cascading as
                // Delete does. SQLiteNetExtensions instead sets the foreign key of such rows to
                // null and keeps them.
                foreach (var stale in Children(conn, relation, key).Where(c => !keptKeys.Contains(childMapping.PK?.GetValue(c) ?? new object())))
                    Delete(conn, stale, recursive, new HashSet<string>());

                var foreignKeyType = Nullable.GetUnderlyingType(relation.ForeignKey.PropertyType) ?? relation.ForeignKey.PropertyType;
                var foreignKeyValue = foreignKeyType.GetTypeInfo().IsAssignableFrom(key.GetType().GetTypeInfo()) ? key : Convert.ChangeType(key, foreignKeyType);
                foreach (var child in children)
                {
                    relation.ForeignKey.SetValue(child, foreignKeyValue);
                    StoreTextBlobs(child);
                    conn.InsertOrReplace(child, relation.ChildType);
                    if (recursive)
                        WriteChildren(conn, child, true, visited);
                }
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the element and, for each relationship that cascades deletes, its stored
        /// children (their own children too when <paramref name="recursive"/>).
        /// </summary>
        public static void Delete(SQLiteConnection conn, object element, bool recursive, HashSet<string> visited)
        {
            var mapping = conn.GetMapping(element.GetType());
            var key = mapping.PK?.GetValue(element);
            if (key != null && visited.Add(mapping.TableName + "\u0001" + key))
            {
                foreach (var relation in Describe(element.GetType()).OneToManys.Where(r => r.Cascade.HasFlag(CascadeOperation.CascadeDelete)))
                {
                    foreach (var child in Children(conn, relation, key))
                    {
                        if (recursive)
                            Delete(conn, child, true, visited);
                        else
                            conn.Delete(child);
                    }
                }
            }
            conn.Delete(element);
        }

        #endregion
    }
}
