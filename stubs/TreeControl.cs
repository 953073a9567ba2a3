// Stands in for the tree control library that Page.xaml names: a tree that shows its items by template.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public abstract class DataTemplateSelector
    {
        public abstract DataTemplate SelectTemplate(object item, DependencyObject container);
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        public Binding ItemsSource { get; set; }
    }

    // The container of one shown item: what its template made, and its child containers.
    public class RadTreeViewItem : FrameworkElement
    {
        public object Content { get; internal set; }

        public List<RadTreeViewItem> Items { get; } = new List<RadTreeViewItem>();
    }

    public class RadTreeView : FrameworkElement
    {
        private IEnumerable itemsSource;

        public List<RadTreeViewItem> Items { get; } = new List<RadTreeViewItem>();

        public DataTemplateSelector ItemTemplateSelector { get; set; }

        public IEnumerable ItemsSource
        {
            get { return this.itemsSource; }
            set
            {
                if (this.itemsSource is INotifyCollectionChanged old)
                {
                    old.CollectionChanged -= this.Source_CollectionChanged;
                }
                if (value is INotifyCollectionChanged source)
                {
                    source.CollectionChanged += this.Source_CollectionChanged;
                }
                this.itemsSource = value;
                this.Source_CollectionChanged(this, null);
            }
        }

        // Any change remakes every container, so Items always match the source.
        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Items.Clear();
            this.MakeContainers(this, this.itemsSource, this.Items);
        }

        private void MakeContainers(FrameworkElement parent, IEnumerable source, List<RadTreeViewItem> containers)
        {
            foreach (object item in source)
            {
                RadTreeViewItem container = new RadTreeViewItem() { Parent = parent };
                // Unlike RadTreeView, this stub has no ItemTemplate fallback, so a tree without
                // ItemTemplateSelector fails here.
                DataTemplate template = this.ItemTemplateSelector.SelectTemplate(item, container);
                container.Content = template == null ? item : template.LoadContent(item);
                if (template is HierarchicalDataTemplate hierarchical)
                {
                    // Child collections are read once and not watched, so, unlike RadTreeView, a
                    // change inside one shows only when the top-level source changes.
                    this.MakeContainers(container, (IEnumerable)hierarchical.ItemsSource.GetValue(item), container.Items);
                }
                containers.Add(container);
            }
        }
    }
}
