/// <summary>
/// 关卡天气, parsed from LevelConfig.weatherTypeStr. The first member is the default of an empty
/// string.
/// </summary>
public enum WeatherType
{
    cloud,
    sun,
    rain,
    night
}
