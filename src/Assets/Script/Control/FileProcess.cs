using System.IO;
using System.Windows.Forms;

namespace OpenSaveWinForm
{
	// The save and open dialogs of the program's files, answered as IOManager reads them:
	// [0] the dialog's result (null when cancelled), [1] the chosen path, [2] the file's name, [3] non-null when adding to an existing file.
	public class FileProcess
	{
		const string	_strFilter	= "Program files (*.txt)|*.txt|All files (*.*)|*.*";

		public string[] SaveFileProcess()
		{
			string[] strInfo = new string[4];

			using (SaveFileDialog dlgSave = new SaveFileDialog())
			{
				dlgSave.Filter = _strFilter;
				// The overwrite prompt is off because an existing file gets the append-or-replace
				// question below instead.
				dlgSave.OverwritePrompt = false;

				if (dlgSave.ShowDialog() != DialogResult.OK)
					return strInfo;

				if (File.Exists(dlgSave.FileName))
				{
					DialogResult result = MessageBox.Show("The file exists. Add the program to it (Yes) or replace it (No)?", "Save", MessageBoxButtons.YesNoCancel);
					// Cancelling the question returns all nulls, the same answer as a cancelled
					// dialog.
					if (result == DialogResult.Cancel)
						return strInfo;
					if (result == DialogResult.Yes)
						strInfo[3] = "Append";
				}

				// [0] holds the text "OK", not a DialogResult value.
				strInfo[0] = DialogResult.OK.ToString();
				strInfo[1] = dlgSave.FileName;
				strInfo[2] = Path.GetFileName(dlgSave.FileName);
			}

			return strInfo;
		}

		public string[] OpenFileProcess()
		{
			string[] strInfo = new string[4];

			using (OpenFileDialog dlgOpen = new OpenFileDialog())
			{
				dlgOpen.Filter = _strFilter;

				if (dlgOpen.ShowDialog() != DialogResult.OK)
					return strInfo;

				// Opening never fills [3].
				strInfo[0] = DialogResult.OK.ToString();
				strInfo[1] = dlgOpen.FileName;
				strInfo[2] = Path.GetFileName(dlgOpen.FileName);
			}

			return strInfo;
		}
	}
}
