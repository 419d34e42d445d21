/*
 * Base for report classes that shows message boxes and forwards progress and status updates to a
 * NewMenu form through four delegate properties. Assigning MainForm binds those delegates to the
 * form's ProgressStart, ProgressChange, ProgressEnd and StatusWrite methods, and the Call* methods
 * then invoke whichever delegate is set. Until MainForm or a callback is assigned, the Call*
 * methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace 入札探偵 {
	public class AbstractCommon {
		private NewMenu _mainForm = null;
		public NewMenu MainForm {
			get { return _mainForm; }
			// Setting the form rebinds all four callbacks at once, replacing any delegates
			// assigned earlier through the individual properties.
			set {
				_mainForm = value;
				CallbackStartProgress = new StartProgressDelegate(_mainForm.ProgressStart);
				CallbackChangeProgress = new ChangeProgressDelegate(_mainForm.ProgressChange);
				CallbackEndProgress = new EndProgressDelegate(_mainForm.ProgressEnd);
				CallbackWriteStatus = new WriteStatusDelegate(_mainForm.StatusWrite);
			}
		}
		public static DialogResult OutputMessageBox(Exception e = null) {
			return OutputMessageBox(OutputMessage.Exception, e);
		}
		/// <summary>
		/// The message template is formatted with the enum value's name as argument {0}; when an
		/// exception is given, its message and stack trace follow on separate lines.
		/// </summary>
		public static DialogResult OutputMessageBox(OutputMessage outputMessage, Exception e = null) {
			List<string> message = new List<string>();
			message.Add(String.Format(outputMessage.GetMessage(), outputMessage.ToString()));
			if (e != null) {
				message.Add(e.Message);
				message.Add(e.StackTrace);
			}
			return ShowOutputMessageBox(String.Join("\n", message.ToArray()),
				outputMessage.GetButtonType(),
				outputMessage.GetIconType(),
				outputMessage.GetDefaultButtonType());
		}
		/// <summary>
		/// Here the extra arguments fill the template's placeholders, and a string argument such as
		/// a group name resolves to this overload rather than the Exception one.
		/// </summary>
		public static DialogResult OutputMessageBox(OutputMessage outputMessage, params object[] addParams) {
			List<string> message = new List<string>();
			message.Add(String.Format(outputMessage.GetMessage(), addParams));
			return ShowOutputMessageBox(String.Join("\n", message.ToArray()),
				outputMessage.GetButtonType(),
				outputMessage.GetIconType(),
				outputMessage.GetDefaultButtonType());
		}
		public static DialogResult ShowOutputMessageBox(string message, MessageBoxButtons button, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) {
			return MessageBox.Show(message, "入札探偵", button, icon, defaultButton);
		}
		private StartProgressDelegate _callbackStartProgress = null;
		public StartProgressDelegate CallbackStartProgress {
			get { return _callbackStartProgress; }
			set { _callbackStartProgress = value; }
		}

		private ChangeProgressDelegate _callbackChangeProgress = null;
		public ChangeProgressDelegate CallbackChangeProgress {
			get { return _callbackChangeProgress; }
			set { _callbackChangeProgress = value; }
		}

		private EndProgressDelegate _callbackEndProgress = null;
		public EndProgressDelegate CallbackEndProgress {
			get { return _callbackEndProgress; }
			set { _callbackEndProgress = value; }
		}
		private WriteStatusDelegate _callbackWriteStatus = null;
		public WriteStatusDelegate CallbackWriteStatus {
			get { return _callbackWriteStatus; }
			set { _callbackWriteStatus = value; }
		}

		public void CallStartProgress(int minValue, int maxValue) {
			// The null check lets reports run without a form, in which case progress calls are
			// silently skipped.
			if (CallbackStartProgress != null) {
				CallbackStartProgress.Invoke(minValue, maxValue);
			}
		}

		public void CallChangeProgress(int currentValue) {
			if (CallbackChangeProgress != null) {
				CallbackChangeProgress.Invoke(currentValue);
			}
		}

		public void CallEndProgress() {
			if (CallbackEndProgress != null) {
				CallbackEndProgress.Invoke();
			}
		}

		public void CallWriteStatus(string statusMessage) {
			if (CallbackWriteStatus != null) {
				CallbackWriteStatus.Invoke(statusMessage);
			}
		}
	}
}
