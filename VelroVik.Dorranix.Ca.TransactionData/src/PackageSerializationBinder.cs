/*
 * Limits the types a binary formatter may create while it reads a package. BindToType resolves the
 * name through LoadPackageAssembly, which returns only mscorlib, the domain assembly, this
 * assembly or NHibernate. It then checks the type with IsPackageType, which also looks inside
 * arrays and generic arguments.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using ValnoNia.Domain;

namespace VelroVik.Dorranix.Ca.TransactionData
{
    /// <summary>
    /// Lets a binary formatter read only the types a package is made of: those of the domain and of
    /// this assembly, NHibernate's persistent collections, and the framework's values and collections.
    /// Any other type in the stream is refused before it is loaded.
    /// </summary>
    public class PackageSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // With throwOnError set, a type that cannot be found throws instead of giving null.
            Type type = Type.GetType(typeName + ", " + assemblyName, LoadPackageAssembly, null, true);
            if (!IsPackageType(type))
            {
                throw new SerializationException("A package may not hold the type " + type.FullName);
            }
            return type;
        }

        private static Assembly LoadPackageAssembly(AssemblyName name)
        {
            Assembly[] packageAssemblies = { typeof(object).Assembly, typeof(GenericEntity).Assembly, typeof(PackageSerializationBinder).Assembly };
            // Only the simple name is compared, so the version and key named in the stream are
            // ignored.
            Assembly assembly = Array.Find(packageAssemblies, current => current.GetName().Name == name.Name);
            if (assembly == null && name.Name == "NHibernate")
            {
                assembly = Assembly.Load(name);
            }
            if (assembly == null)
            {
                throw new SerializationException("A package may not hold types of " + name.Name);
            }
            return assembly;
        }

        private static bool IsPackageType(Type type)
        {
            if (type.IsArray)
            {
                return IsPackageType(type.GetElementType());
            }
            // A closed generic passes only if its definition and every argument pass. For example,
            // List<Product> passes because List`1 lies in System.Collections.Generic and Product
            // lies in the domain.
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                return IsPackageType(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsPackageType);
            }
            switch (type.Assembly.GetName().Name)
            {
                case "mscorlib":
                    return type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic"
                        || (type.Namespace == "System" && (type.IsValueType || type == typeof(string) || type == typeof(object)));
                case "NHibernate":
                    return type.Namespace.StartsWith("NHibernate.Collection");
                default:
                    // Only the domain assembly and this one reach here, since the loader refuses
                    // every other assembly.
                    return true;
            }
        }
    }
}
