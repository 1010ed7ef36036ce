using System;


namespace Selvivex.Concentration
{
using System.Collections;

	/// <summary>
	/// Summary description for RandomImage.
	/// </summary>
	public class RandomImage
	{
		private ArrayList _imageArray;
		internal static Random _randomNumberGenerator;

		public RandomImage()
		{
			_imageArray = new ArrayList();
			_randomNumberGenerator = new Random();
		}

		public void Reset(int numImages)
		{
			_imageArray.Clear();
			// Setting the capacity first avoids regrowing the list while the pairs are added.
			_imageArray.Capacity = numImages;

			// special check if there are an odd # of images
			int numPairs = numImages / 2;
			int numLeftover = numImages % 2;

			// if odd #, use the clear
			for (int i = 0; i < numLeftover; i++)
			{
				// With an odd count, a single Clear tile fills the spare slot, e.g. 7 tiles give 3
				// pairs plus one Clear.
				_imageArray.Add(ImageCollection.Image.Clear);
			}

			for (int i = 0; i < numPairs; i++)
			{
				// Each index is added twice so that every face is drawn exactly twice; it maps to
				// TileFront1 and up.
				_imageArray.Add(i);
				_imageArray.Add(i);
			}
		}

		/// <summary>
		/// Draws without replacement, so after Reset(n) it can be called n times. Drawing from an
		/// empty list throws.
		/// </summary>
		public ImageCollection.Image GetImage()
		{
			// find a random spot in _imageArray

			int spot = _randomNumberGenerator.Next(_imageArray.Count);

			// remember this value.
			ImageCollection.Image returnValue = (ImageCollection.Image) _imageArray[spot];

			// remove place from collection
			_imageArray.RemoveAt(spot);

			// return that value.
			return returnValue;
		}
	}
}
