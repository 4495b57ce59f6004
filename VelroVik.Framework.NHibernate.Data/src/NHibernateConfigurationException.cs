using System;
using System.Runtime.Serialization;

using VelroVik.Framework.NHibernate.Data.Resources;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// This exception can occur in hibernate configuration wheter de xml is bad definde
    /// or un ressource can not be loaded for NHibernate
    /// </summary>
    public class NHibernateConfigurationException : Exception
    {
        /// <summary>
        /// Constructor wiith defauult exception message, 
        /// Plese read in the hibernate configuration manual to know more 
        /// about this exception
        /// </summary>
        public NHibernateConfigurationException()
            : base(Exceptions.NHibernateConfigurationFailed)
        {
        }

        /// <summary>
        /// Constructor wiith defauult exception message
        /// Plese read in the hibernate configuration manual to know more 
        /// about this exception
        /// </summary>
        public NHibernateConfigurationException(Exception innerException)
            : base(Exceptions.NHibernateConfigurationFailed, innerException)
        {
        }

        /// <summary>
        /// Serialized constructor, when a class try to deserialize an istance of this class
        /// must implement this constructor
        /// </summary>
        /// <param name="info">Class of this object as a class </param>
        /// <param name="context">Serialization context</param>
        public NHibernateConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
