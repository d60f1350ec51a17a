/*
 * Counts the days from a bar's date to the third Friday of a target month; series 1 picks this
 * month's third Friday while it is still ahead, otherwise next month's.
 */
using System;
namespace PowerLanguage.Function {

public static class _Next3rdFriday
{
public static int Next3rdFriday(this IInstrument Bars, int series, int _bb)
{
	int day = Bars.Time[_bb].Day;
	DateTime date = Bars.Time[_bb].Date;
	DayOfWeek firstDay = new DateTime(date.Year, date.Month, 1).DayOfWeek;
	int firstFriday;
	// DayOfWeek runs Sunday 0 to Saturday 6, so a month starting on Sunday has its first Friday on
	// day 6, and one starting on Saturday on day 7.
	if (firstDay < DayOfWeek.Saturday)
	{
		firstFriday = DayOfWeek.Saturday - firstDay;
	}
	else
	{
		firstFriday = 7;
	}
	int thirdFriday = firstFriday + 14;
	int month;
	// On the third Friday itself the test fails, so the target moves one month later.
	if (thirdFriday > day)
	{
		month = date.Month + series - 1;
	}
	else
	{
		month = date.Month + series;
	}
	int year;
	if (month > 12)
	{
		month -= 12;
		year = date.Year + 1;
	}
	else
	{
		year = date.Year;
	}
	firstDay = new DateTime(year, month, 1).DayOfWeek;
	if (firstDay < DayOfWeek.Saturday)
	{
		firstFriday = DayOfWeek.Saturday - firstDay;
	}
	else
	{
		firstFriday = 7;
	}
	int expiryDay = firstFriday + 14;
	return (new DateTime(year, month, expiryDay) - Bars.Time[_bb].Date).Days;
}
}

}
