// Stand-in for the device's Java side: the Unity player activity (system dialogs, web pages, sharing).
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    /// <summary>
    /// The activity answers a dialog the way the device's user does, with the answers the run or
    /// test gave (TypeText, PressOK, PressCancel, ChooseItem), in order. An answer given while a
    /// dialog is open answers it at once; one given before waits for the next dialog; with no answer
    /// the dialog stays open and answers nothing. Answers reach the game through UnitySendMessage.
    /// </summary>
    public class UnityPlayer
    {
        private const string RECEIVER = "UiCommunicator";

        // What SystemCaller reaches with GetStatic<AndroidJavaObject>("currentActivity").
        public static UnityPlayer currentActivity = new UnityPlayer();

        // The SIM card's subscriber id (IMSI) of this sample device; the scene hands it to the game root.
        public const string SimSubscriberId = "460001234567890";

        // What the game asked the device to open.
        public static string mLastUrl;
        public static string[] mLastShare;
        public static string mOpenDialog;         // the Show...Dialog / share that is open, or null
        public static string mDialogTitle;
        public static string mDialogText;
        public static int mDialogTextLength;
        public static string[] mDialogItems;

        // Each answer is { kind, value }: kind "Text", "OK", "Cancel" or "Choice".
        private static Queue<string[]> mAnswers = new Queue<string[]>();

        /// <summary>
        /// Delivers the message at once, inside the caller. Unity's own UnitySendMessage queues it
        /// and delivers it on the main thread in a later frame.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject obj = GameObject.Find(objectName);
            if (obj != null)
                obj.SendMessage(methodName, message);
        }

        public static void TypeText(string text) { Give("Text", text); }
        public static void PressOK() { Give("OK", string.Empty); }
        public static void PressCancel() { Give("Cancel", string.Empty); }
        public static void ChooseItem(string choice) { Give("Choice", choice); }

        /// <summary>Closes any open dialog and forgets answers and records (a fresh device).</summary>
        public static void Reset()
        {
            mAnswers.Clear();
            mLastUrl = null;
            mLastShare = null;
            CloseDialog();
        }

        public void OpenWebSite(string url)
        {
            mLastUrl = url;
            Debug.Log("device: open " + url);
        }

        public void ShowEditDialog(string title, string text, int textLength)
        {
            OpenDialog("ShowEditDialog", title, text, textLength, null);
        }

        public void ShowNumEditDialog(string title, string text, int textLength)
        {
            OpenDialog("ShowNumEditDialog", title, text, textLength, null);
        }

        public void ShowSingleChoiceDialog(string title, string[] items)
        {
            OpenDialog("ShowSingleChoiceDialog", title, string.Empty, 0, items);
        }

        public void ShareWXForWebSite(string url, string title, string content, string picPath)
        {
            mLastShare = new string[] { url, title, content, picPath };
            OpenDialog("ShareWXForWebSite", title, content, 0, null);
        }

        private static void Give(string kind, string value)
        {
            mAnswers.Enqueue(new string[] { kind, value });
            Answer();
        }

        private static void OpenDialog(string kind, string title, string text, int textLength, string[] items)
        {
            mOpenDialog = kind;
            mDialogTitle = title;
            mDialogText = text;
            mDialogTextLength = textLength;
            mDialogItems = items;
            Answer();
        }

        private static void CloseDialog()
        {
            mOpenDialog = null;
            mDialogTitle = null;
            mDialogText = null;
            mDialogTextLength = 0;
            mDialogItems = null;
        }

        // The user's next answer closes the open dialog and is sent as the device sends it: a typed
        // text as AndroidEditBack, OK as AndroidOKBack (ShareWXBack for a share), Cancel as
        // AndroidCancelBack (a cancelled share sends nothing), a choice as AndroidSingleChoiceBack.
        private static void Answer()
        {
            if (mOpenDialog == null || mAnswers.Count == 0)
                return;

            string dialog = mOpenDialog;
            string[] answer = mAnswers.Dequeue();
            CloseDialog();

            string kind = answer[0];
            if (dialog == "ShareWXForWebSite")
            {
                if (kind == "OK")
                    UnitySendMessage(RECEIVER, "ShareWXBack", string.Empty);
            }
            else if (kind == "Text")
                UnitySendMessage(RECEIVER, "AndroidEditBack", answer[1]);
            else if (kind == "OK")
                UnitySendMessage(RECEIVER, "AndroidOKBack", string.Empty);
            else if (kind == "Cancel")
                UnitySendMessage(RECEIVER, "AndroidCancelBack", string.Empty);
            else if (kind == "Choice")
                UnitySendMessage(RECEIVER, "AndroidSingleChoiceBack", answer[1]);
        }
    }
}
