/*
 * Writes numbered, column-aligned messages to a protocol file and to the trace, and can also show
 * them in a dialog. Message counts every call and counts any type other than INFO or WARNING as an
 * error; Terminate logs that error count. LogMe appends to Protocol.txt, either in the directory
 * given to SetPath or at the default trace path. Before the first line of a session, it writes a
 * header with the application title and current time, and SetFirstLog can re-arm that header.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;


namespace Kwt
{
    /// <summary>
    /// The msgType numbering MessageHandler.Message reads.
    /// </summary>
    static class MessageType
    {
        public const int INFO = 0;
        public const int WARNING = 1;
        public const int ERROR = 2;
    }

    static class MessageHandler
    {
        private static KwtTrace trace = KwtTrace.GetInstance("MessageHandler");

        private const string LOG_FILE_NAME = "Protocol.txt";
        private const string UTF8 = "UTF-8";

        private static int intMsgCnt = 0;
        private static int intErrCnt = 0;
        private static bool firstLog = true;
        private static string path = null;

        public static void SetPath(string pPath)
        {
            path = pPath;
        }

        public static bool IsFirstLog()
        {
            return firstLog;
        }

        public static void SetFirstLog(bool pFirstLog)
        {
            firstLog = pFirstLog;
        }

        public static void Terminate()
        {
            string msg = NLS.Get("MH_1") + " " + intErrCnt.ToString() + " " + NLS.Get("MH_2");
            MessageHandler.LogMe(msg);
        }

        public static void Message(string msg)
        {
            Message(msg, MessageType.WARNING, false);
        }

        public static void Message(string msg, int msgType)
        {
            Message(msg, msgType, false);
        }

        public static void Message(string msg, int msgType, bool show)
        {
            string msgFin;

            TraceLevel level = System.Diagnostics.TraceLevel.Off;

            intMsgCnt++;
            // Any other value counts as an error, including numbers outside the three MessageType
            // constants.
            if (msgType != MessageType.INFO && msgType != MessageType.WARNING)
            {
                intErrCnt++;
            }
            // An empty message is still counted by its type above, but it is logged with the
            // placeholder text at error level.
            if (string.IsNullOrEmpty(msg))
            {
                msgFin = MakeMessage(
                    "No message",
                    NLS.Get("MH_3"));
                level = TraceLevel.Error;
            }
            else
            {
                string strMsgType;
                switch (msgType)
                {
                    case MessageType.INFO:
                        strMsgType = NLS.Get("MH_4");
                        level = TraceLevel.Info;
                        break;
                    case MessageType.WARNING:
                        strMsgType = NLS.Get("MH_5");
                        level = TraceLevel.Warning;
                        break;
                    default:
                        strMsgType = NLS.Get("MH_6");
                        level = TraceLevel.Error;
                        break;
                }
                msgFin = MakeMessage(msg, strMsgType);
            }
            if (show)
            {
                switch (level)
                {
                    case TraceLevel.Error:
                        // The dialog shows the raw msg, not the numbered line written to the log.
                        DialogFactory.OpenErrorDialog(msg);
                        break;
                    case TraceLevel.Warning:
                        DialogFactory.OpenWarningDialog(msg);
                        break;
                    case TraceLevel.Info:
                        DialogFactory.OpenInfoDialog(msg);
                        break;
                    default:
                        DialogFactory.OpenInfoDialog(msg);
                        break;
                }
            }
            LogMe(msgFin);
        }

        /// <summary>
        /// Builds "#", then the number padded to 3, then the type padded to 16, then the text
        /// padded to 51. For example, message 7 starts "#7  ", and message 1234 starts "#1234 ".
        /// </summary>
        private static string MakeMessage(string strMsg, string strMsgType)
        {
            string strMsgNo = intMsgCnt.ToString(CultureInfo.InvariantCulture);
            while (strMsgNo.StartsWith(" ", StringComparison.OrdinalIgnoreCase))
            {
                strMsgNo = strMsgNo.Substring(1);
            }
            strMsgNo = "#" + Stretch(strMsgNo, 3);
            string strAdd = Stretch(strMsgType, 16);

            return strMsgNo + strAdd + Stretch(strMsg, 51);
        }

        /// <summary>
        /// Pads with spaces up to intMinLength. A string already that long gets exactly one
        /// trailing space so columns never run together, and null is returned unchanged.
        /// </summary>
        private static string Stretch(string str, int intMinLength)
        {
            if (str == null)
            {
                return str;
            }
            int intLength = str.Length;
            if (intLength >= intMinLength)
            {
                return str + " ";
            }
            string strStretch = string.Empty;
            for (int i = 0; i < (intMinLength - intLength); i++)
            {
                strStretch =  strStretch + " ";
            }
                
            return str + strStretch;
        }

        private static void LogMe(string msg)
        {
            string methodName = "LogMe";
            string fileName = string.Empty;

            if (string.IsNullOrEmpty(MessageHandler.path))
            {
                fileName = Utils.CreateTracePath(MessageHandler.LOG_FILE_NAME);
            }
            else
            {
                fileName = Utils.FileConcatenate(path, LOG_FILE_NAME);
            }
            try
            {
                // Opening with append true creates the file if it is missing and writes at its
                // end. The using block closes the file after each message.
                using (StreamWriter sw = new StreamWriter(fileName, true))
                {
                    // The flag is cleared before writing, so even a failed write suppresses the
                    // header on later calls.
                    if (firstLog)
                    {
                        firstLog = false;
                        DateTime now = DateTime.Now;
                        sw.Write(KwtConst.APPL_TITLE + " " +
                            now.ToString() + "\r\n");
                        trace.Log(methodName, KwtConst.APPL_TITLE);
                    }
                    sw.Write(msg + "\r\n");
                    sw.Flush();
                }
            }
            catch (Exception exc)
            {
                // Write failures are only traced, so the message still reaches the trace through
                // the line below.
                trace.TraceThrowable(methodName, exc);
            }
            trace.Log(methodName, msg);
        }
    }
}
