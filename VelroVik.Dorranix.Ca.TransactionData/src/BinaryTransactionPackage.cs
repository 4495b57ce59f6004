/*
 * Carries a batch of transactions as a byte array, together with identification data, compression
 * settings, origin, retry count and client details. GetDetailObject turns Detail back into a
 * BinaryTransactionPackageDetail. When CompressionMode is not None, it first decompresses Detail
 * with the stored mode and level, then binary-deserializes the result. Detail must therefore be
 * written with the same CompressionMode and CompressionLevel that this object records. Clone gives
 * each copy its own PackageIdentification, while Detail, ClientInfo and the other reference
 * members stay shared between the copies.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using VelroVik.Framework.Compression;

namespace VelroVik.Dorranix.Ca.TransactionData
{
	/// <summary>
	/// Marked serializable so a whole package, including its Detail bytes, can itself be
	/// binary-serialized.
	/// </summary>
	[Serializable()]
	public class BinaryTransactionPackage:ICloneable
	{
		private PackageIdentification packageIdentification;

		/// <summary>
		/// Holds the serialized, and possibly compressed, form of a BinaryTransactionPackageDetail;
		/// GetDetailObject only reads it correctly if it matches CompressionMode and
		/// CompressionLevel.
		/// </summary>
		private byte[] detail;

		/// <summary>
		/// When this is None, Detail is taken as raw serializer output and CompressionLevel is
		/// ignored.
		/// </summary>
		private CompressionMode compressionMode;

        private CompressionLevel compressionLevel;

        /// <summary>
        /// New packages start as Customer, since Origin has no member with value zero.
        /// </summary>
        private Origin origin = Origin.Customer;
        
        private int retryCount;

        private ClientInfo clientInfo;

        public string Exception { get; set; }

        /// <summary>
        /// Null until a caller assigns it; nothing here generates one.
        /// </summary>
        private Guid? globalUniqueId;

        private int objectsCount;
		
		public BinaryTransactionPackage()
		{
			packageIdentification = new PackageIdentification();
            Origin = Ca.TransactionData.Origin.Customer;
		}

		public byte[] Detail
		{
			get
			{
				return detail;
			}
			set
			{
				detail = value;
			}
		}

        public Origin Origin
        {
            get
            {
                return origin;
            }
            set
            {
                origin = value;
            }
        }

		public PackageIdentification PackageIdentification
		{
			get
			{
				return packageIdentification;
			}
			set
			{
				packageIdentification = value;
			}
		}

        public CompressionMode CompressionMode
        {
            get
            {
                return compressionMode;
            }
            set
            {
                compressionMode = value;
            }
        }

        public CompressionLevel CompressionLevel
        {
            get
            {
                return compressionLevel;
            }
            set
            {
                compressionLevel = value;
            }
        }

        public int RetryCount
        {
            get
            {
                return retryCount;
            }
            set
            {
                retryCount = value;
            }
        }

        public Guid? GlobalUniqueId
        {
            get
            {
                return globalUniqueId;
            }
            set
            {
                globalUniqueId = value;
            }
        }

        public int ObjectsCount
        {
            get
            {
                return objectsCount;
            }
            set
            {
                objectsCount = value;
            }
        }

        /// <summary>
        /// retrieves a binary transaction package transactions collection from the detail property
        /// </summary>
        public BinaryTransactionPackageDetail GetDetailObject()
        {
            // Stays null only if deserialization yields null; a payload of another type throws
            // InvalidCastException at the casts below.
            BinaryTransactionPackageDetail bDetail = null;
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PackageSerializationBinder();

            using (MemoryStream msDetail = new MemoryStream())
            {
                // The choice between branches depends only on CompressionMode, so a compressed
                // payload labelled None is handed to the deserializer as is and fails there.
                if (CompressionMode != CompressionMode.None)
                {
                    Compressor c = new Compressor(CompressionMode, CompressionLevel);
                    byte[] d = c.Decompress(detail);

                    msDetail.Write(d, 0, d.Length);
                    // Write leaves the stream position at the end, so it is rewound before
                    // Deserialize reads from the start.
                    msDetail.Seek(0, SeekOrigin.Begin);

                    bDetail = (BinaryTransactionPackageDetail)bf.Deserialize(msDetail);
                }
                else
                {
                    // In this branch a null Detail throws NullReferenceException on detail.Length.
                    msDetail.Write(detail, 0, detail.Length);
                    msDetail.Seek(0, SeekOrigin.Begin);

                    bDetail = (BinaryTransactionPackageDetail)bf.Deserialize(msDetail);
                }
            }
            return bDetail;
        }

        public ClientInfo ClientInfo
        {
            get
            {
                return clientInfo;
            }
            set
            {
                clientInfo = value;
            }
        }

        public override string ToString()
        {
            // Delegates to PackageIdentification, whose ToString adds a new GUID on each call, so
            // two calls on the same package give different strings.
            return packageIdentification.ToString();
        }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the Detail array and
            // ClientInfo instance with the original.
            BinaryTransactionPackage newObject = (BinaryTransactionPackage)this.MemberwiseClone();
            // PackageIdentification is replaced with its own copy, so changing the clone's
            // identification does not affect the original.
            newObject.PackageIdentification = (PackageIdentification) newObject.PackageIdentification.Clone();
            return newObject;
        }

        #endregion
    }
}
