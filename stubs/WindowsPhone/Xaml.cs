// Stand-in for Silverlight's XAML reader: builds the element tree of a view from its markup at run time.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] Presentation = { "System.Windows.Controls", "System.Windows" };

        /// <summary>The markup that travels in the assembly under the URI's path; null when there is none.</summary>
        internal static XElement Read(Assembly assembly, Uri uri)
        {
            Stream stream = assembly.GetManifestResourceStream(uri.OriginalString.TrimStart('/'));
            return stream == null ? null : XElement.Load(stream);
        }

        /// <summary>Sets the attributes and fills the content of target; events go to the component's methods, x:Names to scope.</summary>
        internal static void Load(object target, XElement markup, object component, FrameworkElement scope)
        {
            foreach (XAttribute attribute in markup.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name" && scope != null)
                    scope.Names[attribute.Value] = target;
                else if (attribute.Name.Namespace != X)
                    Set(target, attribute.Name.LocalName, attribute.Value, component);
            }
            foreach (XElement child in markup.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    // A property element such as Application.ApplicationLifetimeObjects.
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    IList list = property.GetValue(target) as IList;
                    foreach (XElement item in child.Elements())
                    {
                        if (list != null)
                            list.Add(Create(item, component, scope));
                        else
                            property.SetValue(target, Create(item, component, scope));
                    }
                }
                else if (target is Controls.ContentControl)
                    ((Controls.ContentControl)target).Content = Create(child, component, scope);
                else
                    ((FrameworkElement)target).Adopt((FrameworkElement)Create(child, component, scope));
            }
        }

        internal static object Create(XElement markup, object component, FrameworkElement scope)
        {
            string space = markup.Name.NamespaceName;
            IEnumerable<string> spaces = space.StartsWith("clr-namespace:") ? new[] { space.Substring(14).Split(';')[0] } : Presentation;
            // A tag that matches no loaded type makes First throw InvalidOperationException here,
            // where Silverlight's XAML parser throws XamlParseException.
            Type type = (from name in spaces
                         from assembly in AppDomain.CurrentDomain.GetAssemblies()
                         select assembly.GetType(name + "." + markup.Name.LocalName)).First(t => t != null);
            if (type == typeof(DataTemplate))
                return new DataTemplate { Content = markup.Elements().Single(), Component = component };
            object element = Activator.CreateInstance(type);
            Load(element, markup, component, scope);
            return element;
        }

        private static void Set(object target, string name, string value, object component)
        {
            EventInfo handler = target.GetType().GetEvent(name);
            if (handler != null)
            {
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, value));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            // Only the {Binding Name} form is read. Everything after "{Binding " is taken whole as
            // the property name, so Path=, Mode= or other markup extensions, which Silverlight's
            // parser understands, are not handled.
            if (value.StartsWith("{Binding "))
                ((FrameworkElement)target).SetBinding(property, value.Substring(9).TrimEnd('}').Trim());
            else
                property.SetValue(target, property.PropertyType.IsInstanceOfType(value) ? value : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
        }
    }
}
