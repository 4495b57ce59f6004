/*
 * Counts CarrierConfigurationGraph entities that have a Location and DoUpload set to true, and
 * sets Result to true when there is at least one. ConfigurationProcess.IsSomethingToUpload returns
 * that flag.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System;
    using VelroVik.Framework.Business.Command;
    using ValnoNia.Domain;
    using NHibernate.Criterion;
    using NHibernate;

    public class ExistsDataToUpload:VelroVik.Framework.Business.Command.BaseCommand
    {
        protected override void OnRun()
        {
             ICriteria criteria = base.Session.CreateCriteria(typeof(CarrierConfigurationGraph));
             criteria.Add(Expression.IsNotNull("Location"));
             criteria.Add(Expression.Eq("DoUpload", true));
             criteria.SetProjection(Projections.Count("Id"));
           Result=  criteria.UniqueResult<int>()>0;
        }

        public bool Result { get; protected set; }
    }
}
