/*
 * Builds the page's controls, then sets a new MainViewModel as the data context for its bindings.
 */
using System.Windows;
using System.Windows.Controls;
using SilverlightApplication6.Web;

namespace SilverlightApplication6
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
        }
    }
}
