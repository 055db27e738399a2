/// <summary>
/// Pointy puts a corner of each hex at the top, Flat an edge.
/// </summary>
public enum HexOrientation {
	Pointy,
	Flat
}

public enum MapShape {
	Hexagon
}
