/*
 * Keeps one lazily created TemporaryConfig for the process, whose Dily field holds a column index
 * and sort direction. Instance creates it under a lock.
 */
using System;
using System.ComponentModel;

namespace SeldaNor
{
    public sealed class TemporaryConfig
    {
        /// <summary>
        /// Volatile, so threads that skip the lock see a fully built instance.
        /// </summary>
        private static volatile TemporaryConfig instance = null;
        private static object syncRoot = new Object();
        public DGConfigData Dily;

        TemporaryConfig()
        {
            Dily = new DGConfigData();
        }

        public static TemporaryConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // A second check inside the lock stops two threads that both passed the
                        // first check from each creating an instance.
                        if (instance == null)
                            instance = new TemporaryConfig();
                    }
                }

                return instance;
            }
        }
    }

    public class DGConfigData
    {
        public int ColumnIndex;
        public ListSortDirection Direction;
        /// <summary>
        /// new DGConfigData() binds to this constructor rather than the one with defaults; both
        /// give column 0, ascending.
        /// </summary>
        public DGConfigData()
        {
            this.ColumnIndex = 0;
            this.Direction = ListSortDirection.Ascending;
        }
        public DGConfigData(int aColumnIndex = 0, ListSortDirection aDirection = ListSortDirection.Ascending)
        {
            this.ColumnIndex = aColumnIndex;
            this.Direction = aDirection;
        }
    }
}
