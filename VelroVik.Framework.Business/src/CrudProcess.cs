using System;
using VelroVik.Framework.Business.Command;
using VelroVik.Framework.Common;
using VelroVik.Framework.Common.Helpers;
using VelroVik.Framework.NHibernate.Data;

namespace VelroVik.Framework.Business
{
    /// <summary>
    /// Provides CRUD interface for persisten objects
    /// </summary>
    /// <typeparam name="ENTITY">Entity type.</typeparam>
    public class CrudProcess<ENTITY> : Process where ENTITY: class
    {
        /// <summary>
        /// Reference to persisted object
        /// </summary>
        private ENTITY entity;
        /// <summary>
        /// Defaults to SaveOrUpdate in the constructor.
        /// </summary>
        private PersistenceBehaviour mbPersistenceBehaviour;

        /// <summary>
        /// The error message to log if the delete and flush operation failed
        /// </summary>
        protected string TryDeleteAndFlushErrorMessage = null;
        /// <summary>
        /// The error message to log if object load by id operation failed
        /// </summary>
        protected string TryLoadObjectByIdErrorMessage = null;


        /// <summary>
        /// Class constructor.
        /// </summary>
        public CrudProcess()
        {
            this.PersistenceBehaviour = PersistenceBehaviour.SaveOrUpdate;
        }

        /// <summary>
        /// Reference to persisted object
        /// </summary>
        public ENTITY Entity
        {
            get { return entity; }
        }

        /// <summary>
        /// Persistense behaviour of process
        /// </summary>
        public PersistenceBehaviour PersistenceBehaviour
        {
            get { return mbPersistenceBehaviour; }
            set { mbPersistenceBehaviour = value; }
        }

        #region Public interface
        /// <summary>
        /// Set Manager to CrudProcess
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public CrudProcess<ENTITY> SetManager(ProcessManager manager)
        {
            this.Manager = manager;
            return this;
        }

        /// <summary>
        /// Set Entity as à persisted object to CrudProcess
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public virtual CrudProcess<ENTITY> SetEntity(ENTITY entity)
        {
            this.entity = entity;
            return this;
        }

        /// <summary>
        /// Loads persisted object to Entity by its Id
        /// </summary>
        /// <param name="id">Id of object</param>
        /// <param name="fetchedPaths">List of objects to fetch: see FetchedPath
        /// <returns>return Entity</returns>
        public virtual ENTITY LoadObjectById(object id, params FetchedPath[] fetchedPaths)
        {
            // The result replaces Entity even when it is null because no row matched; proxies are
            // not used here.
            return entity = new GetObjectCommand<ENTITY>(id).Fetch(fetchedPaths).Run(this.Manager.DatabaseSession).Result;
        }

        /// <summary>
        /// Loads persisted object to Entity by its Id with exception handling
        /// </summary>
        /// <param name="id">Id of object</param>
        /// <param name="fetchedPaths">List of objects to fetch: see FetchedPath
        /// <returns>return true if success</returns>
        public virtual bool TryLoadObjectById(object id, params FetchedPath[] fetchedPaths)
        {
            // Exceptions are turned into an error notification and a false result; Entity keeps
            // its previous value when loading throws.
            try
            {
                this.LoadObjectById(id, fetchedPaths);
                return true;
            }
            catch (Exception e)
            {
                Manager.NotifyError(this, TryLoadObjectByIdErrorMessage ?? "Try to load object failed", e);
                return false;
            }
        }

        /// <summary>
        /// Empty method. Overrides it to determine processing after Save is executed successfully
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateSave()
        {
            return true;
        }
        /// <summary>
        /// Saving Entity opearion: by default make MarkAsSave opearion for database session.
        /// <remarks>Doesn't flush changes into database.</remarks>
        /// </summary>
        protected virtual bool OnSave()
        {
            // Only marks the entity for the session; nothing is written until the manager flushes
            // or the flow ends.
            Manager.DatabaseSession.MarkForSave(this.entity, this.PersistenceBehaviour);
            return true;
        }
        /// <summary>
        /// Check for Save (maybe will be changed by overriden method ValidateSave) and then execute Saving opearion (OnSave)
        /// </summary>
        /// <returns>true - if success</returns>
        public bool Save()
        {
            // A failed validation or save also votes for rollback of the whole flow through
            // OnChangeFailed.
            if (!this.ValidateSave())
            {
                this.OnChangeFailed(ChangeFailedReason.ValidateSaveFailed);
                return false;
            }

            if (!this.OnSave())
            {
                this.OnChangeFailed(ChangeFailedReason.OnSaveFailed);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Cancel all manager opearions
        /// </summary>
        /// <param name="reason"></param>
        protected virtual void OnChangeFailed(ChangeFailedReason reason)
        {
            // The default forces rollback of every change in the flow but does not stop it;
            // override to react differently.
            this.Manager.CancelAllChanges();
        }

        /// <summary>
        /// Empty or additional check for Delete opearion
        /// </summary>
        /// <returns>true or additional logic of returning true or false</returns>
        public virtual bool ValidateDelete()
        {
            return true;
        }
        /// <summary>
        /// Deleting object operation: by default make MarkAsDelete opearion for database session.
        /// <remarks>Doesn't flush changes into database.</remarks>
        /// </summary>
        protected virtual bool OnDelete()
        {
            Manager.DatabaseSession.MarkForDelete(this.entity);
            return true;
        }
        /// <summary>
        /// Check for Delete (maybe will be changed by overriden method CanDelete) and then execute Delete operation (OnDelete)
        /// </summary>
        /// <returns>true - if success</returns>
        public bool Delete()
        {
            if (!this.ValidateDelete())
            {
                this.OnChangeFailed(ChangeFailedReason.ValidateDeleteFailed);
                return false;
            }

            if (!this.OnDelete())
            {
                this.OnChangeFailed(ChangeFailedReason.OnDeleteFailed);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Delete Entity and flush changes back to database with exception handling
        /// </summary>
        /// <returns>true - if success</returns>
        public virtual bool TryDeleteAndFlush()
        {
        	bool result = true;
            try
            {
                // Assignment is deliberate: the flush runs only when Delete succeeded, and result
                // keeps Delete's outcome.
                if (result = this.Delete())
                    this.Manager.FlushChangesToDatabase();
            }
            catch (Exception e)
            {
                result = false;
                // The entity is evicted so that the failed delete is not retried when the session
                // flushes later, and the flow is marked for rollback.
                this.ManagerDatabaseSession.EvictObject(this.entity);
                this.Manager.CancelAllChanges();
                this.Manager.NotifyError(this, TryDeleteAndFlushErrorMessage ?? "Try to delete failed", e);
            }

            return result;
        }
        #endregion

        #region ENUMs
        public enum ChangeFailedReason
        {
            ValidateSaveFailed,
            OnSaveFailed,
            ValidateDeleteFailed,
            OnDeleteFailed
        }
        #endregion
    }
}
