// Small working replacement of the WCF RIA Services client library: the domain context, its
// queries and operations, and the client that reaches the domain service over HTTP.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using System.Threading;
using System.Threading.Tasks;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class DomainContext
    {
        private readonly DomainClient _domainClient;

        protected DomainContext(DomainClient domainClient)
        {
            _domainClient = domainClient ?? throw new ArgumentNullException(nameof(domainClient));
            EntityContainer = CreateEntityContainer();
        }

        protected EntityContainer EntityContainer { get; }

        protected abstract EntityContainer CreateEntityContainer();

        private IEnumerable<Type> EntityTypes => EntityContainer.EntitySets.Select(s => s.EntityType);

        /// <summary>
        /// Checks that this context has a method of that name whose parameter names are the
        /// dictionary's keys, and validates each value with its parameter's attributes.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            parameters = parameters ?? new Dictionary<string, object>();
            MethodInfo method = GetType().GetMethods().FirstOrDefault(m => m.Name == methodName
                && m.GetParameters().Length == parameters.Count
                && m.GetParameters().All(p => parameters.ContainsKey(p.Name)))
                ?? throw new MissingMethodException(GetType().Name, methodName);
            foreach (ParameterInfo parameter in method.GetParameters())
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this) { MemberName = parameter.Name },
                    parameter.GetCustomAttributes<ValidationAttribute>());
        }

        /// <summary>
        /// In this stub, hasSideEffects and isComposable are ignored. In the library, a query with
        /// side effects is sent by POST.
        /// </summary>
        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable)
            where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, parameters, results => results);
        }

        /// <summary>
        /// Sends the query's operation; the composed Where and OrderBy are applied to what comes
        /// back, and the entities are merged into their set by identity.
        /// </summary>
        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity
        {
            var operation = new LoadOperation<TEntity>();
            operation.Start(async () =>
            {
                var result = (QueryResult<TEntity>)await _domainClient.Invoke(query.QueryName, query.Parameters, EntityTypes);
                return () =>
                {
                    EntitySet set = EntityContainer.GetEntitySet<TEntity>();
                    operation.Entities = query.Compose(result.RootResults).Select(e => (TEntity)set.Merge(e)).ToList();
                };
            });
            return operation;
        }

        /// <summary>Sends every pending change of the container's sets: new, modified and removed entities.</summary>
        public SubmitOperation SubmitChanges()
        {
            // No entity is validated before the changes are sent here. The library's SubmitChanges
            // validates pending entities first and completes with an error if any fail.
            var changes = new List<(EntitySet Set, Entity Entity)>();
            foreach (EntitySet set in EntityContainer.EntitySets)
                changes.AddRange(set.Entities.Concat(set.Removed)
                    .Where(e => e.State != EntityState.Unmodified).Select(e => (set, e)));
            var changeSet = changes.Select((change, i) => new ChangeSetEntry
            {
                Id = i,
                Entity = change.Entity,
                OriginalEntity = change.Entity.Original,
                Operation = change.Entity.State == EntityState.New ? EntityOperationType.Insert
                    : change.Entity.State == EntityState.Deleted ? EntityOperationType.Delete : EntityOperationType.Update,
            }).ToList();

            var operation = new SubmitOperation();
            operation.Start(async () =>
            {
                await _domainClient.Invoke("SubmitChanges", new Dictionary<string, object> { { "changeSet", changeSet } }, EntityTypes);
                return () => changes.ForEach(change => change.Set.AcceptChanges(change.Entity));
            });
            return operation;
        }
    }

    public sealed class EntityQuery<TEntity> where TEntity : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters, Func<IEnumerable<TEntity>, IEnumerable<TEntity>> compose)
        {
            QueryName = queryName;
            Parameters = parameters;
            Compose = compose;
        }

        internal string QueryName { get; }
        internal IDictionary<string, object> Parameters { get; }
        internal Func<IEnumerable<TEntity>, IEnumerable<TEntity>> Compose { get; }

        /// <summary>
        /// Here Where and OrderBy take delegates and run on the client, over the rows the service
        /// already returned. The library's EntityQuery takes expressions and sends them with the
        /// query, so the service does the filtering and ordering.
        /// </summary>
        public EntityQuery<TEntity> Where(Func<TEntity, bool> predicate)
        {
            return new EntityQuery<TEntity>(QueryName, Parameters, results => Compose(results).Where(predicate));
        }

        public EntityQuery<TEntity> OrderBy<TKey>(Func<TEntity, TKey> keySelector)
        {
            return new EntityQuery<TEntity>(QueryName, Parameters, results => Compose(results).OrderBy(keySelector));
        }
    }

    /// <summary>
    /// An operation that returns at once and completes later, through the SynchronizationContext
    /// that started it where there is one.
    /// </summary>
    public abstract class OperationBase
    {
        private bool _errorHandled;

        public event EventHandler Completed;

        public Exception Error { get; private set; }
        public bool HasError => Error != null;

        public void MarkErrorAsHandled()
        {
            _errorHandled = true;
        }

        /// <summary>Runs the work away from the caller's thread; what it returns is then applied on the caller's context.</summary>
        internal void Start(Func<Task<Action>> work)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            context?.OperationStarted();
            Task.Run(async () =>
            {
                Action apply = null;
                try
                {
                    apply = await work();
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
                if (context == null)
                    Complete(apply);
                else
                {
                    context.Post(_ => Complete(apply), null);
                    context.OperationCompleted();
                }
            });
        }

        private void Complete(Action apply)
        {
            if (apply != null)
                apply();
            Completed?.Invoke(this, EventArgs.Empty);
            if (HasError && !_errorHandled)
                ExceptionDispatchInfo.Throw(Error);
        }
    }

    public sealed class LoadOperation<TEntity> : OperationBase where TEntity : Entity
    {
        public IEnumerable<TEntity> Entities { get; internal set; } = Enumerable.Empty<TEntity>();
    }

    public sealed class SubmitOperation : OperationBase
    {
    }

    /// <summary>Sends a domain service operation by its name and gives back its result.</summary>
    public abstract class DomainClient
    {
        internal abstract Task<object> Invoke(string operationName, IDictionary<string, object> parameters, IEnumerable<Type> knownTypes);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        /// <summary>The setting that plays the page's origin, against which a relative service address is resolved.</summary>
        public const string PageOriginVariable = "SILVERLIGHT_PAGE_ORIGIN";

        private static readonly HttpClient Http = new HttpClient();
        private readonly Uri _serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            _serviceUri = serviceUri;
        }

        internal override async Task<object> Invoke(string operationName, IDictionary<string, object> parameters, IEnumerable<Type> knownTypes)
        {
            MethodInfo begin = typeof(TContract).GetMethod("Begin" + operationName)
                ?? throw new InvalidOperationException($"{typeof(TContract).Name} has no operation '{operationName}'.");
            Type resultType = typeof(TContract).GetMethod("End" + operationName).ReturnType;
            // Here a relative address is resolved against an environment variable. The Silverlight
            // library resolves it against the application's host source.
            Uri serviceUri = _serviceUri.IsAbsoluteUri ? _serviceUri
                : new Uri(new Uri(Environment.GetEnvironmentVariable(PageOriginVariable)
                    ?? throw new InvalidOperationException(PageOriginVariable + " is not set.")), _serviceUri);
            string address = serviceUri.AbsoluteUri + "/" + operationName;

            HttpResponseMessage response;
            if (begin.IsDefined(typeof(WebGetAttribute)))
            {
                string query = string.Join("&", (parameters ?? new Dictionary<string, object>())
                    .Where(p => p.Value != null)
                    .Select(p => p.Key + "=" + Uri.EscapeDataString(Convert.ToString(p.Value))));
                response = await Http.GetAsync(query.Length == 0 ? address : address + "?" + query);
            }
            else
            {
                // The one parameter besides the callback and state goes as the body.
                ParameterInfo parameter = begin.GetParameters()[0];
                var body = new MemoryStream();
                new DataContractSerializer(parameter.ParameterType, knownTypes).WriteObject(body, parameters[parameter.Name]);
                response = await Http.PostAsync(address, new ByteArrayContent(body.ToArray()));
            }

            using (response)
            {
                Stream stream = await response.Content.ReadAsStreamAsync();
                if (response.StatusCode == HttpStatusCode.InternalServerError)
                    throw new InvalidOperationException(((DomainServiceFault)new DataContractSerializer(typeof(DomainServiceFault)).ReadObject(stream)).ErrorMessage);
                response.EnsureSuccessStatusCode();
                return new DataContractSerializer(resultType, knownTypes).ReadObject(stream);
            }
        }
    }
}
