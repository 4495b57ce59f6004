using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate;
using VelroVik.Framework.NHibernate.Data;

namespace VelroVik.Framework.Business.Command
{
    /// <summary>
    /// Utility command class to get list of persisted objects
    /// </summary>
    /// <typeparam name="T">type or persisted object. Must be a class</typeparam>
    public class GetObjectListCommand<T> : BaseCommand where T : class
    {
        /// <summary>
        /// Resulting list of objects from database
        /// </summary>
        protected IList<T> result;

        #region Private attributes
        /// <summary>
        /// Targeted sortingproperty
        /// </summary>
        private string sortByProperty = null;
        /// <summary>
        /// Sorting type ascending or descending
        /// </summary>
        private bool sortAscending = false;
        /// <summary>
        /// List of criterions which are used as filters
        /// </summary>
        private List<ICriterion> filters = null;
        /// <summary>
        /// dictionary of aliases
        /// </summary>
        private Dictionary<string, string> alliases = null;
        /// <summary>
        /// first counter
        /// </summary>
        private int firstResult = 0;
        /// <summary>
        /// maximum number of results
        /// </summary>
        private int maxResults = 0;
        #endregion

        /// <summary>
        /// Retrieve resulting list
        /// </summary>
        public IList<T> Result
        {
            get { return result; }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public GetObjectListCommand()
        {
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="sortByProperty">Targeted sortingproperty</param>
        /// <param name="sortAscending">Sorting type ascending or descending</param>
        public GetObjectListCommand(string sortByProperty, bool sortAscending)
        {
            this.sortByProperty = sortByProperty;
            this.sortAscending = sortAscending;
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="filters">List of criterions which are used as filters</param>
        /// <param name="sortByProperty">Targeted sortingproperty</param>
        /// <param name="sortAscending">Sorting type ascending or descending</param>
        public GetObjectListCommand(List<ICriterion> filters, string sortByProperty, bool sortAscending) : this(sortByProperty, sortAscending)
        {
            // Filters must not be null, but an empty list is accepted and simply applies no
            // filter.
            if (filters == null)
                throw new ArgumentNullException("filters");
            this.filters = filters;
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="alliases">dictionary of aliases</param>
        /// <param name="filters">List of criterions which are used as filters</param>
        /// <param name="sortByProperty">Targeted sortingproperty</param>
        /// <param name="sortAscending">Sorting type ascending or descending</param>
        public GetObjectListCommand(Dictionary<string, string> alliases, List<ICriterion> filters, string sortByProperty, bool sortAscending) : this(filters, sortByProperty, sortAscending)
        {
            // Aliases must not be null; an empty dictionary adds no joins.
            if (alliases == null)
                throw new ArgumentNullException("alliases");
            this.alliases = alliases;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="filters">List of criterions which are used as filters</param>
        /// <param name="sortByProperty">Targeted sortingproperty</param>
        /// <param name="sortAscending">Sorting type ascending or descending</param>
        /// <param name="firstResult">first counter</param>
        /// <param name="maxResults">maximum number of results</param>
        public GetObjectListCommand(List<ICriterion> filters, string sortByProperty, bool sortAscending, int firstResult, int maxResults)
            : this(filters, sortByProperty, sortAscending)
        {
            this.firstResult = firstResult;
            this.maxResults = maxResults;
        }

        #region BaseCommand members
        /// <summary>
        /// The execution method
        /// </summary>
        protected override void OnRun()
        {
            // Order, aliases, filters and paging are all applied to the same criteria before the
            // single List call.
            ICriteria crit = this.Session.CreateCriteria(typeof(T));
            if (!string.IsNullOrEmpty(sortByProperty))
                crit.AddOrder(new Order(sortByProperty, sortAscending));
            // Each key is an association path and each value the alias that filters and the sort
            // property can use; all joins are left outer, so rows without the association are
            // kept.
            if (alliases != null && alliases.Count > 0)
            {
                foreach (KeyValuePair<string, string> alias in alliases)
                {
                    crit.CreateAlias(alias.Key, alias.Value, JoinType.LeftOuterJoin);
                }
            }
            // Filters are added in list order and combined with AND by the criteria.
            if (filters != null)
            {
                foreach (ICriterion expr in filters)
                {
                    crit.Add(expr);
                }
            }
            // A maxResults of zero turns paging off, and then the read lock and the 10 second
            // timeout are skipped too. Example: firstResult 20 and maxResults 10 return rows 21 to
            // 30.
            if (maxResults != 0)
                crit.SetLockMode(LockMode.Read).SetTimeout(10).SetFirstResult(firstResult).SetMaxResults(maxResults);
            result = crit.List<T>();
        }
        #endregion

        #region Public interface
        /// <summary>
        /// Executes command.
        /// </summary>
        /// <returns>Command chaining.</returns>
        public GetObjectListCommand<T> Run(DatabaseSession session)
        {
            this.SetDatabaseSession(session);
            this.Execute();
            return this;
        }
        #endregion
    }
}
