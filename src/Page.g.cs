// What the Silverlight build generates from Page.xaml.
namespace TreeView_SyncWithDataSource
{
    public partial class Page
    {
        internal Telerik.Windows.Controls.RadTreeView treeView;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/TreeView_SyncWithDataSource;component/Page.xaml", System.UriKind.Relative));
            this.treeView = (Telerik.Windows.Controls.RadTreeView)this.FindName("treeView");
        }
    }
}
