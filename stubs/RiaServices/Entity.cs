// Small working replacement of the WCF RIA Services client library: entities, their sets and
// their associations, with change tracking and validation.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    internal enum EntityState
    {
        Detached,
        Unmodified,
        Modified,
        New,
        Deleted
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        private bool _deserializing;

        /// <summary>
        /// The library's Entity exposes its state through a public EntityState property and its
        /// original values through GetOriginal. In this stub, both are internal fields.
        /// </summary>
        internal EntityState State;
        internal EntitySet EntitySet;
        /// <summary>A copy of the entity as it was before its first change since it was loaded or submitted.</summary>
        internal Entity Original;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetIdentity();

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (_deserializing || EntitySet == null)
                return;
            EntitySet.Require(EntitySetOperations.Edit);
            if (State == EntityState.Unmodified)
            {
                Original = (Entity)MemberwiseClone();
                State = EntityState.Modified;
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            if (!_deserializing)
                RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Throws a ValidationException when the value breaks the property's DataAnnotations rules.</summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            if (!_deserializing)
                Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context) => _deserializing = true;

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) => _deserializing = false;
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> _sets = new Dictionary<Type, EntitySet>();

        internal IEnumerable<EntitySet> EntitySets => _sets.Values;

        protected void CreateEntitySet<TEntity>(EntitySetOperations operations) where TEntity : Entity
        {
            _sets.Add(typeof(TEntity), new EntitySet<TEntity>(this, operations));
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)_sets[typeof(TEntity)];
        }
    }

    public abstract class EntitySet
    {
        internal readonly List<Entity> Entities = new List<Entity>();
        internal readonly List<Entity> Removed = new List<Entity>();

        internal EntitySet(EntityContainer container, EntitySetOperations operations)
        {
            Container = container;
            Operations = operations;
        }

        internal EntityContainer Container { get; }
        internal EntitySetOperations Operations { get; }
        internal abstract Type EntityType { get; }

        internal void Require(EntitySetOperations operation)
        {
            if ((Operations & operation) == 0)
                throw new InvalidOperationException($"The {EntityType.Name} set does not allow {operation}.");
        }

        /// <summary>Tracks a loaded entity, or gives the instance already tracked under its identity.</summary>
        internal Entity Merge(Entity entity)
        {
            Entity tracked = Entities.FirstOrDefault(e => Equals(e.GetIdentity(), entity.GetIdentity()));
            if (tracked != null)
                return tracked;
            entity.EntitySet = this;
            entity.State = EntityState.Unmodified;
            Entities.Add(entity);
            return entity;
        }

        internal void AcceptChanges(Entity entity)
        {
            if (entity.State == EntityState.Deleted)
                Removed.Remove(entity);
            else
                entity.State = EntityState.Unmodified;
            entity.Original = null;
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntityContainer container, EntitySetOperations operations)
            : base(container, operations)
        {
        }

        internal override Type EntityType => typeof(TEntity);

        public void Add(TEntity entity)
        {
            Require(EntitySetOperations.Add);
            entity.EntitySet = this;
            entity.State = EntityState.New;
            Entities.Add(entity);
        }

        public void Remove(TEntity entity)
        {
            Require(EntitySetOperations.Remove);
            if (!Entities.Remove(entity))
                throw new InvalidOperationException("The entity is not in this set.");
            if (entity.State != EntityState.New)
                Removed.Add(entity);
            entity.State = entity.State == EntityState.New ? EntityState.Detached : EntityState.Deleted;
            entity.EntitySet = null;
        }

        public IEnumerator<TEntity> GetEnumerator() => Entities.Cast<TEntity>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The single entity at the other end of an association.</summary>
    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity _parent;
        private readonly Func<TEntity, bool> _filter;
        private bool _isSet;
        private TEntity _entity;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> filter)
        {
            _parent = parent;
            _filter = filter;
        }

        /// <summary>As the parent's setter set it; while never set, found among the parent's container's entities.</summary>
        public TEntity Entity
        {
            get => _isSet ? _entity : Associated(_parent, _filter).FirstOrDefault();
            set
            {
                _isSet = true;
                _entity = value;
            }
        }

        internal static IEnumerable<TEntity> Associated(Entity parent, Func<TEntity, bool> filter)
        {
            return parent.EntitySet?.Container.GetEntitySet<TEntity>().Where(filter) ?? Enumerable.Empty<TEntity>();
        }
    }

    /// <summary>The entities at the many end of an association.</summary>
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity> where TEntity : Entity
    {
        /// <summary>
        /// The library's EntityCollection and EntitySet raise CollectionChanged. These stub classes
        /// implement only IEnumerable, so bound lists are not told of Add or Remove.
        /// </summary>
        private readonly Entity _parent;
        private readonly Func<TEntity, bool> _filter;
        private readonly Action<TEntity> _attach;
        private readonly Action<TEntity> _detach;
        private readonly List<TEntity> _added = new List<TEntity>();

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> filter, Action<TEntity> attach, Action<TEntity> detach)
        {
            _parent = parent;
            _filter = filter;
            _attach = attach;
            _detach = detach;
        }

        public void Add(TEntity entity)
        {
            if (this.Contains(entity))
                return;
            _added.Add(entity);
            _attach(entity);
        }

        public void Remove(TEntity entity)
        {
            if (!this.Contains(entity))
                return;
            _added.Remove(entity);
            _detach(entity);
        }

        public IEnumerator<TEntity> GetEnumerator() =>
            EntityRef<TEntity>.Associated(_parent, _filter).Union(_added).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
