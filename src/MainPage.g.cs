namespace ComboxInDataForm
{
    public partial class MainPage : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.DomainDataSource departmentDomainDataSource;
        internal System.Windows.Controls.DomainDataSource employeeDomainDataSource;
        internal System.Windows.Controls.DataForm dataForm1;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/ComboxInDataForm;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.departmentDomainDataSource = ((System.Windows.Controls.DomainDataSource)(this.FindName("departmentDomainDataSource")));
            this.employeeDomainDataSource = ((System.Windows.Controls.DomainDataSource)(this.FindName("employeeDomainDataSource")));
            this.dataForm1 = ((System.Windows.Controls.DataForm)(this.FindName("dataForm1")));
        }
    }
}
