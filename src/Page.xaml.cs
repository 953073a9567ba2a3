/*
 * Binds a tree view to an observable TreeSource so that the tree follows changes to its top level.
 * A button alternates between removing a random top-level user and appending a new one. The
 * template selector picks a template for each User from its Role, loading three templates from the
 * resources of an element found by name from the container.
 */
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;

namespace TreeView_SyncWithDataSource
{
    public partial class Page : UserControl
    {
        private TreeSource source;
        private bool removing;

        public Page()
        {
            // Required to initialize variables
            InitializeComponent();

            this.source = new TreeSource();
            this.treeView.ItemsSource = this.source;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The flag flips on every click, so clicks alternate between removing and adding,
            // starting with a removal.
            this.removing = !this.removing;

            if (this.removing)
            {
                // Remove a random top-level item
                Random rand = new Random((int)DateTime.Now.Ticks);

                // The item count mirrors the bound source, and the check skips empty lists, where
                // RemoveAt would throw.
                int count = this.treeView.Items.Count;
                if (count > 0)
                {
                    // Next(count) yields 0 to count-1, e.g. count 3 gives index 0, 1 or 2.
                    source.RemoveAt(rand.Next(count));
                }
            }
            else
            {
                // Add another item on top level
                source.Add(new User() { Name = "Newly added item" });
            }
        }
    }

    public class TreeViewDataTemplateSelector : DataTemplateSelector
    {
        private HierarchicalDataTemplate adminTemplate;
        private HierarchicalDataTemplate moderatorTemplate;
        private DataTemplate regularTemplate;

        public TreeViewDataTemplateSelector()
        {
            
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Templates are looked up on the first call and again on any later call while one of
            // them is still null.
            if (this.adminTemplate == null || this.moderatorTemplate == null || this.regularTemplate == null)
            {
                FrameworkElement element = (container as FrameworkElement).FindName("TreeViewSyncExample") as FrameworkElement;
                if (element == null)
                {
                    // Thrown when no element with that name can be found from the container.
                    throw new ArgumentException();
                }

                this.adminTemplate = element.Resources["adminTemplate"] as HierarchicalDataTemplate;
                this.moderatorTemplate = element.Resources["moderatorTemplate"] as HierarchicalDataTemplate;
                this.regularTemplate = element.Resources["regularTemplate"] as DataTemplate;
            }
            // Items that are not User get no template.
            if (item as User == null)
            {
                return null;
            }

            // Roles match exactly and case-sensitively; any other value, including null, falls to
            // the regular template.
            switch ((item as User).Role)
            {
                case "Administrator":
                    return adminTemplate;
                case "Moderator":
                    return moderatorTemplate;
                default:
                    return regularTemplate;
            }
        }
    }
}
