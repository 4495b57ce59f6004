/*
 * Reads every stored file named DefaultCountry.ini together with the keys of each
 * configuration-tree node it is linked to, and maps each row onto a DefaultCountryIso.
 * SettingsProcess.GetCountryIso runs it and returns Result.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System;
    using NHibernate;
    using System.Collections.Generic;
    using ValnoNia.Domain;
    using VelroVik.Framework.Business.Command;
    using ValnoNia.Domain.Dto;

    /// <summary>
    /// Gets the default country files linked to the configuration tree.
    /// </summary>
    public class CountryIsoCommand : VelroVik.Framework.Business.Command.BaseCommand
    {
        public CountryIsoCommand()
        {
            // Result starts as an empty list, so a caller reading it before or without a run gets
            // no rows rather than null.
            Result = new List<DefaultCountryIso>();
        }

        protected override void OnRun()
        {
            // The inner joins give one row per link, so a file linked to three nodes comes back
            // three times with the same content and different keys. A file with no link is not
            // returned.
            string query =
                @"SELECT 
                                       ctr_fk_loc LocationId,
                                       ctr_fk_act ActorId,
                                       ctr_fk_car CarrierId,
                                       ctr_fk_sub SubcarrierId,
                                       ctr_fk_pro ProductId,
                                       cof_fileContent FileByte
                                FROM ConfigFiles 
	                            INNER JOIN ConfigTreeFilesLink ON ctf_fk_cof=cof_ID
	                            INNER JOIN ConfigTree ON ctf_fk_ctr=ctr_ID where cof_fileName='DefaultCountry.ini'";

            ISQLQuery criteria = base.Session.CreateSQLQuery(query);
            criteria.AddScalar("LocationId", NHibernate.NHibernateUtil.Int32);
            criteria.AddScalar("ActorId", NHibernate.NHibernateUtil.Int32);
            criteria.AddScalar("CarrierId", NHibernate.NHibernateUtil.Int32);
            criteria.AddScalar("SubcarrierId", NHibernate.NHibernateUtil.Int32);
            criteria.AddScalar("ProductId", NHibernate.NHibernateUtil.Int32);
            criteria.AddScalar("FileByte", NHibernate.NHibernateUtil.BinaryBlob);            
            // AliasToBeanResultTransformer fills DefaultCountryIso properties by alias name, so
            // each alias above, with its AddScalar type, must match a property of that type.
            criteria.SetResultTransformer(new NHibernate.Transform.AliasToBeanResultTransformer(typeof(DefaultCountryIso)));
           criteria.SetTimeout(120);
            Result = criteria.List<DefaultCountryIso>();
        }

        public IList<DefaultCountryIso> Result { get; set; }
    }
}
