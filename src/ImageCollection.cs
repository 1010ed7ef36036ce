/*
 * Loads every game picture from bitmaps embedded in the assembly into one array indexed by the
 * Image enum, then hands them out by enum value. The tile fronts, tile backs, the five covered
 * pictures with their matching detail images, the clear image and the title are all loaded once in
 * the constructor and kept for the object's life. GetRandomBackground picks a covered picture and
 * its detail image together. It draws from the static random generator that RandomImage owns.
 */
using System;
using System.Drawing;
using System.Reflection;


namespace Selvivex.Concentration
{
	/// <summary>
	/// Summary description for ImageCollection.
	/// </summary>
	public class ImageCollection
	{
		/// <summary>
		/// Holds one bitmap per enum value below NumImages, which gives 25 slots.
		/// </summary>
		private Bitmap[] _images;

		/// <summary>
		/// Each value is also an array index, counted in order: TileFront1..TileFront8 are 0..7,
		/// NumIcons is 8, Clear is 9, TileBack0..TileBack3 are 10..13, CoveredPic1..CoveredPic5 are
		/// 14..18, CoveredPicDetails1..CoveredPicDetails5 are 19..23 and Title is 24. RandomImage
		/// stores plain pair numbers 0, 1, 2 and so on and casts them to this enum, so pair n shows
		/// TileFront(n+1). Reordering the first eight values changes which front each pair shows.
		/// </summary>
		public enum Image : int
		{
			TileFront1 = 0,
			TileFront2,
			TileFront3,
			TileFront4,
			TileFront5,
			TileFront6,
			TileFront7,
			TileFront8,
			/// <summary>
			/// Its value is 8, the number of tile fronts listed above it.
			/// </summary>
			NumIcons,
			Clear,
			TileBack0,
			TileBack1,
			TileBack2,
			TileBack3,
			CoveredPic1,
			CoveredPic2,
			CoveredPic3,
			CoveredPic4,
			CoveredPic5,
			CoveredPicDetails1,
			CoveredPicDetails2,
			CoveredPicDetails3,
			CoveredPicDetails4,
			CoveredPicDetails5,
			Title,
			NumImages
		};

		public ImageCollection()
		{
			// The size comes from the NumImages sentinel, so a value added before it grows the
			// array without further changes.
			_images = new Bitmap[(int) ImageCollection.Image.NumImages];

			// Resource names are the namespace plus the Images folder plus the file name. If a
			// name does not match, GetManifestResourceStream returns null, the Bitmap constructor
			// throws and the whole collection fails to construct.
			_images[(int)Image.Clear] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.Clear.gif"));
            
			_images[(int)Image.TileFront1] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront1.gif"));
			_images[(int)Image.TileFront2] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront2.gif"));
			_images[(int)Image.TileFront3] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront3.gif"));
			_images[(int)Image.TileFront4] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront4.gif"));
			_images[(int)Image.TileFront5] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront5.gif"));
			_images[(int)Image.TileFront6] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront6.gif"));
			_images[(int)Image.TileFront7] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront7.gif"));
			_images[(int)Image.TileFront8] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileFront8.gif"));

			_images[(int)Image.TileBack0] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileBack0.gif"));
			_images[(int)Image.TileBack1] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileBack1.gif"));
			_images[(int)Image.TileBack2] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileBack2.gif"));
			_images[(int)Image.TileBack3] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.TileBack3.gif"));

			_images[(int)Image.CoveredPic1] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPic1.jpg"));
			_images[(int)Image.CoveredPic2] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPic2.jpg"));
			_images[(int)Image.CoveredPic3] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPic3.jpg"));
			_images[(int)Image.CoveredPic4] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPic4.jpg"));
			_images[(int)Image.CoveredPic5] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPic5.jpg"));

			_images[(int)(Image.CoveredPicDetails1)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPicDetails1.gif"));
			_images[(int)(Image.CoveredPicDetails2)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPicDetails2.gif"));
			_images[(int)(Image.CoveredPicDetails3)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPicDetails3.gif"));
			_images[(int)(Image.CoveredPicDetails4)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPicDetails4.gif"));
			_images[(int)(Image.CoveredPicDetails5)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.CoveredPicDetails5.gif"));

			_images[(int)(Image.Title)] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Images.Title2.gif"));
		}

		public Bitmap GetImage(Image image)
		{
			// There is no range check, so a value outside 0 to 24 throws IndexOutOfRangeException.
			return _images[(int) image];
		}

		#region Random Background Stuff

		public Bitmap GetRandomBackground(out Bitmap backgroundDetails)
		{
			// Next(5) returns a number from 0 to 4, one for each covered picture.
			const int lastRandomBackground = 4;
			// The static generator is only created in the RandomImage constructor, so a
			// RandomImage must exist before this method is called.
			int randomNum =  RandomImage._randomNumberGenerator.Next(lastRandomBackground + 1);

			// The enum arithmetic relies on both five-image groups being contiguous and in the
			// same order. For example, randomNum 2 gives CoveredPicDetails3 (21) and CoveredPic3
			// (16), a matching pair.
			backgroundDetails = GetImage(ImageCollection.Image.CoveredPicDetails1 + randomNum);
			return GetImage(ImageCollection.Image.CoveredPic1 + randomNum);
		}

		#endregion

	}
}
