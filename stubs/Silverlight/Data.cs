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

    public enum BindingMode { OneWay, TwoWay }

    public class Binding
    {
        bool updating;
        public string ElementName { get; set; }
        public string Path { get; set; }
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public string Error { get; private set; }

        internal void Attach(FrameworkElement target, PropertyInfo property, object source)
        {
            if (source == null) return;
            target.Bindings.Add(this);
            var sp = source.GetType().GetProperty(Path);
            void ToTarget()
            {
                updating = true;
                var v = sp.GetValue(source);
                property.SetValue(target, Converter == null ? v : Converter.Convert(v, property.PropertyType, null, CultureInfo.CurrentCulture));
                updating = false;
            }
            ToTarget();
            if (source is INotifyPropertyChanged n) n.PropertyChanged += (s, e) => { if (e.PropertyName == Path) ToTarget(); };
            if (Mode == BindingMode.TwoWay) target.PropertyChanged += (s, e) =>
            {
                if (updating || e.PropertyName != property.Name) return;
                var v = property.GetValue(target);
                try
                {
                    sp.SetValue(source, Converter == null ? v : Converter.ConvertBack(v, sp.PropertyType, null, CultureInfo.CurrentCulture));
                    Error = null;
                }
                catch (TargetInvocationException x) { Error = x.InnerException.Message; }
            };
        }
    }
}
