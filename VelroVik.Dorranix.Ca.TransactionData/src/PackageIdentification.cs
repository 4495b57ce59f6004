/*
 * Identifies a transaction package by installation key and tag, sending date, package type, client
 * IP, client version and a configuration flag. Every field is a string, DateTime, enum, bool or
 * Guid, so Clone's memberwise copy is fully independent of the original. ToString does not
 * describe the instance. It builds a new name on each call from TransactionType and a fresh GUID.
 */
using System;

namespace VelroVik.Dorranix.Ca.TransactionData
{
	[Serializable()]
    public class PackageIdentification:ICloneable
	{
		private string installationKey;
        /// <summary>
        /// Stays DateTime.MinValue unless a caller sets it.
        /// </summary>
        private DateTime sendingDate;
        /// <summary>
        /// Defaults to 0, which matches no PackageType member.
        /// </summary>
        private PackageType transactionType;
        private string ipAddress;
        private string smartClientVersion;
        private bool hasAllConfigs;

		public PackageIdentification()
		{
		}

		public string InstallationKey
		{
			get
			{
				return installationKey;
			}
			set
			{
				installationKey = value;
			}
		}

        public string SmartClientVersion
        {
            get
            {
                return smartClientVersion;
            }
            set
            {
                smartClientVersion = value;
            }
        }

        public string IpAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
            }
        }

		public DateTime SendingDate
		{
			get
			{
				return sendingDate;
			}
			set
			{
				sendingDate = value;
			}
		}

		public PackageType TransactionType
		{
			get
			{
				return transactionType;
			}
			set
			{
				transactionType= value;
			}
		}

        public bool HasAllConfigs
        {
            get
            {
                return hasAllConfigs;
            }
            set
            {
                hasAllConfigs = value;
            }
        }

        public override string ToString()
        {
            // For example, with TransactionType SHP the result is "SHP_" followed by a new GUID
            // whose hyphens are replaced by underscores. With the default value 0, Enum.ToString
            // gives "0_" followed by the GUID.
            string guid = Guid.NewGuid().ToString();
            guid = guid.Replace('-', '_');
            return TransactionType.ToString() + "_" + guid;
        }

        public Guid InstallationTag { get; set; }

        #region ICloneable Members

        /// <summary>
        /// A shallow copy is enough here, because strings are immutable and the remaining fields
        /// are value types.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
	}
}
