/*
 * Deletes a file and then its directory on a background thread, once the file can be opened
 * exclusively. deletePresentationFile stores the path in a static field and starts the thread, and
 * MyCallbackFunction waits through WaitForFile before deleting. A second call while a thread still
 * runs changes the path that thread uses.
 */
using System;
using System.IO;
using System.Threading;

namespace SplitAnimationNamespace
{
    class FileRemovingServer
    {
        static string fileToRemovePath = string.Empty;
        
        public static void deletePresentationFile(string fullPath)
        {
            fileToRemovePath = fullPath;
            Thread myCallbackThread = new Thread(new ThreadStart(MyCallbackFunction));
            myCallbackThread.Start();
        }

        private static void MyCallbackFunction()
        {
            bool wait = WaitForFile();
            if (wait)
            {
                string dir = Path.GetDirectoryName(fileToRemovePath);
                // The file goes first because Directory.Delete without recursion removes only an
                // empty directory.
                File.Delete(fileToRemovePath);
                Directory.Delete(dir);
                
            }
        }

        private static bool WaitForFile()
        {
            int numOfTries = 0;
            while (true)
            {
                ++numOfTries;
                try
                {
                    using (FileStream fs = new FileStream(fileToRemovePath,
                        FileMode.Open, FileAccess.ReadWrite, FileShare.None, 100))
                    {
                        fs.ReadByte();
                        break;//yes, i can open this file
                    }
                }
                catch (Exception)
                {
                    // Gives up on the 201st failed open, after 200 sleeps of 500 ms, about 100
                    // seconds in all.
                    if (numOfTries > 200)
                        return false;
                    Thread.Sleep(500);
                }
            }
            return true;
        }
    }
}
