using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Globalization;


namespace Selvivex.Concentration
{
	/// <summary>
	/// Panel that keeps and draws the top-five score table, stored as XML beside the executable
	/// with a second backup file.
	/// </summary>
	public class HighScoreControl : System.Windows.Forms.Panel
	{
		public const int MaxHighScores = 5;
		public const int MaxHighScoreNameLength = 10;
		string _highScoreFileName;
		string _backupHighScoreFileName;
		string _highScoreFileNamePath;
		string _backupHighScoreFileNamePath;
		XmlDocument _highScoresDoc;
		ArrayList _highScoreArray;
		int _highScore;
		int _lowHighScore;
		HighScoreArrayEntryComparer _highScoreComparer;

		Font _titleFont;
		Font _scoresFont;
		Brush _brush;
		// ugly hack, maybe need to inherit from Form for now...
		string _title;

		public HighScoreControl(string title, string fileName, string backupFileName)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			this._title = title;
			_highScoreFileName = fileName;
			_backupHighScoreFileName = backupFileName;
			_titleFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 14, FontStyle.Bold);
			_scoresFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 10, FontStyle.Regular);
			_brush = new SolidBrush(this.ForeColor);
			// Location is the assembly's file path, so both score files sit in the executable's
			// folder.
			System.String path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);	
			_highScore = 0;
			_lowHighScore = 0;
			_highScoreFileNamePath = System.IO.Path.Combine(path, _highScoreFileName);
			_backupHighScoreFileNamePath = System.IO.Path.Combine(path, _backupHighScoreFileName);
			_highScoreComparer = new HighScoreArrayEntryComparer();
			_highScoreArray = new ArrayList(MaxHighScores);
			// Loading in the constructor means HighScore and LowHighScore are ready as soon as the
			// control exists.
			Load();
		}

		/// <summary>
		/// A missing main file is not an error: the document stays empty and the table starts
		/// empty. The backup is read only when loading the main file throws.
		/// </summary>
		protected void Load()
		{
			try
			{
				_highScoresDoc = new XmlDocument(new NameTable());
				if (File.Exists(_highScoreFileNamePath))
				{
					_highScoresDoc.Load(_highScoreFileNamePath);
				}
			}
			catch (Exception)
			{
				// if we're here, we couldn't load the file, or the file is corrupted, try to load the backup file and re-save it.
				try
				{
					if (File.Exists(_backupHighScoreFileNamePath))
					{
						_highScoresDoc.Load(_backupHighScoreFileNamePath);
						// The backup is written back over the main file so the next load succeeds
						// without the fallback.
						_highScoresDoc.Save(_highScoreFileNamePath);
					}
				}
				catch (Exception)
				{
					// game over, putz out...
				}
			}
			// seems we would like an empty high scores file.
			XmlToArray();
		}

		protected void Save()
		{
			try
			{
				// The document is rebuilt from the array on every save, so whatever was loaded
				// before is dropped.
				_highScoresDoc = new XmlDocument(new NameTable());
		
				ArrayToXml();
				//back up the old file
				try
				{
					if (File.Exists(_highScoreFileNamePath))
					{
						// The copy runs before the new save, so the backup always holds the
						// previous table, not the one being written.
						File.Copy(_highScoreFileNamePath, _backupHighScoreFileNamePath, true);
					}
				}
				catch (Exception)
				{
					// shucks.  Can't back up the file    
				}
				try
				{
					_highScoresDoc.Save(_highScoreFileNamePath);
				}
				catch (Exception)
				{
					// holy crap, I can't even save a file???
				}
			}
			catch (Exception)
			{
				// do nothing
			}
		}

		protected void XmlToArray()
		{
			// make a nice array out of the goofy XML structure

			if (_highScoresDoc.DocumentElement != null)
			{
				// The lookup uses the same namespace URI that ArrayToXml writes; if either one
				// changes, saved scores stop loading.
				XmlNodeList nl =
					_highScoresDoc.DocumentElement.GetElementsByTagName("HighScore", @"http://www.selvivex.com/Concentration");

				if (nl != null)
				{
					// we have elements to add in...
					foreach (XmlNode aNode in nl)
					{
						try
						{
							_highScoreArray.Add(new HighScoreArrayEntry(aNode.Attributes[@"Name"].Value, int.Parse(aNode.Attributes[@"Score"].Value, CultureInfo.InvariantCulture)));
						}
						catch (Exception)
						{
							// an entry without a Name or a whole-number Score is skipped, the rest still loads.
						}
					}

					// Sorting and trimming here cap a hand-edited or oversized file at
					// MaxHighScores entries, highest first.
					_highScoreArray.Sort(0, _highScoreArray.Count, _highScoreComparer);

					if (_highScoreArray.Count > MaxHighScores)
					{
						_highScoreArray.RemoveRange(MaxHighScores, _highScoreArray.Count - MaxHighScores);
					}
					FillHighAndLowScores();
				}
			}
		}

		/// <summary>
		/// _lowHighScore is set only when the table is full. With fewer than five entries it stays
		/// 0, so any positive score gets in.
		/// </summary>
		private void FillHighAndLowScores()
		{
			if (_highScoreArray.Count > 0)
			{
				_highScore = ((HighScoreArrayEntry)_highScoreArray[0]).Score;
			}

			if (_highScoreArray.Count >= MaxHighScores)
			{
				// The last entry is the lowest because the comparer sorts in descending order.
				_lowHighScore = ((HighScoreArrayEntry)_highScoreArray[_highScoreArray.Count -1]).Score;
			}
		}

		/// <summary>
		/// Writes to a string and parses it back, producing a HighScores root with one HighScore
		/// element per entry carrying Name and Score attributes.
		/// </summary>
		protected void ArrayToXml()
		{
			// make a nice XML structure out of the array
			StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);

			XmlTextWriter xw = 
				new XmlTextWriter(sw);
		
			// element writers are "buffered", I don't know (maybe?) they don't flush on close.
	
			try
			{
				xw.WriteStartElement("HighScores", @"http://www.selvivex.com/Concentration");

				if (_highScoreArray != null)
				{
					// we have elements to add

					foreach(HighScoreArrayEntry entry in _highScoreArray)
					{
						xw.WriteStartElement("HighScore", @"http://www.selvivex.com/Concentration");
						xw.WriteAttributeString(@"Name", entry.Name);
						// Invariant culture keeps the stored number readable by the int.Parse in
						// XmlToArray on any device locale.
						xw.WriteAttributeString(@"Score", entry.Score.ToString(CultureInfo.InvariantCulture));
						xw.WriteEndElement();
					}
				}
				xw.WriteEndElement();
				
				this._highScoresDoc.LoadXml(sw.ToString());
			}
			finally
			{
				if (xw != null) xw.Close();
				if (sw != null) sw.Close();
			}
		}

		/// <summary>
		/// Adds a new highscore entry.  These are assumed to be "made" for HighScoreControl.  
		/// If there are more than MaxHighScores, the lowest scorer is bumped off the list.
		/// 
		/// Call this after you get a new high score.
		/// </summary>
		/// <param name="name">the person's name (10 chars or less.)</param>
		/// <param name="score">the score</param>
		public void AddNewHighScore(string name, int score)
		{
			// The comparison is strict, so a score equal to the current fifth place does not enter
			// a full table.
			if (score > this._lowHighScore)
			{
				_highScoreArray.Add(new HighScoreArrayEntry(name, score));
				_highScoreArray.Sort(0, _highScoreArray.Count, _highScoreComparer);
				if (_highScoreArray.Count > MaxHighScores)
				{
					// A full table that gains a sixth entry drops the lowest one here, e.g. 6
					// entries become 5.
					_highScoreArray.RemoveRange(MaxHighScores, _highScoreArray.Count - MaxHighScores);
				}
				FillHighAndLowScores();
				// Save only happens when the table changes.
				Save();
			}
		}

		// some silly mis-spellings, but they remind me of silly things. (;,(;,(;,(;,(;,(;,(;,(;,(;,(

		public void Reset()
		{
			// Saving an empty array writes a HighScores root with no children, so the next load
			// gives an empty table.
			_highScoreArray.Clear();
			Save();
			Refresh();
			_highScore = 0;
			_lowHighScore = 0;
		}

        public int HighScore
        {
            get
            {
                return _highScore;
            }
        }

        public int LowHighScore
        {
            get
            {
                return _lowHighScore;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				_titleFont.Dispose();
				_scoresFont.Dispose();
				_brush.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// HighScoreControl
			// 
			this.Text = "HighScoreControl";
			this.Paint += new PaintEventHandler(HighScoreControl_Paint);

		}
		#endregion

		private void HighScoreControl_Paint(object sender, PaintEventArgs e)
		{
			float spotY = 1;
			e.Graphics.DrawRectangle(Pens.Black, 0,0,Width - 1, Height -1);

			e.Graphics.DrawString(this._title, this._titleFont, _brush, 7, spotY);
			// Title row takes 19 px and each score row 11 px, so five rows end near y = 20 + 5 *
			// 11 = 75.
			spotY += 19;
			if (_highScoreArray != null)
			{
				foreach(HighScoreArrayEntry entry in _highScoreArray)
				{
					e.Graphics.DrawString(entry.Name, this._scoresFont, _brush, 6, spotY);
					// Scores are shown in the user's culture but stored invariant.
					e.Graphics.DrawString(entry.Score.ToString(CultureInfo.CurrentCulture), this._scoresFont, _brush, 90, spotY);
					spotY += 11;
				}
			}

		}

	}

	/// <summary>
	/// we want an array list to contain the top 5 scores.  comparer to keep things "sane".
	/// </summary>
	#region HighScoreArrayEntry
	internal class HighScoreArrayEntry
	{
		private string _name;
		private int _score;

		public HighScoreArrayEntry(string name, int score)
		{
			_name = name;
			_score = score;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}
		public int Score
		{
			get
			{
				return _score;
			}
		}
	}

	#endregion

	#region HighScoreArrayEntryComparer
	// simple class that just compares two HighScoreArrayEntry's based on score.
	// public since we use default constructor...
	public class HighScoreArrayEntryComparer : IComparer
	{
		/// <summary>
		/// Sorts higher scores first. Equal scores return 0, and ArrayList.Sort may reorder ties.
		/// </summary>
		public int Compare(object x, object y)
		{
			int retVal = 0;

			// which is higher? :)

			HighScoreArrayEntry posX = x as HighScoreArrayEntry;
			HighScoreArrayEntry posY = y as HighScoreArrayEntry;

			if (posX.Score == posY.Score)
			{
				retVal = 0;
			}
			else if (posX.Score > posY.Score)
			{
				retVal = -1;
			}
			else
			{
				retVal = 1;
			}
			return retVal;
		}
	}

	#endregion
}
