// Stands in for the browser page that hosts the plug-in: starts the app at the page address given, prints its screen
// as text and acts on typed lines: next, previous, department <name>, name <text>.
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;

var app = Application.Start<ComboxInDataForm.App>(new Uri(args[0]));
var page = (FrameworkElement)app.RootVisual;
var form = (DataForm)page.FindName("dataForm1");
Print(page, "");
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', 2);
    var arg = words.Length > 1 ? words[1] : "";
    var box = Find<ComboBox>(form);
    var item = box?.ItemsSource.Cast<object>().FirstOrDefault(i => Show(i, box.DisplayMemberPath) == arg);
    if (words[0] == "next") form.CurrentIndex++;
    if (words[0] == "previous") form.CurrentIndex--;
    if (words[0] == "department" && item != null) box.SelectedItem = item;
    if (words[0] == "name") Find<TextBox>(form).Text = arg;
    Deployment.Current.Dispatcher.Pump();
    Print(page, "");
}
app.Shutdown();

static void Print(FrameworkElement e, string indent)
{
    Console.WriteLine($"{indent}{e.GetType().Name} {e.Name}{Details(e)}");
    foreach (var c in e.Visuals) Print(c, indent + "  ");
}

static string Details(FrameworkElement e) => e switch
{
    DataForm f => $" items: {f.ItemsSource?.Cast<object>().Count() ?? 0}, current: {Item(f.CurrentItem)}",
    DataField f => $" {f.Label}:",
    TextBox t => $" \"{t.Text}\" {t.Bindings.Select(b => b.Error).FirstOrDefault(m => m != null)}",
    ComboBox c => $" {Show(c.SelectedItem, c.DisplayMemberPath)} (of {string.Join(", ", c.ItemsSource.Cast<object>().Select(i => Show(i, c.DisplayMemberPath)))})",
    _ => ""
};

static string Item(object o) => o == null ? "none"
    : string.Join(", ", o.GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)).Select(p => $"{p.Name}={p.GetValue(o)}"));

static string Show(object o, string path) => o?.GetType().GetProperty(path).GetValue(o)?.ToString();

static T Find<T>(FrameworkElement e) where T : class => e as T ?? e.Visuals.Select(Find<T>).FirstOrDefault(x => x != null);
