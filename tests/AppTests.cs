/*
 * Runs the application end to end against the running service. Each test starts an App,
 * Program.Main or a MainViewModel inside OnDispatcher and calls Pump so that pending loads and
 * submits finish. It then checks either the view model's state or the text that OnDispatcher
 * returns. Some tests dispose Service first so that service calls fail, then check how the failure
 * is shown. The expected names and prices come from the service's sample rows, for example product
 * 38, Côte de Blaye, at 263.5.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using SilverlightApplication6.Web;
using Xunit;

namespace SilverlightApplication6.Tests
{
    public class AppTests : WithService
    {
        /// <summary>
        /// Starts the app as the host would, then pumps once so that the page's first product load
        /// has finished before the view model is read. Assert.IsType fails the test if RootVisual
        /// is not a MainPage.
        /// </summary>
        private static MainViewModel StartApp()
        {
            var app = new App();
            app.RaiseStartup();
            Pump();
            return (MainViewModel)Assert.IsType<MainPage>(app.RootVisual).DataContext;
        }

        [Fact]
        public void HostExampleShowsTheListAndRaisesAPrice()
        {
            // Console.In is replaced with two lines naming the same product, which Program.Main
            // reads as its input, and is put back afterward. The expected output shows the first
            // request doubling 263.50 to 527.00 and the second finding the button disabled.
            TextReader previousIn = Console.In;
            Console.SetIn(new StringReader("Côte de Blaye\nCôte de Blaye\n"));
            string output = OnDispatcher(Program.Main);
            Console.SetIn(previousIn);

            Assert.Contains("Alice Mutton                         39.00", output);
            Assert.Contains("Côte de Blaye                       527.00", output);
            Assert.EndsWith("Côte de Blaye: the button is disabled.", output.Trim());
        }

        [Fact]
        public void PageListsProductsOverTwentyByName() => OnDispatcher(() =>
        {
            MainViewModel model = StartApp();
            // The expected pairs are in name order, and the lowest price among them is 21.35. The
            // check therefore covers both the ordering and the cut above twenty that the test name
            // states.
            Assert.Equal(new[]
            {
                ("Alice Mutton", 39m), ("Chef Anton's Cajun Seasoning", 22m), ("Chef Anton's Gumbo Mix", 21.35m),
                ("Côte de Blaye", 263.5m), ("Grandma's Boysenberry Spread", 25m), ("Northwoods Cranberry Sauce", 40m),
            }, model.Products.Select(p => (p.ProductName, p.UnitPrice.Value)));
        });

        [Fact]
        public void RaisingAPriceDoublesItAtTheServiceUntilFiveHundred() => OnDispatcher(() =>
        {
            MainViewModel model = StartApp();
            int changed = 0;
            // Counts CanExecuteChanged so the test can require exactly one notification for the
            // one raise.
            model.RaiseUnitPrice.CanExecuteChanged += (sender, e) => changed++;
            // Product 38 is at 263.5, so one raise doubles it to 527, past 500, after which the
            // command refuses it; a null argument is refused as well.
            Product cote = model.Products.Single(p => p.ProductID == 38);
            model.RaiseUnitPrice.Execute(cote);
            Pump();

            Assert.Equal(1, changed);
            Assert.False(model.RaiseUnitPrice.CanExecute(cote));
            Assert.False(model.RaiseUnitPrice.CanExecute(null));
            // A fresh context reads the service again, so this proves the doubled price was
            // submitted and not only changed in the page's own context.
            var fresh = new NorthwindDomainContext();
            fresh.Load(fresh.GetProductsQuery());
            Pump();
            Assert.Equal(527m, fresh.Products.Single(p => p.ProductID == 38).UnitPrice);
        });

        [Fact]
        public void AFailedSubmitShowsItsMessage()
        {
            string output = OnDispatcher(() =>
            {
                MainViewModel model = StartApp();
                // Disposing Service after the page has loaded makes the submit fail. The output
                // must show the failure as a MessageBox line and must not show an Eval line, which
                // is how an unhandled error appears in the next test.
                Service.Dispose();
                model.RaiseUnitPrice.Execute(model.Products.First());
                Pump();
            });
            Assert.Contains("MessageBox: ", output);
            Assert.DoesNotContain("Eval: ", output);
        }

        [Fact]
        public void UnhandledErrorsAreReportedToThePage()
        {
            // With the service gone before startup, the first load fails unhandled and gives the
            // first report; the exception posted to the dispatcher gives the second. The report
            // wraps the message in a double-quoted string, so its double quotes come out as single
            // quotes.
            Service.Dispose();
            string output = OnDispatcher(() =>
            {
                new App().RaiseStartup();
                Pump();
                Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("say \"hi\""));
                Pump();
            });
            string[] reports = output.Split('\n').Where(line => line.StartsWith("Eval: ")).ToArray();
            Assert.Equal(2, reports.Length);
            Assert.All(reports, r => Assert.StartsWith("Eval: throw new Error(\"Unhandled Error in Silverlight Application ", r));
            Assert.StartsWith("Eval: throw new Error(\"Unhandled Error in Silverlight Application say 'hi'", reports[1]);
        }

        [Fact]
        public void DesignToolGetsTheSampleProductsWithoutTheService()
        {
            Service.Dispose();
            // IsInDesignTool is static, so it is reset in finally to keep other tests from seeing
            // it. The service is disposed, so the two sample products and the empty output show
            // that no call reached it.
            DesignerProperties.IsInDesignTool = true;
            try
            {
                string output = OnDispatcher(() =>
                {
                    MainViewModel model = new MainViewModel();
                    Pump();
                    Assert.Equal(new[] { ("Windows 7 Phone", 500m), ("Laptop", 800m) }, model.Products.Select(p => (p.ProductName, p.UnitPrice.Value)));
                });
                Assert.Equal("", output);
            }
            finally
            {
                DesignerProperties.IsInDesignTool = false;
            }
        }
    }
}
