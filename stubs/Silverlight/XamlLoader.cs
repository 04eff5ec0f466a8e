// The stand-in's XAML loader: builds the tree of a XAML file embedded in the component's assembly.
// Elements become objects (the presentation namespace: the stand-in's controls; clr-namespace: that namespace
// in the loaded assemblies), attributes set properties or join events to the root's methods, x:Name fills
// the root's field; attributes that the stand-in does not model, such as layout, are skipped.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Load(object component, Uri resourceLocator)
        {
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(Path.GetFileName(resourceLocator.OriginalString)))
            {
                Fill(component, XElement.Load(stream), component);
            }
        }

        private static object Create(XElement element, object root)
        {
            string name = element.Name.NamespaceName;
            name = (name.StartsWith("clr-namespace:") ? name.Substring(14).Split(';')[0] : typeof(Control).Namespace) + "." + element.Name.LocalName;
            // A type found in no loaded assembly throws InvalidOperationException from First.
            // Silverlight's parser throws a XamlParseException instead.
            object target = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null));
            Fill(target, element, root);
            return target;
        }

        private static void Fill(object target, XElement element, object root)
        {
            Type type = target.GetType();
            // An attribute that matches no event, property or x:Name is skipped silently.
            // Silverlight's parser rejects an unknown attribute with a XamlParseException.
            foreach (XAttribute attribute in element.Attributes())
            {
                EventInfo e = type.GetEvent(attribute.Name.LocalName);
                PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    root.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(root, target);
                }
                else if (e != null)
                {
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, attribute.Value));
                }
                else if (property != null)
                {
                    property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] names = child.Name.LocalName.Split('.');
                if (names.Length == 2)
                {
                    PropertyInfo property = type.GetProperty(names[1]);
                    foreach (XElement value in child.Elements())
                    {
                        var list = property.GetValue(target) as IList;
                        if (list != null)
                        {
                            list.Add(Create(value, root));
                        }
                        else
                        {
                            property.SetValue(target, Create(value, root));
                        }
                    }
                }
                else if (target is Grid)
                {
                    ((Grid)target).Children.Add((FrameworkElement)Create(child, root));
                }
                else
                {
                    ((ContentControl)target).Content = Create(child, root);
                }
            }
        }
    }
}
