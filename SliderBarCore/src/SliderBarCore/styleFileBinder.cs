using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;

namespace SliderBarCore
{
    /// <summary>
    /// Lets the binary formatter build only the types that slider styles and map controls hold: the
    /// program's own, and the values, pictures and lists they keep. A file naming any other type
    /// stops loading before that type is built.
    /// </summary>
    public class styleFileBinder : SerializationBinder
    {
        private static readonly Type[] valueTypes = { typeof(string), typeof(Version), typeof(Bitmap), typeof(Color),
            typeof(Point), typeof(Size), typeof(Rectangle), typeof(List<>), typeof(Nullable<>) };

        private Assembly ownAssembly;

        public styleFileBinder(Assembly ownAssembly)
        {
            this.ownAssembly = ownAssembly;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !isAllowed(type))
            {
                throw new SerializationException("The file holds a type that is not part of a style: " + typeName);
            }
            return type;
        }

        private bool isAllowed(Type type)
        {
            if (type.IsArray)
            {
                return isAllowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!isAllowed(argument)) return false;
                }
                type = type.GetGenericTypeDefinition();
            }
            return type.Assembly == ownAssembly || type.IsPrimitive || type.IsEnum || Array.IndexOf(valueTypes, type) >= 0;
        }
    }
}
