/*
 * Key/value pair attached to a StatusHistory; the back-reference to that history is left out of
 * XML output.
 */
using System;
using System.Xml.Serialization;

namespace ValnoNia.Domain 
{
	[Serializable]
	public class DynamicProperty: GenericEntity 
	{
		public virtual string Key { get; set; }
		public virtual string Value { get; set; }

		[XmlIgnore]
		public virtual StatusHistory StatusHistory{ get; set; }
	}
}
