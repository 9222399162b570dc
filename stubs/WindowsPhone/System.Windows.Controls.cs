// Stand-in for Silverlight's controls on Windows Phone 7: only the ones the views use, headless.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        private object content;

        /// <summary>
        /// Typed SolidColorBrush here, whereas Silverlight's Control.Background is a Brush.
        /// </summary>
        public SolidColorBrush Background { get; set; }

        public object Content
        {
            get { return content; }
            set
            {
                if (content is FrameworkElement)
                    Kids.Remove((FrameworkElement)content);
                content = value;
                if (value is FrameworkElement)
                    Adopt((FrameworkElement)value);
            }
        }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public string Source { get; set; }
        /// <summary>
        /// Never raised in this stub, since no image is loaded; Silverlight raises it when a source
        /// fails to load.
        /// </summary>
        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;
    }

    /// <summary>Its children are its elements, in order.</summary>
    public class StackPanel : FrameworkElement
    {
        public IList<FrameworkElement> Children
        {
            get { return Kids; }
        }
    }

    public class ListBoxItem : ContentControl
    {
    }

    public class ItemContainerGenerator
    {
        internal readonly List<ListBoxItem> Containers = new List<ListBoxItem>();

        public object ContainerFromIndex(int index)
        {
            return index >= 0 && index < Containers.Count ? Containers[index] : null;
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    /// <summary>
    /// Makes one ListBoxItem per item of ItemsSource, its Content made from ItemTemplate with the item
    /// as DataContext, and follows the collection's changes. A tap sets SelectedIndex.
    /// </summary>
    public class ListBox : FrameworkElement
    {
        private IEnumerable itemsSource;
        private int selectedIndex = -1;

        public DataTemplate ItemTemplate { get; set; }
        public ItemContainerGenerator ItemContainerGenerator { get; } = new ItemContainerGenerator();
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IList Items
        {
            get { return (IList)itemsSource; }
        }

        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : Items[selectedIndex]; }
        }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (itemsSource is INotifyCollectionChanged)
                    ((INotifyCollectionChanged)itemsSource).CollectionChanged -= ItemsChanged;
                itemsSource = value;
                if (value is INotifyCollectionChanged)
                    ((INotifyCollectionChanged)value).CollectionChanged += ItemsChanged;
                ItemsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            List<ListBoxItem> containers = ItemContainerGenerator.Containers;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                    containers.Insert(e.NewStartingIndex + i, Container(e.NewItems[i]));
                return;
            }
            Kids.Clear();
            containers.Clear();
            selectedIndex = -1;
            if (itemsSource != null)
                foreach (object item in itemsSource)
                    containers.Add(Container(item));
        }

        private ListBoxItem Container(object item)
        {
            ListBoxItem container = new ListBoxItem { DataContext = item };
            Adopt(container);
            if (ItemTemplate != null)
                container.Content = ItemTemplate.LoadContent();
            return container;
        }
    }
}
