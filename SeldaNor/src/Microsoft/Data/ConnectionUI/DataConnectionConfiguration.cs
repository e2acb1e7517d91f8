/*
 * Keeps the connection dialog's data source and provider choice in an XML file. The constructor
 * loads the file if it exists, or starts a skeleton with a ConnectionDialog root and a
 * DataSourceSelection element. The getters and setters read and write SelectedSource and
 * SelectedProvider only in memory, and only SaveConfiguration writes the document to disk.
 * LoadFixedConfiguration ignores the file and sets the constants.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.Data.ConnectionUI
{
    /// <summary>
    /// Keeps the data source and provider of the connection dialog in DataConnection.xml. The
    /// choice is fixed: the SQLite database file, through the provider the model's connection
    /// string names.
    /// </summary>
    public class DataConnectionConfiguration : IDataConnectionConfiguration
    {
        private const string configFileName = "DataConnection.xml";
        private const string fixedSource = "SQLite";
        private const string fixedProvider = "System.Data.SQLite.EF6";
        private readonly string fullFilePath;
        private readonly XDocument xDoc;

        /// <summary>
        /// With no path, the file lies beside the program.
        /// </summary>
        public DataConnectionConfiguration(string path)
        {
            // A null or empty path falls back to the program's base directory, so null gives
            // BaseDirectory plus DataConnection.xml.
            fullFilePath = Path.Combine(string.IsNullOrEmpty(path) ? AppDomain.CurrentDomain.BaseDirectory : path, configFileName);
            xDoc = File.Exists(fullFilePath) ? XDocument.Load(fullFilePath) : new XDocument(new XElement("ConnectionDialog", new XElement("DataSourceSelection")));
        }

        public void LoadFixedConfiguration(DataConnectionDialog dialog)
        {
            dialog.SelectedDataSource = fixedSource;
            dialog.SelectedDataProvider = fixedProvider;
        }

        public void SaveConfiguration(DataConnectionDialog dialog)
        {
            SaveSelectedSource(dialog.SelectedDataSource);
            SaveSelectedProvider(dialog.SelectedDataProvider);
            // The file is written only after both setters run, so it gets the source and provider
            // together.
            xDoc.Save(fullFilePath);
        }

        public string GetSelectedSource()
        {
            // Returns null when SelectedSource has not been written yet, as in the fresh skeleton.
            return xDoc.Root.Element("DataSourceSelection").Element("SelectedSource")?.Value;
        }

        public void SaveSelectedSource(string source)
        {
            // SetElementValue creates SelectedSource when it is missing, and a null source removes
            // the element.
            xDoc.Root.Element("DataSourceSelection").SetElementValue("SelectedSource", source);
        }

        public string GetSelectedProvider()
        {
            return xDoc.Root.Element("DataSourceSelection").Element("SelectedProvider")?.Value;
        }

        public void SaveSelectedProvider(string provider)
        {
            xDoc.Root.Element("DataSourceSelection").SetElementValue("SelectedProvider", provider);
        }
    }
}
