/*
 * Adds a PowerPoint ribbon that packages the active, already-saved presentation and either uploads
 * it to an FTP folder named after a destination address or saves it under the user's Documents
 * folder. The destination address lives in the first button's label as "Send : address", is read
 * back with parseEmailAddress, and is kept between sessions in a resource file under TEMP, read on
 * Load and written on Close. A click disables the send buttons, shows a progress form and starts
 * bgwUploadToFTP, whose DoWork builds the package and reports status text. Its completion handler
 * re-enables the buttons and reports the outcome. An older email path chains backgroundWorker1
 * into backgroundWorkerEmailServices.
 */
using System;
using DocsConverterApplication;
using Microsoft.Office.Tools.Ribbon;
using WindowsFormsApplicationPPTNotes;
using Office = Microsoft.Office.Core;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using zip;
using System.ComponentModel;
using System.Net;
using System.Diagnostics;

namespace FenneVo
{

    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Task pane control and its pane are created anew on every click of the address button;
        /// the pane is handed this ribbon together with the pane itself.
        /// </summary>
        private UserControl1 PacktUserControl = null;
        private Microsoft.Office.Tools.CustomTaskPane PacktCustomPane=null;
        /// <summary>
        /// Scratch folder under TEMP where the presentation is parsed and packaged; it is emptied
        /// before each run.
        /// </summary>
        private string defaulFolderPath;
        /// <summary>
        /// Full path of the built package, set by a worker and read later by the FTP steps, the
        /// save-to-file branch and the email handlers.
        /// </summary>
        private string fileToAttach;
        private string zipfileName;
        private string currentDocToSend;
        /// <summary>
        /// Static, so it is shared by every Ribbon1 instance; it is also the remote folder name
        /// used in every FTP path.
        /// </summary>
        public static string destEmailAddress = "recipient@mail.example";
        private string defaultDestAddress = global::FenneVo.Properties.Settings.Default.defaultDestAddress;
        private string resFileName;
        private frmProg prog;
        /// <summary>
        /// Becomes true once an address comes from the resource file or from setAddrAndSend; while
        /// false, the send button opens the address pane instead of sending.
        /// </summary>
        private bool addressSet = false;
        /// <summary>
        /// Set by doSendFTP before the worker starts and read by both DoWork and RunWorkerCompleted
        /// to choose between saving locally and uploading.
        /// </summary>
        private bool mSaveToFile = false;

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            // The scratch folder must exist before any run, because DoWork parses into it and
            // CleanFolders does nothing for a missing folder.
            string tmppath = System.Environment.GetEnvironmentVariable("TEMP");
            defaulFolderPath = tmppath + "\\EZSlides";
            if (!System.IO.Directory.Exists(defaulFolderPath))
                System.IO.Directory.CreateDirectory(defaulFolderPath);

            // Must run before the next step, because it builds the button label and sets
            // addressSet, which decide whether an address is read back.
            retrieveResource();

