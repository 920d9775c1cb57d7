/*
 * Sends command text and messages to the editor of whichever drawing is active when called. The
 * command classes use it to feed typed input into the command that is running.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

namespace ELNERIO.Clss
{
    internal static class BCADCommandUtil
    {

        public static void SendCommand(string cmd, string message = "")
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // The message is written after the string is queued, so it can appear before the
            // queued input is processed.
            doc.SendStringToExecute(cmd, true, false, true);

            if (!string.IsNullOrEmpty(message))
            {
                doc.Editor.WriteMessage(message);
            }

        }

        public static void WriteMessage(string message = "")
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            if (!string.IsNullOrEmpty(message)) {
                doc.Editor.WriteMessage(message);
            }
        }


    }
}
