namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the MobileData class represents an object where mobile weight and colli
    /// number data is stored.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class MobileData : GenericEntity
    {
        /// <summary>
        /// Constructor method for the MobileData class.
        /// </summary>
        public MobileData()
        {
           
        }

        /// <summary>
        /// Gets and sets Barcode
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Gets and sets UserID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Gets and sets SubmitDate
        /// </summary>
        public DateTime SubmitDate { get; set; }

        /// <summary>
        /// Gets and sets InstallationID
        /// </summary>
        public int InstallationID { get; set; }

        /// <summary>
        /// Gets and sets Weight
        /// </summary>
        public int Weight { get; set; }

        /// <summary>
        /// Gets and sets GoodTypesKey
        /// </summary>
        public string GoodTypesKey { get; set; }

        /// <summary>
        /// Gets and sets GoodTypesValue
        /// </summary>
        public string GoodTypesValue { get; set; }

        /// <summary>
        /// Gets and sets GlobalUniqueId
        /// </summary>
        public Guid? GlobalUniqueId { get; set; }
    }
}
