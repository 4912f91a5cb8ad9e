/// <summary>
/// The warp's parting of the level sides: boost is on from a warp pickup until the warp ends.
/// </summary>
public static class Moses {
	public static bool boost;
}
