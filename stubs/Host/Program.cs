// Stands in for the browser page that hosts the plug-in: starts the app at the page address given and prints its screen as text.
using System;
using System.Windows;

var app = Application.Start<ComboxInDataForm.App>(new Uri(args[0]));
Print((FrameworkElement)app.RootVisual, "");
app.Shutdown();

static void Print(FrameworkElement e, string indent)
{
    Console.WriteLine($"{indent}{e.GetType().Name} {e.Name}");
    foreach (var c in e.Visuals) Print(c, indent + "  ");
}
