/*
 * Serializable item with a type string, a name and a Translations list that the constructor
 * creates empty; Translations is not XmlIgnored.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable]
	public class TranslatableItem : GenericEntity
	{
		private string m_ItemType;
		private string m_Name;

		private IList m_Translations;
		/// <summary>
		/// An untyped IList, so the code does not restrict what entries it holds.
		/// </summary>
		public virtual IList Translations
		{
			get{ return m_Translations; }
			set{m_Translations = value; }
		}
		
		public TranslatableItem()
		{
			m_Translations = new ArrayList();
		}
		
		public virtual string ItemType
		{
			get{ return m_ItemType; }
			set{m_ItemType = value; }
		}

		public virtual string Name
		{
			get{ return m_Name; }
			set{m_Name = value; }
		}
	}
}
