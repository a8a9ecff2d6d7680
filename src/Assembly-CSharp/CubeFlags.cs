// The kinds of legs (movement parts) a cube can be built with.
internal sealed class CubeFlags
{
	public bool supports_LEGTYPE_TRACK;
	public bool supports_LEGTYPE_WHEEL;
	public bool supports_LEGTYPE_GRIPPER;
	public bool supports_LEGTYPE_ARCADE;
	public bool supports_LEGTYPE_JUMPER;
	public bool supports_LEGTYPE_LEGS;
}
