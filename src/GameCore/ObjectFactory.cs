/*
 * Gives each T its own lazily made Pool (statics are per closed generic type), filled with 50 new
 * T on first use. NewInstance pops from it and Retrieve pushes an object back.
 */
namespace GameCore
{
    public class ObjectFactory <T> where T : new()
    {
        static Pool<T> instance = null;
        public ObjectFactory()
        {
        }

        static Pool<T> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Pool<T>. AllocatePool(50);
                }
                return instance;
            }
        }

        /// <summary>
        /// 获取一个新的对象实例
        /// </summary>
        public static T NewInstance()
        {
            return Instance.Pop();
        }

        /// <summary>
        /// 回收一个不用的对象实例
        /// </summary>
        public static void Retrieve(T t)
        {
            Instance.Push(t);
        }
    }
}
