// Stand-in for the native bridge's alert dialog and message box (not available here). A dialog is
// printed and stays open until the host answers it (Dialog.Answer); then OnComplete gets the answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	public class Dialog
	{
		static readonly List<Dialog> open = new List<Dialog>();

		readonly string YesLabel, NoLabel;

		/// <summary>Raised with true for yes, false for no.</summary>
		public event Action<bool> OnComplete;

		Dialog(string yes, string no) { YesLabel = yes; NoLabel = no; }

		public static Dialog Create(string title, string message, string yes, string no)
		{
			Dialog dialog = new Dialog(yes, no);
			open.Add(dialog);
			Host.Print("dialog: " + title + ": " + message + " [" + yes + "/" + no + "]");
			return dialog;
		}

		/// <summary>Host side: answers the dialog on top (the last opened); false when none is open.</summary>
		public static bool Answer(bool yes)
		{
			if (open.Count == 0)
				return false;
			Dialog dialog = open[open.Count - 1];
			open.RemoveAt(open.Count - 1);
			Host.Print("dialog answer: " + (yes ? dialog.YesLabel : dialog.NoLabel));
			dialog.OnComplete?.Invoke(yes);
			return true;
		}
	}

	public static class Message
	{
		public static void Create(string title, string message) { Host.Print("message: " + title + ": " + message); }
	}
}
