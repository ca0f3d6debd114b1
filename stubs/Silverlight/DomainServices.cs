// Stands in for the data-service client: entities, their context and its web client, and the DomainDataSource control.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel.DomainServices.Client;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class Entity : INotifyPropertyChanged
    {
        internal EntityContainer Container;
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual object GetIdentity() => null;
        protected void ValidateProperty(string propertyName, object value) => Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        protected void RaiseDataMemberChanging(string propertyName) { }
        protected void RaiseDataMemberChanged(string propertyName) => RaisePropertyChanged(propertyName);
    }

    public sealed class EntityRef<T> where T : Entity
    {
        readonly Entity parent;
        readonly Func<T, bool> filter;
        T entity;

        public EntityRef(Entity parent, string memberName, Func<T, bool> entityPredicate) { this.parent = parent; filter = entityPredicate; }

        public T Entity { get => entity ?? parent.Container?.GetEntitySet<T>().FirstOrDefault(filter); set => entity = value; }
    }

    public sealed class EntitySet<T> : IEnumerable<T> where T : Entity
    {
        readonly EntityContainer container;
        readonly List<T> items = new List<T>();

        internal EntitySet(EntityContainer container) { this.container = container; }

        internal T Merge(T e)
        {
            var old = items.FirstOrDefault(i => Equals(i.GetIdentity(), e.GetIdentity()));
            if (old != null) return old;
            e.Container = container;
            items.Add(e);
            return e;
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum EntitySetOperations { All }

    public abstract class EntityContainer
    {
        readonly Dictionary<Type, object> sets = new Dictionary<Type, object>();

        protected void CreateEntitySet<T>(EntitySetOperations supportedOperations) where T : Entity => sets[typeof(T)] = new EntitySet<T>(this);

        public EntitySet<T> GetEntitySet<T>() where T : Entity =>
            sets.TryGetValue(typeof(T), out var s) ? (EntitySet<T>)s : throw new InvalidOperationException($"No EntitySet of type {typeof(T).Name} exists.");
    }

    public abstract class EntityQuery
    {
        public string QueryName { get; internal set; }
        internal abstract LoadOperation Load(DomainContext context);
    }

    public sealed class EntityQuery<T> : EntityQuery where T : Entity
    {
        internal override LoadOperation Load(DomainContext context) => context.Load(this);
    }

    public class LoadOperation
    {
        internal IEnumerable<Entity> entities = Enumerable.Empty<Entity>();
        internal bool errorHandled;
        public Exception Error { get; internal set; }
        public bool HasError => Error != null;
        public event EventHandler Completed;

        internal void Complete()
        {
            Completed?.Invoke(this, EventArgs.Empty);
            if (HasError && !errorHandled) ExceptionDispatchInfo.Throw(Error);
        }
    }

    public sealed class LoadOperation<T> : LoadOperation where T : Entity
    {
        public IEnumerable<T> Entities => entities.Cast<T>();
    }

    public abstract class DomainClient
    {
        public abstract Task<IEnumerable<T>> Query<T>(EntityQuery<T> query) where T : Entity;
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri) { this.serviceUri = serviceUri; }

        public override async Task<IEnumerable<T>> Query<T>(EntityQuery<T> query)
        {
            using var http = new HttpClient();
            var json = await http.GetStringAsync(new Uri(Application.Current.Host.Source, serviceUri) + "/" + query.QueryName);
            return JsonSerializer.Deserialize<List<T>>(json);
        }
    }

    public abstract class DomainContext
    {
        readonly DomainClient domainClient;
        EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient) { this.domainClient = domainClient; }

        public EntityContainer EntityContainer => entityContainer ??= CreateEntityContainer();

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (var p in GetType().GetMethod(methodName).GetParameters())
                Validator.ValidateValue(parameters[p.Name], new ValidationContext(this) { MemberName = p.Name }, p.GetCustomAttributes<ValidationAttribute>());
        }

        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where T : Entity =>
            new EntityQuery<T> { QueryName = queryName };

        public LoadOperation<T> Load<T>(EntityQuery<T> query) where T : Entity
        {
            var op = new LoadOperation<T>();
            var result = domainClient.Query(query);
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                try { op.entities = result.GetAwaiter().GetResult().Select(EntityContainer.GetEntitySet<T>().Merge).ToList(); }
                catch (Exception e) { op.Error = e; }
                op.Complete();
            });
            return op;
        }
    }

    public sealed class QueryResult<T> { }
    public sealed class ChangeSetEntry { }
    public sealed class DomainServiceFault { }
    public sealed class RoundtripOriginalAttribute : Attribute { }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        static WebContextBase current;
        protected WebContextBase() { current = this; }
        public static WebContextBase Current => current ?? throw new InvalidOperationException("No WebContext has been created.");
    }
}

namespace System.ServiceModel.Web
{
    public sealed class WebGetAttribute : Attribute { }
}

namespace System.Windows.Controls
{
    public class DomainDataSource : FrameworkElement
    {
        IEnumerable data = new object[0];
        public DomainContext DomainContext { get; set; }
        public string QueryName { get; set; }
        public bool AutoLoad { get; set; }
        public IEnumerable Data { get => data; private set => Set(ref data, value); }
        public event EventHandler<LoadedDataEventArgs> LoadedData;

        public DomainDataSource() { Loaded += (s, e) => { if (AutoLoad) Load(); }; }

        public void Load()
        {
            var op = ((EntityQuery)DomainContext.GetType().GetMethod(QueryName).Invoke(DomainContext, null)).Load(DomainContext);
            op.Completed += (s, e) =>
            {
                if (!op.HasError) Data = op.entities.ToList();
                LoadedData?.Invoke(this, new LoadedDataEventArgs(op));
            };
        }
    }

    public sealed class LoadedDataEventArgs : EventArgs
    {
        readonly LoadOperation op;
        internal LoadedDataEventArgs(LoadOperation op) { this.op = op; }
        public bool HasError => op.HasError;
        public Exception Error => op.Error;
        public void MarkErrorAsHandled() => op.errorHandled = true;
    }
}
