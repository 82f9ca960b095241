namespace DatabrowserAPI.Utility.Extensions
{
    using System;
    using System.Linq;

    public static class TypeExtensions
    {
        // True when the type, one of its interfaces or one of its base types is a constructed
        // form of the given open generic type (e.g. typeof(IBaseConfig<,>)).
        public static bool IsAssignableToGenericType(this Type givenType, Type genericType)
        {
            for (var type = givenType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == genericType)
                {
                    return true;
                }
            }
            return givenType.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericType);
        }
    }
}
