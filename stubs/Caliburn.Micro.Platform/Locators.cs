// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: the naming convention
// between views and view models, binding, and value coercion.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Windows.UI.Xaml;

namespace Caliburn.Micro
{
    /// <summary>The assemblies searched for views and view models; the application adds its own.</summary>
    public static class AssemblySource
    {
        public static readonly IObservableCollection<Assembly> Instance = new BindableCollection<Assembly>();

        /// <summary>The first type of one of the full names, in the given assembly, then the listed ones, then all loaded.</summary>
        internal static Type FindType(Assembly first, IEnumerable<string> fullNames)
        {
            // Besides AssemblySource.Instance, this stub also searches the model's own assembly
            // and every loaded assembly, whereas Caliburn.Micro looks only in the assemblies
            // listed in AssemblySource.Instance.
            var assemblies = new[] { first }.Concat(Instance.ToArray()).Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct().ToArray();
            return fullNames.SelectMany(name => assemblies.Select(assembly => assembly.GetType(name, false))).FirstOrDefault(type => type != null);
        }

        /// <summary>The namespace with each part equal to <paramref name="from"/> replaced by <paramref name="to"/>.</summary>
        internal static string MapNamespace(string ns, string from, string to)
        {
            return ns == null ? null : string.Join(".", ns.Split('.').Select(part => part == from ? to : part));
        }

        internal static string Qualify(string ns, string name)
        {
            return string.IsNullOrEmpty(ns) ? name : ns + "." + name;
        }
    }

    /// <summary>A.ViewModels.B.XViewModel is shown by A.Views.B.XView (or XPage; XPageViewModel by XPage).</summary>
    public static class ViewLocator
    {
        /// <summary>
        /// This stub ignores displayLocation and context, whereas Caliburn.Micro uses a non-null
        /// context to look for a view named after that context.
        /// </summary>
        public static Type LocateTypeForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            if (modelType == null || !modelType.Name.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                return null;
            }
            var ns = AssemblySource.MapNamespace(modelType.Namespace, "ViewModels", "Views");
            var root = modelType.Name.Substring(0, modelType.Name.Length - "ViewModel".Length);
            var names = root.EndsWith("Page", StringComparison.Ordinal) ? new[] { root, root + "View" } : new[] { root + "View", root + "Page" };
            return AssemblySource.FindType(modelType.Assembly, names.Select(name => AssemblySource.Qualify(ns, name)));
        }
    }

    /// <summary>The reverse of ViewLocator's convention; the instance comes from IoC.</summary>
    public static class ViewModelLocator
    {
        public static object LocateForView(object view)
        {
            if (view == null)
            {
                return null;
            }
            var element = view as FrameworkElement;
            if (element != null && element.DataContext != null)
            {
                return element.DataContext;
            }
            var viewType = view.GetType();
            var ns = AssemblySource.MapNamespace(viewType.Namespace, "Views", "ViewModels");
            var name = viewType.Name;
            var names = new List<string>();
            if (name.EndsWith("View", StringComparison.Ordinal) || name.EndsWith("Page", StringComparison.Ordinal))
            {
                names.Add(name.Substring(0, name.Length - 4) + "ViewModel");
            }
            names.Add(name + "ViewModel");
            var modelType = AssemblySource.FindType(viewType.Assembly, names.Distinct().Select(n => AssemblySource.Qualify(ns, n)));
            return modelType == null ? null : IoC.GetInstance(modelType, null);
        }
    }

    /// <summary>Binding is the DataContext and the view attached to the view model; no conventions are applied.</summary>
    public static class ViewModelBinder
    {
        /// <summary>
        /// This stub ignores context and applies no conventions; Caliburn.Micro's binder also wires
        /// named elements to properties and actions.
        /// </summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            var element = view as FrameworkElement;
            if (element != null)
            {
                element.DataContext = viewModel;
            }
            var viewAware = viewModel as IViewAware;
            if (viewAware != null)
            {
                viewAware.AttachView(view, context);
            }
        }
    }

    public static class ConventionManager
    {
        /// <summary>The public instance property of that name, the exact case first.</summary>
        public static PropertyInfo GetPropertyCaseInsensitive(Type type, string propertyName)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).AsEnumerable();
            if (type.IsInterface)
            {
                properties = properties.Concat(type.GetInterfaces().SelectMany(i => i.GetProperties()));
            }
            var list = properties.ToList();
            return list.FirstOrDefault(p => p.Name == propertyName)
                ?? list.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class MessageBinder
    {
        /// <summary>The value as the destination type (invariant culture); the type's default when it cannot be.</summary>
        public static object CoerceValue(Type destinationType, object providedValue, object context)
        {
            if (providedValue == null)
            {
                return GetDefaultValue(destinationType);
            }
            var providedType = providedValue.GetType();
            if (destinationType.IsAssignableFrom(providedType))
            {
                return providedValue;
            }
            var text = providedValue as string;
            var underlying = Nullable.GetUnderlyingType(destinationType);
            if (underlying != null)
            {
                return text != null && text.Trim().Length == 0 ? null : CoerceValue(underlying, providedValue, context);
            }
            try
            {
                if (destinationType.IsEnum)
                {
                    return text != null ? Enum.Parse(destinationType, text, true) : Enum.ToObject(destinationType, providedValue);
                }
                if (destinationType == typeof(Guid) && text != null)
                {
                    return Guid.Parse(text);
                }
                var converter = TypeDescriptor.GetConverter(destinationType);
                if (converter.CanConvertFrom(providedType))
                {
                    return converter.ConvertFrom(null, CultureInfo.InvariantCulture, providedValue);
                }
                converter = TypeDescriptor.GetConverter(providedType);
                if (converter.CanConvertTo(destinationType))
                {
                    return converter.ConvertTo(null, CultureInfo.InvariantCulture, providedValue, destinationType);
                }
                return Convert.ChangeType(providedValue, destinationType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return GetDefaultValue(destinationType);
            }
        }

        private static object GetDefaultValue(Type type)
        {
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
