/*
 * Maps between an integer department ID and the matching Department object among those loaded by a
 * DomainDataSource. This lets a binding show a Department where the bound value is its key, and
 * write the key back when the user picks one.
 */
using System;
using System.Linq;
using System.Windows.Data;
using ComboxInDataForm.Web;
using System.Windows.Controls;

namespace ComboxInDataForm.Converter
{
    public class DepartementConverter : IValueConverter
    {
        DomainDataSource dataSource;

        public DomainDataSource ItemsSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int departmentId = (int)value;

            // Searches the source's loaded Data and returns null when no department has the ID, as
            // with ID 7 when only departments 1 and 2 are loaded.
            return (from department in ItemsSource.Data.Cast<Department>()
                    where department.DepartmentID == departmentId
                    select department).FirstOrDefault();
        }



        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var selectedDepartment = value as Department;

            // A null or non-Department value falls through to 0.
            int departmentId = 0;

            if (selectedDepartment != null)
            {
                departmentId = selectedDepartment.DepartmentID;
            }

            return departmentId;
        }
    }
}
