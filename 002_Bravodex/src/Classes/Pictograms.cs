using System.Collections.Generic;
using Android.Graphics.Drawables;

namespace Bravodex.Classes
{
    /// <summary>
    /// The example images of one mode tile: the drawable ids to cycle through, the index of the
    /// next one, and the drawable loaded ahead of its turn. A tile hidden when the pictures are
    /// prepared keeps the empty list, which the image switch reads for every tile.
    /// </summary>
    public class Pictograms
    {
        public List<int> ImageResourceIds = new List<int>();
        public int ImageCtr;
        public bool FlagHasBeenDrawn;
        public Drawable PreppedDrawable;
    }
}
