using System;

using VelroVik.Framework.Common.Helpers;
using System.Xml.Serialization;


namespace VelroVik.Framework.Configuration
{
    /// <summary>
    /// First thing about factory classes is that they create instance of class based on it's configuration settings and shouldn't know what they produce.
    /// This class Generic helper class that creates instance of a class requested by someone
    /// We assume that all constructors in class we create require one ProviderData - this is just naming convention
    /// </summary>
    public abstract class ProviderFactory
    {
        #region Protected Methods

        protected abstract ProviderData GetConfigurationData(string providerName);

        protected ProviderFactory()
        {

        }



        /// <summary>
        /// Slmple function that executes constructor of any type
        /// </summary>
        ///	<param name="providerName">Provider name we want to create</param>	
        /// <returns></returns>
        protected object CreateInstance(string providerName)
        {
            ArgumentValidationHelper.CheckForNullReference(providerName, "providerName");
            ArgumentValidationHelper.CheckForEmptyString(providerName, "providerName");


            // The subclass supplies the data; its TypeName decides which class is built.
            ProviderData settings = GetConfigurationData(providerName);
            

            Type type = GetType(settings.TypeName);

            return CreateObject(type, settings);

        }

        private object CreateObject(Type type, ProviderData settings)
        {
            ArgumentValidationHelper.CheckForNullReference(type, "type");
            object provider;

            // Only a public constructor taking exactly one ProviderData is accepted, so every
            // provider type must declare one.
            var constructor = type.GetConstructor(new Type[] { typeof(ProviderData) });

            if (constructor == null)
            {
                throw new Exception("Missing constructor " + type.FullName);
            }

            try
            {
                // Exceptions thrown inside the provider's constructor arrive wrapped in
                // TargetInvocationException.
                provider = constructor.Invoke(new object[] { settings });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
            catch (System.MethodAccessException e)
            {
                throw e;
            }
            catch (System.Reflection.TargetParameterCountException e)
            {
                throw e;
            }
            
            return provider;
        }

        /// <summary>
        /// Gets Type from String Type Definition
        /// </summary>
        /// <param name="typeName">typeName</param>
        /// <returns></returns>
        protected Type GetType(string typeName)
        {
            ArgumentValidationHelper.CheckForNullReference(typeName, "typeName");
            Type type;

            try
            {
                // Passing true makes a missing type throw instead of returning null, so a bad name
                // never reaches CreateObject as null.
                type = Type.GetType(typeName, true);
            }
            catch (TypeLoadException e)
            {
                throw e;
            }
            catch (System.IO.FileNotFoundException e)
            {
                throw e;
            }

            return type;
        }



        #endregion Protected Methods
    }

    /// <summary>
    /// XmlSerializer can't handle abstract class here so we need to support it ourselves
    /// </summary>
    [XmlTypeAttribute(IncludeInSchema = false)]
    public abstract class ProviderData
    {
        private string name;

        /// <summary>
        /// The parameterless constructor is needed for XmlSerializer and leaves the name empty.
        /// </summary>
        public ProviderData() : this(string.Empty)
        {
        }

        /// <summary>
        /// Ignored by XmlSerializer so the type name is never read from or written to the element;
        /// each subclass decides where it comes from.
        /// </summary>
        [XmlIgnore]
        public abstract string TypeName { get; set; }

        public ProviderData(string name)
        {
            this.name = name;
        }

        [XmlAttribute("name")]
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }

        }
    }

}
