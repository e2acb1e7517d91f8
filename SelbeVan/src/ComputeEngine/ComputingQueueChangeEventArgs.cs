/*
 * Event data for ComputingQueueChange; Count sums queued, just dequeued and running items.
 */
using System;

namespace ComputeEngine
{
    public class ComputingQueueChangeEventArgs : EventArgs
    {
        public int Count { get; set; }
    }
}
