using UnityEngine;

namespace Hexagon {
	/// <summary>
	/// A tile's cube coordinate; its string is the tile's key in the board.
	/// </summary>
	public struct CubeIndex {
		public int x;
		public int y;
		public int z;

		public CubeIndex (int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return "[" + x + "," + y + "," + z + "]";
		}
	}

	public class Tile : MonoBehaviour {
		public CubeIndex index;
	}
}
