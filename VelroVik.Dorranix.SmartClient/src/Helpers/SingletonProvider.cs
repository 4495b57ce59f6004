namespace VelroVik.Dorranix.SmartClient.Helpers
{
    /// <summary>
    /// Static singleton holder.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SingletonProvider<T> where T : new()
    {
        /// <summary>
        /// The lock serializes reads only; creation itself is guarded by the nested class's static
        /// initialization.
        /// </summary>
        private static object locker = new object();

        private SingletonProvider()
        {
        }

        /// <summary>
        /// Returns singletone instance of <typeparamref name="T"/> class.
        /// </summary>
        public static T Instance
        {
            get
            {
                lock (locker)
                {
                    return SingletonCreator.instance;
                }
            }
        }

        class SingletonCreator
        {
            /// <summary>
            /// An empty static constructor stops beforefieldinit, so the instance is created on
            /// first access.
            /// </summary>
            static SingletonCreator()
            {
            }

            internal static readonly T instance = new T();
        }
    }
}
