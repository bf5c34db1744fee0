/*
 * Tests AppData's saving, loading and carry-over. Each test uses a fresh temporary directory, set
 * as Application.persistentDataPath before a new AppData is built, so the records are written and
 * read there. They check that a banned shop name changes nothing, that a new game survives
 * SaveGame and LoadGame, that carry-over values in the system save reach a new game, and that auto
 * and manual saves use separate records and summaries.
 */
using System.IO;
using bririlin.unity.io;
using bririlin.unity.util;
using game;
using main;
using Xunit;

namespace tests
{
	public class SaveTests
	{
		static AppData Fresh(string dir)
		{
			// The path must be set before the constructor runs, because a new AppData reads the
			// system save from it.
			UnityEngine.Application.persistentDataPath = dir;
			return new AppData();
		}

		static string TempDir()
		{
			// A GUID in the name keeps each test's records apart.
			string dir = Path.Combine(Path.GetTempPath(), "save-" + System.Guid.NewGuid());
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void BannedNameIsRefusedAndChangesNoSave()
		{
			AppData ad = Fresh(TempDir());
			// Snapshots the system save bytes so the test can show the refused name wrote nothing.
			byte[] sys = ad.sysSave_.ToByteArray();
			Assert.False(ad.NewGame(0, "Shit Shop"));
			Assert.Null(ad.save_);
			Assert.Equal(sys, ad.sysSave_.ToByteArray());
			Assert.True(ad.NewGame(0, "Blue Shop"));
		}

		[Fact]
		public void NewGameSavesAndLoadsBack()
		{
			string dir = TempDir();
			AppData ad = Fresh(dir);
			Assert.True(ad.NewGame(1, "Blue Shop"));
			Assert.Equal(30600, ad.save_.ints[7]);
			ad.save_.lngs[0] = 123456;
			ad.save_.ints[5] = 2;
			MapChip rack = null;
			foreach (MapChip[] row in ad.map_[1].chips_)
				foreach (MapChip c in row)
					if (rack == null && c.model_ != null && c.cloth_ != null) rack = c;
			Assert.NotNull(rack);
			Assert.Equal(34, rack.model_.id_);
			Assert.Equal(0, rack.cloth_.id_);
			Assert.Equal(37, ad.map_[1].chips_[4][7].model_.id_);
			// A changed stock count shows that chip state survives the save.
			rack.itemCount_ = 5;
			ad.SaveGame();

			// A second AppData on the same directory loads slot 1, the slot NewGame used.
			AppData back = Fresh(dir);
			back.LoadGame(1, false);
			Assert.Equal("Blue Shop", back.save_.strs[0]);
			Assert.Equal(123456, back.save_.lngs[0]);
			Assert.Equal(2, back.save_.ints[5]);
			Assert.True(back.map_[1].enable_);
			// The rack is found again at the same row and column.
			MapChip again = back.map_[1].chips_[rack.yi_][rack.xi_];
			Assert.Equal(34, again.model_.id_);
			Assert.Equal(0, again.cloth_.id_);
			Assert.Equal(5, again.itemCount_);
			Assert.Equal(37, back.map_[1].chips_[4][7].model_.id_);
			Assert.Single(back.clerks_[1]);
			Assert.Equal(3, back.clerks_[1][0].chara_.id_);
			Assert.Contains(back.clerks_[1][0], ToList(back.allHumans_));
		}

		/// <summary>
		/// Copies the Vector into a List so xUnit's Contains can search it.
		/// </summary>
		static System.Collections.Generic.List<object> ToList(java.util.Vector v)
		{
			var l = new System.Collections.Generic.List<object>();
			for (int i = 0; i < v.Size(); i++) l.Add(v.ElementAt(i));
			return l;
		}

		[Fact]
		public void CarryOverInTheSystemSaveReachesTheNewGame()
		{
			AppData ad = Fresh(TempDir());
			ad.sysSave_.ints[13] = 7;
			ad.sysSave_.ints[15] = 9;
			// Builds bins[4] as two ints and a boolean with StreamUtil, the same encoding the new
			// game reads back.
			var bytes = new java.io.ByteArrayOutputStream();
			StreamUtil.WriteInt(bytes, 1);
			StreamUtil.WriteInt(bytes, 2);
			StreamUtil.WriteBoolean(bytes, true);
			ad.sysSave_.bins[4] = bytes.ToByteArray();
			Assert.True(ad.NewGame(0, "Blue Shop"));
			// System ints 13 and 15 become save ints 37 and 39, save int 38 stays 0, and job 2
			// turns visible.
			Assert.Equal(7, ad.save_.ints[37]);
			Assert.Equal(0, ad.save_.ints[38]);
			Assert.Equal(9, ad.save_.ints[39]);
			Assert.True(ad.jobs_[2].visible_);
		}

		[Fact]
		public void AutoAndManualSavesUseTheirOwnRecordsAndSummaries()
		{
			string dir = TempDir();
			AppData ad = Fresh(dir);
			Assert.True(ad.NewGame(0, "Blue Shop"));
			// An auto save writes record 3 but not record 1. It fills the auto summary: count 1 in
			// system int 9, the name in string 6 and the money text in string 8.
			ad.SaveGame(true);
			Assert.NotNull(RecordStore.ReadRecord(0, 3));
			Assert.Null(RecordStore.ReadRecord(0, 1));
			Assert.Equal(1, ad.sysSave_.ints[9]);
			Assert.Equal("Blue Shop", ad.sysSave_.strs[6]);
			Assert.Equal("1000000", ad.sysSave_.strs[8]);
			// A manual save writes record 1 and puts its name in system string 2.
			ad.SaveGame(false);
			Assert.NotNull(RecordStore.ReadRecord(0, 1));
			Assert.Equal("Blue Shop", ad.sysSave_.strs[2]);
			// The system save is read back at start.
			Assert.Equal("Blue Shop", Fresh(dir).sysSave_.strs[2]);
		}
	}
}
