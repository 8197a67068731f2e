using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Windows.UI.Xaml.Markup;
#if NETFX_CORE
using Windows.ApplicationModel;
#endif

namespace Calnotec.Controls
{
    /// <summary>
    /// 一些扩展方法
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// 获取指定程序集中所有程序集名称,不包含版本等其他标记
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyName(this Assembly assembly)
        {
            return assembly.FullName.Remove(assembly.FullName.IndexOf(','));
        }

        /// <summary>
        /// 从指定的 System.Reflection.MemberInfo 中检索自定义特性的数组。
        /// </summary>
        /// <typeparam name="T">要检索的特性的类型。</typeparam>
        /// <param name="member">一个 System.Reflection.MemberInfo，它描述要检索其自定义特性的构造函数、方法、属性、字段、事件或公共类型。</param>
        /// <param name="inherit">值为 true 可在 element 的祖先中搜索这些特性；否则为 false。</param>
        /// <returns>一个包含 element 的自定义特性（由 T 标识）的数组，如果没有这些特性，则为空数组。</returns>       
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo member, bool inherit)
        {
            return member.GetCustomAttributes(inherit).OfType<T>();
        }

        /// <summary>
        /// 返回在此程序集中定义的公共类型。
        /// </summary>
        /// <param name="assembly">程序集。</param>
        /// <returns></returns>
        public static IEnumerable<Type> GetExportedTypes(this Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            return assembly.ExportedTypes;
        }

        /// <summary>
        /// 确定对象是否可以分配给指定的类型实例。
        /// </summary>
        /// <param name="target">目标类型。</param>
        /// <param name="type">提供对象类型或类型。</param>
        /// <returns></returns>
        public static bool IsAssignableFrom(this Type target, Type type)
        {
            return target.GetTypeInfo().IsAssignableFrom(type.GetTypeInfo());
        }

        /// <summary>
        /// 如果某项具有指定的键，则获取该键.否则为默认值。
        /// </summary>
        /// <typeparam name="TKey">字典 Dictionary&lt;TKey, TValue&gt; 中的键类型。</typeparam>
        /// <typeparam name="TValue">字典 Dictionary&lt;TKey, TValue&gt; 中的值类型。</typeparam>
        /// <param name="dictionary">String和Object表示类型参数。</param>
        /// <param name="key">要获取的键。</param>
        /// <returns>该字典是否包含 key 的具有指定键的元素; 否则，为默认值。</returns>       
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

    }
}
