/*
 * Reports processed shipments back to the database. Each ShipmentSmcReturn becomes an Element with
 * Id, DateMax, DateMod and StatusId attributes under a single root element. The XML text is
 * passed, together with the IsConfig and IsReset flags, to the named query
 * SmartClientUpdateUploaded. A null or empty list makes OnRun return without touching the session.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelroVik.Framework.Business.Command;
using ValnoNia.Domain;
using System.Xml;
using ValnoNia.Domain.Dto;
using VelroVik.Framework.Business;
using NHibernate;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class UpdateUploadedCommand : BaseCommand
    {
        private bool isConfig;
        private bool isReset;
        private List<ShipmentSmcReturn> ids = new List<ShipmentSmcReturn>();

        public UpdateUploadedCommand(List<ShipmentSmcReturn> ids, bool isConfig, bool isReset = false)
        {
            this.ids = ids;
            this.isConfig = isConfig;
            this.isReset = isReset;
        }

        protected override void OnRun()
        {
            if (ids == null || ids.Count == 0)
            {
                return;
            }

            var xmlDoc = new XmlDocument();
            XmlElement node;
            var root = xmlDoc.CreateElement("root");

            foreach (var txn in ids)
            {
                node = xmlDoc.CreateElement("Element");
                XmlAttribute att = xmlDoc.CreateAttribute("Id");
                att.Value = txn.Id.ToString();
                node.Attributes.Append(att);

                XmlAttribute datemax = xmlDoc.CreateAttribute("DateMax");
                // HH gives a 24-hour clock and fff gives milliseconds, so a time of 2:05:09.12 PM
                // is written as 14:05:09.120 after the date part.
                datemax.Value = txn.MaxStatusDate.ToString("yyyy-MM-dd HH:mm:ss.fff");
                node.Attributes.Append(datemax);

                XmlAttribute datemod = xmlDoc.CreateAttribute("DateMod");
                datemod.Value = txn.DateModified.ToString("yyyy-MM-dd HH:mm:ss.fff");
                node.Attributes.Append(datemod);

                XmlAttribute statusId = xmlDoc.CreateAttribute("StatusId");
                statusId.Value = txn.StatusId.ToString();
                node.Attributes.Append(statusId);

                root.AppendChild(node);
            }

            xmlDoc.AppendChild(root);

            IQuery query = this.Session.GetNamedQuery("SmartClientUpdateUploaded");
            // The XML is sent as a StringClob, with 4000 spaces placed in front of it by
            // PrependSpaces.
            query.SetParameter("data", PrependSpaces(root.OuterXml, 4000), NHibernateUtil.StringClob);
            query.SetBoolean("IsConfig", this.isConfig);
            query.SetBoolean("IsReset", this.isReset);
            // UniqueResult executes the named query, and the returned integer is discarded.
            query.UniqueResult<int>();
        }

        /// <summary>
        /// Inserts one space at the front per iteration, so the result is iteration spaces followed
        /// by str. For example, ("ab", 3) gives "   ab", and 0 or a negative count returns str
        /// unchanged.
        /// </summary>
        public static string PrependSpaces(string str, int iteration)
        {
            var sb = new StringBuilder();
            sb.Append(str);

            for (var i = 0; i < iteration; i++)
            {
                sb.Insert(0, " ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Always true, whether or not OnRun ran or returned early.
        /// </summary>
        public bool Result
        {
            get
            {
                return true;
            }
        }

    }
}
