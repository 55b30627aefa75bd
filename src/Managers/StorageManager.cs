/*
 * Persists settings and statistics as one line of semicolon-separated integers in an
 * isolated-storage file. LoadAllDataFromLocalStorage reads that line into memory, or keeps a
 * default. GetStorageItem reads a field by position, and SetStorageItem replaces a field and
 * rewrites the whole file. Load must run first; before it, the getter returns 0 and the setter
 * does nothing.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.IO.IsolatedStorage;
using Java.IO;

namespace Managers
{
	public class StorageManager
	{
		private const string ISO_FILE_NAME = "FingaNinjaData.txt";
		/// <summary>
		/// Six fields in the positions named by the STORAGE_* constants: sound on, then zeros for
		/// the rest.
		/// </summary>
		private string DEFAULT_STORAGE_LINE = "1;0;0;0;0;0";
		
		private string _allData;
		
		public const int STORAGE_SOUND = 0;
		public const int STORAGE_BANDANA_COLOR = 1;
		public const int STORAGE_BEST_SCORE = 2;
		public const int STORAGE_TOTAL_SCORE = 3;
		public const int STORAGE_NUM_GAMES = 4;
		public const int STORAGE_TOTAL_GAME_TIME = 5;
		
		public void LoadAllDataFromLocalStorage() {
			// Default line is:
			// <sound>;<bandana color>;<best score>;<total score>
			// <num games>;<total game time>
			_allData = DEFAULT_STORAGE_LINE;
			// If the file is missing, or its first line is empty, the in-memory data stays as the
			// default line.
			IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
			if (isoStore.FileExists(ISO_FILE_NAME)) {
				StreamReader sRead = null;
				try {
					sRead = new StreamReader(isoStore.OpenFile(ISO_FILE_NAME, FileMode.Open));
					string firstLine = sRead.ReadLine();
					if (firstLine != null && firstLine.Length > 0) {
						_allData = firstLine;
					}
				} finally {
					if (sRead != null) {
						sRead.Close();
					}
				}
			}
		}
		
		public int GetStorageItem(int storageId) {
			if (_allData == null || _allData.Length == 0) { return 0; }
			string[] allDataArray = _allData.Split(';');
			// Example: with "1;0;250;0;0;0", STORAGE_BEST_SCORE (index 2) returns 250. An index
			// past the stored fields or a non-numeric field throws.
			return Convert.ToInt32(allDataArray[storageId]);
		}
		
		public void SetStorageItem(int storageId, int storageValue) {
			if (_allData == null || _allData.Length == 0) { return; }
			string[] allDataArray = _allData.Split(';');
			// Example: setting STORAGE_BEST_SCORE to 250 on the default line rebuilds
			// "1;0;250;0;0;0;". The Substring call then drops the trailing separator.
			allDataArray[storageId] = storageValue.ToString();
			
			_allData = string.Empty;
			for (int i=0; i<allDataArray.Length; i++) {
				_allData += allDataArray[i] + ";";
			}
			_allData = _allData.Substring(0, _allData.Length - 1);
			
			IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
			// FileMode.Create truncates any existing file, so each call writes the complete line.
			StreamWriter sWrite = new StreamWriter(isoStore.OpenFile(ISO_FILE_NAME, FileMode.Create));
			sWrite.WriteLine(_allData);
			sWrite.Close();
		}
	}
}
