using System;
using System.Collections;
using VelroVik.Framework.Common.Helpers;
using VelroVik.Framework.NHibernate.Data;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Metadata;

namespace VelroVik.Framework.Business.Command
{
	/// <summary>
	/// Provides single persisted object by id.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE">Entity type.</typeparam>
	public class GetObjectCommand<ENTITY_TYPE> : BaseCommand
	{
		private object id;
		private ENTITY_TYPE result;
		public ENTITY_TYPE Result
		{
			get
			{
				CheckExecutionOutcome();
				return this.result;
			}
		}

		public GetObjectCommand(object id) : this( id, false )
		{
		}

		private Hashtable leftJoinPaths = new Hashtable();
		private bool isProxyAcceptable = false;

		public GetObjectCommand(object id, bool isProxyAcceptable)
		{
			this.id = id;
			this.isProxyAcceptable = isProxyAcceptable;
		}

		protected override void OnRun()
		{
			// With no fetch paths the plain Get or Load is used; with fetch paths a criteria query
			// by identifier is built so that fetch modes can be set.
			if (leftJoinPaths.Count > 0)
			{
                IClassMetadata mtd = ConfigurationEngine.Instance.Factory.GetClassMetadata(typeof(ENTITY_TYPE));
                ICriteria crit = this.Session.CreateCriteria(typeof(ENTITY_TYPE)).Add(Expression.Eq(mtd.IdentifierPropertyName, id));

                IDictionaryEnumerator enumerator = leftJoinPaths.GetEnumerator();
                ArrayList processedPaths = new ArrayList();
                while (enumerator.MoveNext()) //while paths contain some items
                {
                    string path = (string)enumerator.Key;
                    string[] pathParts = path.Split('.'); //get all path parts
                    string currentPath = string.Empty;
                    for (int i = 0; i < pathParts.Length; i++) //for each path part
                    {
                        // Every prefix of a path gets a fetch mode, so "a.b.c" also sets "a" and
                        // "a.b" unless those prefixes are listed themselves or already handled.
                        currentPath += pathParts[i]; //merge path parts one by one (we create complete path from one part): e.g. given path as "a.b.c.d" - we create paths "a", "a.b", "a.b.c", "a.b.c.d"
                        // The last part always takes this path's own style; a prefix that is
                        // listed separately keeps its own style from its own entry.
                        if (i == pathParts.Length - 1 || (!((leftJoinPaths.Contains(currentPath)) || (processedPaths.Contains(currentPath))))) //last path or path neither in list nor in processed paths
                        {
                            processedPaths.Add(currentPath); //add path to list of processed paths
                            if (((bool)enumerator.Value))
                                crit.SetFetchMode(currentPath, FetchMode.Eager);//value states, that join fetch should be done
                            else
                                crit.SetFetchMode(currentPath, FetchMode.Select);//value states, that select should be done

                        }
                        currentPath += "."; //separate parts by dot "."
                    }
                }
                // Auto-flush is turned off during the query so that pending changes are not
                // written just to run this read; the old mode is set back afterwards.
                FlushMode oldFlushMode = this.Session.FlushMode;
                this.Session.FlushMode = FlushMode.Never;
				// UniqueResult returns null when no row matches and throws when more than one
				// does.
				result = (ENTITY_TYPE)crit.UniqueResult();
                this.Session.FlushMode = oldFlushMode;
            }
			else
			{
                // Load may return an uninitialised proxy and fails only when it is first used if
                // the row is missing; Get returns null for a missing row.
                if (isProxyAcceptable)
                {
                    result = (ENTITY_TYPE)this.Session.Load(typeof(ENTITY_TYPE), this.id);
                }
                else
                {
                    result = (ENTITY_TYPE)this.Session.Get(typeof(ENTITY_TYPE), this.id);
                }
			}
		}

		#region Public interface
		/// <summary>
		/// Executes command.
		/// </summary>
		/// <returns>Command chaining.</returns>
		public GetObjectCommand<ENTITY_TYPE> Run(DatabaseSession session)
		{
			this.SetDatabaseSession(session);
			this.Execute();
			return this;
		}

		public GetObjectCommand<ENTITY_TYPE> Fetch(string path, FetchStyle style)
		{
			// A path added twice throws, since Hashtable.Add does not accept a duplicate key.
			leftJoinPaths.Add(path, (style == FetchStyle.Join));
			return this;
		}

		public GetObjectCommand<ENTITY_TYPE> Fetch(params FetchedPath[] fetchedPaths)
		{
			// A null array is ignored, so callers may pass no fetch paths.
			if (fetchedPaths != null)
			{
				foreach(FetchedPath fp in fetchedPaths)
				{
					this.Fetch(fp.Path, fp.FetchStyle);
				}
			}

			return this;
		}
		#endregion
	}
}
