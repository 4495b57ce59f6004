/*
 * Keeps, for each sender type T, one queue holding a configured sender per connection string, and
 * lends them out in batches. DequeueSendersList hands over idle ones, and EnqueueSendersList puts
 * them back at the tail.
 */
namespace VelroVik.Dorranix.SmartClient.Workers
{
    using System.Collections.Generic;

    public class WorkerSenderFactory<T> where T : BaseSender,new()
    {
        static WorkerSenderFactory()
        {
        }

        class Nested
        {
            /// <summary>
            /// The nested class holds the single instance per T, created no later than the first
            /// read of Instance.
            /// </summary>
            internal static readonly WorkerSenderFactory<T> instance=new WorkerSenderFactory<T>();
            
        }
        private Queue<T> queue = new Queue<T>();
        private WorkerSenderFactory()
        {

            // A connection whose sender cannot be set up is logged and left out; the others are
            // still queued.
            foreach (string connectionString in ConfigurationBuilder.Instance.ConnectionsStrings)
            {
                try
                {
                    T sender = new T();
                    ConfigurationBuilder.Instance.Configure(sender);
                    // The proxy is set only when the configuration asks for one and also supplies
                    // settings; otherwise the sender keeps whatever Configure gave it.
                    if(ConfigurationBuilder.Instance.NeedProxySettins && ConfigurationBuilder.Instance.InstallationsProxySettings!=null)
                    {
                        sender.ProxySettings = ConfigurationBuilder.Instance.InstallationsProxySettings;
                    }
                    sender.ConnectionString = connectionString;

                    queue.Enqueue(sender);
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.Instance.AddError(ex, string.Empty);
                }
            }
        }

        public static WorkerSenderFactory<T> Instance
        {
            get { return Nested.instance; }
        }

        public List<T> DequeueSendersList(int size)
        {
            List<T> list = new List<T>();
            // Each turn counts toward size whether or not a sender is taken, so fewer than size
            // may come back. Example: size 10 over A idle, B running and C idle returns A and C,
            // while B is rotated for the remaining turns and stays queued. Size 0 returns an empty
            // list.
            for (int i = 0; i < size && queue.Count > 0; i++)
            {
                T p = queue.Dequeue();
                if (!p.IsRunning)//If process is already running then skip it
                {
                    list.Add(p);
                }
                else//place it an the end again
                {
                    queue.Enqueue(p);
                }
            }
            return list;
        }

        public void EnqueueSendersList(List<T> processors)
        {
            foreach (var processor in processors)
            {
                queue.Enqueue(processor);
            }
        }
    }
}
