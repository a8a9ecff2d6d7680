using Svelto.ECS.Legacy;

// A weapon's hit casts: the hits of its last shot, and the dispatcher telling when they are in.
internal interface InputPart
{
	Dispatcher<InputPart, int> __n550dac346a9af191debdc803();

	CastHit[] __n373624ec89a6d24b3f512977();

	int __n8263c265f219a07e2dd158f8();
}
