internal interface IClockCycleAwardCommandFactory
{
}
