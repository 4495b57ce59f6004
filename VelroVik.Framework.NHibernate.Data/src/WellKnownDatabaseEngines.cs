/*
 * Names the recognised database engines; the unknown value is fixed at 99.
 */
namespace VelroVik.Framework.NHibernate.Data
{
	public enum WellKnownDatabaseEngines
	{
		SqlServer,
		Oracle,
		Unkown = 99
	}
}
