/*
 * Each test points Resource.S_DIR at a new temporary folder before building a GameDataManager, so
 * the save file starts absent. A second manager reading the same folder checks what SaveData
 * wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameDataTests {
	private static GameDataManager Fresh() {
		Resource.S_DIR = Directory.CreateTempSubdirectory("save").FullName + "/";
		return new GameDataManager();
	}

	[Fact]
	public void ReadingWithoutAFileWritesTheDefaults() {
		GameDataManager data = Fresh();
		data.ReadData();
		Assert.True(File.Exists(Resource.S_DIR + "font3.dat"));
		// Reading with no file writes the defaults at once: one reward day, shared set, and no
		// saved game to resume.
		Assert.Equal(1, data.rewardDayCount);
		Assert.True(data.isShared);
		Assert.False(data.IsLoadGame());
	}

	[Fact]
	public void SavedValuesReadBackUnchanged() {
		GameDataManager data = Fresh();
		data.ReadData();
		data.AddCoins(120);
		data.AddDiamond(7);
		data.SetTopScore(4560);
		data.SetTopLine(12);
		data.scoreRank[3] = 99;
		data.lineRank[9] = 5;
		data.missionReceive[2] = true;
		data.cubeData[11, 6] = 4;
		data.isLoadGame = true;
		data.currentScore = 310;
		data.SaveData(false);

		GameDataManager read = new GameDataManager();
		read.ReadData();
		Assert.Equal(120, read.GetCoinsNumber());
		Assert.Equal(7, read.GetDiamondNumber());
		Assert.Equal(4560, read.topScore);
		Assert.Equal(12, read.topLine);
		Assert.Equal(99, read.scoreRank[3]);
		Assert.Equal(5, read.lineRank[9]);
		Assert.True(read.missionReceive[2]);
		Assert.Equal(4, read.cubeData[11, 6]);
		Assert.True(read.IsLoadGame());
		Assert.Equal(310, read.currentScore);
	}

	[Fact]
	public void RanksInsertInOrderShiftDownAndSkipRepeatsAndTooLow() {
		GameDataManager data = Fresh();
		data.ReadData();
		// The repeated 50 is skipped, so three entries fill the top and the rest stay 0.
		foreach (long score in new long[] { 50, 30, 70, 50 }) {
			data.SortScoreRank(score);
		}
		Assert.Equal(new long[] { 70, 50, 30, 0, 0, 0, 0, 0, 0, 0 }, data.scoreRank);
		for (int line = 11; line <= 20; line++) {
			data.SortLineRank(line);
		}
		// With all ten slots full, 5 is below the lowest and is dropped, 15 repeats and is
		// dropped, and 25 goes first and pushes 11 off the end.
		data.SortLineRank(5);
		Assert.Equal(11, data.lineRank[9]);
		data.SortLineRank(15);
		data.SortLineRank(25);
		Assert.Equal(new long[] { 25, 20, 19, 18, 17, 16, 15, 14, 13, 12 }, data.lineRank);
	}

	[Fact]
	public void AChangedValueIsRestoredFromItsHiddenCopy() {
		GameDataManager data = Fresh();
		data.ReadData();
		data.SetTopScore(300);
		// Writing the fields directly leaves their hidden copies behind, so CheckDataSafe puts
		// back 300 from SetTopScore and 0 for the line count that no setter changed.
		data.topScore = 999999;
		data.topLine = 77;
		data.CheckDataSafe();
		Assert.Equal(300, data.topScore);
		Assert.Equal(0, data.topLine);
	}

	[Fact]
	public void CoinsAndDiamondsStopAt99999AndStillPassTheCheck() {
		GameDataManager data = Fresh();
		data.ReadData();
		data.AddCoins(99000);
		// 99000 + 5000 stops at 99999, as does 99990 + 50, and the capped values still agree with
		// their hidden copies.
		data.AddCoins(5000);
		data.AddDiamond(99990);
		data.AddDiamond(50);
		data.CheckDataSafe();
		Assert.Equal(99999, data.GetCoinsNumber());
		Assert.Equal(99999, data.GetDiamondNumber());
	}
}
