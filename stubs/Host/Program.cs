// Stands in for the browser page that hosts the plug-in: starts the app at the page address given and prints its screen as text.
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;

var app = Application.Start<ComboxInDataForm.App>(new Uri(args[0]));
Print((FrameworkElement)app.RootVisual, "");
app.Shutdown();

static void Print(FrameworkElement e, string indent)
{
    Console.WriteLine($"{indent}{e.GetType().Name} {e.Name}{Details(e)}");
    foreach (var c in e.Visuals) Print(c, indent + "  ");
}

static string Details(FrameworkElement e) => e is DataForm f
    ? $" items: {f.ItemsSource?.Cast<object>().Count() ?? 0}, current: {Item(f.CurrentItem)}"
    : "";

static string Item(object o) => o == null ? "none"
    : string.Join(", ", o.GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)).Select(p => $"{p.Name}={p.GetValue(o)}"));
