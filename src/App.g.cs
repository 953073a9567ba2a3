// What the Silverlight build generates from App.xaml.
namespace TreeView_SyncWithDataSource
{
    public partial class App
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/TreeView_SyncWithDataSource;component/App.xaml", System.UriKind.Relative));
        }
    }
}
