/*
 * Main takes one PoolTest from ObjectFactory, which first fills a 50-object pool.
 */
using BattleProto;

namespace GameCore
{
    public class PoolTest
    {
        public PoolTest()
        {
        }

        public static void Main()
        {

            PoolTest pool = ObjectFactory<PoolTest>.NewInstance();
        }


    }
}
