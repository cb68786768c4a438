/*
 * Keeps objects in a doubly linked list of nodes with a cursor, element, at the boundary between
 * empty and full. Nodes before the cursor are empty, and the cursor and the nodes after it hold
 * objects, except that the last node stays the cursor after it is emptied. Pop takes the cursor's
 * object and steps right, while Push steps left into an empty node and fills it. When Pop finds
 * the cursor empty, it first grows the list by 10. validSize counts filled nodes and capacity
 * counts the nodes made.
 */
namespace GameCore
{
    public class Pool <T> where  T: new()
    {
        int coreCount;
        int capacity;
        int validSize;
        Element<T> element;

        private Pool(int coreCount)
        {
            this.coreCount = coreCount;
            validSize = 0;
        }

        public static Pool<T> AllocatePool(int coreCount = 50)
        {
            Pool<T> pool = new Pool<T>(coreCount);
            pool.AddElement(coreCount);
            return pool;
        }

        /// <summary>
        /// Example: AllocatePool(3) makes A, then puts B and C in front, giving C-B-A with the
        /// cursor on C. A null Value counts as empty: an empty cursor is filled in place, and a
        /// full one gets a new node linked in just before it, which becomes the cursor.
        /// </summary>
        private void AddElement(int count)
        {
            capacity += count;
            for (int i = 0; i < count; i++)
            {
                if (element == null)
                {
                    element = new Element<T>( new T());
                }
                else if (element.Value != null)
                {
                    Element<T> newElement = element;
                    element = new Element<T>(new T());
                    element.Next = newElement;
                    element.Pre = newElement.Pre;
                    if (element.Pre != null) element.Pre.Next = element;
                    newElement.Pre = element;
                }
                else
                {
                    element.Value = new T();
                }
                validSize++;
            }
        }

        public T Pop()
        {
            T t = element.Value;
            if (t == null)
            {
                AddElement(10);
                t = element.Value;
            }
            element.Value = default(T);

            if (element.Next != null)
            {
                element = element.Next;
            }
            validSize--;
            return t;
        }

        public void Push(T t)
        {
            // If the cursor is full and nothing precedes it, t is not kept and validSize is
            // unchanged.
            if (element.Value == null)
            {
                element.Value = t;
                validSize++;
            }
            else
            {
                if (element.Pre != null)
                {
                    element = element.Pre;
                    element.Value = t;
                    validSize++;
                }
            }
        }
    }

    /// <summary>
    /// 存储数据的节点
    /// </summary>
    public class Element<T> where T :new()
    {
        T value = default(T);
        Element<T> next;
        Element<T> pre;
        public Element(T t)
        {
            value = t;
        }

        public T Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public Element<T> Next
        {
            get { return next; }
            set { next = value; }
        }

        public Element<T> Pre
        {
            get { return pre; }
            set { pre = value; }
        }
    }
}
