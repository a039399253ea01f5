// Stand-in for the device clock plug-in that resists clock changes: here it is the system clock.
using System;

public class UnbiasedTime
{
	static UnbiasedTime instance;
	public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime()); } }
	public DateTime Now() { return DateTime.Now; }
}
