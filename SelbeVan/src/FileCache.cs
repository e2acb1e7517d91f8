/*
 * Persists a List<DilySimple> to one XML file in a fixed subfolder of the user's local application
 * data folder, using DataContractSerializer. WriteData creates the folder when needed and replaces
 * the file, ReadData loads it back and throws when it is absent, and Clear deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace SelbeVan
{
    public class FileCache
    {
        #region Properties
        private string Path;
        public String CacheFile { get; protected set; }
        private const String DILYSIMPLE_CACHE_FILE = "DilySimply.txt";
        #endregion

        #region Constructors       
        public FileCache()
        {
            // Both paths are fixed at construction; the folder itself is created only by
            // WriteData.
            Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KovoRT");
            CacheFile = System.IO.Path.Combine(Path, DILYSIMPLE_CACHE_FILE);
        }
        #endregion

        #region Functions
        public void Clear()
        {
            if (File.Exists(this.CacheFile))
                File.Delete(this.CacheFile);
        }

        public List<DilySimple> ReadData()
        {
            List<DilySimple> data = new List<DilySimple>();
            if (File.Exists(CacheFile))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<DilySimple>));
                using (Stream stream = new FileStream(CacheFile, FileMode.Open, FileAccess.Read))
                {
                    data = (List<DilySimple>)serializer.ReadObject(stream);
                }
            }
            else
                throw new FileNotFoundException("CacheFile");
                 
            return data;
        }
        public void WriteData(List<DilySimple> data)
        {
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
            DataContractSerializer serializer = new DataContractSerializer(typeof(List<DilySimple>));
            // FileMode.Create truncates an existing file, so each write replaces the whole cache.
            using (Stream stream = new FileStream(CacheFile, FileMode.Create, FileAccess.Write))
            {
                serializer.WriteObject(stream, data);
            }
        }
        #endregion
    }
}
