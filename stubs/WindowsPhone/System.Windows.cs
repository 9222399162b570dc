// Stand-in for Silverlight's System.Windows on Windows Phone 7: the application, elements with
// names, DataContext and bindings, and the headless message box. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Resources;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public class Application
    {
        internal PhoneApplicationFrame frame;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public FrameworkElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Load(component, Xaml.Read(component.GetType().Assembly, resourceLocator), component, component as FrameworkElement);
        }

        /// <summary>Reads a file of the app's content, which lies beside its assembly; null when there is none.</summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(Path.GetDirectoryName(Current.GetType().Assembly.Location), uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        internal bool Handle()
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs();
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public class ApplicationServiceContext
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public static class MessageBox
    {
        /// <summary>Headless: the text is written out, and the one button counts as pressed.</summary>
        public static void Show(string messageBoxText)
        {
            // Returns nothing and goes on at once, whereas Silverlight's MessageBox.Show returns a
            // MessageBoxResult after the user closes the box.
            Console.WriteLine(messageBoxText);
        }
    }

    /// <summary>An element of the tree: a name scope for x:Name, an inherited DataContext and its bindings.</summary>
    public class FrameworkElement
    {
        internal readonly List<FrameworkElement> Kids = new List<FrameworkElement>();
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        private readonly List<Binding> bindings = new List<Binding>();
        private object dataContext;

        public FrameworkElement Parent { get; private set; }
        public event EventHandler<RoutedEventArgs> Loaded;

        public object DataContext
        {
            get { return dataContext ?? (Parent == null ? null : Parent.DataContext); }
            set
            {
                dataContext = value;
                Refresh();
            }
        }

        public object FindName(string name)
        {
            object element;
            return Names.TryGetValue(name, out element) ? element : null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        internal void Adopt(FrameworkElement child)
        {
            child.Parent = this;
            Kids.Add(child);
            child.Refresh();
        }

        internal IEnumerable<FrameworkElement> Descendants()
        {
            foreach (FrameworkElement kid in Kids)
            {
                yield return kid;
                foreach (FrameworkElement descendant in kid.Descendants())
                    yield return descendant;
            }
        }

        internal void SetBinding(PropertyInfo property, string path)
        {
            Binding binding = new Binding { Target = this, Property = property, Path = path };
            bindings.Add(binding);
            binding.Apply();
        }

        private void Refresh()
        {
            foreach (Binding binding in bindings)
                binding.Apply();
            foreach (FrameworkElement kid in Kids)
                kid.Refresh();
        }

        /// <summary>{Binding Path}: copies Path of the DataContext into Property, again whenever the source says it changed.</summary>
        private class Binding
        {
            internal FrameworkElement Target;
            internal PropertyInfo Property;
            internal string Path;
            private INotifyPropertyChanged source;

            internal void Apply()
            {
                object context = Target.DataContext;
                if (source != context)
                {
                    if (source != null)
                        source.PropertyChanged -= Changed;
                    source = context as INotifyPropertyChanged;
                    if (source != null)
                        source.PropertyChanged += Changed;
                }
                if (context != null)
                    Property.SetValue(Target, context.GetType().GetProperty(Path).GetValue(context));
            }

            private void Changed(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == Path)
                    Apply();
            }
        }
    }

    /// <summary>Holds the markup of a template and makes a new element tree from it for each item.</summary>
    public class DataTemplate
    {
        internal Xml.Linq.XElement Content;
        internal object Component;

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)Xaml.Create(Content, Component, null);
        }
    }
}
