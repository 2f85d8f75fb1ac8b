using System.IO;

namespace GarmeNix.Interfaces
{
    /// <summary>The phone's files: an exported report saved where the user finds it.</summary>
    public interface IFileManager
    {
        void SaveExportedDataToFile(string fileName, MemoryStream stream, string contentType, string folder, string exception);
    }
}
