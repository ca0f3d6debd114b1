/*
 * Builds the page, hands the department data source to the converter resource, and on load fetches
 * all employees through an EmployeeContext, showing the first in the data form. The converter is
 * assigned right after InitializeComponent, because the resource and the data source exist only
 * once it has run, and the converter reads its source whenever it converts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ComboxInDataForm.Web;
using System.ServiceModel.DomainServices.Client;
using ComboxInDataForm.Converter;

namespace ComboxInDataForm
{
    public partial class MainPage : UserControl
    {
        private EmployeeContext client = new EmployeeContext();

        public MainPage()
        {
            InitializeComponent();
            ((DepartementConverter)Resources["departementConverter"]).ItemsSource = departmentDomainDataSource;
            Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {               
            // The load is asynchronous, and lo_Completed runs when it finishes.
            client.Load(client.GetEmployeesQuery()).Completed += lo_Completed;
        }
        private void lo_Completed(object sender, EventArgs e)
        {
            LoadOperation<Employee> lo = sender as LoadOperation<Employee>;
            if (lo.HasError == false)
            {
                // When no employees come back, the form's current item is left as it was.
                if (lo.Entities.Count() > 0)
                {
                    this.dataForm1.CurrentItem = lo.Entities.FirstOrDefault();
                }
            }
            else
            {
                MessageBox.Show(lo.Error.Message);
            }
        }

        private void departmentDomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            if (e.HasError)
            {
                MessageBox.Show(e.Error.ToString(), "Load Error", MessageBoxButton.OK);
                // Marking the error as handled keeps the data source from raising it further once
                // the message has been shown.
                e.MarkErrorAsHandled();
            }
        }

        private void employeeDomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            if(e.HasError)
            {
                MessageBox.Show(e.Error.ToString(), "Load Error", MessageBoxButton.OK);
                e.MarkErrorAsHandled();
            }
        }
    }
}
