// What the Silverlight build generates from App.xaml.
using System;
using System.Windows;

namespace SilverlightApplication6
{
    public partial class App : Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/SilverlightApplication6;component/App.xaml", UriKind.Relative));
        }
    }
}
