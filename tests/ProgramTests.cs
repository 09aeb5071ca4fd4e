/*
 * The tests record, play back, edit, save and load program cells, and switch the language, through
 * Commands text lines run against a scene built for each test. Cells flattens each cell into a
 * "time move on" string, so the program before a save can be compared with the one after a load.
 * Answer has to be armed before the click that opens a file dialog, because it waits for the
 * dialog and then fills it in. The constructor steps two frames, so every test starts from that
 * point.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Program cells: recorded from keys, played back, saved to a file and loaded again through the real dialogs.
public class ProgramTests
{
	readonly Scene _scene = Scene.Build();
	readonly Commands _commands;
	readonly ProgramManager _program;

	public ProgramTests()
	{
		_commands = new Commands(_scene);
		_program = _scene.Get<ProgramManager>();
		Run("frames 2");
	}

	string Run(string line)
	{
		// Commands.Run gives back several output lines, and joining them lets a test search all of
		// them as one string.
		return string.Join("\n", _commands.Run(line));
	}

	string[] Cells()
	{
		// For example, a cell with time 80, move DOWN and on set becomes "80 DOWN True", the form
		// the malformed-file test expects.
		return _program._lstCell.Select(c => c._nTime + " " + c._eCurMove + " " + c._bIsOn).ToArray();
	}

	// Fills in the dialog that the next click opens: the file name, then Save or Open.
	static void Answer(string path)
	{
		// The timer ticks every 200 ms until a form is open, then stops, so it fills in only one
		// dialog.
		Timer timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
			if (form == null)
				return;
			timer.Stop();
			// The file name goes into the editable drop-down combo box, and then the Save or Open
			// button is clicked.
			form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			form.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
		};
		timer.Start();
	}

	[Fact]
	public void Recorded_keys_become_cells_that_play_back_in_order()
	{
		// Clicking REC twice brackets the recording: 30 idle frames and 30 frames with W held give
		// two UP cells, the first switched on and the second off, with a first time of 45 to 60.
		Run("click ProgramManager.REC");
		Run("frames 30");
		Run("press W");
		Run("frames 30");
		Run("release W");
		Run("click ProgramManager.REC");

		Assert.Equal(new[] { EMove.UP, EMove.UP }, _program._lstCell.Select(c => c._eCurMove).ToArray());
		Assert.Equal(new[] { true, false }, _program._lstCell.Select(c => c._bIsOn).ToArray());
		Assert.InRange(_program._lstCell[0]._nTime, 45, 60);

		// W must be held 45 frames into playback and released 60 frames later, by which time
		// playback has ended.
		Run("click ProgramManager.Start_ProgramPlay");
		Run("frames 45");
		Assert.True(_scene.Main._bIsW);
		Run("frames 60");
		Assert.False(_scene.Main._bIsW);
		Assert.False(_program._bIsProgramPlay);

		Run("click ProgramManager.ProgramPlayToggle");
		Run("frames 5");
		// Toggling twice, five frames apart, must leave the cell start marker hidden.
		Run("click ProgramManager.ProgramPlayToggle");
		Assert.False(_program._goCellStart.activeSelf);
	}

	[Fact]
	public void A_reset_yaw_cell_changed_to_a_move_shows_the_moves_caption()
	{
		// Cell 0 starts as a reset-yaw cell, and selecting it and pressing the up arrow must swap
		// its caption from the reset-yaw one to the arrow name.
		_program.Set_CellData(80, EMove.RESET_YAW, true);
		Run("click ProgramManager._lstCell[0].SelectMark");
		Run("click ProgramManager.SetMoveArrow_Up");

		Assert.True(_program._lstCell[0]._sprCN_ArrowName.enabled);
		Assert.False(_program._lstCell[0]._sprCN_ResetYaw.enabled);
	}

	[Fact]
	public void Program_saved_to_a_file_loads_back_the_same_cells()
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		_program.Set_CellData(120, EMove.UP, true);
		_program.Set_CellData(35, EMove.LEFT_TURN, false);
		string[] saved = Cells();

		Answer(path);
		Run("click IOManager.SaveFile");
		// The cells are cleared between save and load, so any cells that match afterwards can only
		// have come from the file.
		Run("click ProgramManager.Delete_AllCells");
		Answer(path);
		Run("click IOManager.LoadFile");

		Assert.Equal(saved, Cells());
		File.Delete(path);
	}

	[Fact]
	public void A_malformed_program_file_is_refused_and_the_cells_stay()
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		// The two cells are joined by @, and the second one names the move SIDEWAYS; loading this
		// file must leave only the single DOWN cell in place.
		File.WriteAllText(path, "120 UP 1@35 SIDEWAYS 0");
		_program.Set_CellData(80, EMove.DOWN, true);

		Answer(path);
		Run("click IOManager.LoadFile");

		Assert.Equal(new[] { "80 DOWN True" }, Cells());
		File.Delete(path);
	}

	[Fact]
	public void F1_switches_every_screen_and_cell_between_English_and_Chinese()
	{
		_program.Set_CellData(80, EMove.DOWN, true);
		// The language switches of cell 0 are added to every Each_Language found in the scene, so
		// the cell's captions are checked as well.
		Each_Language[] languages = UnityEngine.Object.FindObjectsOfType<Each_Language>().Concat(_program._lstCell[0]._each_Language).ToArray();

		// The first F1 shows Chinese and hides English everywhere, and the second F1 switches
		// back.
		Run("tap F1");
		Assert.All(languages, l => Assert.True(l._goChinese.activeSelf && !l._goEnglish.activeSelf));
		Run("tap F1");
		Assert.All(languages, l => Assert.True(l._goEnglish.activeSelf && !l._goChinese.activeSelf));
	}
}
