using System.IO;
using System.IO.Compression;

namespace zip
{
    /// <summary>
    /// Packs a folder's files into one archive, entries at its root, in the zip folder beside the
    /// destination folder.
    /// </summary>
    class ZipDocumentClass
    {
        public static string createEZS(string folder, string name)
        {
            return pack(folder, folder, name + ".ezs");
        }

        public static string zipDocumentStructure(string sourceFolder, string destinationFolder, string name)
        {
            return pack(sourceFolder, destinationFolder, name + ".zip");
        }

        private static string pack(string sourceFolder, string destinationFolder, string fileName)
        {
            string zipFolder = Path.Combine(Path.GetDirectoryName(destinationFolder), "zip");
            Directory.CreateDirectory(zipFolder);
            string zipPath = Path.Combine(zipFolder, fileName);
            File.Delete(zipPath);
            ZipFile.CreateFromDirectory(sourceFolder, zipPath);
            return zipPath;
        }
    }
}
