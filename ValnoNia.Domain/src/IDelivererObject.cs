/*
 * Declares a client id, an optional ConceptID and an untyped Installations list; Subcarrier
 * implements it.
 */
using System.Collections;

namespace ValnoNia.Domain
{
	public interface IDelivererObject
	{
		int ClientId { get; set; }
		int? ConceptID { get; set; }
		IList Installations { get; set; }
	}
}
