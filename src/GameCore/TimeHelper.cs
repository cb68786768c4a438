/*
 * Runs countdown timers on unscaled time. AddTicker builds a Ticker from ObjectFactory and
 * registers it, and each Update fires every ticker whose countdown has elapsed, repeating until
 * its count runs out. While Stop is set, no ticker fires and each ticker's StopTime grows by the
 * frame delta instead. That paused time is left out of the elapsed check and is added to
 * CurrentTime on the next firing. Finished and overdue tickers are collected during a pass and
 * removed after it, so the registry is not changed while it is walked.
 */
using System;
using UnityEngine;
using GameCore;
using System.Collections.Generic;

namespace GameCore
{
    public class TimeHelper : BaseBehaviour
    {
        /// <summary>
        /// Durations in milliseconds, while ticker times are in seconds from Time.unscaledTime.
        /// </summary>
        public const int SECOND = 1000;
        public const int MINUTE = 60000;
        public const int HOUR = 3600000;
        public const int DAY = 86400000;
        static Debuger logger = DebugerHelper.GetLogger("TimeHelper");

        private static TimeHelper instance;

        /// <summary>
        /// Clock value read once per Update, so every ticker in a pass is compared against the same
        /// moment.
        /// </summary>
        private float polledTime;

        private bool stopUpdate;

        private List<Ticker> tickerMapping = new List<Ticker>();

        public static TimeHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimeHelper();
                }
                return instance;
            }
        }

        public override void Update()
        {
            // Tickers are checked only when some exist and time is not stopped; otherwise
            // polledTime keeps its last value.
            if (tickerMapping.Count > 0 && !stopUpdate)
            {
                polledTime = Time.unscaledTime;
                CheckAllTicker();
            }

            // Paused time builds up per ticker so it does not count toward the countdown; a 2 s
            // pause adds about 2 to StopTime.
            if(stopUpdate)
            {
                foreach (Ticker ticker in tickerMapping)
                {
                    ticker.StopTime += Time.unscaledDeltaTime;
                }
            }
        }

        public bool Stop
        {
            set
            {
                if (!stopUpdate.Equals(value))
                {
                    stopUpdate = value;
                }
            }
        }

        /// <summary>
        /// count is the number of firings, and a count of 0 or below never equals 0 after the
        /// decrement, so such a ticker keeps firing until it is removed. onStart backdates
        /// CurrentTime by one countdown so the first firing comes on the next checked Update:
        /// countdown 5 at time 100 gives CurrentTime 95, and 100 - 95 - 0 &gt;= 5.
        /// </summary>
        public Ticker AddTicker(float countdownTime, int count, bool onStart, TickerHandler handler, bool continued = false)
        {
            Ticker ticker = CreateTicker(countdownTime, count, handler, continued);
            if (!tickerMapping.Contains(ticker))
            {
                if (ticker != null)
                {
                    tickerMapping.Add(ticker);
                }
            }
            if (onStart)
            {
                ticker.CurrentTime = Time.unscaledTime + ticker.StopTime - ticker.CountdownTime;
            }
            return ticker;
        }

        private Ticker CreateTicker(float countdownTime, int count, TickerHandler handler, bool continued)
        {
            // Every field is assigned here because RemoveTicker hands finished instances back to
            // ObjectFactory.
            Ticker ticker = ObjectFactory<Ticker>.NewInstance();
            ticker.Continued = continued;
            ticker.CountdownTime = countdownTime;
            ticker.Count = count;
            ticker.StopTime = 0f;
            ticker.Overdue = false;
            if (handler == null)
            {
                Debuger.Debug("Does not have a event in the handler");
            }
            ticker.Handler = handler;
            ticker.CurrentTime = Time.unscaledTime;
            return ticker;
        }

        public int MapCount()
        {
            return tickerMapping.Count;
        }

        public void RemoveTicker(Ticker ticker)
        {
            // Only a registered ticker goes back to ObjectFactory; an unknown one is only logged.
            if (tickerMapping.Contains(ticker))
            {
                tickerMapping.Remove(ticker);
                ObjectFactory<Ticker>.Retrieve(ticker);
            }
            else
            {
                Debuger.Error("The TickerMapping does not contains the given ticker");
            }
        }

        /// <summary>
        /// Tickers that are not registered are skipped silently, and none is passed to
        /// ObjectFactory.
        /// </summary>
        public void RemoveTicker(List<Ticker> tickerList)
        {
            foreach (Ticker ticker in tickerList)
            {
                if (tickerMapping.Contains(ticker))
                {
                    tickerMapping.Remove(ticker);
                }
            }
        }

        public void ClearAllTicker() 
        {
            tickerMapping.Clear();
        }

        /// <summary>
        /// Removes non-continued tickers one by one; continued tickers stay.
        /// </summary>
        public void ClearTicker()
        {
            // Walks from the end because RemoveTicker shrinks the list; walking forward would skip
            // the entry after each removal.
            for (int i = this.MapCount(); i > 0; i--)
            {
                Ticker ticker = tickerMapping[i - 1];
                if (ticker == null)
                {
                    // A null entry stops the loop early.
                    return;
                }
                if (!ticker.Continued)
                {
                    RemoveTicker(ticker);
                }
            }
        }

        private void CheckAllTicker()
        {
            // Works on a snapshot, so a handler that adds or removes tickers does not change the
            // collection being walked.
            List<Ticker> tempLst = new List<Ticker>();
            List<Ticker> nowList = new List<Ticker>();
            foreach (Ticker ticker in tickerMapping)
            {
                nowList.Add(ticker);
            }

            for (int i = nowList.Count; i > 0; i--)
            {
                Ticker ticker = nowList[i - 1];
                if (ticker.Overdue)
                {
                    tempLst.Add(ticker);
                }
                else
                {
                    // Elapsed unpaused time: polledTime 110, CurrentTime 100 and StopTime 3 give
                    // 7, which fires a countdown of 5. Even if several periods have passed, a
                    // ticker fires at most once per Update.
                    if (polledTime - ticker.CurrentTime - ticker.StopTime >= ticker.CountdownTime)
                    {
                        TickerHandler handler = ticker.Handler;
                        if (handler != null)
                        {
                            handler();
                        }
                        ticker.Count -= 1;
                        if (ticker.Count == 0)
                        {
                            tempLst.Add(ticker);
                        }
                        else
                        {
                            // The next countdown starts from the scheduled moment plus paused
                            // time, not from polledTime, so late frames do not shift the schedule.
                            // Continuing the example, CurrentTime becomes 100 + 5 + 3 = 108.
                            ticker.CurrentTime += ticker.CountdownTime + ticker.StopTime;
                            ticker.StopTime = 0;
                        }
                    }
                }  
            }

            if (tempLst.Count != 0)
            {
                RemoveTicker(tempLst);
            }
        }

        /// <summary>
        /// Restarts the countdown from now and discards any paused time.
        /// </summary>
        public void ResetTime(Ticker ticker)
        {
            ticker.CurrentTime = Time.unscaledTime;
            ticker.StopTime = 0;
        }
    }
}
