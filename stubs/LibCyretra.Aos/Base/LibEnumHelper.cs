// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.ComponentModel;
using System.Reflection;

namespace LibCyretra.Aos.Base {
    public static class LibEnumHelper {
        /// <summary>The [Description] of the member, or its name when it has none.</summary>
        public static string GetDescription(Enum valValue) {
            FieldInfo vField = valValue.GetType().GetField(valValue.ToString());
            DescriptionAttribute vAttribute = vField == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(vField, typeof(DescriptionAttribute));
            return vAttribute == null ? valValue.ToString() : vAttribute.Description;
        }
    }
}
