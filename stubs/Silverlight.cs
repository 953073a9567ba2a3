// Stands in for the Silverlight runtime: the types that src/ and its XAML use, and a XAML loader.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyObject
    {
    }

    public class FrameworkElement : DependencyObject
    {
        // The names that x:Name registers, kept by the root of a XAML file.
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }

        public FrameworkElement Parent { get; internal set; }

        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();

        public object FindName(string name)
        {
            if (this.names.ContainsKey(name) || this.Parent == null)
            {
                return this.names.GetValueOrDefault(name);
            }
            return this.Parent.FindName(name);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Only the URI's file name is used, as a manifest resource name in the component's own
            // assembly, unlike Silverlight, which resolves the assembly and path that the
            // component URI names.
            Stream stream = component.GetType().Assembly.GetManifestResourceStream(Path.GetFileName(resourceLocator.OriginalString));
            new XamlLoader() { root = component }.Fill(component, XElement.Load(stream));
        }

        // Every call from the host into the app comes through here: what it throws goes to
        // UnhandledException, and on to the host unless the app marked it handled.
        internal static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs() { ExceptionObject = exception };
                Current.UnhandledException?.Invoke(Current, args);
                if (!args.Handled)
                {
                    throw;
                }
            }
        }

        internal void Start()
        {
            Call(() => this.Startup?.Invoke(this, new StartupEventArgs()));
        }

        internal void Stop()
        {
            Call(() => this.Exit?.Invoke(this, EventArgs.Empty));
        }
    }

    public class DataTemplate : DependencyObject
    {
        internal XElement content;
        internal object root;

        // Makes the content afresh for the item that its bindings read.
        public object LoadContent(object item)
        {
            return new XamlLoader() { root = this.root, item = item }.Create(this.content);
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();
    }

    // Builds what XAML names; root holds the methods, names and resources it names, item what bindings read.
    internal class XamlLoader
    {
        internal object root;
        internal object item;

        public object Create(XElement element)
        {
            Assembly assembly = this.root.GetType().Assembly;
            string space = element.Name.NamespaceName;
            string name = element.Name.LocalName;
            object target = Activator.CreateInstance(space.StartsWith("clr-namespace:")
                ? assembly.GetType(space.Substring(14).Split(';')[0] + "." + name, true)
                : assembly.GetTypes().First(t => t.Name == name && t.Namespace.StartsWith("System.Windows")));
            this.Fill(target, element);
            return target;
        }

        public void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                // xmlns, x:Key, x:Class and attached layout attributes such as Grid.Row set nothing.
                if (attribute.IsNamespaceDeclaration || name.Contains('.') || (attribute.Name.Namespace != XNamespace.None && name != "Name"))
                {
                    continue;
                }
                EventInfo handler = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, this.root, attribute.Value));
                }
                else
                {
                    property.SetValue(target, this.Convert(attribute.Value, property.PropertyType));
                }
                if (name == "Name")
                {
                    ((FrameworkElement)this.root).names[attribute.Value] = target;
                }
            }

            if (target is DataTemplate template)
            {
                template.content = element.Elements().Single();
                template.root = this.root;
                return;
            }

            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    // A property element, such as UserControl.Resources, fills that property.
                    object collection = target.GetType().GetProperty(child.Name.LocalName.Split('.')[1]).GetValue(target);
                    foreach (XElement entry in child.Elements())
                    {
                        if (collection is IDictionary dictionary)
                        {
                            dictionary.Add(entry.Attributes().Single(a => a.Name.LocalName == "Key").Value, this.Create(entry));
                        }
                        else
                        {
                            ((IList)collection).Add(this.Create(entry));
                        }
                    }
                }
                else
                {
                    FrameworkElement content = (FrameworkElement)this.Create(child);
                    content.Parent = (FrameworkElement)target;
                    if (target is Grid grid)
                    {
                        grid.Children.Add(content);
                    }
                    else
                    {
                        ((UserControl)target).Content = content;
                    }
                }
            }
        }

        private object Convert(string value, Type type)
        {
            string word = value.Trim('{', '}').Split(' ').Last();
            if (value.StartsWith("{StaticResource "))
            {
                // Looks only in the root's Resources, unlike Silverlight, which also searches
                // enclosing elements and Application.Resources.
                return ((FrameworkElement)this.root).Resources[word];
            }
            if (value.StartsWith("{Binding "))
            {
                Binding binding = new Binding() { Path = word };
                // A binding on a plain property is read once here and never updated, unlike
                // Silverlight, where the target follows the source's change notifications.
                return type == typeof(Binding) ? binding : binding.GetValue(this.item);
            }
            return System.Convert.ChangeType(value, type);
        }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        /// <summary>
        /// A string here, unlike Silverlight, where Path is a PropertyPath.
        /// </summary>
        public string Path { get; set; }

        internal object GetValue(object item)
        {
            return item.GetType().GetProperty(this.Path).GetValue(item);
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class RowDefinition : DependencyObject
    {
        /// <summary>
        /// A string here, unlike Silverlight's GridLength.
        /// </summary>
        public string Height { get; set; }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<RoutedEventArgs> Click;

        // Does what a mouse click on the button does.
        public void PerformClick()
        {
            Application.Call(() => this.Click?.Invoke(this, new RoutedEventArgs()));
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        /// <summary>
        /// A string here, unlike Silverlight, where it is a FontWeight value.
        /// </summary>
        public string FontWeight { get; set; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        // At once, not queued.
        public void BeginInvoke(Action action)
        {
            // Silverlight's BeginInvoke queues the delegate for the UI thread and returns a
            // DispatcherOperation.
            action();
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        // Stands in for the hosting page's script engine: the script goes to its error console, stderr.
        public void Eval(string code)
        {
            // Silverlight's Eval runs the script in the page and returns its result, while this
            // one returns nothing.
            Console.Error.WriteLine(code);
        }
    }
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}
