// Stands in for the browser plug-in runtime's data binding.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public string ElementName { get; set; }
        public string Path { get; set; }

        internal void Attach(FrameworkElement target, PropertyInfo property, object source)
        {
            var sp = source.GetType().GetProperty(Path);
            void ToTarget() => property.SetValue(target, sp.GetValue(source));
            ToTarget();
            if (source is INotifyPropertyChanged n) n.PropertyChanged += (s, e) => { if (e.PropertyName == Path) ToTarget(); };
        }
    }
}
