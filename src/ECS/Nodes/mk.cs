// How many projectiles a weapon's shot has.
internal interface mk
{
	float __n8a90f9f909015a5671508a41();
}
