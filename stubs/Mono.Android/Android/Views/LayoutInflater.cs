// Stand-in for the Android host (Mono.Android): Android.Views.LayoutInflater — builds a view tree
// from one of the app's layout files (found by its resource id). Each element becomes an instance
// of the view class it names, made with the (Context, IAttributeSet) constructor, so the view
// reads its attributes (android:id="@+id/name" gives it the id Resource.Id.name); children are
// added with the layout parameters their container makes from their layout_* attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly object TypesLock = new object();
        private static Dictionary<string, Type> _types;
        private static int _scannedAssemblies;

        private static readonly string[] WidgetNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context)
        {
            return context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater
                ?? throw new InvalidOperationException("LayoutInflater not found.");
        }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// Builds the layout. With a root and <paramref name="attachToRoot"/> the tree is added to
        /// the root and the root is returned; otherwise the tree's top view is returned, with
        /// layout parameters from the root when there is one.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var document = Context.Resources.GetXml(resource);
            var element = document.Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                InflateChildren(element, root);
                return root;
            }

            var attrs = Attributes(element);
            var view = CreateView(element, attrs);
            ViewGroup.LayoutParams parameters = null;
            if (root != null)
            {
                parameters = root.GenerateLayoutParams(attrs);
                if (!attachToRoot)
                {
                    view.LayoutParameters = parameters;
                }
            }

            InflateChildren(element, view);

            if (root != null && attachToRoot)
            {
                root.AddView(view, parameters);
                return root;
            }

            return view;
        }

        private void InflateChildren(XElement element, View parent)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name == "requestFocus")
                {
                    parent.RequestFocus();
                    continue;
                }

                if (!(parent is ViewGroup group))
                {
                    throw new InflateException($"<{element.Name.LocalName}> is no ViewGroup and cannot hold <{name}>");
                }

                if (name == "include")
                {
                    Include(child, group);
                    continue;
                }

                if (name == "merge")
                {
                    throw new InflateException("<merge /> must be the root element");
                }

                // A <tag> child gets no special handling in this stub: it is looked up as a view
                // class and fails with InflateException, while Android reads its android:id and
                // android:value and sets that tag on the parent view.
                var attrs = Attributes(child);
                var view = CreateView(child, attrs);
                var parameters = group.GenerateLayoutParams(attrs);
                InflateChildren(child, view);
                group.AddView(view, parameters);
            }
        }

        /// <summary>
        /// &lt;include layout="@layout/x"/&gt;: the layout's views go in the parent; the include's id
        /// and layout size, when given, replace the included top view's.
        /// </summary>
        private void Include(XElement include, ViewGroup parent)
        {
            var layout = (string)include.Attribute("layout");
            var layoutId = layout == null ? 0 : Context.Resources.Table.ResolveId(layout);
            if (layoutId == 0)
            {
                throw new InflateException("You must specify a valid layout reference. The layout ID " + layout + " is not valid.");
            }

            var element = Context.Resources.GetXml(layoutId).Root;
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, parent);
                return;
            }

            // Only the include's id and layout size are carried over to the included top view; the
            // include's android:visibility is ignored here, while Android applies it to that view.
            var includeAttrs = Attributes(include);
            var attrs = Attributes(element);
            var view = CreateView(element, attrs);
            var includeReader = new LayoutAttributes(Context, includeAttrs);
            var includeId = includeReader.GetId("id");
            if (includeId != 0)
            {
                view.Id = includeId;
            }

            // Here the include's attributes are used only when both layout_width and layout_height
            // are present on it; Android instead tries the include's attributes and falls back to
            // the included layout's own when generating the parameters throws.
            var parameters = includeReader.GetRaw("layout_width") != null && includeReader.GetRaw("layout_height") != null
                ? parent.GenerateLayoutParams(includeAttrs)
                : parent.GenerateLayoutParams(attrs);
            InflateChildren(element, view);
            parent.AddView(view, parameters);
        }

        private View CreateView(XElement element, XmlAttributeSet attrs)
        {
            var name = element.Name.LocalName;
            if (name == "view")
            {
                name = (string)element.Attribute("class") ?? throw new InflateException("<view> needs a class attribute");
            }

            var type = FindViewType(name) ?? throw new InflateException($"Binary XML file: Error inflating class {name}");
            var constructor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })
                ?? throw new InflateException($"{type.FullName} has no (Context, IAttributeSet) constructor");
            View view;
            try
            {
                view = (View)constructor.Invoke(new object[] { Context, attrs });
            }
            catch (TargetInvocationException ex)
            {
                throw new InflateException($"Binary XML file: Error inflating class {name}: {ex.InnerException?.Message}");
            }

            if (view.Id == View.NoId)
            {
                var id = new LayoutAttributes(Context, attrs).GetId("id");
                if (id != 0)
                {
                    view.Id = id;
                }
            }

            return view;
        }

        /// <summary>
        /// The attributes of the element by prefixed name ("android:text", "app:expanded").
        /// </summary>
        private static XmlAttributeSet Attributes(XElement element)
        {
            var attributes = new List<KeyValuePair<string, string>>();
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                {
                    continue;
                }

                var ns = attribute.Name.Namespace;
                string prefix;
                if (ns == XNamespace.None)
                {
                    prefix = null;
                }
                else if (ns.NamespaceName == "http://schemas.android.com/apk/res/android")
                {
                    prefix = "android";
                }
                else if (ns.NamespaceName == "http://schemas.android.com/tools")
                {
                    continue;
                }
                else
                {
                    prefix = element.GetPrefixOfNamespace(ns) ?? "app";
                }

                attributes.Add(new KeyValuePair<string, string>(prefix == null ? attribute.Name.LocalName : prefix + ":" + attribute.Name.LocalName, attribute.Value));
            }

            return new XmlAttributeSet(attributes);
        }

        /// <summary>
        /// The view class an element names: a plain name is looked for in Android.Widget,
        /// Android.Views and Android.Webkit; a dotted name is matched, ignoring case, with a
        /// class's full name, its [Register] name, or its Java package name (com.google.android
        /// .material.x.Y is Google.Android.Material.X.Y).
        /// </summary>
        internal static Type FindViewType(string name)
        {
            lock (TypesLock)
            {
                for (var attempt = 0; attempt < 2; attempt++)
                {
                    var types = ViewTypes(attempt == 1);
                    if (!name.Contains("."))
                    {
                        foreach (var ns in WidgetNamespaces)
                        {
                            if (types.TryGetValue((ns + name).ToLowerInvariant(), out var widget))
                            {
                                return widget;
                            }
                        }

                        continue;
                    }

                    var key = name.Replace('$', '.').ToLowerInvariant();
                    if (types.TryGetValue(key, out var type))
                    {
                        return type;
                    }

                    if (key.StartsWith("com.", StringComparison.Ordinal) && types.TryGetValue(key.Substring(4), out type))
                    {
                        return type;
                    }
                }

                return null;
            }
        }

        private static Dictionary<string, Type> ViewTypes(bool rescan)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (_types != null && (!rescan || assemblies.Length == _scannedAssemblies))
            {
                return _types;
            }

            var types = new Dictionary<string, Type>();
            foreach (var assembly in assemblies.Where(a => !a.IsDynamic))
            {
                Type[] exported;
                try
                {
                    exported = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    exported = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (var type in exported)
                {
                    if (type.IsAbstract || !typeof(View).IsAssignableFrom(type))
                    {
                        continue;
                    }

                    types[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                    var register = type.GetCustomAttribute<Runtime.RegisterAttribute>(false);
                    if (register != null)
                    {
                        types[register.Name.Replace('/', '.').ToLowerInvariant()] = type;
                    }
                }
            }

            _types = types;
            _scannedAssemblies = assemblies.Length;
            return types;
        }
    }
}
