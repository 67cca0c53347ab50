// Stand-in for the Visual Studio Windows Forms designer host. Mono's DesignSurface gives the site,
// IDesignerHost, IComponentChangeService and ISelectionService; this adds names for new components,
// an IWindowsFormsEditorService whose drop-downs and dialogs do not block (the test acts on what is
// shown, as a user would, then it returns) and the property grid's ITypeDescriptorContext.
// DesignerActionUIService is not served: Mono's throws NotImplementedException.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stubs
{
    public class DesignerHost : IDisposable, IWindowsFormsEditorService, INameCreationService, ITypeResolutionService
    {
        public readonly DesignSurface Surface;
        public readonly IDesignerHost Host;
        /// <summary>Acts on the control an editor drops down or the form it shows.</summary>
        public Action<Control> OnDropDown;
        public Func<Form, DialogResult> OnDialog;
        /// <summary>Where the designed projects lie, each in a folder named as its assembly; null: the loaded files.</summary>
        public string ProjectsFolder;

        /// <summary>Designs a Form, or the given Form class as a built project's root.</summary>
        public DesignerHost(Type root = null)
        {
            var services = new ServiceContainer();
            services.AddService(typeof(IWindowsFormsEditorService), this);
            services.AddService(typeof(INameCreationService), this);
            services.AddService(typeof(ITypeResolutionService), this);
            Surface = new DesignSurface(services);
            Surface.BeginLoad(root ?? typeof(Form));
            Host = (IDesignerHost)Surface.GetService(typeof(IDesignerHost));
            // .NET's Control.Name falls back to the site's name; Mono's does not.
            var changes = (IComponentChangeService)Host;
            changes.ComponentAdded += (s, e) => { if (e.Component is Control) ((Control)e.Component).Name = e.Component.Site.Name; };
            changes.ComponentRename += (s, e) => { if (e.Component is Control) ((Control)e.Component).Name = e.NewName; };
        }

        public Form Root { get { return (Form)Host.RootComponent; } }

        /// <summary>Puts a new component on a control of the form. Not through a ToolboxItem: Mono's
        /// ControlDesigner.InitializeNewComponent throws NotImplementedException.</summary>
        public T Add<T>(Control parent = null) where T : IComponent
        {
            var component = (T)Host.CreateComponent(typeof(T));
            if (component is Control)
                (parent ?? Root).Controls.Add(component as Control);
            return component;
        }

        public ComponentDesigner Designer(IComponent component)
        {
            return (ComponentDesigner)Host.GetDesigner(component);
        }

        /// <summary>Opens a property's editor the way the property grid does.</summary>
        public object Edit(object instance, string property, object value)
        {
            var descriptor = TypeDescriptor.GetProperties(instance)[property];
            var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
            var context = new Context(this, instance, descriptor);
            return editor.EditValue(context, context, value);
        }

        public void DropDownControl(Control control)
        {
            OnDropDown?.Invoke(control);
        }

        public void CloseDropDown() { }

        public DialogResult ShowDialog(Form dialog)
        {
            return OnDialog == null ? DialogResult.Cancel : OnDialog(dialog);
        }

        public string CreateName(IContainer container, Type dataType)
        {
            string prefix = char.ToLower(dataType.Name[0]) + dataType.Name.Substring(1);
            int i = 1;
            while (container != null && container.Components[prefix + i] != null)
                i++;
            return prefix + i;
        }

        public bool IsValidName(string name) { return !string.IsNullOrEmpty(name); }

        public void ValidateName(string name) { }

        // The project's types are the loaded assemblies' (UITypeEditor_SVGImage).
        public Type GetType(string name) { return GetType(name, false, false); }
        public Type GetType(string name, bool throwOnError) { return GetType(name, throwOnError, false); }
        public Type GetType(string name, bool throwOnError, bool ignoreCase)
        {
            // Mono's host names its root class with the assembly; Visual Studio's without.
            if (name.Contains(","))
                return Type.GetType(name, throwOnError, ignoreCase);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(name, false, ignoreCase);
                if (type != null)
                    return type;
            }
            return throwOnError ? throw new TypeLoadException(name) : (Type)null;
        }
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name) { return System.Reflection.Assembly.Load(name); }
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name, bool throwOnError) { return System.Reflection.Assembly.Load(name); }
        // Visual Studio answers with the project's build output.
        public string GetPathOfAssembly(System.Reflection.AssemblyName name)
        {
            return ProjectsFolder == null ? System.Reflection.Assembly.Load(name).Location : System.IO.Path.Combine(ProjectsFolder, name.Name, "bin", "Debug", name.Name + ".dll");
        }
        public void ReferenceAssembly(System.Reflection.AssemblyName name) { }

        public void Dispose()
        {
            Surface.Dispose();
        }

        public class Context : ITypeDescriptorContext
        {
            private readonly DesignerHost _host;

            public Context(DesignerHost host, object instance, PropertyDescriptor descriptor)
            {
                _host = host;
                Instance = instance;
                PropertyDescriptor = descriptor;
            }

            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container { get { return _host.Host.Container; } }
            public object GetService(Type serviceType) { return _host.Surface.GetService(serviceType); }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }
    }
}
