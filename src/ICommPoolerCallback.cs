/*
 * Receives each complete incoming line, and a notice when receiving fails.
 */
using System;

namespace EconConsole
{
    public interface ICommPoolerCallback
    {
        void onLineRecived(String line);

        void onError();
    }
}
