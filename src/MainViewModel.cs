/*
 * Exposes a product list and a price command for binding. At design time the list gets two fixed
 * sample products; at run time it is filled from a server query once the load completes. The
 * command doubles a product's UnitPrice and submits the domain context's pending changes, showing
 * any submit error in a message box.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using SilverlightApplication6.Web;
using System.ServiceModel.DomainServices.Client;

namespace SilverlightApplication6
{
    public class MainViewModel
    {
        private NorthwindDomainContext _context;

        public ObservableCollection<Product> Products { get;private set; }

        public ICommand RaiseUnitPrice { get; private set; }

        public MainViewModel()
        {
            _context = new NorthwindDomainContext();
            Products = new ObservableCollection<Product>();
            RaiseUnitPrice = new DelegateCommand<Product>((p)=>
                {
                    p.UnitPrice *= 2;
                    // SubmitChanges sends every pending change tracked by _context, not only this
                    // product.
                    SubmitOperation so = _context.SubmitChanges();
                    so.Completed += (sender, e) =>
                        {
                            // Marking the error handled stops the failed submit from being
                            // rethrown, so the message box is its only report.
                            if (so.HasError)
                            {
                                //handle
                                so.MarkErrorAsHandled();
                                MessageBox.Show(so.Error.Message);
                            }
                        };
                },((p)=> {
                    // Example: a price of 300 allows the command; after doubling to 600 it no
                    // longer does, and the CanExecuteChanged that Execute raises makes bound
                    // controls notice.
                    if (p != null && p.UnitPrice < 500)
                        return true;
                    else
                        return false;
                }));
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
            {
                Products.Add(new Product() { ProductName = "Windows 7 Phone", UnitPrice = 500 });
                Products.Add(new Product() { ProductName = "Laptop", UnitPrice=800 });
            }
            else
            {
                var op = _context.Load(_context.GetProductsQuery().Where(p => p.UnitPrice > 20).OrderBy(p => p.ProductName));
                op.Completed += (sender, e) =>
                {
                    foreach (var p in op.Entities)
                    {
                        Products.Add(p);
                    }
                };
            }
        }
    }
}
