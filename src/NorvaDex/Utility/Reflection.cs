
namespace NorvaDex.Utility
{
    using System.Reflection;

    /// <summary>
    /// Makes getters that read a member of an untyped object.
    /// </summary>
    public sealed class Reflection
    {
        public delegate object GenericGetter(object obj);

        private Reflection()
        {
        }

        public static GenericGetter CreateGetMethod(PropertyInfo propertyInfo)
        {
            MethodInfo getMethod = propertyInfo.GetGetMethod();
            return obj => getMethod.Invoke(obj, null);
        }
    }
}
