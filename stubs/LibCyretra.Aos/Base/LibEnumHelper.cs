// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace LibCyretra.Aos.Base {
    public static class LibEnumHelper {
        /// <summary>The members of the enumeration: number and description, in their order.</summary>
        public static List<KeyValuePair<int, string>> GetValuesInEnumeration(Type valEnumType) {
            return Enum.GetValues(valEnumType).Cast<Enum>().Select(e => new KeyValuePair<int, string>(Convert.ToInt32(e), GetDescription(e))).ToList();
        }

        /// <summary>The [Description] of the member, or its name when it has none.</summary>
        public static string GetDescription(Enum valValue) {
            FieldInfo vField = valValue.GetType().GetField(valValue.ToString());
            DescriptionAttribute vAttribute = vField == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(vField, typeof(DescriptionAttribute));
            return vAttribute == null ? valValue.ToString() : vAttribute.Description;
        }
    }
}
