/// <summary>
/// The movement kinds a slot lists in SlotState.MovementCategories, with Wheel as zero.
/// </summary>
internal enum MovementCategory
{
	Wheel,
	Hover,
	Thruster,
	Track,
	Leg
}
