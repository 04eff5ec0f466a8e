// Stand-in for WCF RIA Services' (July 2009 preview) client entities: Entity, and the sets that a DomainContext keeps them in.
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace System.Windows.Ria
{
    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetIdentity();

        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        // No change tracking: nothing in this program submits changes.
        protected void RaiseDataMemberChanging(string propertyName)
        {
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public enum EntitySetOperations
    {
        Edit
    }

    public abstract class EntitySet
    {
        private readonly List<Entity> entities = new List<Entity>();

        // A loaded entity joins the set, unless one of the same identity is there already: that one is kept.
        internal Entity Attach(Entity entity)
        {
            Entity current = this.entities.FirstOrDefault(e => Equals(e.GetIdentity(), entity.GetIdentity()));
            if (current != null)
            {
                return current;
            }
            this.entities.Add(entity);
            return entity;
        }
    }

    public sealed class EntitySet<T> : EntitySet where T : Entity
    {
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        public EntitySet<T> GetEntitySet<T>() where T : Entity
        {
            return (EntitySet<T>)this.entitySets[typeof(T)];
        }

        internal EntitySet GetEntitySet(Type entityType)
        {
            return this.entitySets[entityType];
        }

        protected void CreateEntitySet<T>(EntitySetOperations operations) where T : Entity
        {
            this.entitySets.Add(typeof(T), new EntitySet<T>());
        }
    }
}
