/*
 * Holds the current weather and passes each SetWeather value to all subscribers.
 */
using System;

internal sealed class WeatherNotifier
{
	private WeatherType currentWeather;

	private Action<WeatherType> weatherChanged = delegate
	{
	};

	public WeatherNotifier()
	{
	}

	public void SetWeather(WeatherType weather)
	{
		currentWeather = weather;
		weatherChanged(currentWeather);
	}

	public void SubscribeWeather(Action<WeatherType> listener)
	{
		weatherChanged += listener;
		// A new listener is called at once with the current weather, which is default(WeatherType)
		// until SetWeather is first called.
		listener(currentWeather);
	}

	public void UnsubscribeWeather(Action<WeatherType> listener)
	{
		weatherChanged -= listener;
	}
}
