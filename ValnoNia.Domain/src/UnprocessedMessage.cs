/*
 * Serializable record of a stored message and its reprocessing state, holding raw bytes, an id, a
 * status, error text, a retry count, a type name, a date, a package type, an installation key, a
 * host IP, the exception and an assembly version. The constructor fills in only the version;
 * callers set every other field.
 */
using System;
using System.Reflection;

namespace ValnoNia.Domain
{
	/// <summary>
	/// Numbering starts at 1, so a new UnprocessedMessage has a MessageStatus of 0, which matches
	/// no named member until set.
	/// </summary>
	[Serializable]
	public enum StatusUnprocessedMessage
	{
		Created = 1,
		ReprocessedSuccesfuly = 2,
		ReprocessedWithError = 3,
	}

	
	[Serializable]
	public class UnprocessedMessage : GenericEntity
	{
		private int messageId;
		private byte[] messageFile;
		private StatusUnprocessedMessage messageStatus;
		private string errorMessage;
		private int retryCount;
		private string typeFullName;
		private DateTime date;
		private string packageType;

		private string installationKey;
		private DorranixException exception; 
		private string version;

		public UnprocessedMessage()
		{
			// The version of the assembly that contains this class, as a four-part
			// major.minor.build.revision string; the AssemblyVersion setter can overwrite it
			// later.
			version=Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}


		public virtual int MessageId 
		{
			get{ return messageId; }
			set{ messageId = value;}
		}

		public virtual byte[] MessageFile
		{
			get{ return  messageFile; }
			set{ messageFile = value; }
		}

		public virtual StatusUnprocessedMessage MessageStatus
		{
			get{ return messageStatus;}
 			set{messageStatus = value;}
		}
	
		public virtual string ErrorMessage
		{
			get{  return errorMessage; }
			set{ errorMessage =  value; }

		}

		public virtual int RetryCount
		{
			get{ return retryCount; }
			set{ retryCount = value; }
		}

		public virtual string TypeFullName
		{
			get{ return typeFullName; }
			set { typeFullName = value; }
		}

		public virtual DateTime Date
		{
			get{ return date; }
			set{ date = value; }
		}

		public virtual string PackageType
		{
			get{ return packageType; }
			set{ packageType = value; }
		}

		public virtual string InstallationKey
		{
			get{ return installationKey; }
			set{ installationKey = value; }
		}

		public virtual string HostIp { get; set; }

		public virtual string AssemblyVersion 
		{
			get{ return version; }
			set{ version = value; }
		}

		public virtual DorranixException Exception 
		{
			get{ return exception; }
			set{ exception = value; }
		}
	}

}
