/*
 * Runs queued calculation requests in the background and reports progress through events. Go
 * enqueues a DataParam and raises the internal CheckQueue event, whose handler dequeues the next
 * request only while no item is recorded as running and passes it to RunComputing. RunComputing
 * calls the remote calculation service and the total reset on a pool thread, clears the running
 * entry, raises ComputingEnd and raises CheckQueue again, so the queue drains itself without a
 * loop. locker guards queue and locker2 guards currentItems.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using SelbeVan;

namespace ComputeEngine
{
    public class CEngine
    {
        public delegate void ComputingEndEventHandler(object sender, ComputingEndEventArgs e);
        public delegate void ComputingQueueChangedEventHandler(object sender, ComputingQueueChangeEventArgs e);
        public delegate void QueueEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Wired to CEngine_CheckQueue in the constructor; raised after each enqueue and after each
        /// finished run.
        /// </summary>
        protected event QueueEventHandler CheckQueue;

        public event ComputingEndEventHandler ComputingEnd;
        public event ComputingQueueChangedEventHandler ComputingQueueChange;
        protected object locker = new object();
        protected object locker2 = new object();
        protected Queue<DataParam> queue;
        /// <summary>
        /// Requests handed to RunComputing and not yet finished, guarded by locker2; while it is
        /// non-empty nothing new is dequeued.
        /// </summary>
        protected List<PoziceZakazka> currentItems;

        public CEngine()
        {
            queue = new Queue<DataParam>();
            currentItems = new List<PoziceZakazka>();
            CheckQueue += CEngine_CheckQueue;
        }

        protected async void CEngine_CheckQueue(object sender, EventArgs e)
        {
            DataParam item = null;
            lock (locker)
            {
                lock (locker2)
                {
                    if (queue.Count > 0 && !currentItems.Any())
                        item = queue.Dequeue();
                }
                
                // Count is everything not yet finished, for example 2 still queued, 1 just
                // dequeued and 0 running gives 3.
                ComputingQueueChange?.Invoke(this, new ComputingQueueChangeEventArgs() { Count = queue.Count + ((item != null)?1:0) + currentItems.Count});
            }

            // Awaited outside both locks, so Go and GetQueuedPoziceZakazka are not blocked while
            // the calculation runs.
            if (item != null)
                await RunComputing(item);
        }

        public void Go(DataParam param)
        {
            lock (locker)
            {
                queue.Enqueue(param);
            }

            CheckQueue?.Invoke(new object(), EventArgs.Empty);
        }

        protected async Task RunComputing(DataParam param)
        {
            lock (locker2)
            {
                // Recorded before the work starts so that a CheckQueue raised meanwhile sees a
                // running item and dequeues nothing.
                currentItems.Add(new PoziceZakazka() { PoziceID = param.Pozice.PoziceID, ZakazkaID = param.ZakazkaID });
            }

            Trace.WriteLine($"Start thread - param = {param.Pozice.PoziceID}");
            // The service call and total reset run on a pool thread. If either throws, the error
            // is traced and the item is still removed so the queue moves on.
            try
            {
            await Task.Run(async () => {
                    Trace.WriteLine($"Start Task - param = {param.Pozice.PoziceID}");
                    SelbeVanine ke = new SelbeVanine();
                    SelbeVan.SeldaNorServiceReference.SeldaNorServiceClient client = new SelbeVan.SeldaNorServiceReference.SeldaNorServiceClient();
                    
                    await client.CalcAsync(param.Pozice.PoziceID);
                    client.Close();
                    ke.ResetSumarZakazky(param.ZakazkaID, true);
                Trace.WriteLine($"End Task - param = {param.Pozice.PoziceID}"); });
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Task failed - param = {param.Pozice.PoziceID}: {ex}");
            }

            lock (locker2)
            {
                // The entry is matched on both Guids and removed whether the work succeeded or
                // threw.
                var item = currentItems.FirstOrDefault((f) => f.PoziceID.Equals(param.Pozice.PoziceID) && f.ZakazkaID.Equals(param.ZakazkaID));
                if (item != null)
                    currentItems.Remove(item);
            }
            ComputingEnd?.Invoke(new object(), new ComputingEndEventArgs() { PoziceID = param.Pozice.PoziceID, ZakazkaID = param.ZakazkaID });
            // Raised again to pull the next queued request; without it the queue would wait until
            // the next Go call.
            CheckQueue?.Invoke(new object(), EventArgs.Empty);
        }

        public List<PoziceZakazka> GetQueuedPoziceZakazka()
        {
            List<PoziceZakazka> result = new List<PoziceZakazka>();
            List<DataParam> items = new List<DataParam>();
            // The queue is copied under locker so building the list cannot race with Enqueue or
            // Dequeue.
            lock (locker)
                 items = new List<DataParam>(queue.ToArray());
            
            result = items.Select(
                s => new PoziceZakazka() { PoziceID = s.Pozice.PoziceID, ZakazkaID = s.ZakazkaID }).ToList();
            lock (locker2)
            {
                // Running items follow the queued ones, and they are the same PoziceZakazka
                // instances held in currentItems.
                result.AddRange(currentItems);
            }
            return result;
        }
    }
}
