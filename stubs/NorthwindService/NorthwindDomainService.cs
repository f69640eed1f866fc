// Small stand-in for the web project's NorthwindDomainService and its Northwind database: it
// answers NorthwindDomainContext's operations over HTTP on loopback, in the entities' own data
// contracts, from sample rows read at start and kept in memory while it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Xml;
using SilverlightApplication6.Web;

namespace NorthwindService
{
    public sealed class NorthwindDomainService : IDisposable
    {
        public const string PortVariable = "NORTHWIND_SERVICE_PORT";
        public const string ServicePath = "/SilverlightApplication6-Web-NorthwindDomainService.svc/";

        private static readonly Type[] EntityTypes = { typeof(Category), typeof(Employee), typeof(Product), typeof(Supplier) };

        /// <summary>
        /// The rows live only in this process's memory, loaded once from northwind.xml, so every
        /// change that SubmitChanges applies is lost when the process ends; the domain service it
        /// imitates keeps its data in the Northwind database.
        /// </summary>
        private readonly Dictionary<Type, List<Entity>> _rows = new Dictionary<Type, List<Entity>>();
        private readonly HttpListener _listener = new HttpListener();

        public static void Main()
        {
            int port = int.Parse(Environment.GetEnvironmentVariable(PortVariable)
                ?? throw new InvalidOperationException(PortVariable + " is not set."));
            using (new NorthwindDomainService(port))
            {
                Console.WriteLine($"Northwind service stand-in listening on http://127.0.0.1:{port}{ServicePath}");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public NorthwindDomainService(int port)
        {
            var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true };
            using (XmlReader reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "northwind.xml"), settings))
            {
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    Type type = EntityTypes.Single(t => reader.LocalName == "ArrayOf" + t.Name);
                    var rows = (IEnumerable)new DataContractSerializer(typeof(List<>).MakeGenericType(type)).ReadObject(reader);
                    _rows[type] = rows.Cast<Entity>().ToList();
                }
            }
            _listener.Prefixes.Add($"http://127.0.0.1:{port}{ServicePath}");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    object result;
                    try
                    {
                        result = Answer(context.Request);
                    }
                    catch (Exception ex)
                    {
                        response.StatusCode = (int)HttpStatusCode.InternalServerError;
                        result = new DomainServiceFault { ErrorMessage = ex.Message };
                    }
                    if (result == null)
                        response.StatusCode = (int)HttpStatusCode.NotFound;
                    else
                        new DataContractSerializer(result.GetType(), EntityTypes).WriteObject(response.OutputStream, result);
                }
            }
        }

        private object Answer(HttpListenerRequest request)
        {
            switch (request.Url.AbsolutePath.Substring(ServicePath.Length))
            {
                case "GetCategories":
                    return Query<Category>(c => true);
                case "GetEmployees":
                    return Query<Employee>(e => true);
                case "GetProducts":
                    return Query<Product>(p => true);
                case "GetProductsByProductName":
                    string filter = request.QueryString["filter"] ?? "";
                    return Query<Product>(p => p.ProductName != null && p.ProductName.Contains(filter));
                case "GetSuppliers":
                    return Query<Supplier>(s => true);
                case "SubmitChanges":
                    var changeSet = (List<ChangeSetEntry>)new DataContractSerializer(typeof(List<ChangeSetEntry>), EntityTypes).ReadObject(request.InputStream);
                    return Submit(changeSet);
                default:
                    return null;
            }
        }

        private QueryResult<T> Query<T>(Func<T, bool> predicate) where T : Entity
        {
            return new QueryResult<T> { RootResults = _rows[typeof(T)].Cast<T>().Where(predicate).ToList() };
        }

        /// <summary>Applies every entry, or none when an update or delete finds no row with its key.</summary>
        private List<ChangeSetEntry> Submit(List<ChangeSetEntry> changeSet)
        {
            foreach (ChangeSetEntry entry in changeSet.Where(e => e.Operation != EntityOperationType.Insert))
                if (IndexOf(entry) < 0)
                    throw new InvalidOperationException($"{entry.Entity.GetType().Name} {Key(entry)} was not found.");
            foreach (ChangeSetEntry entry in changeSet)
            {
                List<Entity> rows = _rows[entry.Entity.GetType()];
                if (entry.Operation == EntityOperationType.Insert)
                    rows.Add(entry.Entity);
                else if (entry.Operation == EntityOperationType.Update)
                    rows[IndexOf(entry)] = entry.Entity;
                else
                    rows.RemoveAt(IndexOf(entry));
            }
            return changeSet;
        }

        private static object Key(ChangeSetEntry entry) => (entry.OriginalEntity ?? entry.Entity).GetIdentity();

        private int IndexOf(ChangeSetEntry entry) => _rows[entry.Entity.GetType()].FindIndex(r => Equals(r.GetIdentity(), Key(entry)));
    }
}
