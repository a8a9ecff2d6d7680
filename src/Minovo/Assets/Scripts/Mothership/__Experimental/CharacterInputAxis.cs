internal enum CharacterInputAxis
{
}
