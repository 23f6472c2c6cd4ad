/*
 * Passes the recipient and file to a ThreadWithState and runs its ThreadProc on a new thread,
 * returning without waiting for it.
 */
using System.Threading;
using FenneVo;

namespace DocsConverterApplication
{
    class SendingEmailClass
    {
        public static void sendAttachedEmail(string to, string file)
        {
            ThreadWithState tws = new ThreadWithState(to, file, null);
            new Thread(new ThreadStart(tws.ThreadProc)).Start();
        }
    }
}
