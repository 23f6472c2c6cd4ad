using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using SplitAnimationNamespace;

namespace WindowsFormsApplicationPPTNotes
{
    /// <summary>
    /// Exports the click steps of a saved presentation as images, working on a copy of its file so
    /// that the open presentation is never changed.
    /// </summary>
    class DocumentsParserClass
    {
        public static void parsePPTXDocument(Presentation presentation, string docPath, string folder)
        {
            string copyFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(copyFolder);
            string copyPath = Path.Combine(copyFolder, Path.GetFileName(docPath));
            File.Copy(docPath, copyPath);

            Presentation copy = presentation.Application.Presentations.Open(copyPath, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
            SplitAnimationClass.AddElements(copy, folder, false);
            FileRemovingServer.deletePresentationFile(copyPath);
        }
    }
}
