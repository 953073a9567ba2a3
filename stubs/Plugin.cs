// Stands in for the Silverlight browser plug-in: shows App's page as text, a line of input a click.
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace System.Windows
{
    public static class Plugin
    {
        public static void Main()
        {
            // Current is set before App's constructor runs, so it is there even when that throws.
            Application.Call(() => new TreeView_SyncWithDataSource.App());
            Application app = Application.Current;
            app.Start();
            Show(app.RootVisual, "");
            while (Console.ReadLine() != null)
            {
                ((Grid)((UserControl)app.RootVisual).Content).Children.OfType<Button>().Single().PerformClick();
                Show(app.RootVisual, "");
            }
            app.Stop();
        }

        private static void Show(object element, string indent)
        {
            if (element is UserControl control)
            {
                Show(control.Content, indent);
            }
            else if (element is Grid grid)
            {
                grid.Children.ForEach(child => Show(child, indent));
            }
            else if (element is Button button)
            {
                Console.WriteLine("[{0}]", button.Content);
            }
            else if (element is RadTreeView tree)
            {
                tree.Items.ForEach(child => Show(child, indent));
            }
            else if (element is RadTreeViewItem container)
            {
                Show(container.Content, indent);
                container.Items.ForEach(child => Show(child, indent + "  "));
            }
            else if (element is TextBlock text)
            {
                Console.WriteLine(indent + text.Text + (text.FontWeight == "Bold" ? " (bold)" : ""));
            }
            else
            {
                Console.WriteLine(indent + element);
            }
        }
    }
}
