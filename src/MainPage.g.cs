// What the Silverlight build generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace SilverlightApplication6
{
    public partial class MainPage : UserControl
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/SilverlightApplication6;component/MainPage.xaml", UriKind.Relative));
        }
    }
}
