// Whose a machine part is: its player, and whether this client drives it (the local player's, or a machine it simulates).
internal interface AnimationPart
{
	bool __n222e139b3bb237bb6ffca701();

	bool __n02e7e96fefbd5095f311cf70();

	bool __n79a82aa3c7d4e94d8f76a6e8();

	int __n7cf884d23ab5f6de68945379();
}
