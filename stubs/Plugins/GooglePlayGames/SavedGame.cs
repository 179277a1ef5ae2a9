// Stand-in for Google Play Games saved games: each saved game is NAME.sav (data) and NAME.png (cover) in the account's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SelectUIStatus
	{
		SavedGameSelected = 1,
		UserClosedUI = 2,
	}

	public enum SavedGameRequestStatus
	{
		Success = 1,
	}

	public enum DataSource
	{
		ReadCacheOrNetwork,
		ReadNetworkOnly,
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime,
		UseOriginal,
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
		/// <summary>
		/// Always empty in this stub; Play Games returns the description set by the last committed
		/// update.
		/// </summary>
		public string Description { get { return string.Empty; } }

		public override string ToString()
		{
			return "saved game '" + Filename + "'";
		}
	}

	public class SavedGameMetadataUpdate
	{
		internal byte[] pngCover;

		public class Builder
		{
			byte[] pngCover;

			public Builder WithUpdatedPngCoverImage(byte[] png)
			{
				pngCover = png;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate { pngCover = pngCover };
			}
		}
	}

	public class SavedGameClient
	{
		// Stands for the player's pick: the newest saved game; none and creating allowed: a new one; else the UI closed.
		public void ShowSelectSavedGameUI(string prompt, uint maxDisplayed, bool showCreate, bool showDelete,
			Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			string newest = PlayGamesAccount.Load().SavedGames.LastOrDefault();
			if (newest != null)
				callback(SelectUIStatus.SavedGameSelected, new SavedGameMetadata { Filename = newest });
			else if (showCreate)
				callback(SelectUIStatus.SavedGameSelected, new SavedGameMetadata { Filename = string.Empty });
			else
				callback(SelectUIStatus.UserClosedUI, null);
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Always succeeds without touching the folder, and ignores the data source and
			// conflict strategy; Play Games may report errors or conflicts here. The name joins
			// SavedGames only at CommitUpdate.
			callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = filename });
		}

		public void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] data,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			PlayGamesAccount account = PlayGamesAccount.Load();
			Directory.CreateDirectory(PlayGamesAccount.Folder);
			File.WriteAllBytes(PlayGamesAccount.PathOf(game.Filename + ".sav"), data);
			if (update.pngCover != null)
				File.WriteAllBytes(PlayGamesAccount.PathOf(game.Filename + ".png"), update.pngCover);
			account.SavedGames.Remove(game.Filename);
			account.SavedGames.Add(game.Filename);
			account.Save();
			callback(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
		{
			string path = PlayGamesAccount.PathOf(game.Filename + ".sav");
			callback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}

		public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
		{
			callback(SavedGameRequestStatus.Success, PlayGamesAccount.Load().SavedGames
				.Select(name => (ISavedGameMetadata)new SavedGameMetadata { Filename = name }).ToList());
		}
	}
}
