/*
 * Callback contract: implementers are told a document's name when that document is closed or
 * saved.
 */
using System;

namespace Kwt
{
    interface Listener
    {
        void HandleCloseEvent(String docName);

        void HandleSaveEvent(String docName);
    }
}
