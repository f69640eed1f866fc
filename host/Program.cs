// Host example: does the browser plug-in's part for SilverlightApplication6 on the console. It
// creates App on the dispatcher's thread, starts it, prints the page's products, then clicks the
// page's button for each product name read from standard input.
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SilverlightApplication6;
using SilverlightApplication6.Web;

public static class Program
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    public static void Main()
    {
        Dispatcher dispatcher = Deployment.Current.Dispatcher;
        SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(dispatcher));
        var app = new App();
        app.RaiseStartup();
        dispatcher.Pump(Timeout);
        var model = (MainViewModel)app.RootVisual.DataContext;
        Print(model);

        string name;
        while ((name = Console.ReadLine()) != null)
        {
            // What the button's bindings do: its command, with the list's selected item as parameter.
            Product selected = model.Products.FirstOrDefault(p => p.ProductName == name);
            ICommand button = model.RaiseUnitPrice;
            if (!button.CanExecute(selected))
            {
                Console.WriteLine($"{name}: the button is disabled.");
                continue;
            }
            button.Execute(selected);
            dispatcher.Pump(Timeout);
            Print(model);
        }
        app.RaiseExit();
    }

    private static void Print(MainViewModel model)
    {
        foreach (Product product in model.Products)
            Console.WriteLine($"{product.ProductName,-32}{product.UnitPrice,10:0.00}");
        Console.WriteLine();
    }
}
