using System;
using System.Reflection;

namespace Talretec.Util
{
    public static class ReflectionUtil
    {
        /// <summary>
        /// Matches the simple type name only, with no namespace, and creates the first match
        /// that is a <paramref name="kind"/> (any type when null) through its parameterless
        /// constructor. Returns null for a null assembly, an empty name or no match. Exceptions
        /// from GetTypes or the constructor propagate.
        /// </summary>
        public static object CreateInstance(Assembly assembly, string className, Type kind = null)
        {
            if (assembly == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            Type[] types = assembly.GetTypes();

            foreach (Type type in types)
            {
                if (type.Name == className && (kind == null || kind.IsAssignableFrom(type)))
                {
                    return Activator.CreateInstance(type);
                }
            }

            return null;
        }

        public static void SetProperty(Controls.Views.View view, string propertyName, object value)
        {
            Type achievedType = view.GetType();

            if (achievedType == null) { return; }

            // Public instance property with an exact, case-sensitive name.
            PropertyInfo property = achievedType.GetProperty(propertyName);   //⑦취득한 클래스에서 프로퍼티 정보 얻기

            if (property == null) { return; }

            // Convert.ChangeType needs value to be IConvertible unless it already has the property
            // type. Conversion and setter exceptions propagate.
            property.SetValue(view, Convert.ChangeType(value, property.PropertyType), null);
        }

        public static object GetProperty(this Controls.Views.View view, string propertyName)
        {
            Type achievedType = view.GetType();
            if (achievedType == null) { return null; }

            PropertyInfo property = achievedType.GetProperty(propertyName);   //⑦취득한 클래스에서 프로퍼티 정보 얻기
            if (property == null) { return null; }

            return property.GetValue(view, null);
        }
    }
}
