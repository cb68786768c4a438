/*
 * Declares TickerHandler, a parameterless void callback, and Ticker, a mutable record of a count,
 * a handler, three float times and two flags. Every property is a plain get and set over its field
 * with no checks. The code that fills and reads the values must keep them consistent with each
 * other.
 */
namespace GameCore
{
    public delegate void TickerHandler();
   public class Ticker
    {
        int count;
        TickerHandler handler;
        float countdownTime;
        float currentTime;
        bool overdue;
        bool continued;
        float stopTime;
        /// <summary>
        /// Every field starts at its default: zero, false, and a null handler.
        /// </summary>
        public Ticker()
        {
          
        }

        public bool Overdue
        {
            get
            {
                return overdue;
            }

            set
            {
                overdue = value;
            }
        }

        public bool Continued
        {
            get
            {
                return continued;
            }

            set
            {
                continued = value;
            }
        }

        public float CurrentTime
        {
            get
            {
                return currentTime;
            }

            set
            {
                currentTime = value;
            }
        }

        public float CountdownTime
        {
            get
            {
                return countdownTime;
            }

            set
            {
                countdownTime = value;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }

            set
            {
                count = value;
            }
        }

        public TickerHandler Handler
        {
            get
            {
                return handler;
            }

            set
            {
                handler = value;
            }
        }

        public float StopTime
        {
            get
            {
                return stopTime;
            }

            set
            {
                stopTime = value;
            }
        }

    }
}
