/*
 * Wraps one object and one of its property descriptors as an ITypeDescriptorContext. Container,
 * GetService and both change notices resolve through Site, so they work only when the instance is
 * a sited IComponent; otherwise they return null or do nothing. The two notices bracket a value
 * change: OnComponentChanging goes before it and OnComponentChanged after it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ControlLibrary2015.Datagrids.DESIGN
{
    /// <summary>
    /// Context for calling a property's UITypeEditor on another object than the one being edited.
    /// Services and change notices go through the instance's site.
    /// </summary>
    internal class TypeDescriptionContext : ITypeDescriptorContext
    {
        private object _instance;
        private PropertyDescriptor _propertyDescriptor;

        public TypeDescriptionContext(object instance, PropertyDescriptor propertyDescriptor)
        {
            _instance = instance;
            _propertyDescriptor = propertyDescriptor;
        }

        public IContainer Container
        {
            get { return Site == null ? null : Site.Container; }
        }

        public object Instance
        {
            get { return _instance; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return _propertyDescriptor; }
        }

        /// <summary>
        /// Null when the instance is not an IComponent or has no site.
        /// </summary>
        private ISite Site
        {
            get { return _instance is IComponent ? ((IComponent)_instance).Site : null; }
        }

        public object GetService(Type serviceType)
        {
            return Site == null ? null : Site.GetService(serviceType);
        }

        public void OnComponentChanged()
        {
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            // Old and new values go as null, so listeners learn only which property changed.
            if (changeService != null)
                changeService.OnComponentChanged(_instance, _propertyDescriptor, null, null);
        }

        public bool OnComponentChanging()
        {
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
                changeService.OnComponentChanging(_instance, _propertyDescriptor);
            // Never cancels: true is returned even when no change service is found.
            return true;
        }
    }
}
