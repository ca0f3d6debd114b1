// Stands in for the browser plug-in runtime's elements and its control toolkit's DataForm.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace System.Windows
{
    public class UIElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
        public string Name { get; set; }
        public object DataContext { get; set; }
        internal FrameworkElement Parent;
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public event RoutedEventHandler Loaded;
        public virtual IEnumerable<FrameworkElement> Visuals => Enumerable.Empty<FrameworkElement>();

        public List<Binding> Bindings { get; } = new List<Binding>();
        internal object InheritedDataContext => DataContext ?? Parent?.InheritedDataContext;

        public object FindName(string name) => names.GetValueOrDefault(name);

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var c in Visuals.ToList()) c.RaiseLoaded();
        }
    }

    public class DataTemplate
    {
        readonly Func<object, FrameworkElement> load;
        internal DataTemplate(Func<object, FrameworkElement> load) { this.load = load; }
        internal FrameworkElement LoadContent(object dataContext) => load(dataContext);
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
        public override IEnumerable<FrameworkElement> Visuals => new[] { Content }.OfType<FrameworkElement>();
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        public override IEnumerable<FrameworkElement> Visuals => Children.OfType<FrameworkElement>();
    }

    public class Grid : Panel { public string Background { get; set; } }
    public class StackPanel : Panel { }

    public class DataField : FrameworkElement
    {
        public string Label { get; set; }
        public UIElement Content { get; set; }
        public override IEnumerable<FrameworkElement> Visuals => new[] { Content }.OfType<FrameworkElement>();
    }

    public class TextBox : FrameworkElement
    {
        string text;
        public string Text { get => text; set => Set(ref text, value); }
    }

    public class ComboBox : FrameworkElement
    {
        object selectedItem;
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public object SelectedItem { get => selectedItem; set => Set(ref selectedItem, value); }
    }

    public class DataForm : FrameworkElement
    {
        object currentItem;
        IEnumerable itemsSource;

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set { itemsSource = value; CurrentItem = value?.Cast<object>().FirstOrDefault(); }
        }

        public DataTemplate EditTemplate { get; set; }
        public FrameworkElement Content { get; private set; }
        public override IEnumerable<FrameworkElement> Visuals => new[] { Content }.OfType<FrameworkElement>();

        public object CurrentItem
        {
            get => currentItem;
            set
            {
                currentItem = value;
                Content = value == null ? null : EditTemplate?.LoadContent(value);
                if (Content != null) Content.Parent = this;
            }
        }

        public int CurrentIndex
        {
            get => itemsSource.Cast<object>().ToList().IndexOf(currentItem);
            set { var items = itemsSource.Cast<object>().ToList(); if (value >= 0 && value < items.Count) CurrentItem = items[value]; }
        }
    }
}
