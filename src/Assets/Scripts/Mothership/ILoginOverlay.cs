// The overlay the login and the shop show the game's site in (IWebPageOverlay, under the name the overlay factory gives it).
internal interface ILoginOverlay : IWebPageOverlay
{
}