            if (addressSet)
                destEmailAddress = parseEmailAddress(button1.Label);
        }

        /// <summary>
        /// Takes a chosen address, puts it in the label so it is saved on Close, re-enables the
        /// send button and starts an upload at once.
        /// </summary>
        public void setAddrAndSend(string addr)
        {
            destEmailAddress = addr;
            setButtonText(destEmailAddress);
            button1.Enabled = true;
            addressSet = true;

            doSendFTP(false);
        }

        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            // Without a stored address the click opens the address pane rather than sending to the
            // built-in default.
            if (addressSet)
                doSendFTP(false);
            else
                button2_Click(null, null);
        }

        /// <summary>
        /// saveToFile true moves the package into Documents\Almevel; false uploads it by FTP.
        /// </summary>
        private void doSendFTP(bool saveToFile)
        {
            mSaveToFile = saveToFile;
            // FullName is checked on disk because a presentation that has never been saved has no
            // file to parse.
            currentDocToSend = Globals.ThisAddIn.Application.ActivePresentation.FullName;
            if (!File.Exists(currentDocToSend))
            {
                MessageBox.Show("Please save the presentation before sending!", "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Both buttons stay disabled until bgwUploadToFTP_RunWorkerCompleted enables them
                // again.
                button1.Enabled = false;
                button2.Enabled = false;
                try
                {
                    // The first call has no form yet, and a closed form cannot be shown again;
                    // either exception falls through to creating a fresh progress form.
                    prog.Show();
                }
                catch (Exception)
                {
                    prog = new frmProg();
                    prog.Show();
                }
                
                bgwUploadToFTP.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Email variant of doSendFTP: backgroundWorker1 builds a zip, and its completion starts
        /// the email worker.
        /// </summary>
        private void doSend()
        {
            currentDocToSend = Globals.ThisAddIn.Application.ActivePresentation.FullName;
            if (!File.Exists(currentDocToSend))
            {
                MessageBox.Show("Please save the presentation before sending!", "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                button1.Enabled = false;
                button2.Enabled = false;

                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Builds a new task pane docked on the left, pre-filled with the stored address or with
        /// hint text when none is set.
        /// </summary>
        private void button2_Click(object sender, RibbonControlEventArgs e)
        {
            PacktUserControl = new UserControl1();
            PacktCustomPane = Globals.ThisAddIn.CustomTaskPanes.Add(PacktUserControl, "AlmeVel Action Panel");

            string destination;
            if (addressSet)
            {
                destination = parseEmailAddress(button1.Label);
            }
            else
            {
                destination = "Prease type email address here ...";
            }

            PacktUserControl.SetTaskPane(this,PacktCustomPane,destination);
            PacktCustomPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft;
            PacktCustomPane.Visible = true;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts sending only after packaging has finished, so fileToAttach is already set
            // when the email worker reads it.
            backgroundWorkerEmailServices.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {   
            // The scratch folder is emptied first so that files from an earlier presentation do
            // not get into the zip.
            CleanFolders(defaulFolderPath);

            WindowsFormsApplicationPPTNotes.DocumentsParserClass.parsePPTXDocument(
                Globals.ThisAddIn.Application.ActivePresentation,
                currentDocToSend, defaulFolderPath);

            zipfileName = Path.GetFileNameWithoutExtension(currentDocToSend);
            CleanFolders(defaulFolderPath + "..\\..\\zip");

            // The zip is built from the scratch folder, named after the presentation file without
            // its extension, for example "Deck" for "Deck.pptx".
            fileToAttach = zip.ZipDocumentClass.zipDocumentStructure(defaulFolderPath, defaulFolderPath, zipfileName);

            System.Threading.Thread.Sleep(1000);
        }

        private void invokeEmailService()
        {
            DocsConverterApplication.SendingEmailClass.sendAttachedEmail(destEmailAddress, fileToAttach);
        }

        /// <summary>
        /// Re-enables the buttons, removes the sent package and the scratch files, then reports
        /// success.
        /// </summary>
        private void pp_Exited(object sender, EventArgs e)
        {
            button1.Enabled = true;
            button2.Enabled = true;
            File.Delete(fileToAttach);
            CleanFolders(defaulFolderPath);
            MessageBoxEx.Show("The presentation was succesfully sent to " + destEmailAddress, "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Information, 3000);
        }

        /// <summary>
        /// Empties rootFolderPath but keeps it: EmptyFolder removes files at every depth, then each
        /// direct subfolder is deleted with its contents. A missing root is a no-op.
        /// </summary>
        private void CleanFolders(string rootFolderPath)
        {
            string[] dirs;
            if (System.IO.Directory.Exists(rootFolderPath))
            {
                EmptyFolder(rootFolderPath);
                dirs = System.IO.Directory.GetDirectories(rootFolderPath);
                if (dirs.Length != 0)
                {
                    foreach (string dir in dirs)
                    {
                        string[] subdirs = System.IO.Directory.GetDirectories(dir);
                        if (subdirs.Length != 0)
                        {
                            foreach (string subdir in subdirs)
                            {
                                System.IO.Directory.Delete(subdir, true);
                            }
                        }
                        System.IO.Directory.Delete(dir, true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes files recursively but leaves the folder tree itself in place; CleanFolders
        /// removes the folders afterwards.
        /// </summary>
        private void EmptyFolder(string dirPath)
        {
            DirectoryInfo di = new DirectoryInfo(dirPath);
            foreach (FileInfo fi in di.GetFiles())
            {
                File.Delete(fi.FullName);
            }
            foreach (DirectoryInfo dira in di.GetDirectories())
            {
                EmptyFolder(dira.FullName);
            }        
        }        

        

        /// <summary>
        /// Returns the trimmed text between the first and second colon. "Send : a@b" gives "a@b",
        /// and text with no colon comes back unchanged.
        /// </summary>
        private string parseEmailAddress(string buttonText)
        {
            string[] arr = buttonText.Split(':');
            if (arr.Length > 1)
            {
                string address = arr[1];
                return address.Trim();
            }
            else
                return buttonText;
        }

        /// <summary>
        /// Saves the address shown on the send button under the key "emailAddress" so that
        /// retrieveResource can restore it on the next Load.
        /// </summary>
        public void writeResoursesToFile()
        {
            try
            {
                string tmppath = System.Environment.GetEnvironmentVariable("TEMP");
                resFileName = tmppath + "\\ezslide.resource";

                FileStream fs = new FileStream(
                   resFileName,                //the name of our resources file
                    FileMode.OpenOrCreate,      //create or open to write
                    FileAccess.Write);          //write access

                // Closing the writer is what writes the resource data to the stream.
                ResourceWriter writer = new ResourceWriter(fs);  // add  resources to the .resource file.

                // Without a stored address the label still holds the default, so the default is
                // what gets saved.
                String button1Text = parseEmailAddress(button1.Label);
                writer.AddResource("emailAddress", button1Text);

                writer.Close();     // close our resources wme file
            }
            catch (FileNotFoundException e)
            {
                // Only a missing file is caught here; other IO errors propagate to the Close
                // handler.
                MessageBox.Show("Source: " + e.Source + " Message: " + e.Message, "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void setButtonText(string text)
        {
            // This label format is the one parseEmailAddress expects: text after "Send :" is the
            // address.
            button1.Label = "Send : " + text;
        }

        /// <summary>
        /// Appends the stored address, or the configured default, to the designer label "Send : ",
        /// and sets addressSet only for a non-empty stored value.
        /// </summary>
        private void retrieveResource()
        {
            try
            {
                string tmppath = System.Environment.GetEnvironmentVariable("TEMP");
                resFileName = tmppath + "\\ezslide.resource";
                if (!File.Exists(resFileName))
                {
                    // With no resource file yet, the default is shown but addressSet stays false,
                    // so the first send click opens the address pane.
                    setButtonText(defaultDestAddress);
                    return;
                }

                                // Open the resource file.
                    using (FileStream fs = new FileStream(
                   resFileName,                //the name of our resources file
                    FileMode.OpenOrCreate,      //create or open to write
                    FileAccess.Read))           //read access
                {
                //Create a resource reader.
                ResourceReader reader = new ResourceReader(fs);
                // For a file holding only "emailAddress" = "a@b", the label becomes "Send : a@b";
                // if that value is empty, the default is appended instead.
                foreach (System.Collections.DictionaryEntry d in reader)
                {
                    if (d.Key.ToString().Equals("emailAddress"))
                    {
                        if (d.Value.ToString().Equals("") == false)
                        {
                            button1.Label += d.Value.ToString();
                            addressSet = true;
                        }
                    }

                    if (!addressSet)
                        button1.Label += defaultDestAddress;
                }

                reader.Close();
                }
            }
            catch (ArgumentException e)
            {
                MessageBox.Show("Source: " + e.Source +
                "Message: " + e.Message, "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs after packaging; sends only when the package file exists.
        /// </summary>
        private void backgroundWorkerEmailServices_DoWork(object sender, DoWorkEventArgs e)
        {
            if (File.Exists(fileToAttach))
                invokeEmailService();
            else
                MessageBox.Show("Nothing to send");
        }

        private void backgroundWorkerEmailServices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The email path ends here, undoing the button disabling done in doSend.
            button1.Enabled = true;
            button2.Enabled = true;
        }

        private void Ribbon1_Close(object sender, EventArgs e)
        {
            // Persists the current label address when the ribbon closes.
            writeResoursesToFile();
        }

        private void bgwUploadToFTP_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each status string is passed as UserState; the percentage argument is always 1, and
            // the progress handler uses only the text.
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Preparing presentation");

            CleanFolders(defaulFolderPath);

            WindowsFormsApplicationPPTNotes.DocumentsParserClass.parsePPTXDocument(Globals.ThisAddIn.Application.ActivePresentation, currentDocToSend, defaulFolderPath);

            zipfileName = Path.GetFileNameWithoutExtension(currentDocToSend);
            CleanFolders(defaulFolderPath + "..\\..\\zip");

            bgwUploadToFTP.ReportProgress(1, "Uploading.... Building AlmeVel file");

            // createEZS returns the full path of the package it built, which every later step
            // reads through fileToAttach.
            fileToAttach = zip.ZipDocumentClass.createEZS(defaulFolderPath, zipfileName);

            bgwUploadToFTP.ReportProgress(1, "Uploading.... Transmiting to server");

            if (mSaveToFile)
            {
                // The local target is Documents\Almevel, the same folder the completion handler
                // opens afterwards.
                string saveToFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Almevel");
                // If directory does not exist, create it. 
                if (!System.IO.Directory.Exists(saveToFilePath))
                {
                    System.IO.Directory.CreateDirectory(saveToFilePath);
                }

                // Any earlier copy is deleted first because File.Move fails when the destination
                // already exists; deleting a file that is not there does not throw.
                System.IO.File.Delete(Path.Combine(saveToFilePath, Path.GetFileName(fileToAttach)));
                System.IO.File.Move(fileToAttach, (Path.Combine(saveToFilePath, Path.GetFileName(fileToAttach))));
                bgwUploadToFTP.ReportProgress(1, "Saved");
            }
            else
            {
                // Exceptions thrown while uploading end the worker and arrive in the completion
                // handler as e.Error.
                UploadToFTP();
            }
        }

        /// <summary>
        /// Creates the remote folder output/&lt;address&gt; with an FTP MKD command. Any failure,
        /// such as a folder that already exists, is ignored and the upload goes ahead.
        /// </summary>
        private void FTPCreatePhoneFolder()
        {
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Connection asstablished");
            System.Net.WebRequest req = System.Net.WebRequest.Create(global::FenneVo.Properties.Settings.Default.ftpServer + "/output/" + destEmailAddress.Trim());
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Creating folder");
            req.Method = "MKD";
            req.Credentials = new System.Net.NetworkCredential(global::FenneVo.Properties.Settings.Default.ftpUser, global::FenneVo.Properties.Settings.Default.ftpPassword);

            try
            {
                using (System.Net.FtpWebResponse resp = (System.Net.FtpWebResponse)req.GetResponse())
                {
                    Console.WriteLine(resp.StatusCode);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uploads under a .tmp name (Deck.xyz is sent as Deck.tmp) so that the final name only
        /// shows up once FTPRenameFile succeeds.
        /// </summary>
        private void FTPUploadFile()
        {
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Folder created");
            FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(global::FenneVo.Properties.Settings.Default.ftpServer
                + "/output/" + destEmailAddress.Trim() + "/" + Path.ChangeExtension(Path.GetFileName(fileToAttach), "tmp"));

            reqFTP.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
            reqFTP.UseBinary = true;
            reqFTP.Credentials = new NetworkCredential(global::FenneVo.Properties.Settings.Default.ftpUser, global::FenneVo.Properties.Settings.Default.ftpPassword);
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Uploading File");

            // The whole package is read into memory so ContentLength can be set before the stream
            // is opened.
            byte[] documentBuffer = File.ReadAllBytes(fileToAttach);
            reqFTP.ContentLength = documentBuffer.Length;
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Verifying upload");

            using (System.IO.Stream requestStream = reqFTP.GetRequestStream())
            {
                requestStream.Write(documentBuffer, 0, documentBuffer.Length);
                requestStream.Close();
            }

            // Getting the response finishes the upload; an FTP error here throws and stops the
            // worker.
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            bgwUploadToFTP.ReportProgress(1, "Uploading.... Finished");
            response.Close();
        }

        /// <summary>
        /// Renames the uploaded .tmp file to the package's real name, returning false instead of
        /// throwing on any error.
        /// </summary>
        private bool FTPRenameFile()
        {
            Stream ftpStream = null;
            string strUploadfilename = Path.GetFileName(fileToAttach);

            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(global::FenneVo.Properties.Settings.Default.ftpServer
                    + "/output/" + destEmailAddress.Trim() + "/" + Path.ChangeExtension(Path.GetFileName(fileToAttach), "tmp"));

                reqFTP.Method = System.Net.WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = strUploadfilename;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(global::FenneVo.Properties.Settings.Default.ftpUser, global::FenneVo.Properties.Settings.Default.ftpPassword);

                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();

                return true;
            }
            catch (Exception)
            {
                if (ftpStream != null)
                {
                    ftpStream.Close();
                    ftpStream.Dispose();
                }

                return false;
            }
        }

        /// <summary>
        /// Deletes the file with the final package name in the address folder, returning false on
        /// any error.
        /// </summary>
        private bool FTPDeleteFile()
        {
            Stream ftpStream = null;

            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(global::FenneVo.Properties.Settings.Default.ftpServer
                    + "/output/" + destEmailAddress.Trim() + "/" + Path.GetFileName(fileToAttach));

                reqFTP.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(global::FenneVo.Properties.Settings.Default.ftpUser, global::FenneVo.Properties.Settings.Default.ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();
                return true;
            }
            catch (Exception)
            {
                if (ftpStream != null)
                {
                    ftpStream.Close();
                    ftpStream.Dispose();
                }

                return false;
            }
        }

        /// <summary>
        /// Order matters: folder, then .tmp upload, then rename. If the rename fails, an older file
        /// with the final name is removed and the rename is tried once more before giving up.
        /// </summary>
        private void UploadToFTP()
        {
            FTPCreatePhoneFolder();
            FTPUploadFile();

            if (!FTPRenameFile())
            {
                FTPDeleteFile();
                if (!FTPRenameFile())
                    throw new WebException("The uploaded file could not be renamed to " + Path.GetFileName(fileToAttach));
            }
        }

        private void bgwUploadToFTP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            button1.Enabled = true;
            button2.Enabled = true;

            // On failure the progress form is closed before the error is shown; on success it is
            // left open.
            if (e.Error != null)
            {
                prog.Close();
                MessageBox.Show(e.Error.Message, "AlmeVel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (mSaveToFile)
            {
                // Starting a folder path through the shell opens it in a file window.
                Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Almevel"));
            }
            else
            {
                MessageBox.Show("The file is ready to be downloaded", "Upload Complete", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Passes each status string from the upload worker to the progress form.
        /// </summary>
        private void bgwUploadToFTP_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string userText = (string)e.UserState;

            prog.setNewMessage(userText);
        }

        /// <summary>
        /// Same flow as sending, but with the package saved locally instead of uploaded.
        /// </summary>
        private void btnSaveToFile_Click(object sender, RibbonControlEventArgs e)
        {
            doSendFTP(true);
        }




    }
}
