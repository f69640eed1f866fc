// Plain stand-in for the Silverlight 4 runtime (the browser plug-in): it renders nothing and holds
// only what the application calls. What the plug-in would show or run is written to the console.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public Controls.UserControl RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        /// <summary>Raised by the host, in the plug-in's place, once the application is created.</summary>
        public void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        /// <summary>Raised by the host, in the plug-in's place, when the application ends.</summary>
        public void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Reads the XAML resource that "/Assembly;component/Path" names from the component's
        /// assembly and checks that it is well-formed; no element is built and no binding evaluated.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Assembly assembly = component.GetType().Assembly;
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Stream stream = parts.Length == 2 && parts[0] == assembly.GetName().Name
                ? assembly.GetManifestResourceStream(parts[1]) : null;
            if (stream == null)
                throw new IOException("Resource not found: " + resourceLocator);
            using (stream)
                XDocument.Load(stream);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("MessageBox: " + messageBoxText);
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl
    {
        public object DataContext { get; set; }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public sealed class HtmlWindow
    {
        /// <summary>Writes the script to the console, where the page would run it.</summary>
        public object Eval(string code)
        {
            Console.WriteLine("Eval: " + code);
            return null;
        }
    }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        public static bool IsInDesignTool { get; set; }
    }
}
