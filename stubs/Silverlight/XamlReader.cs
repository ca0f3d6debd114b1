// Stands in for the browser plug-in runtime's XAML reader: applies a component's embedded XAML to it.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal sealed class XamlReader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        readonly object root;
        readonly List<Action> bindings = new List<Action>();

        XamlReader(object root) { this.root = root; }

        internal static void Load(object component, Uri uri)
        {
            using var s = component.GetType().Assembly.GetManifestResourceStream(uri.OriginalString.Split(";component/")[1]);
            var reader = new XamlReader(component);
            reader.Apply(component, XElement.Load(s));
            reader.bindings.ForEach(b => b());
        }

        internal static FrameworkElement Load(object root, XElement e, object dataContext)
        {
            var reader = new XamlReader(root);
            var content = (FrameworkElement)reader.Build(e);
            content.DataContext = dataContext;
            reader.bindings.ForEach(b => b());
            return content;
        }

        object Build(XElement e)
        {
            var n = e.Name;
            if (n.LocalName == "DataTemplate") return new DataTemplate(item => Load(root, e.Elements().First(), item));
            var type = n.NamespaceName.StartsWith("clr-namespace:")
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(n.NamespaceName[14..].Split(';')[0] + "." + n.LocalName)).First(t => t != null)
                : typeof(XamlReader).Assembly.GetType("System.Windows." + n.LocalName) ?? typeof(XamlReader).Assembly.GetType("System.Windows.Controls." + n.LocalName);
            var o = Activator.CreateInstance(type);
            Apply(o, e);
            return o;
        }

        void Apply(object o, XElement e)
        {
            foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class" && a.Name != X + "Key"))
            {
                var ev = o.GetType().GetEvent(a.Name.LocalName);
                if (a.Name == X + "Name")
                    ((FrameworkElement)root).names[((FrameworkElement)o).Name = a.Value] = o;
                else if (ev != null)
                    ev.AddEventHandler(o, root.GetType().GetMethod(a.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).CreateDelegate(ev.EventHandlerType, root));
                else
                    Set(o, o.GetType().GetProperty(a.Name.LocalName), a.Value);
            }
            foreach (var c in e.Elements())
            {
                var parts = c.Name.LocalName.Split('.');
                if (parts.Length == 2)
                    foreach (var v in c.Elements()) Add(o, o.GetType().GetProperty(parts[1]), v);
                else
                    Add(o, o.GetType().GetProperty("Children") ?? o.GetType().GetProperty("Content"), c);
            }
        }

        void Add(object o, PropertyInfo p, XElement c)
        {
            var v = Build(c);
            if (v is FrameworkElement f) f.Parent = o as FrameworkElement;
            var current = p.GetValue(o);
            if (current is IDictionary d) d[(string)c.Attribute(X + "Key")] = v;
            else if (current is IList l) l.Add(v);
            else p.SetValue(o, v);
        }

        void Set(object o, PropertyInfo p, string text)
        {
            if (!text.StartsWith("{"))
            {
                p.SetValue(o, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(text));
                return;
            }
            var m = text[1..^1].Split(' ', 2);
            if (m[0] == "StaticResource")
            {
                p.SetValue(o, root is FrameworkElement f && f.Resources.TryGetValue(m[1], out var r) ? r : Application.Current.Resources[m[1]]);
                return;
            }
            var b = new Binding();
            foreach (var kv in m[1].Split(','))
            {
                var s = kv.Split('=', 2);
                Set(b, typeof(Binding).GetProperty(s[0].Trim()), s[1].Trim());
            }
            var t = (FrameworkElement)o;
            bindings.Add(() => b.Attach(t, p, b.ElementName != null ? ((FrameworkElement)root).FindName(b.ElementName) : t.InheritedDataContext));
        }
    }
}
