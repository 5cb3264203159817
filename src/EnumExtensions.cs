using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;

namespace AutoMate.Plugins
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public static class EnumExtensions
    {
        public static string GetParameter(this Enum e)
        {
            Type type = e.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(e).Equals(e))
                {
                    EnumMarkupAttribute[] attr = (EnumMarkupAttribute[])fi.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                    if (attr == null || attr.Length < 1)
                        return null;
                    
                    return attr[0].Parameter;
                }                
            }

            return null;
        }

        public static string GetLabel(this Enum e)
        {
            Type type = e.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(e).Equals(e))
                {
                    EnumMarkupAttribute[] attr = (EnumMarkupAttribute[])fi.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                    if (attr == null || attr.Length < 1)
                        return null;

                    return EnumMarkupAttribute.GetLabel(fi, attr[0]);
                }
            }

            return null;
        }

        public static bool IsFirst(this Enum e)
        {
            FieldInfo[] fields = e.GetType().GetFields(BindingFlags.Static | BindingFlags.Public);
            if(fields.Length < 1)
                return false;
            return fields[0].GetValue(e).Equals(e);
        }

        public static T GetFromOrdinal<T>(int ord)
        {
            Type type = typeof(T);
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                if ((int)fi.GetValue(type) == ord)
                    return (T)fi.GetValue(type);                
            }

            return GetDefault<T>();
        }

        public static T GetFromParameter<T>(string parameter)
        {
            return GetFromParameter<T>(parameter, StringComparison.InvariantCultureIgnoreCase);
        }

        public static T GetFromParameter<T>(string parameter, StringComparison comparison)
        {
            Type type = typeof(T);
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                EnumMarkupAttribute[] attr = (EnumMarkupAttribute[])fi.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                if (attr != null && attr.Length > 0)
                {
                    if (attr[0].Parameter != null && attr[0].Parameter.Equals(parameter, comparison))
                        return (T)fi.GetValue(type);
                }
            }

            return GetDefault<T>();
        }

        public static T GetDefault<T>()
        {
            Type type = typeof(T);
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            if (fields.Length < 1)
                return default(T);
            
            return (T)fields[0].GetValue(type);
        }

        private static string GetDisplayString(FieldInfo fi, EnumMarkupAttribute[] a)
        {
            if (a == null || a.Length < 1)
                return null;

            return EnumMarkupAttribute.GetLabel(fi, a[0]);
        }

        /// <summary>
        /// Creates an IDictionary of an enumerated type and its display name.  Eg. a user's
        /// favorite color enum is defined as Red="Red", Blue="Blue", and Green="Green".  When 
        /// the  returned IDictionary.Keys are enumerated, a list of Red, Blue, and Green will 
        /// be returned as the enumerable type.  When visiting the IDictionary.Values, a list of
        /// "Red", "Blue", and "Green" will be returned as a string.
        /// </summary>
        /// <param name="type">An enumerated type to extract into an IDictionary</param>
        /// <param name="selectedValues">An optional list of values to filter the result, otherwise
        /// all values in the enumeration will be included.
        /// </param>
        /// <returns>An IDictionary that represents an enumerated type and its display string.</returns>
        public static IDictionary ExtractAsDictionary(Type type, params IConvertible[] selectedValues)
        {
            Type dictType = typeof(Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(new Type[] { type, typeof(string) });
            IDictionary dict = (IDictionary)Activator.CreateInstance(dictType);
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                IConvertible enumValue = (IConvertible)fi.GetValue(null);
                if (selectedValues.Length > 0 && !selectedValues.Any(v => (int)v == (int)enumValue))
                    continue;

                string s;

                EnumMarkupAttribute[] attr = (EnumMarkupAttribute[])fi.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                if ((s = GetDisplayString(fi, attr)) == null)
                    s = enumValue.ToString();

                dict.Add(enumValue, s);
            }

            return dict;
        }

        public delegate bool EnumEnumerator(object enumInstance, FieldInfo fieldInfo);

        public static void EnumEnums(Type enumType, EnumEnumerator enumEnum)
        {
            FieldInfo[] values = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in values)
            {
                if (!enumEnum((IConvertible)fi.GetValue(null), fi))
                    break;
            }
        }

        public static object FindEnum(Type enumType, EnumEnumerator enumEnum)
        {
            FieldInfo[] values = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in values)
            {
                object obj = (IConvertible)fi.GetValue(null);
                if (enumEnum(obj, fi))
                    return obj;
            }

            return null;
        }

        /// <summary>
        /// A separate, simpler enum enumerator than the low level method above.  Use IEnumerable{Enum},
        /// or cast this to IList{Enum}.  For each item, Enum will always be IConvertible.
        /// 
        /// NOTE:  Should use "Enum", not the generic, because the parameter should be "Enum" and not "T" so
        /// that the implementation will not complain when passing other implemented enum classes as a param.
        /// </summary>
        /// <param name="type">An enumerable class type</param>
        /// <returns>Enumerable of all enumerated IConvertible values</returns>
        public static IEnumerable<Enum> EnumerateEnum(Type type)
        {
            FieldInfo[] values = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in values)
                yield return (Enum)fi.GetValue(null);
        }
    }
}
