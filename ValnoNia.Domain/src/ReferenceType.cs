/*
 * Serializable entity that adds no members to GenericEntity.
 */
using System;

namespace ValnoNia.Domain
{
	[Serializable]
	public class ReferenceType : GenericEntity
	{
	}
}
