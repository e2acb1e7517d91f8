/*
 * Lets a caller read and store the selected data source and provider as strings.
 */
namespace Microsoft.Data.ConnectionUI
{
    public interface IDataConnectionConfiguration
    {
        string GetSelectedSource();

        void SaveSelectedSource(string provider);

        string GetSelectedProvider();

        void SaveSelectedProvider(string provider);
    }
}
